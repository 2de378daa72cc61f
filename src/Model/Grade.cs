namespace CertifSpec.Model
{
    /// <summary>
    /// One subject's line of a certificate: the subject (NameId), its hours and its mark.
    /// </summary>
    public class Grade
    {
        public int Id { get; set; }
        public int NameId { get; set; }
        public int NbHours { get; set; }
        public int MarkId { get; set; }
    }
}
