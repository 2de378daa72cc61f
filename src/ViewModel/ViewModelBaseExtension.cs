using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;
namespace CertifSpec.ViewModel
{
    /// <summary>
    /// A host for ViewModelBase extensions
    /// </summary>
    public static class ViewModelBaseExtension

    {
       
        /// <summary>
        /// Each view model's own name, kept no longer than the view model itself.
        /// </summary>
        public static ConditionalWeakTable<ViewModelBase, string> _Name = new ConditionalWeakTable<ViewModelBase, string>();

        public static void SetName(this ViewModelBase vmb, string str)
        { _Name.Remove(vmb); _Name.Add(vmb, str); }

        public static string DisplayName(this ViewModelBase vmb)
        { string str; _Name.TryGetValue(vmb, out str); return str; }

    }
}
