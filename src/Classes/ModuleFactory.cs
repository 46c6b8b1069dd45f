using DashBar.Classes.modules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DashBar.Classes
{
    /// <summary>
    /// The modules that can be put on the bar, listed and made by their ToString() names.
    /// </summary>
    public static class ModuleFactory
    {
        static readonly Func<BaseModule>[] modules =
        {
            () => new ProcessorModule(),
            () => new CpuFreqModule(),
            () => new MemoryModule(),
            () => new DiskModule(),
            () => new DUModule(),
            () => new BatteryModule(),
            () => new VolumeModule(),
            () => new BrightnessModule(),
            () => new UptimeModule(),
            () => new KeyboardLockModule(),
            () => new ShortcutModule(),
            () => new LockLidModule()
        };

        public static List<string> AvailableModules
        {
            get { return modules.Select(m => m().ToString()).ToList(); }
        }

        /// <summary>
        /// A new module of that name, not yet Init.
        /// </summary>
        public static BaseModule getControl(string name)
        {
            return modules.Select(m => m()).First(m => m.ToString() == name);
        }
    }
}
