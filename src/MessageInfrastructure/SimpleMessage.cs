/*
 * Typed messenger notification with optional text; Dialog closes itself on SwitchToMain.
 */
using System;

namespace CertifSpec.MessageInfrastructure
{
    class SimpleMessage
    {
        public enum MessageType
        {
            SwitchToMain,
            SettingsChanged
        }

        /// <summary>
        /// Defaults to SwitchToMain with empty text, so a bare instance sent through the default
        /// messenger closes an open Dialog.
        /// </summary>
        public SimpleMessage() : this(MessageType.SwitchToMain) { }

        public SimpleMessage(MessageType type) : this(type, String.Empty) { }

        public SimpleMessage(MessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        public MessageType Type { get; set; }
        public string Message { get; set; }
    }
}
