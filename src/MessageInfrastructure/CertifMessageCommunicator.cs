/*
 * Messenger payload that carries a single Certificate in its Dpl property.
 */
using CertifSpec.Model;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class CertifMessageCommunicator
    {
        public Certificate Dpl { get; set; }
    }
}
