/*
 * Shows system uptime as days, hours and minutes, plus seconds when showSeconds is set, read each
 * Tick from the System Up Time counter that Init creates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace DashBar.Classes.controls
{
    /// <summary>
    /// Interaction logic for UptimeControl.xaml
    /// </summary>
    public partial class UptimeControl : UserControl, IBaseControl
    {

        PerformanceCounter upTime;

        public bool showSeconds = true;

        public UptimeControl()
        {
            InitializeComponent();
        }

        public void Tick()
        {
            TimeSpan t = TimeSpan.FromSeconds(upTime.NextValue());
            if (showSeconds)
            {
                // For 93,784 seconds this gives 1d 02:03:04; days are not padded.
                txtUptime.Text = string.Format("{0}d {1:D2}:{2:D2}:{3:D2}",t.Days,t.Hours,t.Minutes,t.Seconds);
            }
            else
            {
                txtUptime.Text = string.Format("{0}d {1:D2}:{2:D2}", t.Days, t.Hours, t.Minutes);
            }
        }

        public void Init()
        {
            upTime = new PerformanceCounter("System", "System Up Time");

            // Takes a first sample, because the first NextValue can return 0, so that the first
            // Tick shows real uptime.
            upTime.NextValue();
        }

        public void Dispose()
        {
            upTime.Dispose();
        }
    }
}
