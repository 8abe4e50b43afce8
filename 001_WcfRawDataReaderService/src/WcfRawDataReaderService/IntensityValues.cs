namespace WcfRawDataReaderService
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Stores a list of intensities aligned with a MassValues collection.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "null")]
    [Serializable]
    public class IntensityValues : IEnumerable<float>
    {
        /// <summary>
        /// The retention time is fixed for the instance. Clone carries it over, and Invalidate
        /// leaves it in place.
        /// </summary>
        private readonly TimeSpan retentionTime;

        /// <summary>
        /// This field is not readonly so that Invalidate can drop the array. After that, Count, the
        /// indexer, enumeration, Clone and SwapIntensities throw NullReferenceException, and
        /// Intensities returns null.
        /// </summary>
        private float[] intensities;

        /// <summary>
        /// Initializes a new instance of the IntensityValues class.
        /// </summary>
        /// <param name="retentionTime">The retention time of this scan.</param>
        /// <param name="intensitiesCount">The number of intensity values that will be in this object.</param>
        public IntensityValues(TimeSpan retentionTime, int intensitiesCount)
            : this(retentionTime, new float[intensitiesCount])
        {
        }

        /// <summary>
        /// Initializes a new instance of the IntensityValues class.
        /// </summary>
        /// <param name="retentionTime">The retention time of this scan.</param>
        /// <param name="intensities">The list of intensity values, in a parallel Mass Spectrum list.</param>
        public IntensityValues(TimeSpan retentionTime, float[] intensities)
        {
            this.retentionTime = retentionTime;
            // The array is stored by reference, not copied, so writes through the caller's array
            // or the Intensities property show up in both. No length check is made against any
            // MassValues.
            this.intensities = intensities;
        }

        /// <summary>
        /// Makes a copy of the values in this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public IntensityValues Clone()
        {
            // Clone copies the values into a fresh array, so the clone and this instance can
            // change independently. float is a value type, so this copy is complete.
            var clone = new float[intensities.Length];
            Array.Copy(intensities, clone, intensities.Length);
            return new IntensityValues(retentionTime, clone);
        }

        /// <summary>
        /// Gets the intensities in the array format.
        /// Use this for fast direct access to storage. If you need a clone, call Clone
        /// instead. The height of a peak in a mass spectrum, for example, is represented by the intensity.
        /// </summary>
        public float[] Intensities
        {
            get { return intensities; }
        }

        /// <summary>
        /// Gets the retention time of this scan.
        /// </summary>
        public TimeSpan RetentionTime
        {
            get { return retentionTime; }
        }

        /// <summary>
        /// Gets number of masses in this mass spectrum.
        /// </summary>
        public int Count
        {
            get { return intensities.Length; }
        }

        /// <summary>
        /// Gets or sets the intensity at an index.
        /// There is no bounds checking performed other
        /// than via the array intensities array.
        /// </summary>
        /// <param name="index">The zero based index of a mass value in the mass spectrum.</param>
        /// <returns>The intensity at the mass.</returns>
        public float this[int index]
        {
            get { return intensities[index]; }
            set { intensities[index] = value; }
        }

        /// <summary>
        /// Gets enumerator for this class.
        /// </summary>
        /// <returns>An enumerator instance.</returns>
        public IEnumerator<float> GetEnumerator()
        {
            // The array reference is read once, on the first MoveNext. Element writes made during
            // iteration are visible, but a later Invalidate does not stop an enumeration already
            // started.
            foreach (float intensity in intensities)
            {
                yield return intensity;
            }
        }

        /// <summary>
        /// Gets enumerator for this class.
        /// </summary>
        /// <returns>An enumerator instance.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Releases the intensities list to the garbage collector.
        /// </summary>
        public void Invalidate()
        {
            this.intensities = null;
        }

        /// <summary>
        /// Swap two intensities in the list.
        /// There is no bounds checking performed other
        /// than via the array access itself.
        /// </summary>
        /// <param name="index1">The first index.</param>
        /// <param name="index2">The second index.</param>
        public void SwapIntensities(int index1, int index2)
        {
            // An out-of-range index throws before anything is written, and swapping an index with
            // itself changes nothing. Swap the same pair in the matching MassValues, or the
            // intensities no longer line up with their masses.
            var swap = this.intensities[index1];
            this.intensities[index1] = this.intensities[index2];
            this.intensities[index2] = swap;
        }
    }
}
