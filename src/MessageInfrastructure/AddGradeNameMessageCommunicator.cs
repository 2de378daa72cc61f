/*
 * Messenger payload carrying one GradeName; ItemView reloads its grade-name grid on receipt.
 */
using CertifSpec.Model;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class AddGradeNameMessageCommunicator
    {
        public GradeName MesComGradeName { get; set; }
    }
}
