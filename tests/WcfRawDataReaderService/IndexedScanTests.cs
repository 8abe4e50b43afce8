/*
 * Checks IndexedScan and MsmsIndexedScan: reordering of near-equal masses together with their
 * intensities, refusal of mismatched lengths, the binary round trip of an MS/MS trace location,
 * and which fields location equality uses.
 */
using System;
using System.IO;
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfRawDataReaderService
{
    public class IndexedScanTests
    {
        [Fact]
        public void SortClosePointsOrdersOnlyPointsCloserThanAThousandth()
        {
            var masses = new MassValues(new[] { 50.0008f, 50.0004f, 50f, 300.5f, 300f });
            var intensities = new IntensityValues(TimeSpan.FromMinutes(1), new[] { 1f, 2f, 3f, 4f, 5f });
            var scan = new IndexedScan(ScanDataType.Centroided, masses, intensities, 1, IonizationPolarity.Positive);

            scan.SortClosePoints();

            Assert.Equal(new[] { 50f, 50.0004f, 50.0008f, 300.5f, 300f }, scan.Masses.Masses);
            Assert.Equal(new[] { 3f, 2f, 1f, 4f, 5f }, scan.Intensities.Intensities);
        }

        [Fact]
        public void MassesAndIntensitiesOfDifferentLengthsAreRefused()
        {
            Assert.Throws<ArgumentException>(() => new IndexedScan(ScanDataType.Profiled,
                new MassValues(new float[3]), new IntensityValues(TimeSpan.Zero, 2), 1, IonizationPolarity.Negative));
        }

        [Fact]
        public void MsmsLocationSurvivesWriteAndRead()
        {
            var scan = new MsmsIndexedScan(ScanDataType.Centroided, new MassValues(new[] { 150f }),
                new IntensityValues(TimeSpan.FromMinutes(2), new[] { 9f }), 500.25, 7, IonizationPolarity.Positive);

            // Writer and reader share one memory stream, which is rewound to the start before
            // reading.
            var stream = new MemoryStream();
            scan.Location.WriteTo(new BinaryWriter(stream));
            stream.Position = 0;
            var location = MsmsTraceLocation.ReadFrom(new BinaryReader(stream));

            Assert.Equal(500.25, location.PrecursorMz);
            Assert.Equal(TimeSpan.FromMinutes(2), location.RetentionTime);
            Assert.Equal(7, location.ScanNumber);
        }

        [Fact]
        public void MsmsLocationsAreEqualByPrecursorAndRetentionTimeOnly()
        {
            // Locations that differ only in scan number are equal and hash alike; a different
            // retention time or precursor m/z makes them unequal.
            var location = new MsmsTraceLocation(500.25, TimeSpan.FromMinutes(2), 7);
            var otherScan = new MsmsTraceLocation(500.25, TimeSpan.FromMinutes(2), 8);

            Assert.True(location == otherScan);
            Assert.Equal(location.GetHashCode(), otherScan.GetHashCode());
            Assert.True(location != new MsmsTraceLocation(500.25, TimeSpan.FromMinutes(3), 7));
            Assert.False(location.Equals(new MsmsTraceLocation(500.5, TimeSpan.FromMinutes(2), 7)));
        }
    }
}
