namespace CertifSpec.Model
{
    /// <summary>
    /// A subject of the list that grades refer to by Id.
    /// </summary>
    public class GradeName
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
