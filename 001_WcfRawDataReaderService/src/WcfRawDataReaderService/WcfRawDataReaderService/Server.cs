using WcfLibrary;

namespace WcfRawDataReaderService
{
    public static class Server
    {
        /// <summary>
        /// Starts the WCF service using parameters arg and remoteReader
        /// </summary>
        public static void Start(string arg, RemoteSideReaderService remoteReader)
        {
            // This hosts remoteReader as the IRemoteSideReader contract under the name
            // wcfRawDataReaderService.
            ServiceSideServer.Start(arg, typeof(IRemoteSideReader), "wcfRawDataReaderService", remoteReader);
        }
    }
}
