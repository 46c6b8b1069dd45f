/*
 * Module that puts one KeyboardLockControl on the bar; it has no settings control, nothing to save
 * and an empty description.
 */
using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public class KeyboardLockModule : BaseModule {
        public override string ToString () {
            return "KeyboardLock";
        }



        public override void Init () {
            base.Init();
            addControl(new DashBar.Classes.controls.KeyboardLockControl());
        }



        public override void saveSettings () {

        }

        public override string getDescription () {
            return "";
        }
    }
}
