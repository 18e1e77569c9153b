/*
 * Hand-written entry point: Main builds the App, points its startup URI at MainWindow.xaml, then
 * Run blocks in the message loop until shutdown.
 */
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
            this.StartupUri = new Uri("MainWindow.xaml", UriKind.Relative);
        }

        [DebuggerNonUserCode()]
        [STAThread()]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
