/*
 * Settings dialog that copies the stored app settings into its controls when opened and writes
 * them back only on OK. Installed modules are edited in a local observable copy of the module
 * list, which the list box shows and which add, remove and move act on. OK first creates or
 * deletes the startup shortcut, then stores that copy and the other choices, saves each module's
 * own settings, and has the main window redock, reapply the skin and rebuild its modules. A serial
 * entered in the licence panel is posted to a web backend, and the reply decides whether a licence
 * is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Shapes;
using DashBar.Classes;
using DashBar.Classes.modules;
using DashBar.Classes.modules.Settings;
using LogicNP.ShellObjects;
using System.Net;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;

namespace DashBar
{
    /// <summary>
    /// Interaction logic for ConfigNew.xaml
    /// </summary>
    public partial class ConfigNew : System.Windows.Window
    {
        /// <summary>
        /// Working copy of the installed modules. Adding, removing and reordering change only this
        /// collection until saveSettings assigns it to the settings, so Cancel leaves the stored
        /// list's membership and order as they were.
        /// </summary>
        private ObservableCollection<BaseModule> list;
  
        public ConfigNew()
        {
            InitializeComponent();
            // The skin and monitor boxes are filled before loadSettings runs, so the stored skin
            // and screen can be selected among their items.
            fillTree();
            fillSkins();
            fillMonitors();
            list = new ObservableCollection<BaseModule>(Settings.Instance.AppSettings.Modules);
            this.lstInstalledModules.ItemsSource = list;
            this.loadSettings();
            if(Settings.Instance.IsLicensed())
            {
                this.pnlSerial.Visibility = Visibility.Hidden;
            }
            this.txtVersion.Text = "Version : " + Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// The startup shortcut is a fixed file name in the current user's Startup folder; both the
        /// create and delete helpers check for it through this method first.
        /// </summary>
        public static bool existsShortcut()
        {
            string shortcutLocation = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "dashbar" + ".lnk");
            return System.IO.File.Exists(shortcutLocation);
        }

        public static void deleteShortcut()
        {
            if(existsShortcut())
            {
                string shortcutLocation = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "dashbar" + ".lnk");
                System.IO.File.Delete(shortcutLocation);
            }

        }

        /// <summary>
        /// Returns early when the shortcut exists, so an existing shortcut keeps whatever target it
        /// already had.
        /// </summary>
        public static void createShortcut()
        {
            if(existsShortcut())
            {
                return;
            }

            string shortcutLocation = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), "dashbar" + ".lnk");
            // Uses the Windows Script Host COM object to write the .lnk file, pointing at
            // Dashbar.exe in a DashBar folder under the per-user local application data folder,
            // with that folder as working directory.
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = shell.CreateShortcut(shortcutLocation) as IWshRuntimeLibrary.IWshShortcut;
      
            // Generate the path to our executible.
            var appDirPath = System.IO.Path.Combine( Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "DashBar");
            shortcut.TargetPath = System.IO.Path.Combine(appDirPath, "Dashbar.exe");
            shortcut.WorkingDirectory = appDirPath;
            shortcut.Save();
        }

        /// <summary>
        /// Replaces the settings area with the selected module's own control; a module that returns
        /// null leaves the area empty.
        /// </summary>
        private void loadModuleControlPanel(BaseModule s)
        {
            this.pnlSettings.Children.Clear();
            System.Windows.Controls.UserControl panel = s.getSettingsControl();
            if (panel != null)
            {
                this.pnlSettings.Children.Add(panel);
            } 
         
        }

        private void saveSettings()
        {
            MyAppSettings s = Settings.Instance.AppSettings;
            // Maps the dock box text to an edge. Any other text, such as the "??" that
            // loadSettings shows for an edge outside the four sides, leaves the stored edge
            // unchanged.
            if (this.lstDock.Text == "Top")
            {
                s.Edge = DockingEdges.Top;
            }else if (this.lstDock.Text == "Bottom")
            {
                s.Edge = DockingEdges.Bottom;
            } else if (this.lstDock.Text == "Left")
            {
                s.Edge = DockingEdges.Left;
            }else if (this.lstDock.Text == "Right")
            {
                s.Edge = DockingEdges.Right;
            }
            s.Dock = this.chkDock.IsChecked.Value;
            s.StartWindows = this.chkStart.IsChecked.Value;
            s.CheckUpdates = this.chkUpdate.IsChecked.Value;
            // With no skin selected, the previously stored skin is kept.
            s.Skin = this.lstSkin.SelectedValue != null ? this.lstSkin.SelectedValue.ToString() : s.Skin;
            // The stored module list becomes the dialog's copy here, so additions, removals and
            // new order take effect only from this point.
            s.Modules = list;
            s.Screen = this.lstMonitor.Text;

            // Each module saves its own settings before the app settings are saved as a whole.
            foreach (BaseModule b in list)
            {
                b.saveSettings();
            }
            Settings.Instance.SaveSettings();
        }

        private void loadSettings()
        {
            MyAppSettings s = Settings.Instance.AppSettings;
            if (s.Edge == DockingEdges.Top)
            {
                this.lstDock.Text = "Top";
            }
            else if (s.Edge == DockingEdges.Bottom)
            {
                this.lstDock.Text = "Bottom";
            }
            else if (s.Edge == DockingEdges.Left)
            {
                this.lstDock.Text = "Left";
            }
            else if (s.Edge == DockingEdges.Right)
            {
                this.lstDock.Text = "Right";
            }
            else
            {
                // Edges other than the four sides, for example None, are shown as "??", which
                // saveSettings then ignores.
                this.lstDock.Text = "??";
            }
            this.chkDock.IsChecked = s.Dock;
            this.chkStart.IsChecked = s.StartWindows;
            this.chkUpdate.IsChecked = s.CheckUpdates;
            this.lstSkin.SelectedValue = s.Skin;
            this.lstMonitor.Text = s.Screen;
            // The serial panel is shown only while the app is unlicensed.
            if (!Settings.Instance.IsLicensed())
            {
                this.pnlSerial.Visibility = Visibility.Visible;

            }else
            {
                this.pnlSerial.Visibility = Visibility.Collapsed;
            }
        }

        private void fillSkins()
        {
            lstSkin.Items.Clear();
           
            // Skin names come from the main window's scan of the Themes folder, so the main window
            // must already be set in myMainWindow.
            foreach( string s in MainWindow.myMainWindow.ListThemes())
            {
                lstSkin.Items.Add(s);
            }
        }

        private void fillMonitors()
        {
            // Monitors are listed by device name, the same string stored as Screen and later
            // matched by the main window's getScreenFromHandle.
            foreach (Screen s in Screen.AllScreens)
            {
                lstMonitor.Items.Add(s.DeviceName);
            }
        }

        private void fillTree()
        {
            // Each node's header is a module type name from the factory; Add_Click reads the
            // header back to create the module.
            foreach (string s in ModuleFactory.AvailableModules)
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = s;

                tvModules.Items.Add(item);
            }

        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            
            // The shortcut follows the checkbox right away, before the settings are saved.
            if(chkStart.IsChecked.Value)
            {
                createShortcut();
            }else
            {
                deleteShortcut();
            }
            saveSettings();
            // Refreshes the main window from the just-saved settings: redock, reapply the skin,
            // then rebuild the module panel, which runs Init on every module again.
            MainWindow.myMainWindow.resetDocking();
            MainWindow.myMainWindow.loadTheme(Settings.Instance.AppSettings.Skin);
            MainWindow.myMainWindow.loadModules();
            this.Close();
        }

        private void lstInstalledModules_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event also fires when the selection is cleared; index -1 means there is no
            // module to show.
            if ((sender as System.Windows.Controls.ListBox).SelectedIndex < 0)
                return;

            BaseModule m = (sender as System.Windows.Controls.ListBox).SelectedItem as BaseModule;

            this.loadModuleControlPanel(m);
        }



        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            BaseModule item = this.lstInstalledModules.SelectedItem as BaseModule;
            int oldIndex = list.IndexOf(item);
            // IndexOf gives -1 when nothing is selected, so "0 or below" covers both the first
            // item and no selection.
            if(oldIndex <= 0)
            {
                return;
            }
            int newIndex = oldIndex - 1;
            list.Move(oldIndex, newIndex);
        }

        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            BaseModule item = this.lstInstalledModules.SelectedItem as BaseModule;
            int oldIndex = list.IndexOf(item);
            // Stops when nothing is selected or the item is already last; with three modules,
            // index 2 is last and stays where it is.
            if (oldIndex < 0 || oldIndex == list.Count - 1)
            {
                return;
            }
            int newIndex = oldIndex + 1;
            list.Move(oldIndex, newIndex);
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem it = this.tvModules.SelectedValue as TreeViewItem;
            // With no tree node selected the module name is null and nothing is added.
            string module = it != null ? (string)it.Header : null;
            
            if(module != null)
            {
                // The new module is initialised before it joins the working list, but it is saved
                // only when OK is pressed.
                BaseModule m = ModuleFactory.getControl(module);
                m.Init();
                list.Add(m);
            }
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            
            // Removes from the working copy only; the stored list changes on OK.
            if(lstInstalledModules.SelectedIndex > -1)
            {
                BaseModule item = this.lstInstalledModules.SelectedItem as BaseModule;
                list.Remove(item);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string serial = txtSerial.Text.Trim();
            // A blank or whitespace-only serial is ignored without any message.
            if(string.IsNullOrWhiteSpace(serial))
            {
                return;
            }

            try
            {
                if(licenceValidation(serial))
                {
                    System.Windows.MessageBox.Show("Dashbar successfully licenced. All limitations removed !");
                    // On success the serial panel is hidden in place; licenceValidation has
                    // already stored the licence.
                    pnlSerial.Visibility = Visibility.Hidden;
                }else
                {
                    System.Windows.MessageBox.Show("Wrong serial");
                }

            }catch(Exception){
                System.Windows.MessageBox.Show("Connection error");
            }
        }

        /// <summary>
        /// Posts the serial and product name as form fields to the backend and reads the reply as
        /// UTF-8 text.
        /// </summary>
        private bool licenceValidation(string serial)
        {
            bool res = false;
            try
            {
                var webClient = new WebClient();
                webClient.Encoding = Encoding.UTF8;
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                NameValueCollection postData = new NameValueCollection(2);
                postData.Add("email", "email");
                postData.Add("serial", serial);
                postData.Add("product", "dashbar");

                var response = webClient.UploadValues(new Uri("https://www.vendor.example/software/backend.html"), postData); 
                // The reply is split on semicolons, and its first three fields are parsed as whole
                // numbers.
                string[] res2 = Encoding.UTF8.GetString(response).Split(';');
                bool a = false;
                for (int i = 0; i < 3; i++ )
                {
                    // A field counts as a match when dividing it by 5479 leaves no fraction: 10958
                    // gives 2 and matches, while 10959 gives about 2.0002 and does not.
                    double d = long.Parse(res2[i]) / 5479d;
                    if (Math.Floor(d) == d)
                    {
                        a = true;
                    }
                        else
                    {
                        a = false;
                    }
                }
                // On a match the serial is stored as the licence; otherwise the licence is
                // cleared. In both cases the result is passed to SetLicence.
                if(a)
                {
                    Settings.Instance.MyLicence = new MyLicence(serial, serial);
                    res = true;
                }
                else
                {
                    Settings.Instance.MyLicence = null;
                }
                Settings.Instance.SetLicence(Settings.Instance.MyLicence);
            }
            catch(Exception)
            {
            }
            // Exceptions from the request or from parsing the reply are swallowed here, so the
            // method then returns false and leaves the stored licence as it was.
            return res;
        }
    }
}
