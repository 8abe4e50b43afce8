/*
 * Holds one scan's mass, intensity and saturation arrays with their description, set once at
 * construction.
 */
using Nonlinear.RawDataReader.Interfaces;

namespace WcfRawDataReaderService
{
    public class SingleBinScan : ISingleBinScan
    {
        /// <summary>
        /// The arrays are stored as given, without copying, so changes the caller makes to them
        /// remain visible through this object.
        /// </summary>
        public SingleBinScan(float[] masses, float[] intensities, bool[] saturated, IScanDescription scanDescription)
        {
            MassValues = masses;
            IntensityValues = intensities;
            SaturatedValues = saturated;
            ScanDescription = scanDescription;
        }

        public float[] MassValues { get; private set; }
        public float[] IntensityValues { get; private set; }
        public bool[] SaturatedValues { get; private set; }
        public IScanDescription ScanDescription { get; private set; }
    }
}
