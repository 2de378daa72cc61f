using CertifSpec.Model;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace CertifSpec.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            // The static constructor runs once per process, so the registrations happen before any
            // binding resolves Main.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            

            SimpleIoc.Default.Register<IDataService, DataService>();

            // SimpleIoc keeps one instance per type by default, so every read of Main returns the
            // same view model with its messenger registrations.
            SimpleIoc.Default.Register<MainViewModel>();
            
            
        }

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
        }

        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }          
        
        public static void Cleanup()
        {
        }
    }
}
