/*
 * Messenger payload carrying a whole observable collection of GradeName items rather than a single
 * item.
 */
using CertifSpec.Model;
using System.ComponentModel.DataAnnotations.Schema;

namespace CertifSpec.MessageInfrastructure
{
    public class CollectionGradeNameMessageCommunicator
    {
        public System.Collections.ObjectModel.ObservableCollection<GradeName> MesComCollectionGradeName { get; set; }
    }
}
