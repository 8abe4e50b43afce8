namespace WcfRawDataReaderService
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// Describes the location of a product ion spectrum (a.k.a Collision Induced Dissociation (CID) spectrum).
    /// </summary>
    [Serializable]
    public struct MsmsTraceLocation
        : IEquatable<MsmsTraceLocation>, ISerializable
    {
        /// <summary>
        /// One shared comparer serves Equals, GetHashCode, == and !=, so all four agree.
        /// </summary>
        private static readonly IEqualityComparer<MsmsTraceLocation> equalsByLocation = new EqualsByLocationComparer();
        private readonly double precursorMz;
        private readonly TimeSpan retentionTime;
        /// <summary>
        /// scanNumber plays no part in equality or hashing. Two locations with the same precursor
        /// MZ and retention time are equal even when their scan numbers differ.
        /// </summary>
        private readonly int scanNumber;

        /// <summary>
        /// Initializes a new instance of the MsmsTraceLocation class.
        /// </summary>
        /// <param name="precursorMz">The MZ of the precursor from which the scan was generated.</param>
        /// <param name="retentionTime">The retention time of the peptide.</param>
        /// <param name="scanNumber">The scan number that will uniquely identify this object by its location in the file it was sampled from.</param>
        public MsmsTraceLocation(double precursorMz, TimeSpan retentionTime, int scanNumber)
        {
            this.precursorMz = precursorMz;
            this.retentionTime = retentionTime;
            this.scanNumber = scanNumber;
        }

        /// <summary>
        /// Initializes a new instance of the MsmsTraceLocation class.
        /// </summary>
        /// <param name="info">Serialization Data.</param>
        /// <param name="context">Serialization Info.</param>
        private MsmsTraceLocation(SerializationInfo info, StreamingContext context)
        {
            // The version must be known before deciding which fields exist. Data written before
            // "version" existed reads as version 1.
            int version = ReadFileVersion(info);
            precursorMz = info.GetDouble("precursorMz");
            retentionTime = (TimeSpan)info.GetValue("retentionTime", typeof(TimeSpan));
            // Only version 2 and later carry a scan number. Older data gets -1 in its place.
            if (version > 1)
            {
                scanNumber = info.GetInt32("scanNumber");
            }
            else
            {
                scanNumber = -1;
            }
        }

        private static int ReadFileVersion(SerializationInfo info)
        {
            try
            {
                // SerializationInfo.GetInt32 throws SerializationException when the name is
                // absent. Only that exception means old data; any other exception propagates.
                return info.GetInt32("version");
            }
            catch (SerializationException)
            {
                return 1; // The version property was introduced after the others, so missing value means it's version 1.
            }
        }

        /// <summary>
        /// This method disables the calls to this instance so implementations of this interface
        /// should call the private interface implementation.
        /// </summary>
        /// <param name="info">Serialization Data.</param>
        /// <param name="context">Serialization Context.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase", Justification = "Need more info, to provide a reason.")]
        [SuppressMessage("Microsoft.Security", "CA2126:TypeLinkDemandsRequireInheritanceDemands", Justification = "Need more info, to provide a reason.")]
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This always throws, so serializing an instance through ISerializable fails. WriteTo
            // and ReadFrom are the binary path for persisting one.
            throw new InvalidOperationException();
        }

        /// <summary>
        /// For compatibility with IScan key collections.
        /// </summary>
        /// <param name="obj">An object to compare to this instance.</param>
        /// <returns>True if the two instances are the same by location.</returns>
        public override bool Equals(object obj)
        {
            // Any boxed MsmsTraceLocation is accepted. Null and other types are unequal.
            if (obj == null || !(obj is MsmsTraceLocation))
            {
                return false;
            }

            return CompareByLocation.Equals(this, (MsmsTraceLocation)obj);
        }

        /// <summary>
        /// For compatibility with IScan key collections.
        /// </summary>
        /// <returns>A hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Uses the same comparer as Equals, so equal locations always share a hash code.
            return CompareByLocation.GetHashCode(this);
        }

        /// <summary>
        /// Compares two key instances using the Equals method.
        /// </summary>
        /// <param name="one">The first instance to compare.</param>
        /// <param name="two">The second instance to compare.</param>
        /// <returns>True if the two instances are the same by location.</returns>
        public static bool operator ==(MsmsTraceLocation one, MsmsTraceLocation two)
        {
            // == and != go through Equals, so they also ignore ScanNumber.
            return one.Equals(two);
        }

        /// <summary>
        /// Take the complement of the operator ==.
        /// </summary>
        /// <param name="one">The first instance to compare.</param>
        /// <param name="two">The second instance to compare.</param>
        /// <returns>True if the two instances are not the same by location.</returns>
        public static bool operator !=(MsmsTraceLocation one, MsmsTraceLocation two)
        {
            return !one.Equals(two);
        }

        /// <summary>
        /// For type safe generic comparisons.
        /// </summary>
        /// <param name="other">The other instance in this comparison.</param>
        /// <returns>True if this instance can be considered the same by location as the other instance.</returns>
        public bool Equals(MsmsTraceLocation other)
        {
            return CompareByLocation.Equals(this, other);
        }

        /// <summary>
        /// Gets the file trace's scan number.
        /// </summary>
        public int ScanNumber
        {
            get { return this.scanNumber; }
        }

        /// <summary>
        /// Gets the retention time of the ionization event (peptide).
        /// </summary>
        public TimeSpan RetentionTime
        {
            get { return retentionTime; }
        }

        /// <summary>
        /// Gets orginal MZ measurement of the selected precursor ion that was C.I.D.-ed.
        /// </summary>
        public double PrecursorMz
        {
            get { return precursorMz; }
        }

        /// <summary>
        /// Gets an object that can be used to compare two instances for equality of retention time and the precursor M/Z value.
        /// </summary>
        public static IEqualityComparer<MsmsTraceLocation> CompareByLocation
        {
            get { return equalsByLocation; }
        }

        /// <summary>
        /// Convert this object to binary.
        /// </summary>
        /// <param name="writer">The binary writer to append binary to.</param>
        public void WriteTo(BinaryWriter writer)
        {
            // A leading Int32 1 comes before the fields: 4 + 8 + 8 + 4 = 24 bytes in all. ReadFrom
            // must read these fields in exactly this order.
            writer.Write(1);
            writer.Write(PrecursorMz);
            writer.Write(RetentionTime.Ticks);
            writer.Write(ScanNumber);
        }

        /// <summary>
        /// Read this object from binary.
        /// </summary>
        /// <param name="reader">The reader to read the data from.</param>
        /// <returns>An instance initialized by this call.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2202:DoNotDisposeObjectsMultipleTimes", Justification = "Only dispose multiple condition would be a blank memory stream.")]
        public static MsmsTraceLocation ReadFrom(BinaryReader reader)
        {
            // The leading integer is read and discarded, whatever its value. Then come precursor
            // MZ, ticks and scan number, in WriteTo's order.
            reader.ReadInt32();
            double precursorMz = reader.ReadDouble();
            // Retention time travels as whole ticks, so it round-trips without rounding.
            TimeSpan retentionTime = new TimeSpan(reader.ReadInt64());
            int scanNumber = reader.ReadInt32();

            return new MsmsTraceLocation(precursorMz, retentionTime, scanNumber);
        }

        /// <summary>
        /// A class to help perform the comparison of two instances by retention time and precursor mz value.
        /// </summary>
        private class EqualsByLocationComparer : IEqualityComparer<MsmsTraceLocation>
        {
            /// <summary>
            /// See IEqualityComparer&lt;MsmsTraceLocation&gt;.
            /// </summary>
            /// <param name="x">The first instance.</param>
            /// <param name="y">The second instance.</param>
            /// <returns>True if the two instances have the same retention time and precursor m/z value.</returns>
            public bool Equals(MsmsTraceLocation x, MsmsTraceLocation y)
            {
                // Precursor MZ is compared exactly, so a value off only by rounding counts as a
                // different location. ScanNumber is deliberately not compared.
                return x.PrecursorMz == y.PrecursorMz
                       && x.RetentionTime == y.RetentionTime;
            }

            /// <summary>
            /// See IEqualityComparer&lt;MsmsTraceLocation&gt;
            /// </summary>
            /// <param name="obj">The instance to find the hash code for.</param>
            /// <returns>The hash code.</returns>
            public int GetHashCode(MsmsTraceLocation obj)
            {
                // XOR of the two hashes. Equal locations always hash alike.
                return obj.PrecursorMz.GetHashCode() ^ obj.RetentionTime.GetHashCode();
            }
        }
    }
}
