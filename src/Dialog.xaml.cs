/*
 * Window that creates a view model from the given type, shows it in the item control and takes its
 * title from it. It closes itself when a SwitchToMain SimpleMessage arrives on the default
 * messenger.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System.Windows.Markup;
using GalaSoft.MvvmLight;
using CertifSpec.ViewModel;
using CertifSpec.MessageInfrastructure;

namespace CertifSpec
{
	public partial class Dialog : Window
	{
		public Dialog(Type vmType)
		{
			InitializeComponent();
			Messenger.Default.Register<SimpleMessage>(this, ConsumeMessage);

			var vm = Activator.CreateInstance(vmType) as ViewModelBase;
			item.Content = vm;
			this.Title = vm.DisplayName();
			// Cleanup runs on every close, including closes caused by a SwitchToMain message.
			this.Closed += (s, e) => vm.Cleanup();
		}

		private void ConsumeMessage(SimpleMessage message)
		{
			if (message.Type == SimpleMessage.MessageType.SwitchToMain)
				ExecuteMainWindowCommand();
		}

		private void ExecuteMainWindowCommand()
		{
			Close();
		}
	}
}
