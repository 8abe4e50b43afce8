/*
 * Closes a WCF client gracefully and falls back to Abort on any failure. A CommunicationException
 * is swallowed only when the token shows cancellation was requested; otherwise it is rethrown.
 */
namespace WcfLibrary {
    using System;
    using System.ServiceModel;
    using System.Threading;

    public static class ClientBaseExtensions {
        public static void SafelyDispose<T>(this ClientBase<T> self, CancellationToken token)
            where T : class {
            try {
                self.Close();
            } catch (CommunicationException) {
                self.Abort();
                if (!token.IsCancellationRequested) {
                    throw;
                }
            } catch (Exception) {
                self.Abort();
                throw;
            }
        }
    }
}
