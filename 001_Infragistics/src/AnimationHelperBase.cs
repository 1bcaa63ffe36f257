using System.Diagnostics;

namespace Infragistics
{
    /// <summary>
    /// Calls Tick from a repeating timer until the timer is stopped. Times are in milliseconds,
    /// timer intervals in seconds; with no interval a timer fires at about 60 frames a second.
    /// </summary>
    public abstract class AnimationHelperBase
    {
        private const double FrameSeconds = 1.0 / 60.0;

        private readonly object _tickLock = new object();

        protected AnimationHelperBase(string contextId)
        {
            ContextId = contextId;
        }

        public string ContextId { get; private set; }

        protected double GetCurrentTime()
        {
            return Stopwatch.GetTimestamp() * 1000.0 / Stopwatch.Frequency;
        }

        protected object NextTimer()
        {
            return NextTimer(FrameSeconds);
        }

        protected object NextTimer(double seconds)
        {
            Timer timer = new Timer();
            timer.Interval = TimeSpan.FromSeconds(seconds);
            timer.Tick += delegate
            {
                // One tick at a time; a tick queued before its timer was stopped is dropped.
                lock (_tickLock)
                {
                    if (timer.Enabled)
                    {
                        Tick();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        protected void StopTimer(object timer)
        {
            Timer t = (Timer)timer;
            t.Stop();
            t.Dispose();
        }

        protected virtual void Tick()
        {
        }
    }
}
