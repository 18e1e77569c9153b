using System;
using System.Diagnostics;
using System.Windows;

namespace WpfApplication1
{
    public partial class App : Application
    {
        [DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }

        [DebuggerNonUserCode()]
        [STAThread()]
        public static void Main()
        {
            // WPF needs an STA thread. InitializeComponent sets the startup window before Run
            // starts the message loop.
            WpfApplication1.App app = new WpfApplication1.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
