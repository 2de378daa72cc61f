using GalaSoft.MvvmLight;
namespace CertifSpec.ViewModel
{
    /// <summary>
    /// A host for ViewModelBase extensions
    /// </summary>
    public static class ViewModelBaseExtension

    {
       
        /// <summary>
        /// One static name shared by every view model: the last SetName call wins for all
        /// instances.
        /// </summary>
        public static string _Name;

        public static void SetName(this ViewModelBase vmb, string str)
        { _Name = str; }

        public static string DisplayName(this ViewModelBase vmb)
        { return _Name; }

    }
}
