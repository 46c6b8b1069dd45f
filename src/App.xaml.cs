/*
 * Stops a second copy at startup: if another process with the same name is running, it shows a
 * message and shuts down before the base startup runs.
 */
using System.Windows;

namespace DashBar
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override async void OnStartup(StartupEventArgs e)
        {
            // The returned array includes this process, so a length above one means another
            // process with this name exists.
            if (System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                System.Windows.MessageBox.Show("Application is already running."); 
                Application.Current.Shutdown();
                return;
            }
            base.OnStartup(e);
        }
    }
}
