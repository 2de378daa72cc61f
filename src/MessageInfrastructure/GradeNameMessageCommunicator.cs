/*
 * Messenger payload that carries a single GradeName in its MesComGradeName property.
 */
using CertifSpec.Model;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class GradeNameMessageCommunicator
    {
        public GradeName MesComGradeName { get; set; }
    }
}
