namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provide cancellation facility if something stops calling us back.
    /// A single thread access should be enforced by the system.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "We don't need this right now.")]
    public class InactivityTimeOut
    {
        private readonly ITimer timer;
        
        /// <summary>
        /// Initializes a new instance of the InactivityTimeOut class.
        /// </summary>
        /// <param name="timer">An implemenation of ITimer that provides this functionality.</param>
        public InactivityTimeOut(ITimer timer)
        {
            this.timer = timer;
            // The handler is attached before Start, so an elapse right after starting is still
            // raised.
            timer.Elapsed += this.OnTimedOut;
            timer.Start();
        }

        /// <summary>
        /// Occurs when the timer elapses.
        /// </summary>
        public event EventHandler TimedOut;

        /// <summary>
        /// Stop the timer until the returned object is disposed.
        /// </summary>
        /// <returns>An object that restarts the timer when disposed. Use in a using statement.</returns>
        public IDisposable DeferTimeoutChecking()
        {
            // The timer stops as soon as this object is created, not when a using block is
            // entered. Each object restarts the timer on Dispose, so with nested deferrals the
            // inner Dispose restarts it while the outer one is still open.
            return new CurrentlyActive(timer);
        }
        private void OnTimedOut(object sender, EventArgs e)
        {
            // With no subscriber, an elapse is ignored.
            if (TimedOut != null)
            {
                TimedOut(this, new EventArgs());
            }
        }

        /// <summary>
        /// This class allows the timer to be stopped during the lifetime of the using block
        /// and then restarted on Dispose.
        /// </summary>
        private class CurrentlyActive : IDisposable
        {
            private readonly ITimer timer;

            /// <summary>
            /// Initializes a new instance of the CurrentlyActive class.
            /// </summary>
            /// <param name="timer">The timer that must be restarted on Dispose.</param>
            public CurrentlyActive(ITimer timer)
            {
                this.timer = timer;
                timer.Stop();
            }

            /// <summary>
            /// Restart the timer.
            /// </summary>
            public void Dispose()
            {
                timer.Start();
            }
        }
    }
}
