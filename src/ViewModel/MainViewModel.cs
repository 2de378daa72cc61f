/*
 * View model for the main certificate form. It keeps the certificate being edited in Dipl, a list
 * of loaded certificates, and the grade names taken from the shared grade-name singleton. Commands
 * call the injected IDataService to load, search, create, update and delete certificates, and open
 * the help and parameters dialogs or the PDF print and check. MVVM Light messages link it to other
 * view models: it broadcasts its grade names and service, takes a selected certificate as Dipl,
 * and rebuilds Dipl with fresh grade copies when grade names change or are deleted. The
 * constructor fills Dipl before registering the message handlers, because ReceiveCertificate
 * registers only when Dipl is non-null.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CertifSpec.Model;
using System.Windows;
using CertifSpec.MessageInfrastructure;
using CertifSpec.Singleton;

namespace CertifSpec.ViewModel
{
    /// <summary>
    /// This class contains properties that the main View can data bind to.
    /// <para>
    /// Use the <strong>mvvminpc</strong> snippet to add bindable properties to this ViewModel.
    /// </para>
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm/getstarted
    /// </para>
    /// </summary>
    /// 
    public class MainViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared source of grade names; it is read again whenever a change message arrives.
        /// </summary>
        private GradeNameSingleton grdn;
        private IDataService _Proxy;
        /// <summary>
        /// Tab index reported by the view; Print and Check pass it to DocPDF.
        /// </summary>
        private int _CurrentTab;

        private ObservableCollection<Certificate> _Certificates;
        public ObservableCollection<Certificate> Certificates
        {
            get { return this._Certificates; }

            set
            {
                this._Certificates = value;
                RaisePropertyChanged("Certificates");
            }
        }
        private ViewModelBase _currentViewModel;
        private GradeName _GradeNameObj;
        private Certificate _Dipl;
        private Grade _Grad;
        private string _CertificateFio;
        private ObservableCollection<GradeName> _MainGradeNames;

        // Assign variable to a property

        public GradeName GradeNameObj
        {
            get { return this._GradeNameObj; }

            set
            {
                this._GradeNameObj = value;
                RaisePropertyChanged("GradeNameObj");
            }
        }

       
       
        public Certificate Dipl
        {
            get { return this._Dipl; }

            set
            {
                this._Dipl = value;
                RaisePropertyChanged("Dipl");
            }
        }
        public Grade Grad
        {
            get { return this._Grad; }

            set
            {
                this._Grad = value;
                RaisePropertyChanged("Grad");
            }
        }
        public string CertificateFio
        {
            get { return this._CertificateFio; }

            set
            {
                this._CertificateFio = value;
                RaisePropertyChanged("CertificateFio");
            }
        }

        public ObservableCollection<GradeName> MainGradeNames
        {
            get { return this._MainGradeNames; }

            set
            {
                this._MainGradeNames = value;
                RaisePropertyChanged("MainGradeNames");
            }
        }

        public RelayCommand ReadAllCommand { get; set; }
        public RelayCommand <Certificate> SaveCommand { get; set; }
        public RelayCommand<Certificate> DeleteCommand { get; set; }
        public RelayCommand NewCommand { get; set; }
        public RelayCommand SearchCommand { get; set; }
        public RelayCommand <Certificate> SendCertificateCommand { get; set; }
        public RelayCommand SendServiceCommand { get; set; }
        public RelayCommand HelpCommand { get; set; }
        public RelayCommand ParamsCommand { get; set; }
        public RelayCommand PrintCommand { get; set; }
        public RelayCommand CheckCommand { get; set; }

        public ICommand TabSelectionChangedCommand { get; set; }
        #region
        /// <summary>
        /// On a deleted grade name, replaces Dipl with a copy that keeps its Id, D1–D8 and F4 but
        /// drops every grade using that name. For example, grades with NameId 3, 5 and 7 and a
        /// deleted name with Id 5 leave copies of 3 and 7. Kept grades are new Grade objects with
        /// Id 0.
        /// </summary>
        private void ReceiveDeleteGradeName()
        {


            Messenger.Default.Register<DeleteGradeNameMessageCommunicator>(
                     this,
                     (spl) =>
                     {
                         int gradeid = spl.MesComGradeName.Id;

                         if (Dipl != null)
                         {
                             Chang = true;

                             // save
                             System.Collections.Generic.List<Grade> glist = new System.Collections.Generic.List<Grade>();

                             // The old grades are saved to a list first, because Dipl is replaced
                             // before they are copied.
                             foreach (Grade grade in Dipl.Grades)
                             {
                                 glist.Add(grade);
                             }
                             
                             Certificate _Record = new Certificate
                             {
                                 Id = Dipl.Id,
                                 D1 = Dipl.D1,
                                 D2 = Dipl.D2,
                                 D3 = Dipl.D3,
                                 D4 = Dipl.D4,
                                 D5 = Dipl.D5,
                                 D6 = Dipl.D6,
                                 D7 = Dipl.D7,
                                 D8 = Dipl.D8,

                                 F4 = Dipl.F4
                                };

                             // Assigning a new object raises PropertyChanged for Dipl, so bindings
                             // pick up the reduced grade set.
                             Dipl = _Record; 
                             foreach (Grade item in glist)
                             {
                                 if (item.NameId != gradeid)
                                 {
                                     Grade grd = new Grade
                                     {
                                         Id = 0,
                                         NameId = item.NameId,
                                         NbHours = item.NbHours,
                                         MarkId = item.MarkId
                                     };

                                     _Record.Grades.Add(grd);
                                 }                               

                             }
                         }
                     }
                       );
        }
        #endregion

        private bool Chang { get; set; }
        #region
        /// <summary>
        /// On a grade-name change, reloads the grade-name choices and rebuilds Dipl in the same way
        /// as the delete handler, but keeps every grade. Each grade becomes a new Grade with Id 0.
        /// </summary>
        private void ReceiveChangeGradeName()
        {
            
            
            Messenger.Default.Register<ChangeGradeNameMessageCommunicator>(
                     this,
                     (spl) =>
                     {
                         // Takes the subject choices again, so subjects added in Params can be chosen.
                         this.MainGradeNames = grdn.GetGradeNames();

                         if (Dipl != null)
                         {
                             Chang = true;

                             // save
                             System.Collections.Generic.List<Grade> glist = new System.Collections.Generic.List<Grade>();

                             foreach (Grade grade in Dipl.Grades)
                             {
                                 glist.Add(grade);
                             }
                             

                             
                             Certificate _Record = new Certificate
                             {
                                 Id = Dipl.Id,
                                 D1 = Dipl.D1,
                                 D2 = Dipl.D2,
                                 D3 = Dipl.D3,
                                 D4 = Dipl.D4,
                                 D5 = Dipl.D5,
                                 D6 = Dipl.D6,
                                 D7 = Dipl.D7,
                                 D8 = Dipl.D8,
                                 F4 = Dipl.F4
                             };

                             Dipl = _Record; 
                             foreach (Grade item in glist)
                             {
                                 Grade grd = new Grade
                                 {
                                     Id = 0,
                                     NameId = item.NameId,
                                     NbHours = item.NbHours,
                                     MarkId = item.MarkId                                     
                                 };

                                 _Record.Grades.Add(grd);
                                 
                             }
                             
                             
                         }
                     }
                       );
        }
        #endregion

        // Constructor
        #region
        public MainViewModel(IDataService servPxy)
        {
            this._Proxy = servPxy;

            this.grdn = GradeNameSingleton.Instance();
            // Grade names are loaded before SendCollectionGradeName, which broadcasts this
            // collection.
            this.MainGradeNames = grdn.GetGradeNames();

            this.Certificates = new ObservableCollection<Certificate>(); 
            // The fresh form starts with D3 and D5 set to the current time.
            this.Dipl = new Certificate() ;
            this.Dipl.D3 = System.DateTime.Now;
            this.Dipl.D5 = System.DateTime.Now;


            SendCollectionGradeName();
          
            
             
            ReadAllCommand = new RelayCommand(GetCertificates);
           
            SaveCommand = new RelayCommand<Certificate>(SaveCertificate, CanSaveCertificate);

            DeleteCommand = new RelayCommand<Certificate>(DeleteCertificate, CanDeleteCertificate);

            NewCommand = new RelayCommand(NewCertificate, CanNewCertificate);

            SearchCommand = new RelayCommand(SearchCertificate);

            HelpCommand = new RelayCommand(Help);

            ParamsCommand = new RelayCommand(Params);

            PrintCommand = new RelayCommand(Print);

            CheckCommand = new RelayCommand(Check);

            SendServiceCommand = new RelayCommand(SendService);

            SendCertificateCommand = new RelayCommand<Certificate>(SendCertificate);
            this.TabSelectionChangedCommand = new RelayCommand<object>(SetCurrentTab);

            // The receivers are registered after Dipl is set; ReceiveCertificate skips
            // registration if Dipl is null.
            ReceiveCertificate();
            ReceiveDeleteGradeName();
            ReceiveChangeGradeName();



        }
        #endregion

       

        private void SendCollectionGradeName()
        {
            // Nothing is broadcast when no data service was injected.
            if (this._Proxy != null)
            {
                CollectionGradeNameMessageCommunicator mescom = new CollectionGradeNameMessageCommunicator
                {
                    MesComCollectionGradeName = this.MainGradeNames
                };

                Messenger.Default.Send<CollectionGradeNameMessageCommunicator>(mescom);
            }        
        }

        private void SetCurrentTab(object parameter)
        {
            
            // The parameter must be a boxed int. Null or any other type throws here.
            this._CurrentTab = (int)parameter;
        }
        #region

        // Save
        private bool CanSaveCertificate(Certificate arg)
        {
            // The argument is ignored; saving is allowed only while the current Dipl has non-empty
            // D1 and D2.
            if (String.IsNullOrEmpty(Dipl.D1) ||
                String.IsNullOrEmpty(Dipl.D2)
                )
                return false;
           
            return true;
        }

        // New
        private bool CanNewCertificate()
        {
            // Enabled only for a stored certificate, one whose Id is non-zero.
            if (Dipl.Id == 0) return false;
            else return true;
        }

        // New
        private void NewCertificate()
        {
            // save
            System.Collections.Generic.List<Grade> glist = new System.Collections.Generic.List<Grade>();

            foreach (Grade grade in Dipl.Grades)
            {
                glist.Add(grade);
            }


            // D1, D2 and Id are not copied, so the new form keeps the dates, D6–D8, F4 and the
            // grade rows but must have D1 and D2 filled again before CanSaveCertificate allows
            // saving.
            Certificate _Record = new Certificate
            {

                D3 = Dipl.D3,
                D4 = Dipl.D4,
                D5 = Dipl.D5,
                D6 = Dipl.D6,
                D7 = Dipl.D7,
                D8 = Dipl.D8,
                F4 = Dipl.F4
            };
           
            Dipl = _Record;

            foreach (Grade item in glist)
            {
                // Grades are copied with Id 0 rather than shared with the previous certificate.
                Grade grd = new Grade
                {
                    Id = 0,
                    NameId = item.NameId,
                    NbHours = item.NbHours,
                    MarkId = item.MarkId
                };

                _Record.Grades.Add(grd);

            }
        }

        // Delete
        private bool CanDeleteCertificate(Certificate arg)
        {
            if (Dipl.Id == 0) return false;
            else return true;
        }

        // Delete
        private void DeleteCertificate(Certificate obj)
        {
            // Answering No leaves everything unchanged.
            if (MessageBox.Show("Удалить?", "Потверждение", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                return; 
            }

            // The service call uses the command argument, while the entry removed from the list is
            // the current Dipl.
            if (obj.Id != 0)
            {
                _Proxy.DeleteCertificate(obj);

                Certificates.Remove(Dipl);


            }
            // The form is reset whether or not a stored record was deleted.
            NewCertificate();

        }
        #endregion

        public ViewModelBase CurrentViewModel
        {
            get
            {
                return _currentViewModel;
            }
            set
            {
                // Assigning the same view model again raises no notification.
                if (_currentViewModel == value)
                    return;
                _currentViewModel = value;
                RaisePropertyChanged("CurrentViewModel");
            }
        }

        // Get data
        #region
        private void GetCertificates()
        {
            // The wait cursor shows until the list has been cleared and refilled from the service.
            using (new WpfWaitCursor())
            {
                this.Certificates.Clear();

                foreach (Certificate dipl in _Proxy.GetCertificates())
                {
                    this.Certificates.Add(dipl);
                }
            }
        } 
        #endregion


        // Update
        #region
        private void SaveCertificate(Certificate dpl)
        {
            // An Id of 0 means a new record: the Id returned by CreateCertificate is written back,
            // and a returned 0 is treated as failure.
            if (dpl.Id == 0)
            {
                dpl.Id= _Proxy.CreateCertificate(dpl);
                if (dpl.Id != 0)
                {
                    // The list gets Dipl, the form's current object, which is normally the same
                    // object the save command passes in.
                    this.Certificates.Add(this.Dipl);
                }
                else
                {
                    // A failed create keeps the form as entered.
                    MessageBox.Show("Не сохранено", "Ошибка", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            else
            {
                // Records that already have an Id are updated in place. The list keeps the same
                // object, so no add is needed.
                _Proxy.UpdateCertificate(dpl);
            }

            // After a successful save the form is reset to a new record that keeps the shared
            // fields and grades.
            NewCertificate();

            RaisePropertyChanged("Dipl");

        }

        #endregion
           

        //Search certif
        #region
        private void SearchCertificate()
        {
            
            this.Certificates.Clear();

            // This filters on the client after fetching every certificate. Records with a null D1
            // are skipped. A null search text becomes an empty prefix, which matches every record
            // whose D1 is non-null. With "Ab", "Abc" matches and "Xab" does not.
            var lst = _Proxy.GetCertificates().Where(e => (e.D1 != null && e.D1.StartsWith(this.CertificateFio ?? string.Empty)));
            foreach (Certificate dpl in lst)
            { 
                this.Certificates.Add(dpl);
                
            }
        }
        #endregion

        //Send certif
        #region
        private void SendCertificate(Certificate dpl)
        {
            // A null selection sends nothing.
            if (dpl != null)
            {
                CertifMessageCommunicator mescom = new CertifMessageCommunicator
                {
                    Dpl = dpl
                };
                // This instance is also registered for this message in ReceiveCertificate, so the
                // sent certificate becomes Dipl here as well.
                Messenger.Default.Send<CertifMessageCommunicator>(mescom);
            }
        }
        #endregion

        //Service commands
        #region

        private void SendService()
        {
            if (this._Proxy != null)
            {
                // Passes the live data service to whichever view models listen for
                // DialogMessageCommunicator.
                DialogMessageCommunicator mescom = new DialogMessageCommunicator
                {
                    Srp = this._Proxy
                };
                Messenger.Default.Send<DialogMessageCommunicator>(mescom);
            }  
        }

        private void ReceiveCertificate()
        {

            if (Dipl != null)
            {
                Messenger.Default.Register<CertifMessageCommunicator>(
                         this,
                         (dpl) =>
                         {
                             // The received certificate object itself becomes Dipl, without a
                             // copy, so edits act on that same object.
                             this.Dipl = dpl.Dpl;
                         }
                           );
            }
        }
        #endregion

        #region 
        private void Help()
        {

            // Opens modally and blocks until the dialog is closed.
            var hsw = new Dialog(typeof(SubHelpViewModel));
            hsw.ShowDialog();
        }

        private void Params()
        {

            var hsw = new Dialog(typeof(ParamsViewModel));
            hsw.ShowDialog();
        }

        private void Print()
        {

            // The PDF is built from the current form contents and the selected tab.
            DocPDF DPDF = new DocPDF(Dipl);

            DPDF.Print(_CurrentTab);

        }

        private void Check()
        {
            DocPDF DPDF = new DocPDF(Dipl);

            DPDF.Check(_CurrentTab);

        }

        #endregion

    }
}
