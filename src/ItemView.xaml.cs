/*
 * User control whose grade-name grid is filled from the shared GradeNameSingleton and refilled
 * when an add, change or delete grade-name message arrives on the default messenger. Each handler
 * ignores the message contents and reassigns ItemsSource from GetGradeNames, so the grid shows the
 * singleton's current list rather than applying the message itself.
 */
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using CertifSpec.Singleton;
using CertifSpec.MessageInfrastructure;

namespace CertifSpec
{
	public partial class ItemView : UserControl
	{
		/// <summary>
		/// Kept so that the three message handlers read from the same instance.
		/// </summary>
		GradeNameSingleton grdn;
		public ItemView()
		{
			InitializeComponent();
            grdn = GradeNameSingleton.Instance();
            dgr_GradeName.ItemsSource = grdn.GetGradeNames();
            ReceiveAddGradeName();
            ReceiveDeleteGradeName();
            ReceiveChangeGradeName();
        }
        void ReceiveAddGradeName()
        {
            Messenger.Default.Register<AddGradeNameMessageCommunicator>(this, (spl) => {
                dgr_GradeName.ItemsSource = grdn.GetGradeNames();
            });
        }
        void ReceiveChangeGradeName()
        {
            Messenger.Default.Register<ChangeGradeNameMessageCommunicator>(this, (spl) => {
                dgr_GradeName.ItemsSource = grdn.GetGradeNames();
            });
        }
        void ReceiveDeleteGradeName()
        {
            Messenger.Default.Register<DeleteGradeNameMessageCommunicator>(this, (col) => {
                dgr_GradeName.ItemsSource = grdn.GetGradeNames();
            });
        }
    }
}
