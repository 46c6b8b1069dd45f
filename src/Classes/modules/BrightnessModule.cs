/*
 * Module that puts one BrightnessControl on the bar, with no settings control and nothing to save.
 */
using System;

namespace DashBar.Classes.modules {
    [Serializable]
    class BrightnessModule : BaseModule {
        public override string ToString () {
            return "Brightness";
        }
        public override void Init () {
            base.Init();
            addControl(new BrightnessControl());
        }

        public override void saveSettings () {
        }

        public override string getDescription () {
            return "";
        }
    }
}
