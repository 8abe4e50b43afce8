namespace WcfRawDataReaderService
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Provide a message with optional help web page for conversion details window.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic")]
    public sealed class ConversionDetailsMessage
    {
        /// <summary>
        /// Initializes a new instance of the ConversionDetailsMessage class.
        /// </summary>
        /// <param name="message">The message text.</param>
        public ConversionDetailsMessage(string message) : this(message, null)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the ConversionDetailsMessage class.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="helpLink">The help URL and alternative text for the URL. Can be null.</param>
        public ConversionDetailsMessage(string message, Tuple<Uri, string> helpLink)
        {
            // Message and HelpLink are set only here. IsWatersSpecific is the one writable member
            // and stays false unless an object initializer sets it, as AddWarning does.
            Message = message;
            // Null is allowed here. The one-argument constructor always passes null, which means
            // there is no help link.
            HelpLink = helpLink;
        }

        /// <summary>
        /// Gets the message text.
        /// </summary>
        public string Message { get; private set; }
        /// <summary>
        /// Gets the help URL and description for the URL.
        /// </summary>
        public Tuple<Uri, string> HelpLink { get; private set; }
        /// <summary>
        /// Gets or sets a value indicating whether the message is specific to the Waters vendor format for which it was generated.
        /// </summary>
        public bool IsWatersSpecific { get; set; }
    }
}
