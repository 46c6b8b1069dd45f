/*
 * Bar button for one shortcut. Init shows the icon associated with the Shortcut path and sets
 * Label as the tooltip, and a click starts Shortcut as a process. These properties must be set
 * before Init, which addControl calls right after adding the widget.
 */
using DashBar.Classes.helpers;

using System.Windows;
using System.Windows.Controls;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Interaction logic for ShortcutControl.xaml
    /// </summary>
    public partial class ShortcutControl : UserControl, DashBar.Classes.controls.IBaseControl {
        public string Shortcut {
            get; set;
        }
        public string Icon {
            get; set;
        }
        public string Label {
            get; set;
        }
        public ShortcutControl () {
            InitializeComponent();
        }

        public void Tick () {
            
        }
        public void Init () {
            if (Shortcut != null) {
                // getImageFromIcon returns null for a path that is not an existing file, which
                // leaves the image empty.
                imgShortcut.Source = ShortcutModule.getImageFromIcon(Shortcut);

            }
            if (Label != null) {
                stck.ToolTip = Label;
            }
        }

        public void Dispose () {
            
        }

        private void Button_Click (object sender, RoutedEventArgs e) {
            if (Shortcut != null) {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(Shortcut) { CreateNoWindow = true });
            }
        }
    }
}
