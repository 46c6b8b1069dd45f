/*
 * Settings panel for a shortcut's target path, icon path and label. Init copies the three
 * properties into their text boxes and previews the target's icon. Each browse button writes the
 * chosen file to both its text box and its property, but only the target browse refreshes the
 * preview.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using DashBar.Classes.controls;
using DashBar.Classes.modules;
using Microsoft.Win32;

namespace DashBar.Classes.controlSettings
{
    /// <summary>
    /// Interaction logic for ShortcutSettingsControl.xaml
    /// </summary>
    public partial class ShortcutSettingsControl : UserControl, IBaseSettingsControl
    {

        public string Shortcut { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }

        public ShortcutSettingsControl()
        {
            InitializeComponent();
            // Makes this control the binding source for everything inside stkShortcut.
            this.stkShortcut.DataContext = this;
        }

        public void Init()
        {
            txtShortcut.Text = Shortcut;
            txtIcon.Text = Icon;
            txtLabel.Text = Label;
            // The preview comes from the target file, not from Icon, and is skipped when no target
            // is set.
            if (this.Shortcut != null)
            {
                this.imgIcon.Source = ShortcutModule.getImageFromIcon(this.Shortcut);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            bool? res = ofd.ShowDialog();
            // ShowDialog returns false or null when the user cancels, and nothing changes then.
            if (res.HasValue && res.Value)
            {
                string val = ofd.FileName;
                this.txtShortcut.Text = val;
                this.Shortcut = val;
                this.imgIcon.Source = ShortcutModule.getImageFromIcon(val);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            bool? res = ofd.ShowDialog();
            if (res.HasValue && res.Value)
            {
                string val = ofd.FileName;
                this.txtIcon.Text = val;
                this.Icon = val;
            }
        }
    }
}
