/*
 * Toggle button that creates a KeyboardHook when locking and disposes of it when unlocking, while
 * the Locked setter keeps the button text in step. Tick and Init do nothing, and Dispose releases
 * any hook still held.
 */
using System.Windows;
using System.Windows.Controls;

namespace DashBar.Classes.controls
{
    /// <summary>
    /// Interaction logic for KeyboardLockControl.xaml
    /// </summary>
    public partial class KeyboardLockControl : UserControl, IBaseControl
    {

        KeyboardHook Hook { get; set; }
        bool _locked = false;
        public bool Locked
        {
            get
            {
                return _locked;
            }

            set
            {
                _locked = value;
                if (value)
                {
                    btnLock.Content = "UnLock";
                }
                else
                {
                    btnLock.Content = "Lock";
                }
            }
        }

        public KeyboardLockControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the setter writes to btnLock.
            Locked = false;
        }


        public void Tick()
        {
            //nothing to do
        }

        public void Init()
        {
            
        }

        public void Dispose()
        {
            if (Hook != null)
            {
                Hook.Dispose();
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (Locked)
            {
                // Within this class, Locked turns true only right after a hook is created, so Hook
                // is set here.
                Hook.Dispose();
            }
            else
            {
                Hook = new KeyboardHook();
            }

            Locked = !Locked;
        }

        private void Hook_KeyIntercepted(KeyboardHook.KeyboardHookEventArgs e)
        {
        }
    }
}
