/*
 * View model for the parameters dialog. Its layout and font properties write straight through to a
 * settings model, which is saved only on OK. It also maintains the list of grade names through the
 * data service held by the grade-name singleton. Adding or deleting a name calls the service,
 * updates the local list, sends a message and sets a change flag. OK and Cancel both send a change
 * notice when that flag is set, then ask for a switch back to the main view.
 */
using CertifSpec.Model;
using CertifSpec.Singleton;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CertifSpec.MessageInfrastructure;


namespace CertifSpec.ViewModel
{
    public class ParamsViewModel : ViewModelBase
    {
        /// <summary>
        /// A fresh settings object per dialog; the properties below read and write it, and Modified
        /// decides whether OK is enabled.
        /// </summary>
        private readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();
        #region 
        public ParamsViewModel()
        {
            // The font choices are this fixed list of three families.
            this.TTFnames = new List<FontFamily>();

            this.TTFnames.Add(new FontFamily("Times New Roman"));
            this.TTFnames.Add(new FontFamily("Arial"));
            this.TTFnames.Add(new FontFamily("Courier New"));

            this.SetName("Параметры");
            
            // Becomes true after any add or delete. OK and Cancel read it to decide whether to
            // notify the main view.
            this.ChangGradeName = false;
            this.grdn = GradeNameSingleton.Instance();
            this.GradeNames = this.grdn.GetGradeNames();
            // The same service the grade names come from, reused for creating and deleting names.
            this.Proxy = this.grdn.GetProxy;

            // GradeNameObj must be non-null before CanDeleteGradeName reads its Id and before
            // ReceiveGradeName, which registers only when it is set.
            this.NewGradeName();
            this.OK = new RelayCommand(() => { OkExecute(); }, CanOkExecute);
            this.Cancel = new RelayCommand(() => { CancelExecute(); });

            this.AddGradeNameCommand = new RelayCommand(AddGradeName, CanAddGradeName);
            this.ReadGradeNamesCommand = new RelayCommand(GetGradeNames);
            this.DeleteGradeNameCommand = new RelayCommand<GradeName>(DeleteGradeName, CanDeleteGradeName);

            this.SendGradeNameCommand = new RelayCommand<GradeName>(SendGradeName);

            ReceiveGradeName();

        }
        #endregion
        private void OkExecute()
        {
                  
            // Settings are saved before the notices, and only here; Cancel does not save them.
            _settings.Save();

            // The grade-name notice goes out before the switch, so the main view reloads its names
            // on the way back.
            this.SendGradeNameInformChange(this.ChangGradeName);
            Messenger.Default.Send<SimpleMessage>(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });

        }



        private bool CanOkExecute() { return _settings.Modified; }


