using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DashBar.Classes;
using DashBar.Classes.modules;
using DashBar.Classes.modules.Settings;
using LogicNP.ShellObjects;
using Xunit;

namespace DashBar.Tests
{
    /// <summary>
    /// Each test gets its own application-data folder, which on Linux follows XDG_CONFIG_HOME and
    /// must exist, or .NET names no folder.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        readonly string appData = Path.Combine(Path.GetTempPath(), "dashbar-" + Guid.NewGuid());

        public SettingsTests()
        {
            Directory.CreateDirectory(appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        }

        public void Dispose()
        {
            Directory.Delete(appData, true);
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            Settings first = new Settings();
            MyAppSettings s = first.AppSettings;
            Assert.Equal(DockingEdges.Top, s.Edge);
            Assert.True(s.Dock);
            Assert.Equal("Default", s.Skin);
            Assert.Null(s.Screen);
            Assert.Empty(s.Modules);

            Assert.Equal(new[] { "Processor", "Cpu Frequency", "Memory", "Disk", "DU Meter", "Battery", "Volume",
                "Brightness", "Uptime", "KeyboardLock", "Shortcut", "Lock on Lid" }, ModuleFactory.AvailableModules);
            foreach (string name in ModuleFactory.AvailableModules)
            {
                s.Modules.Add(ModuleFactory.getControl(name));
            }
            s.Modules.OfType<DUModule>().Single().Interface = "Ethernet [1]";
            s.Modules.OfType<MemoryModule>().Single().showFree = true;
            DiskModule disk = s.Modules.OfType<DiskModule>().Single();
            disk.showRemovable = true;
            disk.showNetworkDrives = true;
            ShortcutModule shortcut = s.Modules.OfType<ShortcutModule>().Single();
            shortcut.Shortcut = @"C:\Windows\notepad.exe";
            shortcut.Label = "Notes";
            s.Edge = DockingEdges.Bottom;
            s.Dock = false;
            s.StartWindows = true;
            s.CheckUpdates = true;
            s.Skin = "Dark";
            s.Screen = @"\\.\DISPLAY2";
            first.SaveSettings();

            MyAppSettings loaded = new Settings().AppSettings;
            Assert.Equal(ModuleFactory.AvailableModules, loaded.Modules.Select(m => m.ToString()));
            Assert.Equal("Ethernet [1]", loaded.Modules.OfType<DUModule>().Single().Interface);
            Assert.True(loaded.Modules.OfType<MemoryModule>().Single().showFree);
            Assert.True(loaded.Modules.OfType<DiskModule>().Single().showRemovable);
            Assert.True(loaded.Modules.OfType<DiskModule>().Single().showNetworkDrives);
            Assert.Equal(@"C:\Windows\notepad.exe", loaded.Modules.OfType<ShortcutModule>().Single().Shortcut);
            Assert.Equal("Notes", loaded.Modules.OfType<ShortcutModule>().Single().Label);
            Assert.Equal(DockingEdges.Bottom, loaded.Edge);
            Assert.False(loaded.Dock);
            Assert.True(loaded.StartWindows);
            Assert.True(loaded.CheckUpdates);
            Assert.Equal("Dark", loaded.Skin);
            Assert.Equal(@"\\.\DISPLAY2", loaded.Screen);
        }

        [Fact]
        public void OnlyAStoredLicenceCounts()
        {
            Settings settings = new Settings();
            Assert.False(settings.IsLicensed());
            settings.MyLicence = new MyLicence("serial", "serial");
            Assert.False(settings.IsLicensed());

            settings.SetLicence(settings.MyLicence);
            Assert.True(settings.IsLicensed());
            Settings restarted = new Settings();
            Assert.True(restarted.IsLicensed());

            restarted.SetLicence(null);
            Assert.False(restarted.IsLicensed());
            Assert.False(new Settings().IsLicensed());
        }

        [Fact]
        public void TheDefaultSkinShipsBesideTheProgramWithEveryKey()
        {
            string program = Path.GetDirectoryName(typeof(Settings).Assembly.Location);
            string theme = Path.Combine(program, "Themes", new Settings().AppSettings.Skin, "Main.xaml");
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var keys = XDocument.Load(theme).Root.Elements().Select(e => (string)e.Attribute(x + "Key"));
            foreach (string key in new[] { "GraphColor", "TextColor", "TextErrorColor", "ModuleDiskHigh", "ModuleDiskMedium", "ModuleDiskLow" })
            {
                Assert.Contains(key, keys);
            }
        }
    }
}
