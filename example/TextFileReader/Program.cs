/*
 * Main runs in one of two roles. With two arguments, the second being --service, it hosts a
 * TextFileReaderService on the first argument and returns. Otherwise it passes its own executable
 * and that flag to ApplicationSideServer.Start to get a ReaderClient. It then reads the file named
 * by the first argument through that client, printing one line per scan and then the conversion
 * details.
 */
using System;
using System.Reflection;
using System.Threading;
using WcfLibrary;
using WcfRawDataReaderService;

namespace TextFileReader
{
    public static class Program
    {
        private const string ServiceSide = "--service";

        public static void Main(string[] args)
        {
            if (args.Length == 2 && args[1] == ServiceSide)
            {
                Server.Start(args[0], new TextFileReaderService());
                return;
            }

            var executable = PathFixup.RelativeToExecutingAssembly(Assembly.GetExecutingAssembly(), string.Empty, "TextFileReader.exe");
            var client = ApplicationSideServer.Start<IRemoteSideReader, ReaderClient>(
                executable.FullName, ServiceSide, "wcfRawDataReaderService",
                (binding, address) => new ReaderClient(binding, address),
                opening => opening.Open());

            var reader = client.Reader;
            reader.Open(args[0], new byte[0]);
            while (reader.MoveNext())
            {
                var scan = reader.Current();
                // The point count is the length of the first mass array of the scan.
                Console.WriteLine("Scan {0}: {1:F2} min, {2} points",
                    scan.RemoteScanDescription.ScanNumber, scan.RemoteScanDescription.RetentionTime.TotalMinutes, scan.Masses[0].Length);
            }

            Console.WriteLine(reader.GetConversionDetails());
            client.SafelyDispose(CancellationToken.None);
        }
    }
}
