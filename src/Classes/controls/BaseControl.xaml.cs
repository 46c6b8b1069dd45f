/*
 * Hosts a module's widgets in the stck panel and passes Tick and Dispose on to them. addControl
 * records a widget, puts it in the panel and then runs its Init; Tick and Dispose visit the
 * recorded widgets in the order they were added.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace DashBar.Classes.controls {
    /// <summary>
    /// Interaction logic for BaseControl.xaml
    /// </summary>
    public partial class BaseControl : UserControl, IBaseControl {
        List<IBaseControl> uc = new List<IBaseControl>();

        public BaseControl () {
            InitializeComponent();



        }

        public void addControl (IBaseControl b) {
            uc.Add(b);
            stck.Children.Add(b as UserControl);
            b.Init();
        }


        public void clearControls () {
            uc.Clear();
            this.stck.Children.Clear();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that InitializeComponent has created stck
        /// before the first widget is added.
        /// </summary>
        public BaseControl (IBaseControl b) : this() {
            addControl(b);
        }

        public void Tick () {

            foreach (IBaseControl c in uc) {
                c.Tick();
            }
        }


        public void Init () {
        }

        public void Dispose() {
            foreach (IBaseControl c in uc) {
                c.Dispose();
            }
        }
    }
}
