using DashBar.Classes.modules.Settings;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DashBar.Classes
{
    /// <summary>
    /// The app settings and the licence, each kept by BinaryFormatter in its own file in a DashBar
    /// folder under the user's application data. With no file the defaults apply.
    /// </summary>
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        public MyAppSettings AppSettings { get; }
        public MyLicence MyLicence { get; set; }

        /// <summary>
        /// Only what SetLicence stored counts for IsLicensed, not the MyLicence property.
        /// </summary>
        MyLicence storedLicence;

        public Settings()
        {
            AppSettings = (MyAppSettings)load("settings.bin") ?? new MyAppSettings();
            storedLicence = (MyLicence)load("licence.bin");
            MyLicence = storedLicence;
        }

        static string pathOf(string file)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DashBar", file);
        }

        static object load(string file)
        {
            if (!File.Exists(pathOf(file)))
            {
                return null;
            }
            using (FileStream fs = File.OpenRead(pathOf(file)))
            {
                return new BinaryFormatter().Deserialize(fs);
            }
        }

        static void save(string file, object value)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pathOf(file)));
            using (FileStream fs = File.Create(pathOf(file)))
            {
                new BinaryFormatter().Serialize(fs, value);
            }
        }

        public void SaveSettings()
        {
            save("settings.bin", AppSettings);
        }

        /// <summary>
        /// null removes the stored licence.
        /// </summary>
        public void SetLicence(MyLicence licence)
        {
            if (licence == null)
            {
                File.Delete(pathOf("licence.bin"));
            }
            else
            {
                save("licence.bin", licence);
            }
            storedLicence = licence;
        }

        public bool IsLicensed()
        {
            return storedLicence != null;
        }
    }
}
