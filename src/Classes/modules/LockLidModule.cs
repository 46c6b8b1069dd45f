using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Registers nothing yet: Init only calls an empty method, and the constants, struct and import
    /// are not used in the shown code.
    /// </summary>
    class LockLidModule : BaseModule {
        const int WM_POWERBROADCAST = 0x0218;
        const int DEVICE_NOTIFY_WINDOW_HANDLE = 0x00000000;
        const int PBT_POWERSETTINGCHANGE = 0x8013;

        [DllImport("User32", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr RegisterPowerSettingNotification(IntPtr hRecipient, ref Guid PowerSettingGuid, Int32 Flags);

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

        void registerLidClosedNotification () {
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
