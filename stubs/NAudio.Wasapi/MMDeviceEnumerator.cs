// Stand-in for NAudio.Wasapi's Core Audio API (Windows' sound devices, which this machine lacks): the
// default capture device is the stand-in microphone of NAudio.WinMM's WaveIn, and its meter shows the
// peak of the last buffer that it recorded.
namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Render,
        Capture,
        All
    }

    public enum Role
    {
        Console,
        Multimedia,
        Communications
    }

    public class MMDeviceEnumerator
    {
        public MMDevice GetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            return new MMDevice();
        }
    }

    public class MMDevice
    {
        public AudioMeterInformation AudioMeterInformation { get; } = new AudioMeterInformation();
    }

    public class AudioMeterInformation
    {
        /// <summary>The last recorded buffer's peak, 0 to 1; WaveIn sets it.</summary>
        internal static volatile float LastPeak;

        public float MasterPeakValue { get { return LastPeak; } }
    }
}
