/*
 * Timer abstraction with start, stop and an elapsed event, so it can be swapped out.
 */
using System.Timers;

namespace WcfRawDataReaderService
{
    public interface ITimer
    {
        void Start();
        void Stop();
        event ElapsedEventHandler Elapsed;
    }
}
