/*
 * Module that puts one VolumeControl on the bar, with no settings control and nothing to save.
 */
using System;

namespace DashBar.Classes.modules {
    [Serializable]
    class VolumeModule : BaseModule {
        public override string ToString () {
            return "Volume";
        }
        public override void Init () {
            base.Init();

            addControl(new VolumeControl());
        }

        public override void saveSettings () {
        }

        public override string getDescription () {
            return "";
        }
    }
}
