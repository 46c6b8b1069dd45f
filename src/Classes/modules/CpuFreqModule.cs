/*
 * Module that puts one CpuFreqControl on the bar. It has no settings control, saveSettings is
 * empty, and getDescription returns an empty string.
 */
using DashBar.Classes.helpers;

using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public class CpuFreqModule : BaseModule {
        public override string ToString () {
            return "Cpu Frequency";
        }
        public override void Init () {
            base.Init();

            addControl(new CpuFreqControl());


        }

        public override void saveSettings () {
        }

        public override string getDescription () {
            return "";
        }
    }
}
