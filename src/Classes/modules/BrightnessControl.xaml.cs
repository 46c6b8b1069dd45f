using System;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Interaction logic for BrightnessControl.xaml
    /// </summary>
    public partial class BrightnessControl : UserControl, DashBar.Classes.controls.IBaseControl {
        /// <summary>
        /// WMI classes of the built-in display: one to read its brightness, one to set it.
        /// </summary>
        ManagementObjectSearcher brightness, methods;

        public BrightnessControl () {
            InitializeComponent();
        }

        /// <summary>
        /// Brightness is a percentage, 0 to 100, the scale of the slider.
        /// </summary>
        private int getBrightness () {
            ManagementObject monitor = brightness.Get().Cast<ManagementObject>().First();
            return Convert.ToInt32(monitor["CurrentBrightness"]);
        }

        /// <summary>
        /// Sets every display that takes it; failures to set it are ignored.
        /// </summary>
        private void sldBrightness_ValueChanged (object sender, RoutedPropertyChangedEventArgs<double> e) {
            try {
                foreach (ManagementObject monitor in methods.Get()) {
                    monitor.InvokeMethod("WmiSetBrightness", new object[] { (uint)1, (byte)e.NewValue });
                }
            } catch (Exception) {

            }
        }

        /// <summary>
        /// Polls each tick, so changes made outside the bar show here too.
        /// </summary>
        public void Tick () {
            sldBrightness.Value = getBrightness();
        }

        public void Init () {
            brightness = new ManagementObjectSearcher("root\\WMI", "SELECT CurrentBrightness FROM WmiMonitorBrightness");
            methods = new ManagementObjectSearcher("root\\WMI", "SELECT * FROM WmiMonitorBrightnessMethods");
            sldBrightness.Value = getBrightness();
        }

        public void Dispose () {
            brightness.Dispose();
            methods.Dispose();
        }
    }
}
