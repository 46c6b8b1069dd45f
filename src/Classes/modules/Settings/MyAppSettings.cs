using LogicNP.ShellObjects;

using System;
using System.Collections.ObjectModel;

namespace DashBar.Classes.modules.Settings {
    /// <summary>
    /// Saved whole with the modules in order; a new install docks at the top of the primary screen
    /// with the Default skin and no modules.
    /// </summary>
    [Serializable]
    public class MyAppSettings {
        public DockingEdges Edge { get; set; } = DockingEdges.Top;
        public bool Dock { get; set; } = true;
        public bool StartWindows { get; set; }
        public bool CheckUpdates { get; set; }
        public string Skin { get; set; } = "Default";
        /// <summary>
        /// Device name of the monitor; none means the primary screen.
        /// </summary>
        public string Screen { get; set; }
        public ObservableCollection<BaseModule> Modules { get; set; } = new ObservableCollection<BaseModule>();
    }
}
