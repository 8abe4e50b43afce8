/*
 * Checks the XML returned by GetConversionDetails and the indented text of
 * ConversionDetailsMessageBuilder. While its file is opened, DetailedReader supplies each kind of
 * detail: messages queued in a ConversionDetailsSource, a warning with a help link, a named
 * extra-parameter set and an experience-tracking element. The expected XML groups messages by
 * level (info, warning, error) and keeps the order they were added within a level. The parameter
 * set and then the tracking element follow the messages.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using WcfRawDataReaderService;
using Xunit;

namespace Tests.WcfRawDataReaderService
{
    public class ConversionDetailsTests
    {
        [Fact]
        public void ConversionDetailsCarryEveryMessageParameterSetAndTrackingMessage()
        {
            var reader = new DetailedReader();
            reader.OpenFrom(TestReader.UnopenedChannel(), "scans.txt");

            // German culture writes decimals with a comma, so the expected 556.2771 shows that the
            // mass is written independently of culture; the finally block restores the thread's
            // culture.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string details;
            try
            {
                details = reader.GetConversionDetails();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            var expected = XElement.Parse(
                "<conversionDetails>" +
                "<message level='info' isWatersSpecific='false'><text>calibrated</text></message>" +
                "<message level='warning' isWatersSpecific='true'><text>lock mass missing</text></message>" +
                "<message level='warning' isWatersSpecific='false'><text>see help</text><link url='http://example.com/help'>Help page</link></message>" +
                "<message level='error' isWatersSpecific='false'><text>scan 4 unreadable</text></message>" +
                "<extraParameters setName='lockMass'><mass>556.2771</mass></extraParameters>" +
                "<experienceTracking><instrument>Synapt</instrument></experienceTracking>" +
                "</conversionDetails>");
            Assert.True(XNode.DeepEquals(expected, XElement.Parse(details)), details);
            // Consuming the source is expected to empty all three of its message lists.
            Assert.Empty(reader.Source.ConversionInformation.Concat(reader.Source.ConversionWarnings).Concat(reader.Source.ConversionErrors));
        }

        [Fact]
        public void MessageBuilderPutsEachTextOnItsOwnIndentedLine()
        {
            var builder = new ConversionDetailsMessageBuilder();
            builder.Add(0, "Scan 4");
            builder.AddFormat(1, "{0} points", 12);
            builder.Add(2, "saturated");

            // Each indent level adds four spaces; lines are joined by Environment.NewLine, with no
            // newline at the end.
            Assert.Equal("Scan 4" + Environment.NewLine + "    12 points" + Environment.NewLine + "        saturated", builder.ToString());
        }

        /// <summary>
        /// Reader with no scans whose OpenReader only records conversion details.
        /// </summary>
        private class DetailedReader : TestReader
        {
            public DetailedReader()
                : base(new float[0][], new float[0][])
            {
            }

            public ConversionDetailsSource Source { get; } = new ConversionDetailsSource();

            protected override void OpenReader(string fileName, byte[] parameters)
            {
                Source.AddInformation("calibrated");
                Source.AddWarning("lock mass missing", true);
                Source.AddError("scan 4 unreadable");
                ConsumeConversionDetails(Source);
                // This warning is added after the source was consumed, yet it is expected before
                // the error, because messages are ordered by level.
                AddWarningDetails(new ConversionDetailsMessage("see help", Tuple.Create(new Uri("http://example.com/help"), "Help page")));
                var lockMass = new ConversionExtraParameters("lockMass");
                lockMass.Add("mass", 556.2771);
                AddExtraProcessingParameterSet(lockMass);
                AddExperienceTrackingMessage(new XElement("instrument", "Synapt"));
            }
        }
    }
}
