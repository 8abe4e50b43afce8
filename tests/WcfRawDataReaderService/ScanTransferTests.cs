/*
 * Checks that scan data and descriptions keep their values through DataContractSerializer, the
 * data-contract serializer WCF uses by default. It also checks how values from the ScanDescription
 * factories map onto RemoteSideScanDescription, including the percentage complete derived from
 * scan number and total.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Nonlinear.RawDataReader.Interfaces;
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfRawDataReaderService
{
    public class ScanTransferTests
    {
        [Fact]
        public void MsScanSurvivesTheTripAcrossWcf()
        {
            var description = ScanDescription.MsScanDescription(TimeSpan.FromMinutes(1.5), 3, ProfiledOrCentroided.Centroided, Polarity.Negative, 8);
            // The single bin's points come back as element 0 of Masses, Intensities and Saturated,
            // with one saturation flag for each point.
            var scan = new RemoteSideScanData(new SingleBinScan(new[] { 100.5f, 200.25f }, new[] { 10f, 20f }, new[] { false, true }, description));

            var serializer = new DataContractSerializer(typeof(RemoteSideScanData));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, scan);
            stream.Position = 0;
            var received = (RemoteSideScanData)serializer.ReadObject(stream);

            Assert.Equal(new[] { 100.5f, 200.25f }, received.Masses[0]);
            Assert.Equal(new[] { 10f, 20f }, received.Intensities[0]);
            Assert.Equal(new[] { false, true }, received.Saturated[0]);
            var receivedDescription = received.RemoteScanDescription;
            Assert.Equal(TimeSpan.FromMinutes(1.5), receivedDescription.RetentionTime);
            Assert.Equal(3, receivedDescription.ScanNumber);
            // Scan 3 of 8 is 37.5 percent, expected as 38; an MS scan has no precursor, so
            // PrecursorMz comes back NaN, and its energy level is Low.
            Assert.Equal(38, receivedDescription.PercentComplete);
            Assert.True(double.IsNaN(receivedDescription.PrecursorMz));
            Assert.Equal(ProfiledOrCentroided.Centroided, receivedDescription.IndicatedDataType);
            Assert.Equal(Polarity.Negative, receivedDescription.IonizationPolarity);
            Assert.Equal(EnergyLevel.Low, receivedDescription.EnergyLevel);
        }

        [Fact]
        public void MsmsScanDescriptionCarriesItsPrecursorAndPolarity()
        {
            var scanDescription = ScanDescription.MsmsScanDescription(TimeSpan.FromMinutes(2), 1, ProfiledOrCentroided.Profiled, Polarity.Positive, 421.5, 3);
            Assert.Equal(Polarity.Positive, scanDescription.Polarity);
            var description = new RemoteSideScanDescription(scanDescription);

            Assert.Equal(421.5, description.PrecursorMz);
            // Scan 1 of 3 is 33.3 percent, expected as 33.
            Assert.Equal(33, description.PercentComplete);
            Assert.Equal(ProfiledOrCentroided.Profiled, description.IndicatedDataType);
            Assert.Equal(Polarity.Positive, description.IonizationPolarity);
        }
    }
}
