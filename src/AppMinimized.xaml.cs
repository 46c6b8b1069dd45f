/*
 * Small window shown while the main bar is hidden. It sits at the top-left of the work area, or at
 * its bottom when the saved edge is Bottom, and its button brings the main bar back.
 */
using System.Windows;
using System.Windows.Controls;
using LogicNP.ShellObjects;

namespace DashBar
{
    /// <summary>
    /// Interaction logic for AppMinimized.xaml
    /// </summary>
    public partial class AppMinimized : Window
    {
        ShellAppBarWPF shlAppBar = new ShellAppBarWPF();
        public AppMinimized()
        {
            InitializeComponent();
            this.Left = 0;
            this.Top = 0;
            if (DashBar.Classes.Settings.Instance.AppSettings .Edge == DockingEdges.Bottom)
            {
                Rect workingArea = SystemParameters.WorkArea;
                this.Top = (workingArea.Bottom - this.Height);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Undoes hideBar: the bar is shown and docked again, this window closes, and the
            // module timer that hideBar stopped is restarted.
            MainWindow.myMainWindow.Visibility = Visibility.Visible;
            MainWindow.myMainWindow.resetDocking();
            shlAppBar.DockingEdge = DockingEdges.None;
            Close();
            MainWindow.myMainWindow.dispatcherTimer.Start();
        }
    }
}
