/*
 * Dialog that lists the factory's module names. Its button stores the selected name and closes the
 * window, and getModule then returns that name, or null if nothing was selected or the window was
 * closed another way.
 */
using DashBar.Classes;
using System.Windows;
using System.Windows.Controls;

namespace DashBar
{
    /// <summary>
    /// Interaction logic for ModuleSelector.xaml
    /// </summary>
    public partial class ModuleSelector : Window
    {
        string selectedModule;
        public ModuleSelector()
        {
            InitializeComponent();
            lstModules.ItemsSource = ModuleFactory.AvailableModules;
            
        }

        internal string getModule()
        {
            return selectedModule;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            selectedModule = lstModules.SelectedItem as string;
            this.Close();
        }
    }
}
