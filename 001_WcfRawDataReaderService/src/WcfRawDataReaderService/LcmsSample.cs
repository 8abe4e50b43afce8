namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Represents one measurement at a time point and MZ.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes", Justification = "It is equal when all members are equal.")]
    public struct LcmsSample
    {
        /// <summary>
        /// Both fields are readonly, so an instance never changes after construction. The default
        /// value has MZ 0 and intensity 0.
        /// </summary>
        private readonly double mz;
        private readonly double intensity;

        /// <summary>
        /// Initializes a new instance of the LcmsSample class.
        /// </summary>
        /// <param name="mz">MZ at its highest intensity.</param>
        /// <param name="intensity">Intensity at its highest intensity.</param>
        public LcmsSample(double mz, double intensity)
        {
            this.mz = mz;
            this.intensity = intensity;
        }

        /// <summary>
        /// Gets MZ at its highest intensity.
        /// </summary>
        public double MZ
        {
            get { return this.mz; }
        }

        // The intensity of the mass spectrum at MZ.
        /// <summary>
        /// Gets intensity at its highest intensity.
        /// </summary>
        public double Intensity
        {
            get { return this.intensity; }
        }

        /// <summary>
        /// Gets the area between two samples assuming
        /// that the two points are connected by a straight
        /// line of sequence from the instance of LcmsSample
        /// this method is called on and the passed LcmsSample instance.
        /// </summary>
        /// <param name="lcmsSample">The next LcmsSample in the spectrum.</param>
        /// <returns>The area underneath.</returns>
        public double ConnectingArea(LcmsSample lcmsSample)
        {
            // This is the trapezoid area: width times the mean height. For MZ 100 to 102 with
            // intensities 4 and 6, (2 × 10) / 2 = 10. Abs gives the same result whichever sample
            // comes first.
            return Math.Abs(((lcmsSample.MZ - this.MZ) * (lcmsSample.Intensity + this.Intensity)) / 2);
        }

        /// <summary>
        /// Implementation.
        /// </summary>
        /// <param name="obj">Another object.</param>
        /// <returns>Whether the two objects are equal.</returns>
        public override bool Equals(object obj)
        {
            // The GetType check rejects null and boxed values of other types before the unboxing
            // cast.
            if (ReferenceEquals(null, obj) || this.GetType() != obj.GetType())
            {
                return false;
            }

            // This is an exact double comparison. Values that differ only by rounding are unequal,
            // and a sample holding NaN is unequal even to itself.
            return this == (LcmsSample)obj;
        }

        /// <summary>
        /// Implementation. Calls to double.GetHashCode.
        /// </summary>
        /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // XOR of the two hashes, so equal samples always hash alike. A sample with MZ and
            // intensity swapped gets the same hash.
            return this.mz.GetHashCode() ^ this.intensity.GetHashCode();
        }

        /// <summary>
        /// Compare two samples for exact equality of MZ and intensity.
        /// </summary>
        /// <param name="left">This left hand side in the compare.</param>
        /// <param name="right">The right hand side in the compare.</param>
        /// <returns>Predictably whether this is equal to right.</returns>
        public static bool operator ==(LcmsSample left, LcmsSample right)
        {
            return left.mz == right.mz && left.intensity == right.intensity;
        }

        /// <summary>
        /// Compare two samples for inequality of MZ or intensity.
        /// </summary>
        /// <param name="left">This left hand side in the compare.</param>
        /// <param name="right">The right hand side in the compare.</param>
        /// <returns>Predictably whether this is not equal to right.</returns>
        public static bool operator !=(LcmsSample left, LcmsSample right)
        {
            return !(left == right);
        }
    }
}
