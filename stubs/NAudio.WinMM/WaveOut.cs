// Stand-in for NAudio.WinMM's WaveOut (winmm's playback device, which this machine lacks): it reads
// the provider it was given at the provider's own rate, every 100 ms, and the sound goes nowhere.
// PlaybackStopped comes when the provider ends or on Stop, on the thread that created the device
// (CallbackWindow).
using System;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut : IDisposable
    {
        private readonly System.Windows.Forms.Control window = CallbackWindow.Create();
        private IWaveProvider sound;
        private Timer timer;
        private DateTime lastRead;

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        public void Init(IWaveProvider waveProvider)
        {
            sound = waveProvider;
        }

        public void Play()
        {
            lastRead = DateTime.UtcNow;
            timer = new Timer(state => CallbackWindow.Post(window, Advance), null, 100, 100);
        }

        public void Pause()
        {
            Halt();
        }

        public void Resume()
        {
            Play();
        }

        public void Stop()
        {
            Halt();
            CallbackWindow.Post(window, RaiseStopped);
        }

        public void Dispose()
        {
            Halt();
        }

        /// <summary>Reads what was due since the last read; the end of the sound stops playback.</summary>
        private void Advance()
        {
            if (timer == null) return;
            DateTime now = DateTime.UtcNow;
            int bytes = (int)((now - lastRead).TotalMilliseconds * sound.WaveFormat.AverageBytesPerSecond / 1000);
            bytes -= bytes % sound.WaveFormat.BlockAlign;
            if (bytes <= 0) return;
            lastRead = now;
            if (sound.Read(new byte[bytes], 0, bytes) == 0)
            {
                Halt();
                RaiseStopped();
            }
        }

        private void Halt()
        {
            if (timer != null) timer.Dispose();
            timer = null;
        }

        private void RaiseStopped()
        {
            if (PlaybackStopped != null) PlaybackStopped(this, new StoppedEventArgs());
        }
    }
}
