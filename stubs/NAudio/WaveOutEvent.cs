// Stand-in for NAudio's WaveOutEvent (NAudio.WinMM sound device): no sound card; reads the provider at play speed on a background thread.
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOutEvent : IDisposable
    {
        readonly SynchronizationContext context = SynchronizationContext.Current;
        readonly ManualResetEventSlim stop = new ManualResetEventSlim();
        IWaveProvider provider;
        Thread thread;

        public PlaybackState PlaybackState { get; private set; }

        public event EventHandler<StoppedEventArgs> PlaybackStopped;

        /// <summary>
        /// NAudio throws when Init is called during playback; this stub just swaps the provider,
        /// which a running Pump thread then reads.
        /// </summary>
        public void Init(IWaveProvider waveProvider)
        {
            provider = waveProvider;
        }

        public void Play()
        {
            if (PlaybackState == PlaybackState.Playing)
                return;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
            PlaybackState = PlaybackState.Playing;
            stop.Reset();
            thread = new Thread(Pump) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            PlaybackState = PlaybackState.Stopped;
            stop.Set();
        }

        void Pump()
        {
            Exception error = null;
            try
            {
                // Without Init the provider is null, so the exception is caught below and reaches
                // PlaybackStopped, instead of being thrown from Play as NAudio does.
                WaveFormat format = provider.WaveFormat;
                int perSecond = Math.Max(1, format.AverageBytesPerSecond);
                int align = Math.Max(1, format.BlockAlign);
                var buffer = new byte[Math.Max(align, perSecond / 10 / align * align)];
                var clock = Stopwatch.StartNew();
                long played = 0;
                int read;
                while (!stop.IsSet && (read = provider.Read(buffer, 0, buffer.Length)) > 0)
                {
                    played += read;
                    long ahead = played * 1000 / perSecond - clock.ElapsedMilliseconds;
                    if (ahead > 0)
                        stop.Wait((int)ahead);
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            PlaybackState = PlaybackState.Stopped;
            var args = new StoppedEventArgs(error);
            if (context != null)
                context.Post(_ => PlaybackStopped?.Invoke(this, args), null);
            else
                PlaybackStopped?.Invoke(this, args);
        }

        public void Dispose()
        {
            Stop();
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join();
        }
    }
}
