namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// This is a convenience DTO for converting mass spectrometry MSMS scans into a ProcessedMsmsScan.
    /// </summary>
    [DataContract(Name = "RemoteSideProcessedMsmsScan", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
    public class RemoteSideProcessedMsmsScan
    {
        /// <summary>
        /// Gets or sets the process mass spectrum MS/MS masses at the centroids.
        /// </summary>
        [DataMember(Name = "Masses", IsRequired = true, Order = 0)]
        private double[] masses;

        /// <summary>
        /// Gets or sets the process mass spectrum MS/MS intensities at the centroids.
        /// </summary>
        [DataMember(Name = "Intensities", IsRequired = true, Order = 1)]
        private double[] intensities;

        /// <summary>
        /// Gets or sets the MS/MS scan retention time.
        /// </summary>
        [DataMember(Name = "RetentionTime", IsRequired = true, Order = 2)]
        private TimeSpan retentionTime;

        /// <summary>
        /// Gets or sets the MS/MS scan number (location) in the file.
        /// </summary>
        [DataMember(Name = "ScanNumber", IsRequired = true, Order = 3)]
        private int scanNumber;

        /// <summary>
        /// Gets or sets the MS/MS scan PrecursorMZ.
        /// </summary>
        [DataMember(Name = "PrecursorMz", IsRequired = true, Order = 4)]
        private double precursorMz;

        /// <summary>
        /// Gets or sets the process mass spectrum MS/MS masses at the centroids.
        /// </summary>
        public double[] Masses
        {
            // The DataMember names and Order values 0 to 4 define the wire contract. IsRequired
            // makes deserialization fail if any member is missing.
            get { return this.masses; }
            // Masses and Intensities are parallel arrays: element i of each belongs to the same
            // centroid, so both need the same length. Unlike the MS scan DTO, these are double.
            set { this.masses = value; }
        }

        /// <summary>
        /// Gets or sets the process mass spectrum MS/MS intensities at the centroids.
        /// </summary>
        public double[] Intensities
        {
            get { return this.intensities; }
            set { this.intensities = value; }
        }

        /// <summary>
        /// Gets or sets the MS/MS scan retention time.
        /// </summary>
        public TimeSpan RetentionTime
        {
            get { return this.retentionTime; }
            set { this.retentionTime = value; }
        }

        /// <summary>
        /// Gets or sets the MS/MS scan number (location) in the file.
        /// </summary>
        public int ScanNumber
        {
            get { return this.scanNumber; }
            // Retention time, scan number and precursor MZ are the three values an
            // MsmsTraceLocation holds. Its equality uses only precursor MZ and retention time.
            set { this.scanNumber = value; }
        }

        /// <summary>
        /// Gets or sets the MS/MS scan PrecursorMZ.
        /// </summary>
        public double PrecursorMz
        {
            get { return this.precursorMz; }
            set { this.precursorMz = value; }
        }
    }
}
