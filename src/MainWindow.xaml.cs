/*
 * The main window, which only loads its XAML-defined layout when constructed.
 */
using System.Windows;

namespace CertifSpec
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }
    }
}
