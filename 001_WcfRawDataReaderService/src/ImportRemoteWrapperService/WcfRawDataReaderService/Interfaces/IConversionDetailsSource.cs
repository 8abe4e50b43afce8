/*
 * Exposes a source's conversion warnings, errors and information messages, and ClearAll empties
 * them once a consumer has copied them.
 */
using System.Collections.Generic;

namespace WcfRawDataReaderService
{
    public interface IConversionDetailsSource
    {
        IEnumerable<ConversionDetailsMessage> ConversionWarnings { get; }
        IEnumerable<ConversionDetailsMessage> ConversionErrors { get; }
        IEnumerable<ConversionDetailsMessage> ConversionInformation { get; }
        void ClearAll();
    }
}
