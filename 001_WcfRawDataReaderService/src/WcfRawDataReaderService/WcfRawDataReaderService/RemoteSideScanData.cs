/*
 * Wire form of a scan returned by Current. Masses, intensities and saturation flags are jagged
 * arrays, with one inner array per bin, together with a serializable description. Building one
 * from an ISingleBinScan always produces exactly one bin.
 */
using System.Runtime.Serialization;
using Nonlinear.RawDataReader.Interfaces;

namespace WcfRawDataReaderService
{
    [DataContract(Namespace = "http://Nonlinear.WcfRawDataReaderService", Name = "RemoteSideScanData")]
    public class RemoteSideScanData
    {
        [DataMember(Name = "Masses", IsRequired = true, Order = 0)]
        private float[][] masses;

        [DataMember(Name = "Intensities", IsRequired = true, Order = 1)]
        private float[][] intensities;

        [DataMember(Name = "Saturated", IsRequired = true, Order = 2)]
        private bool[][] saturated;

        [DataMember(Name = "RemoteScanDescription", IsRequired = true, Order = 3)]
        private RemoteSideScanDescription remoteScanDescription;

        /// <summary>
        /// Leaves every member null, for deserialization or for filling in later through the
        /// setters.
        /// </summary>
        public RemoteSideScanData()
        {
        }

        /// <summary>
        /// Wraps each array of the single-bin scan as the only element of an outer array; for
        /// example, masses [100.1, 200.2] become Masses [[100.1, 200.2]], with Masses.Length equal
        /// to 1. The description is copied into a RemoteSideScanDescription.
        /// </summary>
        public RemoteSideScanData(ISingleBinScan scan)
        {
            Masses = new[] { scan.MassValues };
            Intensities = new[] { scan.IntensityValues };
            Saturated = new[] { scan.SaturatedValues };
            RemoteScanDescription = new RemoteSideScanDescription(scan.ScanDescription);
        }

        public float[][] Masses
        {
            get { return masses; }
            set { masses = value; }
        }

        public float[][] Intensities
        {
            get { return intensities; }
            set { intensities = value; }
        }

        public bool[][] Saturated
        {
            get { return saturated; }
            set { saturated = value; }
        }

        public RemoteSideScanDescription RemoteScanDescription
        {
            get { return remoteScanDescription; }
            set { remoteScanDescription = value; }
        }
    }
}
