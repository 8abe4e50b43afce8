/*
 * Minimal RemoteSideReaderService serving scans from in-memory mass and intensity arrays, one
 * array pair per scan. OpenFrom calls the service's Open inside an OperationContextScope for a
 * client channel. OpenReader can be made to throw OpenFailure, and CloseReader only records that
 * it ran.
 */
using System;
using System.ServiceModel;
using Nonlinear.RawDataReader.Interfaces;
using WcfRawDataReaderService;

namespace Tests.WcfRawDataReaderService
{
    public class TestReader : RemoteSideReaderService
    {
        private readonly float[][] masses;
        private readonly float[][] intensities;
        /// <summary>
        /// Starts at -1 before the first MoveNext; ReaderMoveNext pre-increments, so after the last
        /// scan index equals the scan count and it returns false.
        /// </summary>
        private int index = -1;

        public TestReader(float[][] masses, float[][] intensities)
        {
            this.masses = masses;
            this.intensities = intensities;
        }

        public Exception OpenFailure { get; set; }

        public bool ReaderClosed { get; private set; }

        public override bool RequiresBackgroundProcessing
        {
            get { return false; }
        }

        protected override RemoteSideScanData ReaderCurrentScan
        {
            get
            {
                // The scan number and the retention time in minutes are the one-based position,
                // and the scan count is the total, so the last scan reports 100 percent; no point
                // is saturated.
                var description = ScanDescription.MsScanDescription(TimeSpan.FromMinutes(index + 1), index + 1,
                    ProfiledOrCentroided.Centroided, Polarity.Positive, masses.Length);
                return new RemoteSideScanData(new SingleBinScan(masses[index], intensities[index], new bool[masses[index].Length], description));
            }
        }

        public static IClientChannel UnopenedChannel()
        {
            // The channel is never opened, so nothing is contacted; it only gives Open an
            // operation context.
            var factory = new ChannelFactory<IRemoteSideReader>(new BasicHttpBinding(), "http://localhost/reader");
            return (IClientChannel)factory.CreateChannel();
        }

        public void OpenFrom(IClientChannel channel, string fileName)
        {
            using (new OperationContextScope(channel))
            {
                Open(fileName, new byte[0]);
            }
        }

        protected override void OpenReader(string fileName, byte[] parameters)
        {
            if (OpenFailure != null)
            {
                throw OpenFailure;
            }
        }

        protected override bool ReaderMoveNext()
        {
            return ++index < masses.Length;
        }

        protected override void CloseReader()
        {
            ReaderClosed = true;
        }
    }
}
