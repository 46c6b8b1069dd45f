/*
 * Settings panel for choosing a network interface. Init fills the combo box with the instance
 * names of the Network Interface performance counter category and preselects Interface when it is
 * set. Each selection change writes the chosen name back to Interface.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using DashBar.Classes.controls;

namespace DashBar.Classes.controlSettings
{
    /// <summary>
    /// Interaction logic for DUMeterSettingsControl.xaml
    /// </summary>
    public partial class DUMeterSettingsControl : UserControl, IBaseSettingsControl
    {
        public string Interface { get; set; }

        public DUMeterSettingsControl()
        {
            InitializeComponent();
        }

        private void lstIF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared, so Interface can become null
            // here.
            this.Interface = (sender as ComboBox).SelectedItem as string;
        }

        public void Init()
        {

            var cat = new PerformanceCounterCategory("Network Interface");
            this.lstIF.ItemsSource = cat.GetInstanceNames();
            if (this.Interface != null)
            {
                this.lstIF.SelectedItem = this.Interface;
            }

        }
    }
}
