/*
 * View model for the help dialog: it opens the help XPS file from the working directory for
 * reading and exposes its fixed document sequence for a document viewer to page through.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.IO;

namespace CertifSpec.ViewModel
{
    public class SubHelpViewModel : ViewModelBase
    {
        #region
        public SubHelpViewModel()
        {
            this.SetName("Help");
            // The path is relative, so a missing file in the working directory makes the
            // constructor throw.
            XpsDocument doc = new XpsDocument(@"HelpCertificate.xps", FileAccess.Read);
            XpsDoc = doc.GetFixedDocumentSequence();
            this._doc = doc;
        }

        private XpsDocument _doc;

        // The pages are read from the open file, so it is closed when the dialog closes.
        public override void Cleanup()
        {
            this._doc.Close();
            base.Cleanup();
        }

        private IDocumentPaginatorSource _xpsDoc;

        public IDocumentPaginatorSource XpsDoc
        {
            get { return this._xpsDoc; }

            set
            {
                this._xpsDoc = value;
                RaisePropertyChanged("XpsDoc");
            }
        } 
        #endregion
    }
}
