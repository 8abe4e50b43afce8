/*
 * Serves scans from a text file held wholly in memory. OpenReader loads the non-blank lines, each
 * ReaderMoveNext advances the shared index, and ReaderCurrentScan parses the line at that index,
 * so it is valid only after a MoveNext that returned true. CloseReader releases the lines.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Nonlinear.RawDataReader.Interfaces;
using WcfRawDataReaderService;

namespace TextFileReader
{
    // Reads a text scan file: one scan a line, the retention time in minutes, then mass:intensity pairs.
    public class TextFileReaderService : RemoteSideReaderService
    {
        private string[] lines;
        private int index = -1;

        public override bool RequiresBackgroundProcessing
        {
            get { return false; }
        }

        protected override RemoteSideScanData ReaderCurrentScan
        {
            get
            {
                // A null separator array with RemoveEmptyEntries splits on runs of whitespace; for
                // example "1.5 100:20 200:5" yields a retention time of 1.5 minutes, masses {100,
                // 200} and intensities {20, 5}.
                var fields = lines[index].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var pairs = fields.Skip(1).Select(pair => pair.Split(':')).ToArray();
                var masses = pairs.Select(pair => float.Parse(pair[0], CultureInfo.InvariantCulture)).ToArray();
                var intensities = pairs.Select(pair => float.Parse(pair[1], CultureInfo.InvariantCulture)).ToArray();
                var retentionTime = TimeSpan.FromMinutes(double.Parse(fields[0], CultureInfo.InvariantCulture));
                var description = ScanDescription.MsScanDescription(retentionTime, index + 1, ProfiledOrCentroided.Centroided, Polarity.Unknown, lines.Length);
                return new RemoteSideScanData(new SingleBinScan(masses, intensities, new bool[masses.Length], description));
            }
        }

        protected override void OpenReader(string fileName, byte[] parameters)
        {
            if (!File.Exists(fileName))
            {
                throw new DetailedConversionException(fileName + " does not exist");
            }

            // Blank lines are dropped, so they neither count as scans nor shift scan numbers.
            lines = File.ReadAllLines(fileName).Where(line => line.Trim().Length > 0).ToArray();
        }

        protected override bool ReaderMoveNext()
        {
            return ++index < lines.Length;
        }

        protected override void CloseReader()
        {
            lines = null;
        }
    }
}
