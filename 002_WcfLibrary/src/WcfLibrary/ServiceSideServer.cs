/*
 * Hosts a given service instance on a named pipe inside the service process and blocks until that
 * instance allows shutdown. The endpoint address and unlimited binding match those
 * ApplicationSideServer uses, where arg is the GUID it passes first. The caller's thread is held
 * from Open until WaitToClose returns.
 */
namespace WcfLibrary {
    using System;
    using System.IO.Pipes;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;

    public static class ServiceSideServer {
        public static void Start(string arg, Type serviceType, string pipeNamespace, IRemoteSideService remoteReader) {
            // The endpoint below is given an absolute net.pipe address, so it does not depend on
            // this base address.
            var baseAddress = new Uri(string.Format("pipe://localhost:8000/wcfFragmentationService/{0}", arg));
            // Passing an instance makes it the single service object for every call. WCF requires
            // its class to use InstanceContextMode.Single.
            using (var host = new ServiceHost(remoteReader, baseAddress)) {
                var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None) {
                    SendTimeout = TimeSpan.MaxValue,
                    ReceiveTimeout = TimeSpan.MaxValue,
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    MaxBufferPoolSize = int.MaxValue,
                    ReaderQuotas = {
                        MaxArrayLength = int.MaxValue,
                        MaxBytesPerRead = int.MaxValue,
                        MaxStringContentLength = int.MaxValue
                    }
                };

                // serviceType is the contract, so remoteReader must implement it.
                host.AddServiceEndpoint(serviceType, binding, string.Format("net.pipe://localhost/{0}/{1}", pipeNamespace, arg));
                var metadata = new ServiceMetadataBehavior() {
                    HttpGetEnabled = false
                };
                host.Description.Behaviors.Add(metadata);
                host.Open();
                // This blocks until the instance allows shutdown. Close then ends the host
                // gracefully before using disposes it.
                remoteReader.WaitToClose();
                host.Close();
            }
        }
    }
}
