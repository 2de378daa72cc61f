/*
 * Lists, creates, updates and deletes certificates and subjects; creating a record returns its new
 * Id, and updating a certificate returns its Id.
 */
using System.Collections.ObjectModel;

namespace CertifSpec.Model
{
    public interface IDataService
    {
        ObservableCollection<Certificate> GetCertificates();
        int CreateCertificate(Certificate dpl);
        int UpdateCertificate(Certificate dpl);
        int DeleteCertificate(Certificate dpl);

        ObservableCollection<GradeName> GetGradeNames();
        int CreateGradeName(GradeName spl);
        int DeleteGradeName(GradeName spl);
    }
}
