/*
 * Module for a MemoryControl whose ShowFree flag comes from the persisted showFree, with a
 * MemorySettingsControl that edits that flag.
 */
using DashBar.Classes.controlSettings;
using DashBar.Classes.controls;

using System;

namespace DashBar.Classes.modules {
    [Serializable]
    public  class MemoryModule : BaseModule {
        public override string ToString () {
            return "Memory";
        }
        public bool showFree { get; set; }
        public override void Init () {
            base.Init();
            MemoryControl a = new MemoryControl();
            a.ShowFree = showFree;
            addControl(a);
            var newSett = new MemorySettingsControl();
           
            newSett.ShowFree = showFree;
            setSettingsControl(newSett);
      
        }

        /// <summary>
        /// Only updates the persisted flag; the widget shows the new choice after the next Init
        /// builds a fresh control.
        /// </summary>
        public override void saveSettings () {
            showFree = (mySettingsControl as MemorySettingsControl).ShowFree;
            
        }

        public override string getDescription () {
            return "";
        }
    }
}
