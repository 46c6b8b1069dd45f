/*
 * The docked bar window. It loads the chosen skin as the application's resource dictionary, hosts
 * each configured module's control in a panel, and registers itself as an app bar on the
 * configured screen and edge. The static myMainWindow reference is how the config dialog and the
 * minimised window reach it. A one-second timer drives every module's Tick and, while the app is
 * unlicensed, closes it three hours after start. Hiding stops the timer and undocks before the
 * minimised window takes over; restoring goes back through resetDocking and restarts the timer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using System.Windows.Threading;
using DashBar.Classes.modules;
using LogicNP.ShellObjects;
using System.Windows.Markup;
using DashBar.Classes;
using System.Drawing;
using System.IO;
using Squirrel;
using Microsoft.Win32;
using DashBar.Classes.modules.Settings;

namespace DashBar
{
    public class ThemeData
    {
        public String ThemeName { get; set; }
        public string ThemePath { get; set; }
    }

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set in Window_Initialized; the other windows use it, so they may only open after this
        /// window has been initialised.
        /// </summary>
        public static MainWindow myMainWindow;
        /// <summary>
        /// Created in Window_Loaded; hideBar and the minimised window stop and start it, so neither
        /// may run before the window has loaded.
        /// </summary>
        public DispatcherTimer dispatcherTimer;
        ShellAppBarWPF shlAppBar = new ShellAppBarWPF();
        List<BaseModule> myModules = new List<BaseModule>();
        /// <summary>
        /// UTC start time for the three-hour demo limit checked on each tick.
        /// </summary>
        DateTime TimeStarted = DateTime.UtcNow;
        public MainWindow()
        {
            InitializeComponent();
            loadTheme(Settings.Instance.AppSettings.Skin);
            this.InitThemeMenu();
        }

        private void InitThemeMenu()
        {
            foreach(string s in ListThemes())
            {
                MenuItem m = new MenuItem()
                {
                    Header = s
                };
                m.Click += MenuItem_Click_3;
                this.MenuSkins.Items.Add(m);
            }
        }

        public List<String> ListThemes()
        {
            List<String> lst = new List<string>();
            try
            {
                // Theme names are the subfolder names of a Themes folder relative to the current
                // working directory; if it can't be read, the error is shown and an empty list is
                // returned.
                DirectoryInfo themeDir = new DirectoryInfo("Themes");

                foreach (DirectoryInfo d in themeDir.GetDirectories())
                {
                    lst.Add(d.Name);
                }
            }catch(Exception e)
            {
                System.Windows.MessageBox.Show("Error while trying to find themes : " + e.Message);
            }
            return lst;
        }

        public void loadTheme(string theme)
        {
            ResourceDictionary skin;
            // Parses Themes\<name>\Main.xaml as a ResourceDictionary. A missing file or a root
            // that is not a dictionary throws to the caller.
            using (FileStream fs = new System.IO.FileStream("Themes\\" + theme + "\\Main.xaml", System.IO.FileMode.Open))
            {
                skin = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(fs);
            }
            // The merged dictionaries are cleared only after parsing has succeeded, so a failed
            // load keeps the current skin.
            Application.Current.Resources.MergedDictionaries.Clear();
            Application.Current.Resources.MergedDictionaries.Add(skin);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
        }

        
        private void Window_Closed(object sender, EventArgs e)
        {
            // Disposes every module in the stored settings list when the bar closes.
            foreach (BaseModule m in Settings.Instance.AppSettings.Modules)
            {
                m.Dispose();
            }
        }

        private void Window_Initialized(object sender, EventArgs e)
        {
            myMainWindow = this;
        }

        private System.Windows.Forms.Screen getScreenFromHandle(string name)
        {
            // Falls back to the primary screen when no device name matches, for example an empty
            // stored name or one for a monitor that is no longer attached.
            System.Windows.Forms.Screen res = System.Windows.Forms.Screen.PrimaryScreen;
            foreach (System.Windows.Forms.Screen s in System.Windows.Forms.Screen.AllScreens)
            {
                if (s.DeviceName == name)
                {
                    res = s;
                }
            }
            return res;
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Docks first, then starts the one-second timer and builds the modules, and only after
            // that checks for updates.
            resetDocking();

            shlAppBar.HostWindow = this;
            dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 1);
            dispatcherTimer.Start();
            loadModules();
            if(Settings.Instance.AppSettings.CheckUpdates)
            {
                try
                {
                    await checkForUpdate();
                }
                catch (Exception ex)
                {
                    // Update errors are caught here, because an exception escaping an async void
                    // handler would not reach any caller.
                    System.Windows.MessageBox.Show("Error while trying to check for updates : " + ex.Message);
                }
            }
            
        }

        private static async Task checkForUpdate()
        {
            using (var mgr = new Squirrel.UpdateManager(@"https://files.vendor.example/dashbar/stable"))
            {
                var updateInfo = await mgr.CheckForUpdate();

                // The user is asked only when there are releases to apply; after updating, the
                // user is told to restart to run the new version.
                if (updateInfo.ReleasesToApply.Count > 0)
                {
                    var result = System.Windows.MessageBox.Show("Update Found. Update now ?", "Update found", MessageBoxButton.YesNo);
                    if (result == MessageBoxResult.Yes)
                    {
                        await Squirrel.EasyModeMixin.UpdateApp(mgr);
                        System.Windows.MessageBox.Show("All done" + Environment.NewLine + "Please restart the app", "Done");
                    }
                }
            }
        }

            private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Each module's Tick is isolated: an exception is written to the console and the
            // remaining modules still tick.
            foreach (BaseModule m in Settings.Instance.AppSettings.Modules)
            {
                try
                {
                    m.Tick();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
            // While unlicensed, the app closes once more than three hours have passed since
            // TimeStarted, checked once a second.
            if(!Settings.Instance.IsLicensed() && DateTime.UtcNow > TimeStarted.AddHours(3))
            {
                System.Windows.MessageBox.Show("Demo time expired. Please consider getting the full version");
                Application.Current.Shutdown();
            }
        }


        public void loadModules()
        {
            // Rebuilds the panel from the stored list, so Init runs again on each module every
            // time this is called.
            mainPanel.Children.Clear();
            foreach (BaseModule s in Settings.Instance.AppSettings.Modules)
            {
                addModule(s);
            }
        }

        private void addModule(BaseModule m)
        {
            // A module without a control is still initialised but adds nothing to the panel.
            m.Init();
            if (m.getControl() != null)
            {
                mainPanel.Children.Add(m.getControl());
            }
        }

        public void resetDocking()
        {
            // The edge is cleared first and set again last, after autohide, topmost, show delay
            // and screen have been applied.
            shlAppBar.DockingEdge = DockingEdges.None;
            // Keeps the hidden width and sets the hidden height to 1.
            shlAppBar.AutoHiddenAppBarSize = new System.Drawing.Size(shlAppBar.AutoHiddenAppBarSize.Width, 1);

            // With Dock on, the bar neither autohides nor stays topmost; with Dock off, it does
            // both.
            shlAppBar.AutoHide = !Settings.Instance.AppSettings.Dock;
            shlAppBar.AlwaysOnTop = !Settings.Instance.AppSettings.Dock;
            shlAppBar.AutoHideShowDelay = 800;
            shlAppBar.DockingScreen = getScreenFromHandle(Settings.Instance.AppSettings.Screen);
            shlAppBar.DockingEdge = Settings.Instance.AppSettings.Edge;
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void MenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            this.resetDocking();
        }

        private void MenuItem_Click_2(object sender, RoutedEventArgs e)
        {
           
            ConfigNew cw = new ConfigNew();
            cw.ShowDialog();
            
        }

        private void MenuItem_Hide(object sender, RoutedEventArgs e)
        {
            hideBar();
        }

        private void hideBar()
        {
            // Stops module ticking and undocks before hiding; the minimised window restores both
            // when it is clicked.
            dispatcherTimer.Stop();
            shlAppBar.DockingEdge = DockingEdges.None;
            this.Visibility = Visibility.Hidden;
            AppMinimized a = new AppMinimized();
            a.Show();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
           hideBar();
        }

        private void mainPanel_Drop(object sender, System.Windows.DragEventArgs e)
        {
           
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {

                // Only the first dropped file becomes a shortcut module. It is added to the panel
                // and to the stored list and saved at once, without going through the config
                // dialog.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                ShortcutModule m1 = new ShortcutModule();
                m1.Shortcut = files[0];
                addModule(m1);
                Settings.Instance.AppSettings.Modules.Add(m1);
                Settings.Instance.SaveSettings();
            }
        }

        private void mainPanel_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            // Accepts any drag as a copy; the Drop handler acts only when files are present.
            e.Effects = DragDropEffects.Copy;
        }

        private void MenuItem_Click_3(object sender, RoutedEventArgs e)
        {
            // Theme menu headers are the theme names. Choosing one applies it for this session
            // only, because the skin setting is not changed.
            MenuItem m = sender as MenuItem;
            this.loadTheme(m.Header.ToString());
        }
    }
}
