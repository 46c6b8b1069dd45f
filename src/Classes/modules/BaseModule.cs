/*
 * Base for every bar module. Its widget host and settings panel are marked NonSerialized, so only
 * derived state is persisted and Init rebuilds the controls. A derived Init calls base.Init to
 * dispose the previous widget and then calls addControl. addControl creates the BaseControl host
 * on its first call and appends to that host after that.
 */
using DashBar.Classes.controls;

using System;
using System.Windows.Controls;

namespace DashBar.Classes.modules {
    [Serializable]
    public  abstract class BaseModule {

        [NonSerialized]
        protected BaseControl myControl;
        [NonSerialized]
        protected IBaseSettingsControl mySettingsControl;

        public void Dispose() {
            if (myControl != null) {
                myControl.Dispose();
            }
        }

        public virtual void Init () {
            if (myControl != null) {
                myControl.Dispose();
            }
            myControl = null;


        }
        public UserControl getControl () {
            return myControl;
        }

        /// <summary>
        /// Returns null when the module set no settings control; otherwise it reruns that control's
        /// Init each time it is requested.
        /// </summary>
        public UserControl getSettingsControl () {
            if (mySettingsControl != null) {
                mySettingsControl.Init();
                return mySettingsControl as UserControl;
            }
            return null;
        }

        protected void clearControls () {
            if (myControl == null) {
                return;
            }
            myControl.clearControls();
        }
        protected void addControl (IBaseControl b) {
            if (myControl == null) {
                myControl = new BaseControl(b);
            } else {

                myControl.addControl(b);
            }
        }

        protected void setSettingsControl (IBaseSettingsControl b) {
            mySettingsControl = b;
        }

        public virtual void Tick () {
            if (myControl != null) {
                myControl.Tick();
            }
        }

        public abstract string getDescription ();

        public abstract void saveSettings ();
    }
}
