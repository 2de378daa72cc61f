using System.Windows.Media;

namespace CertifSpec.Model
{
    /// <summary>
    /// The print settings: the caption, the page offsets (mm) and the fonts with their sizes (pt).
    /// </summary>
    public interface ISettingsModel
    {
        string Caption { get; set; }
        int FTop { get; set; }
        int FLeft { get; set; }
        int BTop { get; set; }
        int BLeft { get; set; }

        double FntTitleSize { get; set; }
        double FntTextSize { get; set; }
        double FntDataSize { get; set; }

        FontFamily FntTitle { get; set; }
        FontFamily FntText { get; set; }
        FontFamily FntData { get; set; }

        // True once any setting has been given another value.
        bool Modified { get; }

        void Save();
    }
}
