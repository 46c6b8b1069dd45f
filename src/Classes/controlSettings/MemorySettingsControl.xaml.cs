/*
 * Settings panel that chooses between showing free or used memory. Init checks the radio button
 * that matches ShowFree, and the shared Checked handler sets ShowFree from the label of the button
 * that became checked.
 */
using System.Windows;
using System.Windows.Controls;
using DashBar.Classes.controls;

namespace DashBar.Classes.controlSettings
{
    /// <summary>
    /// Interaction logic for MemorySettingsControl.xaml
    /// </summary>
    public partial class MemorySettingsControl : UserControl, IBaseSettingsControl
    {
        public bool ShowFree { get; set; }

        public MemorySettingsControl()
        {
            InitializeComponent();
        }

        public void Init()
        {
            if (this.ShowFree)
            {
                this.radioFree.IsChecked = true;
            }
            else
            {
                this.radioUsed.IsChecked = true;
            }
        }

        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton btn = sender as RadioButton;
            if (btn.IsChecked.Value)
            {
                // Any checked button whose Content is not exactly "Free" counts as used.
                // Unchecking changes nothing, because only IsChecked true is handled.
                if (btn.Content.ToString() == "Free")
                {
                    this.ShowFree = true;
                }
                else
                {
                    this.ShowFree = false;
                }
            }
        }


    }
}
