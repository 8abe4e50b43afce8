namespace WcfRawDataReaderService
{
    using System;
    using System.Xml.Linq;

    /// <summary>
    /// Sets the ExtraParameters in the configuration xml file.
    /// </summary>
    public class ConversionExtraParameters
    {
        private readonly XElement details;

        /// <summary>
        /// Initializes a new instance of the ConversionExtraParameters class.
        /// </summary>
        /// <param name="setName">The key for the ExtraParameters that you will send along with the parameters.</param>
        public ConversionExtraParameters(String setName)
        {
            // The setName attribute is the root's only attribute. Each Add appends a child element
            // after it, in call order.
            this.details = new XElement("extraParameters", new XAttribute("setName", setName));
        }

        /// <summary>
        /// Gets the xml element.
        /// </summary>
        public XElement Details
        {
            get { return this.details; }
        }

        /// <summary>
        /// Add a parameter.
        /// </summary>
        /// <param name="name">The name of the parameter.</param>
        /// <param name="value">The value of the double to store in the ExtraParameters.</param>
        public void Add(string name, double value)
        {
            // Invariant culture always writes the decimal point as '.', so 1.5 becomes "1.5" on
            // any locale and never "1,5". The name must be a valid XML element name, or XElement
            // throws.
            this.details.Add(new XElement(name, value.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        }
    }
}
