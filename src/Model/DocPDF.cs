using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Media;
using CertifSpec.Singleton;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CertifSpec.Model
{
    /// <summary>
    /// A one-page PDF of a certificate's front (layout 0) or back (layout 1), placed by the stored
    /// print settings: offsets in millimetres, font sizes in points.
    /// </summary>
    public class DocPDF
    {
        private readonly Certificate _dipl;
        private readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();

        static DocPDF()
        {
            // The Windows fonts of the print settings (Times New Roman, Arial, Courier New).
            GlobalFontSettings.UseWindowsFontsUnderWindows = true;
        }

        public DocPDF(Certificate dipl)
        {
            this._dipl = dipl;
        }

        /// <summary>
        /// Sends the page to the default printer through the shell's print verb.
        /// </summary>
        public void Print(int layout)
        {
            Process.Start(new ProcessStartInfo(this.Make(layout)) { Verb = "print", UseShellExecute = true, CreateNoWindow = true });
        }

        /// <summary>
        /// Opens the page in the default viewer.
        /// </summary>
        public void Check(int layout)
        {
            Process.Start(new ProcessStartInfo(this.Make(layout)) { UseShellExecute = true });
        }

        private string Make(int layout)
        {
            PdfDocument doc = new PdfDocument();
            using (XGraphics gfx = XGraphics.FromPdfPage(doc.AddPage()))
            {
                if (layout == 0) this.Front(gfx);
                else this.Back(gfx);
            }

            // A new name each time, since a viewer may still hold the last file open.
            string file = Path.Combine(Path.GetTempPath(), "Certif" + DateTime.Now.Ticks + ".pdf");
            doc.Save(file);
            return file;
        }

        private void Front(XGraphics gfx)
        {
            XFont title = Font(this._settings.FntTitle, this._settings.FntTitleSize);
            XFont data = Font(this._settings.FntData, this._settings.FntDataSize);
            double x = XUnit.FromMillimeter(this._settings.FLeft).Point;
            double y = XUnit.FromMillimeter(this._settings.FTop).Point;

            gfx.DrawString(this._settings.Caption ?? string.Empty, title, XBrushes.Black, x, y, XStringFormats.TopLeft);
            y += title.Height * 2;

            string[] fields = { this._dipl.D1, this._dipl.D2, this._dipl.D3.ToShortDateString(), this._dipl.D4,
                this._dipl.D5.ToShortDateString(), this._dipl.D6, this._dipl.D7, this._dipl.D8, this._dipl.F4 };
            foreach (string field in fields)
            {
                gfx.DrawString(field ?? string.Empty, data, XBrushes.Black, x, y, XStringFormats.TopLeft);
                y += data.Height * 1.5;
            }
        }

        private void Back(XGraphics gfx)
        {
            XFont text = Font(this._settings.FntText, this._settings.FntTextSize);
            XFont data = Font(this._settings.FntData, this._settings.FntDataSize);
            double x = XUnit.FromMillimeter(this._settings.BLeft).Point;
            double y = XUnit.FromMillimeter(this._settings.BTop).Point;

            Row(gfx, text, x, y, "Предмет", "Часов", "Оценка");
            y += text.Height * 1.5;

            ObservableCollection<GradeName> names = GradeNameSingleton.Instance().GetGradeNames();
            foreach (Grade grade in this._dipl.Grades)
            {
                GradeName name = names.FirstOrDefault(n => n.Id == grade.NameId);
                Row(gfx, data, x, y, name?.Name ?? string.Empty, grade.NbHours.ToString(), grade.MarkId.ToString());
                y += data.Height * 1.5;
            }
        }

        // The subject, then hours and mark in columns 100 mm and 125 mm to the right.
        private static void Row(XGraphics gfx, XFont font, double x, double y, string name, string hours, string mark)
        {
            gfx.DrawString(name, font, XBrushes.Black, x, y, XStringFormats.TopLeft);
            gfx.DrawString(hours, font, XBrushes.Black, x + XUnit.FromMillimeter(100).Point, y, XStringFormats.TopLeft);
            gfx.DrawString(mark, font, XBrushes.Black, x + XUnit.FromMillimeter(125).Point, y, XStringFormats.TopLeft);
        }

        private static XFont Font(FontFamily family, double size)
        {
            return new XFont(family.Source, size);
        }
    }
}
