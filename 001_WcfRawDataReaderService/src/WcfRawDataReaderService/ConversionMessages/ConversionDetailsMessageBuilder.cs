namespace WcfRawDataReaderService
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// An indentation helper class that puts each added text on its own line,
    /// indented by the given number of steps.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "null")]
    public class ConversionDetailsMessageBuilder
    {
        /// <summary>
        /// One indent step is four spaces, so Add with numberOfIndents 2 writes eight leading
        /// spaces.
        /// </summary>
        private const string indent = "    ";
        private readonly StringBuilder table = new StringBuilder();
        /// <summary>
        /// This is false until the first Add, so the output never starts with a line break. Every
        /// later Add starts with a newline instead, so the output never ends with one.
        /// </summary>
        private bool newLine;

        /// <summary>
        /// Implement string.Format and then delegate to Add.
        /// </summary>
        /// <param name="numberOfIndents">The indent offset applied to the new string.</param>
        /// <param name="format">The string.Format format.</param>
        /// <param name="args">The string.Format args.</param>
        public void AddFormat(int numberOfIndents, string format, params object[] args)
        {
            // This formats with the current culture, unlike the invariant culture in
            // ConversionExtraParameters, so numbers in messages follow the user's locale.
            Add(numberOfIndents, string.Format(CultureInfo.CurrentCulture, format, args));
        }

        /// <summary>
        /// Take slightly out-of-line text and sandwich it between aesthetically pleasing newlines
        /// with the appropriate identation depth for the row it needs to display in.
        /// </summary>
        /// <param name="numberOfIndents">The indent offset applied to the new string.</param>
        /// <param name="line">The piece of text to be indented and displayed on its own line.</param>
        public void Add(int numberOfIndents, string line)
        {
            if (newLine)
            {
                table.AppendLine();
            }
            else
            {
                newLine = true;
            }

            // A zero or negative count adds no indent.
            for (int i = 0; i < numberOfIndents; ++i)
            {
                table.Append(indent);
            }

            table.Append(line);
        }

        /// <summary>
        /// Create the output string.
        /// </summary>
        /// <returns>The output string.</returns>
        public override string ToString()
        {
            return table.ToString();
        }
    }
}
