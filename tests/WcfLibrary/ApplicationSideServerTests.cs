/*
 * Drives ApplicationSideServer.Start with a temporary shell script as the service executable, so
 * the test can see which arguments the launched process received. The factory and open callbacks
 * passed to Start record the endpoint, count open attempts and inject failures. This shows that an
 * endpoint that is not listening yet is retried, and that a fault while opening surfaces as
 * InvalidOperationException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using global::WcfLibrary;
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfLibrary
{
    public class ApplicationSideServerTests
    {
        /// <summary>
        /// Creates a new folder under the temp path holding a script that writes its command-line
        /// arguments to a file named arguments beside itself; chmod makes it runnable, so the test
        /// needs a host with sh and chmod.
        /// </summary>
        private static string ServiceScript()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var script = Path.Combine(folder, "service.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/arguments\"\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            return script;
        }

        [Fact]
        public void StartRunsTheServiceWithItsPipeNameAndRetriesUntilTheClientOpens()
        {
            var script = ServiceScript();
            EndpointAddress address = null;
            var tries = 0;

            var client = ApplicationSideServer.Start<IRemoteSideReader, ReaderClient>(
                script, "--service", "readers",
                (binding, endpoint) => new ReaderClient(binding, address = endpoint),
                opening =>
                {
                    // The first attempt fails as though the pipe were not listening yet; Start is
                    // expected to try again, so tries ends at 2.
                    if (++tries == 1)
                    {
                        throw new EndpointNotFoundException("not listening yet");
                    }
                });

            Assert.Equal(2, tries);
            Assert.Same(address, client.Endpoint.Address);
            // Start generates the pipe name, which is the last URI segment and sits under the
            // given base name readers.
            var pipeName = address.Uri.Segments.Last();
            Assert.Equal("net.pipe://localhost/readers/" + pipeName, address.Uri.AbsoluteUri);
            var arguments = Path.Combine(Path.GetDirectoryName(script), "arguments");
            // The script runs asynchronously, so poll for its output for up to 5 seconds (50 × 100
            // ms).
            for (var wait = 0; wait < 50 && !File.Exists(arguments); wait++)
            {
                Thread.Sleep(100);
            }
            // The pipe name comes first on the command line, followed by the extra service
            // arguments.
            Assert.Equal(pipeName + " --service", File.ReadAllText(arguments).Trim());
            Directory.Delete(Path.GetDirectoryName(script), true);
        }

        [Fact]
        public void FaultWhileOpeningBecomesInvalidOperation()
        {
            var script = ServiceScript();

            var exception = Assert.Throws<InvalidOperationException>(() => ApplicationSideServer.Start<IRemoteSideReader, ReaderClient>(
                script, string.Empty, "readers",
                (binding, endpoint) => new ReaderClient(binding, endpoint),
                opening => { throw new FaultException("file is locked"); }));

            Assert.Equal("file is locked", exception.Message);
            Directory.Delete(Path.GetDirectoryName(script), true);
        }
    }
}
