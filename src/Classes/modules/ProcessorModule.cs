/*
 * Module that puts one ProcessorControl on the bar, with no settings control. saveSettings is
 * empty and getDescription returns an empty string.
 */
using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public class ProcessorModule : BaseModule {
        public override string ToString () {
            return "Processor";
        }

        public bool Combine { get; set; }
        public int pID { get; set; }

        public override void Init () {
            base.Init();
            addControl(new ProcessorControl());
        }



        public override void saveSettings () {

        }

        public override string getDescription () {
            return "";
        }
    }
}
