/*
 * Messenger payload that carries an IDataService instance in its Srp property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using CertifSpec.Model;

namespace CertifSpec.MessageInfrastructure
{
    public class DialogMessageCommunicator
    {
        public IDataService Srp { get; set; }
    }
}
