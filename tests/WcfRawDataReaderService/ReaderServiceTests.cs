/*
 * Exercises RemoteSideReaderService through TestReader. Each reader is opened inside an operation
 * context for an unopened client channel, and closing or aborting that channel ends the service.
 * The tests cover Server.Start blocking until the client goes away, reading every scan, how a
 * failure during open is reported, and the inactivity timeout driven by a timer that the test
 * triggers by hand.
 */
using System;
using System.IO;
using System.Threading;
using System.Timers;
using System.Xml.Linq;
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfRawDataReaderService
{
    public class ReaderServiceTests
    {
        /// <summary>
        /// Two scans: the first has two points and the second has one.
        /// </summary>
        private static TestReader TwoScanReader()
        {
            return new TestReader(
                new[] { new[] { 100f, 200f }, new[] { 300f } },
                new[] { new[] { 5f, 6f }, new[] { 7f } });
        }

        [Fact]
        public void ServerHostsTheReaderUntilItsClientCloses()
        {
            var reader = TwoScanReader();
            var channel = TestReader.UnopenedChannel();
            reader.OpenFrom(channel, "scans.txt");

            Exception failure = null;
            // Server.Start runs on its own thread because it is expected to block; any exception
            // is kept for the assertion after Join.
            var server = new Thread(() =>
            {
                try
                {
                    Server.Start(Guid.NewGuid().ToString(), reader);
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
            });
            server.Start();
            // Still running after a second means Start waits for the client instead of returning.
            Assert.False(server.Join(TimeSpan.FromSeconds(1)));

            // Aborting the channel the reader was opened under should let Start return and close
            // the reader.
            channel.Abort();

            Assert.True(server.Join(TimeSpan.FromSeconds(10)));
            Assert.Null(failure);
            Assert.True(reader.ReaderClosed);
        }

        [Fact]
        public void ClientReadsEveryScanThenClosingEndsTheService()
        {
            var reader = TwoScanReader();
            var channel = TestReader.UnopenedChannel();
            reader.OpenFrom(channel, "scans.txt");

            Assert.True(reader.MoveNext());
            var first = reader.Current();
            Assert.Equal(new[] { 100f, 200f }, first.Masses[0]);
            Assert.Equal(new[] { 5f, 6f }, first.Intensities[0]);
            Assert.Equal(1, first.RemoteScanDescription.ScanNumber);
            Assert.True(reader.MoveNext());
            var second = reader.Current();
            Assert.Equal(new[] { 300f }, second.Masses[0]);
            Assert.Equal(2, second.RemoteScanDescription.ScanNumber);
            Assert.Equal(100, second.RemoteScanDescription.PercentComplete);
            Assert.False(reader.MoveNext());

            // WaitToClose blocks until the channel closes, so it runs on a second thread that must
            // still be alive after 200 ms.
            var waiting = new Thread(reader.WaitToClose);
            waiting.Start();
            Assert.False(waiting.Join(TimeSpan.FromMilliseconds(200)));
            channel.Close();
            Assert.True(waiting.Join(TimeSpan.FromSeconds(10)));
            Assert.True(reader.ReaderClosed);
        }

        [Fact]
        public void FailureToOpenIsReportedAsAnErrorOrThrown()
        {
            var reader = TwoScanReader();
            // A DetailedConversionException becomes an error message in the conversion details and
            // leaves nothing to move to; any other exception escapes Open, and MoveNext still
            // advances.
            reader.OpenFailure = new DetailedConversionException("scans.txt does not exist");

            reader.OpenFrom(TestReader.UnopenedChannel(), "scans.txt");

            var error = XElement.Parse(reader.GetConversionDetails()).Element("message");
            Assert.Equal("error", error.Attribute("level").Value);
            Assert.Equal("scans.txt does not exist", error.Element("text").Value);
            Assert.False(reader.MoveNext());

            var other = TwoScanReader();
            other.OpenFailure = new IOException("disk error");
            Assert.Throws<IOException>(() => other.OpenFrom(TestReader.UnopenedChannel(), "scans.txt"));
            Assert.True(other.MoveNext());
        }

        [Fact]
        public void InactivityTimeOutPausesDuringAnOperationAndFiresWhenTheTimerElapses()
        {
            // The constructor starts the timer; DeferTimeoutChecking stops it until the returned
            // object is disposed, and an elapsed timer raises TimedOut.
            var timer = new DrivenTimer();
            var timeout = new InactivityTimeOut(timer);
            var timedOut = false;
            timeout.TimedOut += (sender, e) => timedOut = true;
            Assert.True(timer.Running);

            using (timeout.DeferTimeoutChecking())
            {
                Assert.False(timer.Running);
            }

            Assert.True(timer.Running);
            Assert.False(timedOut);
            timer.Elapse();
            Assert.True(timedOut);
        }

        /// <summary>
        /// Timer that only records Start and Stop, and raises Elapsed with null arguments when the
        /// test calls Elapse.
        /// </summary>
        private class DrivenTimer : ITimer
        {
            public event ElapsedEventHandler Elapsed;

            public bool Running { get; private set; }

            public void Start()
            {
                Running = true;
            }

            public void Stop()
            {
                Running = false;
            }

            public void Elapse()
            {
                Elapsed(this, null);
            }
        }
    }
}