        private void CancelExecute()
        {
           // Grade-name adds and deletes already reached the data service, so the notice is sent
           // on Cancel too.
           this.SendGradeNameInformChange(this.ChangGradeName);
           Messenger.Default.Send<SimpleMessage>(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });
        }


        public string Caption
        {
            get { return _settings.Caption; }
            // Each setter writes and notifies only when the value differs, so re-assigning the
            // same value does not raise PropertyChanged.
            set { if (_settings.Caption != value) { _settings.Caption = value; RaisePropertyChanged("Caption"); } }
        }
        public int FTop
        {
            get { return _settings.FTop; }
            set { if (_settings.FTop != value) { _settings.FTop = value; RaisePropertyChanged("FTop"); } }
        }
        public int FLeft
        {
            get { return _settings.FLeft; }
            set { if (_settings.FLeft != value) { _settings.FLeft = value; RaisePropertyChanged("FLeft"); } }
        }
        public int BTop
        {
            get { return _settings.BTop; }
            set { if (_settings.BTop != value) { _settings.BTop = value; RaisePropertyChanged("BTop"); } }
        }
       
        public int BLeft
        {
            get { return _settings.BLeft; }
            set { if (_settings.BLeft != value) { _settings.BLeft = value; RaisePropertyChanged("BLeft"); } }
        }

        public double FntTitleSize
        {
            get { return _settings.FntTitleSize; }

            set
            {
                // Returning early on an equal value avoids a needless notification.
                if (_settings.FntTitleSize == value) return;
                _settings.FntTitleSize = value;               
                RaisePropertyChanged("FntTitleSize");
             }
        }
        public double FntTextSize
        {
            get { return _settings.FntTextSize; }

            set
            {
                if (_settings.FntTextSize == value) return;
                _settings.FntTextSize = value;
                RaisePropertyChanged("FntTextSize");
            }
        }
        public double FntDataSize
        {
            get { return _settings.FntDataSize; }

            set
            {
                if (_settings.FntDataSize == value) return;
                _settings.FntDataSize = value;
                RaisePropertyChanged("FntDataSize");
            }
        }


        public FontFamily FntTitle
        {
            get { return _settings.FntTitle; }
            set { if (_settings.FntTitle != value) { _settings.FntTitle = value; RaisePropertyChanged("FntTitle"); } }
        }
        public FontFamily FntText
        {
            get { return _settings.FntText; }
            set { if (_settings.FntText != value) { _settings.FntText = value; RaisePropertyChanged("FntText"); } }
        }
        public FontFamily FntData
        {
            get { return _settings.FntData; }
            set { if (_settings.FntData != value) { _settings.FntData = value; RaisePropertyChanged("FntData"); } }
        }

        private GradeNameSingleton grdn;

       

        private ObservableCollection<GradeName> _GradeNames;
        public ObservableCollection<GradeName> GradeNames
        {
            get { return this._GradeNames; }

            set
            {
                this._GradeNames = value;
                RaisePropertyChanged("GradeNames");
            }
        }

        
        private GradeName _GradeNameObj;

   
        public GradeName GradeNameObj
        {
            get { return this._GradeNameObj; }

            set
            {
                this._GradeNameObj = value;
                RaisePropertyChanged("GradeNameObj");
            }
        }

        private string _NewGradeNameString;

        public string NewGradeNameString
        {
            get { return this._NewGradeNameString; }

            set
            {
                this._NewGradeNameString = value;
                RaisePropertyChanged("NewGradeNameString");
            }
        }

        private String _NewCourseNameString;


        /// <summary>
        /// DeleteGradeName uses this field directly rather than the Proxy property.
        /// </summary>
        private IDataService _serviceProxy;
        public IDataService Proxy
        {
            get { return this._serviceProxy; }

            set
            {
                this._serviceProxy = value;
                RaisePropertyChanged("Proxy");
            }
        }

        private bool ChangGradeName { get; set; }
       
        public ICommand OK { get; private set; }
        public ICommand Cancel { get; private set; }
        public ICommand SelectFontCommand { get; private set; }
        public ICommand Settings { get; private set; }

        private List<FontFamily> _TTFnames;
        public List<FontFamily> TTFnames
        {
            get { return this._TTFnames; }

            set
            {
                this._TTFnames = value;              
               
            }
        }

        public ICommand ComboSelectionChangedCommand { get; private set; }

        public ICommand AddGradeNameCommand { get; private set; }
        public ICommand DeleteGradeNameCommand { get; private set; }

        public RelayCommand<GradeName> SendGradeNameCommand { get; set; }
        public RelayCommand<Boolean> SendGradeNameInformCommand { get; set; }
        public RelayCommand ReadGradeNamesCommand { get; set; }


        #region restruct
        private void SendGradeName(GradeName spl)
        {

            // A null selection sends nothing. Otherwise this instance's own registration in
            // ReceiveGradeName picks the message up and sets GradeNameObj.
            if (spl != null)
            {
                GradeNameMessageCommunicator mescom = new GradeNameMessageCommunicator
                {
                    MesComGradeName = spl
                };
                Messenger.Default.Send<GradeNameMessageCommunicator>(mescom);
            }
        }
        private void SendGradeNameInformChange(Boolean change)
        {

            // Only true is ever sent. MainViewModel reacts to it by reloading grade names and
            // rebuilding its current certificate.
            if (change == true)
            {

                ChangeGradeNameMessageCommunicator mescom = new ChangeGradeNameMessageCommunicator
                {
                    ChangeGradeName = change
                };
                Messenger.Default.Send<ChangeGradeNameMessageCommunicator>(mescom);
            }
        }



        private void GetGradeNames()
        {
            using (new WpfWaitCursor())
            {
                // The existing collection is cleared and refilled in place, so bindings to it stay
                // attached.
                this.GradeNames.Clear();

                foreach (GradeName grd in Proxy.GetGradeNames())
                {
                    this.GradeNames.Add(grd);
                }
            }
        }

        private void ReceiveDataService()
        {
            
            
            // Takes the service carried by a DialogMessageCommunicator, which
            // MainViewModel.SendService broadcasts.
            Messenger.Default.Register<DialogMessageCommunicator>(
                     this,
                     (dpl) =>
                     {
                         this.Proxy = dpl.Srp;
                     }
                       );
            
        }

        private void ReceiveGradeName()
        {

            if (this.GradeNameObj != null)
            {
                Messenger.Default.Register<GradeNameMessageCommunicator>(
                            this,
                            (spl) =>
                            {
                                GradeNameObj = spl.MesComGradeName;
                            }
                            );

            }
        }

        private void NewGradeName()
        {

            // A blank name with Id 0, so CanDeleteGradeName stays false until a stored name is
            // selected.
            GradeName _Record = new GradeName
            {
                Id = 0,
                Name =NewGradeNameString
            };


            this.GradeNameObj = _Record;

        }

        private void AddGradeName()
        {

            GradeName _Record = new GradeName
            {
                Id = 0,
                Name = NewGradeNameString
            };


            this.GradeNameObj = _Record;

            // CreateGradeName returns the new Id. For example, 9 gives the record Id 9 and adds it
            // to the list, while 0 leaves the list unchanged.
            _Record.Id = Proxy.CreateGradeName(_Record);

            if (_Record.Id != 0)
            {
                this.GradeNames.Add(this.GradeNameObj);
            }


            // Clearing the text to null disables CanAddGradeName until something is typed again.
            NewGradeNameString = null;

            // The add message and the change flag follow whatever Id the service returned,
            // including 0.
            this.SendAddGradeName(this.GradeNameObj);
           
            this.ChangGradeName = true;

        }
        private void SendAddGradeName(GradeName spl)
        {

            if (spl != null)
            {
                AddGradeNameMessageCommunicator mescom = new AddGradeNameMessageCommunicator
                {
                    MesComGradeName = spl
                };
                Messenger.Default.Send<AddGradeNameMessageCommunicator>(mescom);
            }
        }

        private Boolean CanAddGradeName()
        {

            // Only null blocks adding; an empty string is accepted.
            if (NewGradeNameString != null) 
            { 
            return true; 
            }
            return false;
        }

        private void DeleteGradeName(GradeName obj)
        {

            // The argument is ignored and the selected GradeNameObj is acted on. A name with Id 0
            // is removed from the list but not sent to the service.
            if (this.GradeNameObj.Id != 0)
            {
                    this._serviceProxy.DeleteGradeName(this.GradeNameObj);
            }
            this.GradeNames.Remove(this.GradeNameObj);
            // MainViewModel receives this and drops every grade of its current certificate that
            // uses this name's Id.
            Messenger.Default.Send<DeleteGradeNameMessageCommunicator>(new DeleteGradeNameMessageCommunicator { MesComGradeName = this.GradeNameObj });

            // The selection is reset to a blank name, which disables delete again.
            this.NewGradeName();

            this.ChangGradeName = true;

        }

        private Boolean CanDeleteGradeName(GradeName obj)
        {

            if (this.GradeNameObj.Id == 0) return false;
            else return true;
        } 
        #endregion
    }

}
