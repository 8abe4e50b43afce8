/*
 * Exception for a remote server that failed to start. It derives from InvalidOperationException,
 * so catch clauses for that type also catch it. The protected constructor supports runtime
 * serialization.
 */
namespace WcfLibrary {
    using System;
    using System.Runtime.Serialization;

    public class RemoteServerFailedToStartException : InvalidOperationException {
        public RemoteServerFailedToStartException() { }

        public RemoteServerFailedToStartException(string message) : base(message) { }

        public RemoteServerFailedToStartException(string message, Exception inner) : base(message, inner) { }

        protected RemoteServerFailedToStartException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
