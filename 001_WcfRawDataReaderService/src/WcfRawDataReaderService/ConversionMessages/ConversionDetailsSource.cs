namespace WcfRawDataReaderService
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Record status messages for a raw data file conversion. This collection can be used by
    /// conversion implementations directly but you can also use the DetailedConversionException class
    /// or AddInformation.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "null")]
    [SuppressMessage("Microsoft.Security", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Why is this needed?")]
    public class ConversionDetailsSource : IConversionDetailsSource
    {
        /// <summary>
        /// Each severity has its own list, kept in insertion order. No duplicate check is made, so
        /// the same text can appear more than once.
        /// </summary>
        private readonly List<ConversionDetailsMessage> information = new List<ConversionDetailsMessage>();
        private readonly List<ConversionDetailsMessage> warnings = new List<ConversionDetailsMessage>();
        private readonly List<ConversionDetailsMessage> errors = new List<ConversionDetailsMessage>();

        /// <summary>
        /// Add a warning transient message string.
        /// </summary>
        /// <param name="text">The transient message text.</param>
        /// <param name="isWatersSpecific">Whether this message is specific to Waters conversion.</param>
        public void AddWarning(string text, bool isWatersSpecific)
        {
            // Only warnings carry the Waters-specific flag. Errors and information messages always
            // leave it false.
            warnings.Add(new ConversionDetailsMessage(text) { IsWatersSpecific = isWatersSpecific });
        }

        /// <summary>
        /// Add an error transient message string.
        /// </summary>
        /// <param name="text">The transient message text.</param>
        public void AddError(string text)
        {
            errors.Add(new ConversionDetailsMessage(text));
        }

        /// <summary>
        /// Add an information transient message string. For information that you always want
        /// to show, particularly because it might be problematic. This allows applications
        /// like the Data Converter to pop up the transient message window by default, rather
        /// than requiring the user to expand it with a button.
        /// </summary>
        /// <param name="text">The transient message text.</param>
        public void AddInformation(string text)
        {
            information.Add(new ConversionDetailsMessage(text));
        }
        
        /// <summary>
        /// Gets all warnings the file converter passed to the conversion context details.
        /// </summary>
        public IEnumerable<ConversionDetailsMessage> ConversionWarnings
        {
            // The getters return the live lists, not copies. Enumerating one while Add or ClearAll
            // changes it makes the List enumerator throw InvalidOperationException.
            get { return warnings; }
        }

        /// <summary>
        /// Gets all errors the file converter passed to the conversion context details.
        /// </summary>
        public IEnumerable<ConversionDetailsMessage> ConversionErrors
        {
            get { return errors; }
        }

        /// <summary>
        /// Gets all informational messages the file converter passed to the conversion
        /// context details.
        /// </summary>
        public IEnumerable<ConversionDetailsMessage> ConversionInformation
        {
            get { return information; }
        }

        /// <summary>
        /// Removes all details from the conversion details.
        /// </summary>
        public void ClearAll()
        {
            // Enumerables returned earlier by the getters are these same lists, so after this call
            // they yield nothing.
            warnings.Clear();
            information.Clear();
            errors.Clear();
        }
    }
}
