using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Registers the main window for lid notifications and locks the computer when the lid closes;
    /// it has no widget on the bar.
    /// </summary>
    [Serializable]
    class LockLidModule : BaseModule {
        const int WM_POWERBROADCAST = 0x0218;
        const int DEVICE_NOTIFY_WINDOW_HANDLE = 0x00000000;
        const int PBT_POWERSETTINGCHANGE = 0x8013;

        [DllImport("User32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, Int32 Flags);

        [DllImport("User32", SetLastError = true)]
        private static extern bool LockWorkStation();

        /// <summary>
        /// Power setting identifier passed by ref to RegisterPowerSettingNotification.
        /// </summary>
        private static Guid GUID_LIDCLOSE_ACTION = new Guid(0xba3e0f4d, 0xb817, 0x4094, 0xa2, 0xd1, 0xd5, 0x63, 0x79, 0xe6, 0xa0, 0xf3);

        /// <summary>
        /// Pack = 4 matches the native layout of the broadcast setting; Data is the first byte of a
        /// variable-length payload.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct POWERBROADCAST_SETTING {
            public Guid PowerSetting;
            public uint DataLength;
            public byte Data;
        }

        /// <summary>
        /// Kept here, since HwndSource holds its hooks only weakly; set once the window is
        /// registered, so a second Init does not register it again.
        /// </summary>
        [NonSerialized]
        HwndSourceHook hook;

        void registerLidClosedNotification () {
            if (hook != null) {
                return;
            }
            IntPtr handle = new WindowInteropHelper(MainWindow.myMainWindow).Handle;
            RegisterPowerSettingNotification(handle, ref GUID_LIDCLOSE_ACTION, DEVICE_NOTIFY_WINDOW_HANDLE);
            hook = lidHook;
            HwndSource.FromHwnd(handle).AddHook(hook);
        }

        /// <summary>
        /// The setting's data is 0 when the lid closes and 1 when it opens. A module that is not
        /// among the saved modules, removed or never saved, locks nothing.
        /// </summary>
        IntPtr lidHook (IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {
            if (msg == WM_POWERBROADCAST && wParam.ToInt32() == PBT_POWERSETTINGCHANGE) {
                POWERBROADCAST_SETTING setting = (POWERBROADCAST_SETTING)Marshal.PtrToStructure(lParam, typeof(POWERBROADCAST_SETTING));
                if (setting.PowerSetting == GUID_LIDCLOSE_ACTION && setting.Data == 0 &&
                    DashBar.Classes.Settings.Instance.AppSettings.Modules.Contains(this)) {
                    LockWorkStation();
                }
            }
            return IntPtr.Zero;
        }

        public override string ToString () {
            return "Lock on Lid";
        }

        public override void Init () {
            registerLidClosedNotification();

        }

        public override string getDescription () {
            return "Locks computer on lid close";
        }

        public override void saveSettings () {
            
        }
    }
}
