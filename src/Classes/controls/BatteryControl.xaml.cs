/*
 * Shows battery charge as a percentage and an icon, refreshed on each Tick from the Windows Forms
 * PowerStatus. On battery power the text also carries the remaining time and the icon follows the
 * charge level. On mains power it shows a plug icon and a charging tooltip instead. Init must run
 * before getBatteryCounter or Dispose, because both use the counter it creates.
 */
using DashBar.Classes.helpers;

using System;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DashBar.Classes.controls {
    /// <summary>
    /// Interaction logic for BatteryControl.xaml
    /// </summary>
    public partial class BatteryControl : UserControl, IBaseControl {
        PerformanceCounter batteryCounter;
        public BatteryControl () {
            InitializeComponent();
        }

        public void Init () {
            // This counter is only read by getBatteryCounter; Tick uses
            // SystemInformation.PowerStatus instead.
            batteryCounter = new PerformanceCounter();

            batteryCounter.CategoryName = "BatteryStatus";
            batteryCounter.CounterName = "Remaining Capacity";
            batteryCounter.InstanceName = "<All Instances>";

        }

        public void Tick () {
            bool charging = System.Windows.Forms.SystemInformation.PowerStatus.PowerLineStatus == System.Windows.Forms.PowerLineStatus.Online;

            // BatteryLifePercent is a fraction of one, so 0.456 becomes 46.
            int battPercent = (int)Math.Round(System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifePercent * 100);
            txtLevel.Text =battPercent+ "%";
            if (!charging) {
                // BatteryLifeRemaining is in seconds, and the minutes are not zero-padded: 3900 s
                // shows as 1:5.
                TimeSpan t = new TimeSpan(0, 0, System.Windows.Forms.SystemInformation.PowerStatus.BatteryLifeRemaining);
                txtLevel.ToolTip = t.Hours + ":" + t.Minutes;
                txtLevel.Text += "   " + t.Hours + ":" + t.Minutes;
                // Exactly 100 uses the charge icon, 61 to 99 the full icon, 31 to 60 the half
                // icon, and 30 or less the low icon. Each branch returns, so only one icon is set.
                if (battPercent == 100) {
                    img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/battery_charge.png"));
                    return;
                }
                if (battPercent >60) {
                    img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/battery_full.png"));
                    return;
                }
                if (battPercent > 30) {
                    img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/battery_half.png"));
                    return;
                }
                img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/battery_low.png"));
            }else {
                txtLevel.ToolTip = "Charging ...";
                img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/battery_plug.png"));
            }
        }
        public int getBatteryCounter () {
            return (int)batteryCounter.NextValue();
        }

        public void Dispose()
        {
            batteryCounter.Dispose();
        }
    }
}
