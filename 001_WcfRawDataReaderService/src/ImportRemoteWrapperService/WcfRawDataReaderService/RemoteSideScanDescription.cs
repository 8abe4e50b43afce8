/*
 * Serializable snapshot of an IScanDescription that is sent to clients as part of
 * RemoteSideScanData. The copy constructor reads every property of a source description, and the
 * private fields carry the data contract. Each field has an explicit wire name and order, so
 * renaming a field does not change the message format. IsRequired on every member makes
 * deserialization fail if any value is missing.
 */
using System;
using System.Runtime.Serialization;
using Nonlinear.RawDataReader.Interfaces;

namespace WcfRawDataReaderService
{
    /// <summary>
    /// The explicit namespace and name fix the contract identity independently of the CLR type
    /// name.
    /// </summary>
    [DataContract(Namespace = "http://Nonlinear.WcfRawDataReaderService", Name = "RemoteSideScanDescription")]
    public class RemoteSideScanDescription : IScanDescription
    {
        /// <summary>
        /// The contract is on the private fields, so the public properties are plain pass-throughs
        /// and are not serialized separately.
        /// </summary>
        [DataMember(Name = "RetentionTime", IsRequired = true, Order = 0)]
        private TimeSpan retentionTime;
        [DataMember(Name = "ScanNumber", IsRequired = true, Order = 1)]
        private int scanNumber;
        [DataMember(Name = "PercentComplete", IsRequired = true, Order = 2)]
        private int percentComplete;
        [DataMember(Name = "PrecursorMz", IsRequired = true, Order = 3)]
        private double precursorMz;
        [DataMember(Name = "IndicatedDataType", IsRequired = true, Order = 4)]
        private ProfiledOrCentroided indicatedDataType;
        [DataMember(Name = "IonizationPolarity", IsRequired = true, Order = 5)]
        private Polarity ionizationPolarity;
        [DataMember(Name = "TransportRf", IsRequired = true, Order = 6)]
        private short transportRf;
        [DataMember(Name = "EnergyLevel", IsRequired = true, Order = 7)]
        private EnergyLevel energyLevel;

        public RemoteSideScanDescription()
        {
        } //Needed by WCF

        /// <summary>
        /// Takes a value copy of each member of scan, and scan must not be null. Any value is
        /// carried over as it is; for example, a ScanDescription source always supplies TransportRf
        /// 0.
        /// </summary>
        public RemoteSideScanDescription(IScanDescription scan)
        {
            RetentionTime = scan.RetentionTime;
            ScanNumber = scan.ScanNumber;
            PercentComplete = scan.PercentComplete;
            PrecursorMz = scan.PrecursorMz;
            IndicatedDataType = scan.IndicatedDataType;
            IonizationPolarity = scan.IonizationPolarity;
            TransportRf = scan.TransportRf;
            EnergyLevel = scan.EnergyLevel;
        }

        public TimeSpan RetentionTime
        {
            get { return retentionTime; }
            set { retentionTime = value; }
        }

        public int ScanNumber
        {
            get { return scanNumber; }
            set { scanNumber = value; }
        }

        public int PercentComplete
        {
            get { return percentComplete; }
            set { percentComplete = value; }
        }

        public double PrecursorMz { get { return precursorMz; } set { precursorMz = value; } }

        public ProfiledOrCentroided IndicatedDataType { get { return indicatedDataType; } set { indicatedDataType = value; } }

        public Polarity IonizationPolarity { get { return ionizationPolarity; } set { ionizationPolarity = value; } }

        public short TransportRf { get { return transportRf; } set { transportRf = value; } }

        public EnergyLevel EnergyLevel { get { return energyLevel; } set { energyLevel = value; } }
    }
}
