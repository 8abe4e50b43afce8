/*
 * Scan description built from values a reader already has. The MS factory sets PrecursorMz to NaN
 * and the MSMS factory takes the precursor m/z; both use the default EnergyLevel. The constructor
 * derives PercentComplete from the scan number and the total scan count and stores the polarity in
 * two properties.
 */
using System;
using Nonlinear.RawDataReader.Interfaces;

namespace WcfRawDataReaderService
{
    public class ScanDescription : IScanDescription
    {
        // Returns a new MS ScanDescription 
        public static ScanDescription MsScanDescription(TimeSpan retentionTime,
            int scanNumber, ProfiledOrCentroided indicatedDataType, Polarity polarity, int totalScanCount)
        {
            return new ScanDescription(retentionTime, scanNumber, indicatedDataType, polarity, default(EnergyLevel), double.NaN, totalScanCount);
        }

        public static ScanDescription MsmsScanDescription(TimeSpan retentionTime, int scanNumber,
            ProfiledOrCentroided indicatedDataType, Polarity polarity, double precursorMz, int totalScanCount)
        {
            return new ScanDescription(retentionTime, scanNumber, indicatedDataType, polarity, default(EnergyLevel), precursorMz, totalScanCount);
        }

        public ScanDescription(TimeSpan retentionTime, int scanNumber, ProfiledOrCentroided indicatedDataType, Polarity polarity, EnergyLevel energyLevel,
            double precursorMz, int totalScanCount)
        {
            RetentionTime = retentionTime;
            ScanNumber = scanNumber;
            IndicatedDataType = indicatedDataType;
            PrecursorMz = precursorMz;
            // For example, scan 37 of 200 gives 18.5, which Math.Round rounds to even by default,
            // giving 18. If totalScanCount is 0, the division gives infinity or NaN before the int
            // cast, so the result is not meaningful.
            PercentComplete =
                (int)Math.Round(ScanNumber * 100.0 / totalScanCount);
            IonizationPolarity = polarity;
            // IonizationPolarity and Polarity always hold the same value.
            Polarity = polarity;
            EnergyLevel = energyLevel;
        }

        public TimeSpan RetentionTime { get; private set; }

        public int ScanNumber { get; private set; }

        public int PercentComplete { get; set; }

        public ProfiledOrCentroided IndicatedDataType { get; private set; }

        public Polarity IonizationPolarity { get; private set; }

        public Polarity Polarity { get; private set; }

        public double PrecursorMz { get; set; }

        /// <summary>
        /// Always 0 and has no setter, so every copy of this description carries TransportRf 0.
        /// </summary>
        public short TransportRf { get { return 0; } }

        public EnergyLevel EnergyLevel { get; private set; }
    }
}
