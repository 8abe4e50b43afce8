namespace WcfRawDataReaderService
{
    /// <summary>
    /// A class to store a range using a minimum and a maximum.
    /// </summary>
    /// <typeparam name="T">The type of the range values.</typeparam>
    public class Range<T>
    {
        /// <summary>
        /// Initializes a new instance of the Range class.
        /// </summary>
        /// <param name="min">The minimum used in the range.</param>
        /// <param name="max">The maximum used in the range.</param>
        public Range(T min, T max)
        {
            // No ordering is checked, so a minimum above the maximum is stored as given. The
            // setters are private, so the values never change after construction.
            this.Minimum = min;
            this.Maximum = max;
        }

        /// <summary>
        /// Gets the minimum used in the range.
        /// </summary>
        public T Minimum { get; private set; }

        /// <summary>
        /// Gets the maximum used in the range.
        /// </summary>
        public T Maximum { get; private set; }
    }
}
