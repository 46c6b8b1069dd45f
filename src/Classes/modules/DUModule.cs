/*
 * Module for a DUControl bound to the network interface named by Interface, with a
 * DUMeterSettingsControl that edits that name.
 */
using DashBar.Classes.controlSettings;
using DashBar.Classes.controls;

using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public  class DUModule : BaseModule {
        public string Interface { get; set; }
        public override string ToString () {
            return "DU Meter";
        }

        /// <summary>
        /// The new name reaches the widget only when Init runs again, because Init copies it into a
        /// fresh DUControl.
        /// </summary>
        public override void saveSettings () {
            Interface = (mySettingsControl as DUMeterSettingsControl).Interface;
           

        }

        public override void Init () {
            base.Init();

            DUControl a = new DUControl();
            a.Interface = Interface;

            addControl(a);
            var newSett = new DUMeterSettingsControl();

            newSett.Interface = Interface;
            setSettingsControl(newSett);
        }

        public override string getDescription () {
            return "";
        }
    }
}
