using NAudio.CoreAudioApi;
using System;

namespace DashBar.Classes.helpers
{
    /// <summary>
    /// Volume and mute of the default playback device, through NAudio's Core Audio API.
    /// </summary>
    public class EndpointVolume : IDisposable
    {
        MMDeviceEnumerator enumerator = new MMDeviceEnumerator();
        MMDevice device;

        public EndpointVolume()
        {
            device = enumerator.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
        }

        /// <summary>
        /// 0 to 1, the scale of the volume slider.
        /// </summary>
        public float MasterVolume
        {
            get { return device.AudioEndpointVolume.MasterVolumeLevelScalar; }
            set { device.AudioEndpointVolume.MasterVolumeLevelScalar = value; }
        }

        public bool Mute
        {
            get { return device.AudioEndpointVolume.Mute; }
            set { device.AudioEndpointVolume.Mute = value; }
        }

        public void Dispose()
        {
            device.Dispose();
            enumerator.Dispose();
        }
    }
}
