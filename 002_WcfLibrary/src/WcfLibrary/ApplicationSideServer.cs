namespace WcfLibrary {
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.Text;
    using System.Threading;

    public static class ApplicationSideServer {
        public static TClient Start<TClientBase, TClient>(
                string servicePath,
                string additionalCommandLineArguments,
                string serviceNamespace,
                Func<Binding, EndpointAddress, TClient> makeClient,
                Action<TClient> open)
            where TClientBase : class
            where TClient : ClientBase<TClientBase> {
            var args = new StringBuilder();
            string namedPipeName = Guid.NewGuid().ToString();
            args.Append(namedPipeName);
            // An empty string adds no trailing space, so the GUID stays the only argument.
            if (additionalCommandLineArguments.Length > 0) {
                args.Append(" ");
                args.Append(additionalCommandLineArguments);
            }

            // The returned Process is not kept, so the child is neither watched nor stopped here.
            // A child that never starts listening shows up only as the timeout below.
            Process.Start(servicePath, args.ToString());

            TClient result = default(TClient);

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
            var address = new EndpointAddress(new Uri(string.Format("net.pipe://localhost/{0}/{1}", serviceNamespace, namedPipeName)));

            int retries = 0;
            // The post-increment allows exactly 200 attempts. Each one sleeps first, so the child
            // gets at least one second before the first connect.
            while ((result == null) && (retries++ < 200)) {
                try {
                    Thread.Sleep(TimeSpan.FromSeconds(1));

                    result = makeClient(binding, address);
                    // Each operation's object-graph limit is raised before open is called, so the
                    // opened channel uses it.
                    foreach (OperationDescription operation in result.ChannelFactory.Endpoint.Contract.Operations) {
                        DataContractSerializerOperationBehavior dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                        if (dataContractBehavior != null) {
                            dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                        }
                    }

                    open(result);
                } catch (EndpointNotFoundException) {
                    // The pipe is not listening yet, so clearing result keeps the loop going.
                    result = null;
                } catch (FaultException exc) {
                    // A fault means the service answered, so retrying stops and the error surfaces
                    // at once.
                    throw new InvalidOperationException(exc.Message, exc);
                }
            }

            if (result == null) {
                throw new EndpointNotFoundException("Endpoint not found after 200s");
            }

            return result;
        }
    }
}
