namespace WcfRawDataReaderService
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Provide a brief summary of the parameters you are interested in
    /// from a file preview as a way of reducing the cross-appdomain noncritical
    /// path latency.
    /// </summary>
    [DataContract(Name = "RemoteSideFilePreview", Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    public class RemoteSideFilePreview
    {
        /// <summary>
        /// Gets or sets parameter names, aligned with the object values passed back in ParameterValues.
        /// </summary>
        [DataMember(Name = "ParameterNames", IsRequired = true, Order = 0)]
        private string[] parameterNames;

        /// <summary>
        /// Gets or sets the values aligned to the names passed in ParameterNames. The types of the values 
        /// determines how they will be used later.
        /// </summary>
        [DataMember(Name = "ParameterValues", IsRequired = true, Order = 1)]
        private object[] parameterValues;

        /// <summary>
        /// Gets or sets parameter names, aligned with the object values passed back in ParameterValues.
        /// </summary>
        public string[] ParameterNames
        {
            get { return this.parameterNames; }
            // Names and values must have equal length and matching order: name i describes value
            // i. No setter checks this.
            set { this.parameterNames = value; }
        }

        /// <summary>
        /// Gets or sets the values aligned to the names passed in ParameterNames. The types of the values 
        /// determines how they will be used later.
        /// </summary>
        public object[] ParameterValues
        {
            get { return this.parameterValues; }
            // These values are typed as object. Under DataContractSerializer, primitive types pass
            // as they are, but any other runtime type must be known to the serializer or
            // serialization fails.
            set { this.parameterValues = value; }
        }
    }
}
