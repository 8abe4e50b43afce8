// Stand-in for the host application's plug-in interfaces assembly (Nonlinear.RawDataReader.Interfaces),
// which no registry serves: only the types and getters that WcfRawDataReaderService uses.
using System;

namespace Nonlinear.RawDataReader.Interfaces
{
    public enum ProfiledOrCentroided
    {
        Unknown,
        Profiled,
        Centroided
    }

    public enum Polarity
    {
        Unknown,
        Positive,
        Negative
    }

    public enum EnergyLevel
    {
        Low,
        High
    }

    public interface IScanDescription
    {
        TimeSpan RetentionTime { get; }
        int ScanNumber { get; }
        int PercentComplete { get; }
        double PrecursorMz { get; }
        ProfiledOrCentroided IndicatedDataType { get; }
        Polarity IonizationPolarity { get; }
        short TransportRf { get; }
        EnergyLevel EnergyLevel { get; }
    }
}
