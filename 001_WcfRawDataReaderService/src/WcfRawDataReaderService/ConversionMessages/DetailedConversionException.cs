namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Pass message strings from a RawDataReader plugin through a DataConverter plugin to
    /// a DataConverter Host. If you have not derived from
    /// RawDataReaderProvider2PluginBase2, then use ConversionDetailsSourceBase to
    /// pass details messages to the host.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    public sealed class DetailedConversionException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the DetailedConversionException class.
        /// </summary>
        public DetailedConversionException()
            : this(new ConversionDetailsMessage(string.Empty))
        {
        }

        /// <summary>
        /// Initializes a new instance of the DetailedConversionException class.
        /// </summary>
        /// <param name="details">The details text and help topic info.</param>
        public DetailedConversionException(ConversionDetailsMessage details)
            : base(details?.Message ?? string.Empty)
        {
            // Details may be null. The base message then falls back to the empty string, but
            // Details itself stays null. The parameterless constructor passes an empty message
            // instead of null, so its Details is never null.
            Details = details;
        }

        /// <summary>
        /// Initializes a new instance of the DetailedConversionException class.
        /// </summary>
        /// <param name="message">The message text content.</param>
        public DetailedConversionException(string message)
            : this(new ConversionDetailsMessage(message))
        {
        }

        /// <summary>
        /// Initializes a new instance of the DetailedConversionException class.
        /// </summary>
        /// <param name="details">The details text and help topic info.</param>
        /// <param name="innerException">A System.Exception object that is wrapped by this instance.</param>
        public DetailedConversionException(
            ConversionDetailsMessage details,
            Exception innerException)
            : base(details?.Message ?? string.Empty, innerException)
        {
            // Same null rule as the single-argument constructor. innerException goes unchanged to
            // Exception and may be null. Exception.Message is fixed at construction, so it matches
            // Details.Message only because both come from the same details object.
            Details = details;
        }
        
        /// <summary>
        /// Initializes a new instance of the DetailedConversionException class.
        /// </summary>
        /// <param name="message">The message text content.</param>
        /// <param name="innerException">A System.Exception object that is wrapped by this instance.</param>
        public DetailedConversionException(string message, Exception innerException)
            : this(new ConversionDetailsMessage(message), innerException)
        {
        }
        /// <summary>
        /// Gets the message text and help link for the details.
        /// </summary>
        public ConversionDetailsMessage Details { get; private set; }
    }
}
