/*
 * Shows the wait cursor for the whole application during a using block, then restores whatever
 * override cursor was set before.
 */
using System;
using System.Windows.Input;

namespace CertifSpec.ViewModel
{
    public class WpfWaitCursor : IDisposable
    {
        private Cursor m_oldCursor;

        public WpfWaitCursor()
        {
            m_oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Mouse.OverrideCursor = m_oldCursor;
        }

        #endregion
    
    }
}
