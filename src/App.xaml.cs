/*
 * Sets up the MVVM Light dispatcher helper once, before the application type is first used.
 */
using System.Windows;
using GalaSoft.MvvmLight.Threading;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Media.Animation;

namespace CertifSpec
{
	public partial class App : Application
	{
		static App()
		{
			DispatcherHelper.Initialize();
		}
	}
}
