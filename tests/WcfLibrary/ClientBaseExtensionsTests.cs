/*
 * Exercises SafelyDispose on clients that are opened without contacting any server, with Close
 * made to fail on demand. A clean close leaves the client Closed, and a timeout while closing
 * aborts the client and rethrows. A CommunicationException is swallowed only when the token is
 * already cancelled.
 */
using System;
using System.ServiceModel;
using System.Threading;
using global::WcfLibrary;
using Xunit;

namespace Tests.WcfLibrary
{
    public class ClientBaseExtensionsTests
    {
        /// <summary>
        /// A null closingFailure gives a client that closes normally; otherwise the exception is
        /// thrown from the Closing event, so Close fails.
        /// </summary>
        private static ReaderClient OpenClient(Exception closingFailure)
        {
            var client = new ReaderClient(new BasicHttpBinding(), new EndpointAddress("http://localhost/reader"));
            client.Open();
            if (closingFailure != null)
            {
                ((ICommunicationObject)client).Closing += (sender, e) => { throw closingFailure; };
            }
            return client;
        }

        [Fact]
        public void SafelyDisposeClosesTheClient()
        {
            var client = OpenClient(null);

            client.SafelyDispose(CancellationToken.None);

            Assert.Equal(CommunicationState.Closed, client.State);
        }

        [Fact]
        public void FailureToCloseAbortsAndRethrows()
        {
            var client = OpenClient(new TimeoutException("no answer"));

            Assert.Throws<TimeoutException>(() => client.SafelyDispose(new CancellationToken(true)));
            // A Closed state after a failed Close shows that the client was aborted before the
            // exception escaped.
            Assert.Equal(CommunicationState.Closed, client.State);
        }

        [Fact]
        public void CommunicationFailureToCloseIsSwallowedOnlyOnceCancelled()
        {
            var cancelled = OpenClient(new CommunicationException("session dropped"));
            cancelled.SafelyDispose(new CancellationToken(true));
            Assert.Equal(CommunicationState.Closed, cancelled.State);

            var running = OpenClient(new CommunicationException("session dropped"));
            Assert.Throws<CommunicationException>(() => running.SafelyDispose(CancellationToken.None));
            Assert.Equal(CommunicationState.Closed, running.State);
        }
    }
}
