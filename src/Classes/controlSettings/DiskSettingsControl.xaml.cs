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
        /// The check boxes bind two-way to showRemovable and showNetworkDrives; showSystemPartitions
        /// has none, since DiskModule.populate never reads it.
        /// </summary>
        public bool showNetworkDrives { get; set; }
        public bool showRemovable { get; set; }
        public bool showSystemPartitions { get; set; }

        public DiskSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DiskModule sets the flags after the constructor, so the bindings take their source here.
        /// </summary>
        public void Init()
        {
            this.DataContext = this;
        }

        /// <summary>
        /// No radio buttons exist in this control's markup.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
