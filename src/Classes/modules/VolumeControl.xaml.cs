/*
 * Volume slider and mute button for the audio endpoint wrapped by EndpointVolume. Init reads the
 * master volume and mute state. Each Tick copies them into the slider and icon again, so changes
 * made elsewhere show up. Moving the slider or pressing the button writes to the endpoint.
 */
using DashBar.Classes.helpers;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace DashBar.Classes.modules {
    /// <summary>
    /// Interaction logic for VolumeControl.xaml
    /// </summary>
    public partial class VolumeControl : UserControl, DashBar.Classes.controls.IBaseControl {
        EndpointVolume volume;

        public VolumeControl () {
            InitializeComponent();

           

        }

        private void volume_MixerChanged () {
            sldVolume.Value = volume.MasterVolume;
        }

        private void sldVolume_ValueChanged_1 (object sender, RoutedPropertyChangedEventArgs<double> e) {

            // Any exception while writing is swallowed, including the one thrown when volume is
            // still unset before Init.
            try {
                volume.MasterVolume = (float)e.NewValue;
            } catch (Exception) {

            }
        }

        private void Button_Click (object sender, RoutedEventArgs e) {
            try {

                volume.Mute = !volume.Mute;
                // The icon is refreshed at once instead of waiting for the next Tick.
                checkMute();
            } catch (Exception) {

            }


        }

        void checkMute () {
            if (volume.Mute) {
                img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/sound_mute.png"));

            } else {
                img.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/Icons/sound.png"));
            }
        }

        public void Tick () {
            sldVolume.Value = volume.MasterVolume;
            checkMute();
        }

        public void Init () {
            volume = new EndpointVolume();
            sldVolume.Value = volume.MasterVolume;

            checkMute();
        }

        public void Dispose ()
        {
            volume.Dispose();
        }
    }
}
