namespace WcfRawDataReaderService
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// A wrapper around a list of mass values.
    /// </summary>
    public class MassValues : IEnumerable<double>
    {
        /// <summary>
        /// Masses are stored as float, though the indexer and enumeration return double. A stored
        /// 500.1 reads back as about 500.100006.
        /// </summary>
        private float[] masses;

        /// <summary>
        /// Initializes a new instance of the MassValues class.
        /// </summary>
        /// <param name="masses">The mass values.</param>
        public MassValues(float[] masses)
        {
            // The array is stored by reference, not copied. It can be shared with the caller until
            // Clone is used.
            this.masses = masses;
        }

        /// <summary>
        /// Makes a copy of the values in this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public MassValues Clone()
        {
            var clone = new float[this.masses.Length];
            Array.Copy(this.masses, clone, this.masses.Length);

            return new MassValues(clone);
        }

        /// <summary>
        /// Gets a mass value from an index in this instance.
        /// </summary>
        /// <param name="index">The zero-based index to retrieve the mass value.</param>
        /// <returns>The mass value.</returns>
        public double this[int index]
        {
            get { return this.masses[index]; }
        }

        /// <summary>
        /// Gets the number of masses in this instance.
        /// </summary>
        public int Count
        {
            get { return this.masses.Length; }
        }

        /// <summary>
        /// Returns a the mass value list in an array. This is a direct link to the underlying storage,
        /// so do not modify this unless you are OK with the changes being reflected here. Clone makes
        /// a copy to protect this collection from modification.
        /// </summary>
        public float[] Masses
        {
            get { return this.masses; } 
        }

        /// <summary>
        /// Sets the internal list of masses to null, enabling the garbage collector to reclaim the associated memory if there are no outstanding references.
        /// </summary>
        public void Invalidate()
        {
            // After this, Masses returns null and every other member throws
            // NullReferenceException.
            this.masses = null;
        }

        /// <summary>
        /// Gets an enumerator for this instance.
        /// </summary>
        /// <returns>The enumerator.</returns>
        public IEnumerator<double> GetEnumerator()
        {
            foreach (var s in this.masses)
            {
                yield return s;
            }
        }

        /// <summary>
        /// Gets an enumerator for this instance.
        /// </summary>
        /// <returns>The enumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Gets the first mass.
        /// </summary>
        public double StartMass
        {
            // This is the lowest mass only if the array is in ascending order. An empty array
            // throws IndexOutOfRangeException.
            get { return this.masses[0]; }
        }

        /// <summary>
        /// Gets the last mass.
        /// </summary>
        public double EndMass
        {
            // Same rule as StartMass: the highest mass only when sorted, and an empty array
            // throws.
            get { return this.masses[this.masses.Length - 1]; }
        }

        /// <summary>
        /// Swaps two masses in the masses array.
        /// There is no bounds checking performed other
        /// than via an array access for the zero-based index.
        /// </summary>
        /// <param name="index1">The first index.</param>
        /// <param name="index2">The second index.</param>
        public void SwapMasses(int index1, int index2)
        {
            // Swapping masses without the matching SwapIntensities breaks the alignment with
            // IntensityValues. An out-of-range index throws before any write.
            var swap = this.masses[index1];
            this.masses[index1] = this.masses[index2];
            this.masses[index2] = swap;
        }
    }
}
