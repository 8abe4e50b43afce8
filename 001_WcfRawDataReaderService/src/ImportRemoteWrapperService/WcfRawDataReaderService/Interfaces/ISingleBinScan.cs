/*
 * Read-only view of one scan as parallel mass, intensity and saturation arrays plus its
 * description.
 */
using Nonlinear.RawDataReader.Interfaces;

namespace WcfRawDataReaderService
{
    public interface ISingleBinScan
    {
        float[] MassValues { get; }
        float[] IntensityValues { get; }
        bool[] SaturatedValues { get; }
        IScanDescription ScanDescription { get; }
    }
}
