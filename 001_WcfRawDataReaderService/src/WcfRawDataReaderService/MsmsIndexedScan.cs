/*
 * Extends IndexedScan with a fixed PrecursorMZ value for MS/MS scans. Location builds a new
 * MsmsTraceLocation on every read from that value, the base retention time (taken from the
 * intensities) and the scan number, so it holds no state of its own.
 */
using System;


namespace WcfRawDataReaderService
{
    [Serializable]
    public class MsmsIndexedScan : IndexedScan
    {

        private readonly double precursorMZ;

        public MsmsIndexedScan(ScanDataType indicatedDataType, MassValues masses, IntensityValues intensities, double precursorMZ, int scanNumber, IonizationPolarity polarity) 
            : base(indicatedDataType, masses, intensities, scanNumber, polarity)
        {
            this.precursorMZ = precursorMZ;
        }

        public double PrecursorMZ
        {
            get
            {
                return precursorMZ;
            }
        }

        public MsmsTraceLocation Location
        {
            get
            {
                return new MsmsTraceLocation(precursorMZ, RetentionTime, ScanNumber);  
            }
        }
    }
}
