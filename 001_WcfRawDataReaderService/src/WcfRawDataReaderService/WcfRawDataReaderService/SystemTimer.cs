/*
 * ITimer adapter over System.Timers.Timer: it converts the TimeSpan to the timer interval and
 * forwards Elapsed subscriptions directly to the underlying timer.
 */
using System;
using System.Timers;

namespace WcfRawDataReaderService
{
    public class SystemTimer : ITimer
    {
        private readonly Timer timer;

        public SystemTimer(TimeSpan maximumWait)
        {
            // The interval is in milliseconds; for example, 10 minutes becomes 600000.
            timer = new Timer(maximumWait.TotalMilliseconds);
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        public event ElapsedEventHandler Elapsed
        {
            add { timer.Elapsed += value; }
            remove { timer.Elapsed -= value; }
        }
    }
}
