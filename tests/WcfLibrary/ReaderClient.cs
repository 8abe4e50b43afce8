/*
 * Minimal typed client over IRemoteSideReader, built from an explicit binding and address as the
 * tests' factory delegates need.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using WcfRawDataReaderService;

namespace Tests.WcfLibrary
{
    public class ReaderClient : ClientBase<IRemoteSideReader>
    {
        public ReaderClient(Binding binding, EndpointAddress address)
            : base(binding, address)
        {
        }
    }
}
