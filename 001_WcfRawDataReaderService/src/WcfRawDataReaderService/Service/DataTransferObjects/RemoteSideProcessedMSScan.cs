namespace WcfRawDataReaderService
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This is a convenience DTO for converting IScan MS scans into a ProcessedScan.
    /// </summary>
    [DataContract(Name = "RemoteSideProcessedMsScan", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    public class RemoteSideProcessedMSScan
    {
        /// <summary>
        /// Gets or sets the process mass spectrum masses at the centroids.
        /// </summary>
        [DataMember(Name = "Masses", IsRequired = true, Order = 0)]
        private float[] masses;

        /// <summary>
        /// Gets or sets the process mass spectrum intensities at the centroids.
        /// </summary>
        [DataMember(Name = "Intensities", IsRequired = true, Order = 1)]
        private float[] intensities;

        /// <summary>
        /// Gets or sets the process mass spectrum masses at which saturation
        /// of the instrument (detector) has occured.
        /// </summary>
        [DataMember(Name = "Saturated", IsRequired = true, Order = 2)]
        private bool[] saturated;

        /// <summary>
        /// Gets or sets the process mass spectrum masses at the lower areas.
        /// </summary>
        [DataMember(Name = "LowerAreas", IsRequired = true, Order = 3)]
        private float[] lowerAreas;

        /// <summary>
        /// Gets or sets the process mass spectrum masses at the higher areas.
        /// </summary>
        [DataMember(Name = "HigherAreas", IsRequired = true, Order = 4)]
        private float[] higherAreas;

        /// <summary>
        /// Gets or sets the MS scan retention time.
        /// </summary>
        [DataMember(Name = "RetentionTime", IsRequired = true, Order = 5)]
        private TimeSpan retentionTime;

        /// <summary>
        /// Gets or sets the process mass spectrum masses at the centroids.
        /// </summary>
        public float[] Masses
        {
            // The DataMember names and Order values define the wire contract. Renaming a private
            // field is harmless, but changing Name or Order breaks the other side. IsRequired
            // makes deserialization fail when a member is absent.
            get { return this.masses; }
            // Masses, Intensities, Saturated, LowerAreas and HigherAreas are parallel arrays, so
            // element i of each describes the same centroid and all five need the same length.
            // Nothing here enforces that.
            set { this.masses = value; }
        }

        /// <summary>
        /// Gets or sets the process mass spectrum intensities at the centroids.
        /// </summary>
        public float[] Intensities
        {
            // These are float, while RemoteSideProcessedMsmsScan carries double masses and
            // intensities.
            get { return this.intensities; }
            set { this.intensities = value; }
        }

        /// <summary>
        /// Gets or sets the process mass spectrum masses at which saturation
        /// of the instrument (detector) has occured.
        /// </summary>
        public bool[] Saturated
        {
            get { return this.saturated; }
            // One flag per mass. True marks detector saturation at that centroid.
            set { this.saturated = value; }
        }

        /// <summary>
        /// Gets or sets the process mass spectrum masses at the lower areas.
        /// </summary>
        public float[] LowerAreas
        {
            get { return this.lowerAreas; }
            set { this.lowerAreas = value; }
        }

        /// <summary>
        /// Gets or sets the process mass spectrum masses at the higher areas.
        /// </summary>
        public float[] HigherAreas
        {
            get { return this.higherAreas; }
            set { this.higherAreas = value; }
        }

        /// <summary>
        /// Gets or sets the MS scan retention time.
        /// </summary>
        public TimeSpan RetentionTime
        {
            get { return this.retentionTime; }
            set { this.retentionTime = value; }
        }
    }
}
