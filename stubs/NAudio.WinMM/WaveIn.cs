// Stand-in for NAudio.WinMM's WaveIn (winmm's capture device, which this machine lacks): the
// microphone is the WAV file that the environment setting NAUDIO_MICROPHONE names (default
// <ApplicationData>/Microphone.wav), read from its start at each StartRecording in the format asked
// for (converted with NAudio.Core), then silence, as a quiet microphone gives. Buffers come every
// 100 ms, sized to the time recorded, on the thread that created the device (CallbackWindow).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NAudio.CoreAudioApi;
using NAudio.Wave.SampleProviders;

namespace NAudio.Wave
{
    public class WaveIn
    {
        private readonly System.Windows.Forms.Control window = CallbackWindow.Create();
        private readonly Stopwatch clock = new Stopwatch();
        private Timer timer;
        private WaveFileReader file;
        private IWaveProvider sound;
        private long delivered;

        public WaveFormat WaveFormat { get; set; } = new WaveFormat(8000, 16, 1);

        public event EventHandler<WaveInEventArgs> DataAvailable;
        public event EventHandler<StoppedEventArgs> RecordingStopped;

        /// <summary>One capture device: the stand-in microphone.</summary>
        public static int DeviceCount { get { return 1; } }

        public void StartRecording()
        {
            string path = Environment.GetEnvironmentVariable("NAUDIO_MICROPHONE") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microphone.wav");
            if (File.Exists(path))
            {
                file = new WaveFileReader(path);
                sound = file;
                if (!file.WaveFormat.Equals(WaveFormat))
                {
                    ISampleProvider samples = file.ToSampleProvider();
                    if (samples.WaveFormat.Channels != WaveFormat.Channels)
                        samples = WaveFormat.Channels == 1 ? samples.ToMono() : samples.ToStereo();
                    if (samples.WaveFormat.SampleRate != WaveFormat.SampleRate)
                        samples = new WdlResamplingSampleProvider(samples, WaveFormat.SampleRate);
                    sound = samples.ToWaveProvider16();
                }
            }
            delivered = 0;
            clock.Restart();
            timer = new Timer(state => CallbackWindow.Post(window, Deliver), null, 100, 100);
        }

        public void StopRecording()
        {
            if (timer == null) return;
            timer.Dispose();
            timer = null;
            clock.Stop();
            if (file != null) file.Dispose();
            file = null;
            sound = null;
            CallbackWindow.Post(window, () => { if (RecordingStopped != null) RecordingStopped(this, new StoppedEventArgs()); });
        }

        /// <summary>Hands on the sound of the time since the last buffer, whole blocks only.</summary>
        private void Deliver()
        {
            if (timer == null) return;
            long due = clock.ElapsedMilliseconds * WaveFormat.AverageBytesPerSecond / 1000;
            int bytes = (int)(due - delivered);
            bytes -= bytes % WaveFormat.BlockAlign;
            if (bytes <= 0) return;
            byte[] buffer = new byte[bytes];
            int read = sound == null ? 0 : sound.Read(buffer, 0, bytes);
            Array.Clear(buffer, read, bytes - read);
            delivered += bytes;
            int peak = 0;
            for (int i = 0; i + 1 < bytes; i += 2)
                peak = Math.Max(peak, Math.Abs((int)BitConverter.ToInt16(buffer, i)));
            AudioMeterInformation.LastPeak = peak / 32768f;
            if (DataAvailable != null) DataAvailable(this, new WaveInEventArgs(buffer, bytes));
        }
    }
}
