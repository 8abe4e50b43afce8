/*
 * Whether a scan's data is profiled or centroided, exposed as a WCF data contract enum with
 * Unknown as its first member.
 */
using System.Runtime.Serialization;
using System.ServiceModel;


namespace WcfRawDataReaderService
{
    [DataContract(Namespace="http://Nonlinear.WcfRawDataReaderService", Name = "ScanDataType")]
    public enum ScanDataType
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Profiled,
        [EnumMember]
        Centroided
    }
}
