/*
 * Shows activity and capacity for one drive letter. Init creates a LogicalDisk % Disk Time counter
 * for the drive and sets the label. Each Tick colours the usage box by comparing the sample with
 * the highest value seen so far, and every 60th Tick, starting with the first, rebuilds the
 * capacity tooltip, which also resizes the capacity bar. The context menu can eject the drive or
 * open it in the shell.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using DashBar.Classes.helpers;

namespace DashBar.Classes.controls
{
    /// <summary>
    /// Interaction logic for DiskControl.xaml
    /// </summary>
    public partial class DiskControl : UserControl, IBaseControl
    {
        /// <summary>
        /// Samples the LogicalDisk "% Disk Time" counter for this drive.
        /// </summary>
        PerformanceCounter diskCounter;

        /// <summary>
        /// Highest sample seen. It starts at 1, so early zero readings are not shown as high, and
        /// it never decreases.
        /// </summary>
        private float maxValue = 1f;

        /// <summary>
        /// the selected drive letter ex. C
        /// </summary>
        public string Disk { get; set; }

        public DiskControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any read failure returns 0, which Tick then shows as low.
        /// </summary>
        public float getDiskCounter()
        {
            try
            {
                return diskCounter.NextValue();
            }
            catch (Exception e)
            {

            }
            return 0;
        }

        /// <summary>
        /// Returns a friendly version of total drive size
        /// </summary>
        /// <param name="tot">total drive size from DriveInfo</param>
        /// <returns>Friendly string</returns>
        static string FriendlyFormatSize(long tot)
        {
            // Integer division runs before the conversion to decimal, so the bytes under 1 KB are
            // dropped: 1536 becomes 1 KB, not 1.5.
            decimal size = tot / 1024;

            if (size < 1000)
                return ((Math.Round(size, 2) + "KB"));

            size = size / 1024;

            if (size < 1000)
                return ((Math.Round(size, 2) + "MB"));

            size = size / 1024;

            if (size < 1000)
                return ((Math.Round(size, 2) + "GB"));

            size = size / 1024;

            if (size < 1000)
                return ((Math.Round(size, 2) + "TB"));

            // Sizes of 1000 TB or more fall through and are shown as raw bytes.
            return (tot + "B");
        }


        private string tooltip(string disk)
        {
            DriveInfo drive = new DriveInfo(disk + ":");
            if (!drive.IsReady)
            {
                return "Drive not ready";
            }

            string volumeLabel = drive.VolumeLabel + " " + disk + ":";
            string freeBytes = " " + FriendlyFormatSize(drive.TotalFreeSpace);
            string totalSize = FriendlyFormatSize(drive.TotalSize);
            double freePercent = ((double)drive.TotalFreeSpace / drive.TotalSize) * 100;
            string percent = Math.Round(freePercent) + "%";

            // The capacity box is 16 units tall when full and shows the used share: 25% free gives
            // 16 - 4 = 12.
            this.boxCapacity.Height = 16 - 16 * freePercent / 100;

            return volumeLabel + "\n" + percent + " free \n" + freeBytes + " / " + totalSize;
        }

        int count = 0;

        public void Tick()
        {
            if (count == 0)
            {
                stck.ToolTip = tooltip(Disk);
            }
            // count cycles from 0 to 59, so the tooltip is rebuilt on the first Tick and then
            // every 60 Ticks.
            count = (count + 1) % 60;
            var val = getDiskCounter();
            maxValue = Math.Max(maxValue, val);
            // With maxValue at 40, a sample of 36 or more is high, 20 or more is medium, and
            // anything below 20 is low.
            if (val >= maxValue * 0.9)
            {
                boxUsage.Fill = (Brush)Application.Current.Resources["ModuleDiskHigh"];

            }
            else if (val >= maxValue * 0.5)
            {
                boxUsage.Fill = (Brush)Application.Current.Resources["ModuleDiskMedium"];

            }
            else
            {
                boxUsage.Fill = (Brush)Application.Current.Resources["ModuleDiskLow"];

            }

            boxUsage.Fill.Opacity = 0.8;
        }

        public void Init()
        {
            diskCounter = new PerformanceCounter();

            diskCounter.CategoryName = "LogicalDisk";
            diskCounter.CounterName = "% Disk Time";
            diskCounter.InstanceName = this.Disk + ":";

            this.lblDrive.Text = Disk;
            stck.ToolTip = "Loading...";

        }

        public void Dispose()
        {
            diskCounter.Dispose();
        }

        /// <summary>
        /// Opening the tooltip rebuilds it, so hovering shows current free space between the
        /// periodic refreshes.
        /// </summary>
        private void boxUsage_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            this.stck.ToolTip = tooltip(Disk);
        }

        private void MenuItemEject_OnClick(object sender, RoutedEventArgs e)
        {
            // Ejection runs only after Yes, and any exception is reported with the drive letter.
            if (MessageBox.Show("Are you sure?", "Eject", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                try
                {
                    RemoveDriveTools.RemoveDrive(Disk + ":");
                }
                catch (Exception ex)
                { MessageBox.Show("Unable to eject " + Disk); }
            }
        }

        private void MenuItemExplore_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starting a root path such as C:\ opens it in the shell, and any failure is
                // ignored.
                Process.Start(this.Disk + ":\\");
            }
            catch (Exception ex) { }
        }
    }
}
