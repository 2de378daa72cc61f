/*
 * Messenger payload that carries a single Grade in its Grd property.
 */
using CertifSpec.Model;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class GradeMessageCommunicator
    {
        public Grade Grd { get; set; }
    }
}
