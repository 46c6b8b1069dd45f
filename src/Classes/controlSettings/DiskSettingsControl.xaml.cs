using System.Windows;
using System.Windows.Controls;
using DashBar.Classes.controls;

namespace DashBar.Classes.controlSettings
{
    /// <summary>
    /// Interaction logic for DiskSettingsControl.xaml
    /// </summary>
    public partial class DiskSettingsControl : UserControl, IBaseSettingsControl
    {

        /// <summary>
        /// These flags are not read anywhere in this control.
        /// </summary>
        public bool showNetworkDrives { get; set; }
        public bool showRemovable { get; set; }
        public bool showSystemPartitions { get; set; }

        public DiskSettingsControl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            
        }

        /// <summary>
        /// No radio buttons exist in this control's markup.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
