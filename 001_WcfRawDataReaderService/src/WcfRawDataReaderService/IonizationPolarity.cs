/*
 * Ionization polarity of a scan as a WCF data contract enum, with each member marked EnumMember so
 * that it serializes.
 */
using System.Runtime.Serialization;
using System.ServiceModel;


namespace WcfRawDataReaderService
{
    [DataContract(Namespace="http://Nonlinear.WcfRawDataReaderService", Name = "IonizationPolarity")]
    public enum IonizationPolarity
    {
        [EnumMember]
        Unknown,
        [EnumMember]
        Positive,
        [EnumMember]
        Negative
    }
}
