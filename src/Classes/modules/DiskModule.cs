/*
 * Module that shows one DiskControl per drive. Fixed drives always appear, removable and network
 * drives appear when their flags are set, and partitions labelled System Reserved never appear.
 * Init takes a snapshot of the drives and builds the widgets. Tick rebuilds them when the number
 * of drives changes, so flags changed by saveSettings take effect on the next Init or on such a
 * change.
 */
using DashBar.Classes.controlSettings;
using DashBar.Classes.controls;

using System;
using System.IO;
using System.Text.RegularExpressions;

namespace DashBar.Classes.modules {
    [Serializable]
    public class DiskModule : BaseModule {
        /// <summary>
        /// Snapshot from the last build; Tick compares only its length with a fresh list.
        /// </summary>
        DriveInfo[] allDrives;
        public override string ToString () {
            return "Disk";
        }

        public bool showNetworkDrives { get; set; }
        public bool showRemovable { get; set; }
        public bool showSystemPartitions { get; set; }

        public override void Init () {
            base.Init();
            allDrives = DriveInfo.GetDrives();
            populate(allDrives);
            
                DiskSettingsControl s = new DiskSettingsControl();
                s.showRemovable = this.showRemovable;
                s.showNetworkDrives = this.showNetworkDrives;
                s.showSystemPartitions = this.showSystemPartitions;
                setSettingsControl(s);


        }

        private void populate (DriveInfo[] drives) {
            clearControls();
            foreach (DriveInfo d in drives) {
                if ((d.DriveType == DriveType.Removable && showRemovable) ||
                    (d.DriveType == DriveType.Fixed) ||
                    ((d.DriveType == DriveType.Network) && showNetworkDrives)) {
                        // Partitions labelled "System Reserved" are skipped whatever the settings
                        // say; a drive that is not ready has no label to read and is shown.
                        if (!d.IsReady || !d.VolumeLabel.Equals("System Reserved")) {
                            DiskControl b = new DiskControl();
                        b.Disk = d.Name;
                        // Strips everything but letters from the drive root, so C:\ becomes C.
                        Regex rgx = new Regex("[^a-zA-Z]");
                        b.Disk = rgx.Replace(b.Disk, "");
                        addControl(b);
                    }
                }
            }
        }

        /// <summary>
        /// The existing widgets tick first, and a rebuild replaces them afterwards. A swap that
        /// keeps the count the same, such as one USB stick for another, leaves the widgets as they
        /// were.
        /// </summary>
        public override void Tick () {
            base.Tick();
            DriveInfo[] dTemp = DriveInfo.GetDrives();
            if (dTemp.Length != allDrives.Length) {
                allDrives = dTemp;
                populate(dTemp);
            }
        }

        public override void saveSettings () {
            showNetworkDrives=(mySettingsControl as DiskSettingsControl).showNetworkDrives;
            showRemovable = (mySettingsControl as DiskSettingsControl).showRemovable;
            showSystemPartitions = (mySettingsControl as DiskSettingsControl).showSystemPartitions;




        }

        public override string getDescription () {
            return "";
        }
    }
}
