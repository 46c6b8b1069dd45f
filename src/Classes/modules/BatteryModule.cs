/*
 * Module that puts one BatteryControl on the bar. It sets no settings control, so
 * getSettingsControl returns null and saveSettings has nothing to copy.
 */
using DashBar.Classes.controls;

using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public class BatteryModule : BaseModule {
        public override string ToString () {
            return "Battery";
        }

        public bool Combine { get; set; }
        public int pID { get; set; }

        public override void Init () {
            base.Init();
            addControl(new BatteryControl());
        }



        public override void saveSettings () {

        }

        public override string getDescription () {
            return "";
        }
    }
}
