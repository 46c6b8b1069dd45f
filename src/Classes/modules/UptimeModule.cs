/*
 * Module that puts one UptimeControl on the bar. It sets no settings control, its saveSettings is
 * empty, and its description is an empty string.
 */
using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public class UptimeModule : BaseModule {
        public override string ToString () {
            return "Uptime";
        }

        public bool showDays { get; set; }

        public override void Init () {
            base.Init();
            addControl(new DashBar.Classes.controls.UptimeControl());
        }



        public override void saveSettings () {

        }

        public override string getDescription () {
            return "";
        }
    }
}
