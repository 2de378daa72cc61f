/*
 * Messenger payload holding one flag; ItemView reloads its grid whatever the flag's value.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class ChangeGradeNameMessageCommunicator
    {
        public bool ChangeGradeName { get; set; }
    }
}
