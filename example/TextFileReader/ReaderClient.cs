/*
 * Exposes the WCF channel of a ClientBase for IRemoteSideReader, so remote reader calls go through
 * the Reader property.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using WcfRawDataReaderService;

namespace TextFileReader
{
    public class ReaderClient : ClientBase<IRemoteSideReader>
    {
        public ReaderClient(Binding binding, EndpointAddress address)
            : base(binding, address)
        {
        }

        public IRemoteSideReader Reader
        {
            get { return Channel; }
        }
    }
}
