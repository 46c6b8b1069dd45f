/*
 * Module for a single shortcut button whose target path, icon and label are public fields
 * persisted with the module. Init copies them into a new ShortcutControl and a new
 * ShortcutSettingsControl. saveSettings copies the edited values back, and they reach the button
 * at the next Init. getImageFromIcon turns a file's associated icon into a WPF image for the
 * button.
 */
using DashBar.Classes.controlSettings;

using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DashBar.Classes.modules {
    [Serializable]
    public class ShortcutModule : BaseModule {

        public string Shortcut;
        public string Icon;
        public string Label;

        public override string ToString () {
            return "Shortcut";
        }
        public override void Init () {
            base.Init();
            var c = new ShortcutControl();
            // These are set before addControl, because addControl runs the control's Init, which
            // reads them.
            c.Shortcut = Shortcut;
            c.Icon = Icon;
            c.Label = Label;

            addControl(c);
          
            
                var newSett = new ShortcutSettingsControl();
                newSett.Shortcut = Shortcut;
                newSett.Icon = Icon;
                newSett.Label = Label;


            
            setSettingsControl(newSett);

        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        static extern bool DeleteObject (IntPtr hObject);

        public static System.Windows.Media.ImageSource getImageFromIcon (string filename) {
            // Returns null for any path that is not an existing file, such as a bare program name
            // or a URL.
            if (!File.Exists(filename)) {
                return null;
            }
            // Uses the icon the shell associates with the file, so a document shows its handler's
            // icon. The copy is made from a GDI bitmap, which is deleted once copied.
            using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(filename))
            using (Bitmap bitmap = icon.ToBitmap()) {
                IntPtr hBitmap = bitmap.GetHbitmap();
                var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                   hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty,
                   BitmapSizeOptions.FromEmptyOptions());
                // The pixels are already copied into source, so the GDI bitmap handle can be
                // released here.
                DeleteObject(hBitmap);
                return source;
            }
        }

        public override void saveSettings () {
            Shortcut = (mySettingsControl as ShortcutSettingsControl).Shortcut;
            Icon = (mySettingsControl as ShortcutSettingsControl).Icon;
            Label = (mySettingsControl as ShortcutSettingsControl).Label;

        }

        public override string getDescription () {
            return "";

        }
    }
}
