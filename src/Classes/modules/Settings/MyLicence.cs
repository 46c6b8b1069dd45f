using System;

namespace DashBar.Classes.modules.Settings {
    [Serializable]
    public class MyLicence {
        string email;
        string serial;

        public MyLicence (string email, string serial) {
            this.email = email;
            this.serial = serial;
        }
    }
}
