/*
 * Abstract WCF service base that wraps a scan reader supplied by subclasses through OpenReader,
 * ReaderMoveNext, ReaderCurrentScan and CloseReader. A client calls Open, then MoveNext and
 * Current for each scan, then GetConversionDetails. When the client's channel closes, the reader
 * is closed and WaitToClose is released. The host blocks in WaitToClose until that happens or
 * until the inactivity timeout fires. Because one instance serves every call, LockObject
 * serializes MoveNext and Current. Subclasses collect messages, extra parameter sets and tracking
 * elements into shared lists that are rendered to XML on request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using Nonlinear.RawDataReader.Interfaces;
using WcfLibrary;

namespace WcfRawDataReaderService
{
    /// <summary>
    /// Single instance mode means every client call reaches this one object and its lists.
    /// MaxItemsInObjectGraph is raised to int.MaxValue so that large scan arrays still serialize.
    /// Exception details are sent to clients in faults.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true, MaxItemsInObjectGraph = int.MaxValue)]
    public abstract class RemoteSideReaderService : IRemoteSideReader, IRemoteSideService
    {
        /// <summary>
        /// Protected so that subclasses can lock on the same object that MoveNext and Current use.
        /// </summary>
        protected object LockObject { get; private set; }

        /// <summary>
        /// Set by Channel_Closed after CloseReader returns; it is one of the two handles
        /// WaitToClose waits on.
        /// </summary>
        private readonly ManualResetEvent importFinished = new ManualResetEvent(false);
        /// <summary>
        /// Set by TimedOut; when it is signalled, WaitToClose also returns, whether or not the
        /// channel has closed.
        /// </summary>
        private readonly ManualResetEvent timeoutEvent = new ManualResetEvent(false);
        private readonly InactivityTimeOut timeout;
        private readonly List<ConversionDetailsMessage> information = new List<ConversionDetailsMessage>();
        private readonly List<ConversionDetailsMessage> warnings = new List<ConversionDetailsMessage>();
        private readonly List<ConversionDetailsMessage> errors = new List<ConversionDetailsMessage>();
        private readonly List<ConversionExtraParameters> extraProcessingParameters = new List<ConversionExtraParameters>();
        private readonly List<XElement> experienceTrackingMessages = new List<XElement>();
        /// <summary>
        /// Set when Open catches a conversion exception that carries details; after that, MoveNext
        /// returns false without calling the reader.
        /// </summary>
        private bool failed;

        protected RemoteSideReaderService()
        {
            LockObject = new object();
            timeout = new InactivityTimeOut(new SystemTimer(TimeSpan.FromMinutes(10))); // Should never happen, except for reader lockup
            // The timeout only signals timeoutEvent; it does not close the reader itself.
            timeout.TimedOut += TimedOut;
        }

        /// <summary>
        /// Taking the lock keeps this read from overlapping a ReaderMoveNext that is moving to the
        /// next scan.
        /// </summary>
        public RemoteSideScanData Current()
        {
            lock (LockObject)
            {
                return ReaderCurrentScan;
            }
        }

        protected abstract void OpenReader(string fileName, byte[] parameters);
        protected abstract bool ReaderMoveNext();
        protected abstract void CloseReader();

        protected abstract RemoteSideScanData ReaderCurrentScan { get; }

        /// <summary>
        /// The default returns empty arrays rather than null, so clients get an empty preview for
        /// readers that have nothing to preview.
        /// </summary>
        public virtual RemoteSideFilePreview PreviewFile(string fileName)
        {
            return new RemoteSideFilePreview { ParameterNames = new string[0], ParameterValues = new object[0] };
        }

        public abstract bool RequiresBackgroundProcessing { get; }

        /// <summary>
        /// Implement in child class
        /// </summary>
        public virtual RemoteSideProcessedMSScan PostProcessMS(float[] masses, float[] intensities, bool[] saturated,
            float[] lowerAreas, float[] higherAreas, TimeSpan retentionTime)
        {
            return null;
        }

        /// <summary>
        /// Implement in child class
        /// </summary>
        public virtual RemoteSideProcessedMsmsScan PostProcessMsms(double[] masses, double[] intensities, TimeSpan retentionTime, int scanNumber, double precursorMZ)
        {
            return null;
        }

        /// <summary>
        /// Returns the underlying list itself, so callers see any warnings added later.
        /// </summary>
        public IEnumerable<ConversionDetailsMessage> Warnings { get { return warnings; } }

        /// <summary>
        /// Builds one XML string: a conversionDetails root holding info messages, then warnings,
        /// then errors, then each extra parameter element, then an experienceTracking element. For
        /// example, a single warning with no link gives a message element with level="warning" and
        /// a text child, followed by an empty experienceTracking. The lists are not cleared, so a
        /// repeat call returns the same content plus anything added since.
        /// </summary>
        public string GetConversionDetails()
        {
            return new XElement("conversionDetails",
                DetailMessages(information, "info"),
                DetailMessages(warnings, "warning"),
                DetailMessages(errors, "error"),
                ExtraParameters(), ExperienceTracking()).ToString();
        }

        private XElement ExperienceTracking()
        {
            return new XElement("experienceTracking", experienceTrackingMessages);
        }

        private XElement[] ExtraParameters()
        {
            // Each parameter set contributes its Details element unchanged, as a direct child of
            // the root.
            return extraProcessingParameters.Select(parameters => parameters.Details).ToArray();
        }

        /// <summary>
        /// Produces one message element per entry, carrying the level string given by the caller
        /// and the IsWatersSpecific flag as attributes and the message text as a text child.
        /// </summary>
        private static XElement[] DetailMessages(IEnumerable<ConversionDetailsMessage> messages, string level)
        {
            List<XElement> elements = new List<XElement>();
            foreach (var detailsMessage in messages)
            {
                XElement message = new XElement("message",
                        new XAttribute("level", level),
                        new XAttribute("isWatersSpecific", detailsMessage.IsWatersSpecific),
                        new XElement("text", detailsMessage.Message)
                    );
                // A link element is added only when HelpLink is set: Item1's AbsoluteUri becomes
                // the url attribute, and Item2 becomes the element text, or an empty string when
                // Item2 is null or empty.
                if (detailsMessage.HelpLink != null)
                {
                    XElement link = new XElement("link",
                        new XAttribute("url", detailsMessage.HelpLink.Item1.AbsoluteUri),
                        string.IsNullOrEmpty(detailsMessage.HelpLink.Item2) ? string.Empty : detailsMessage.HelpLink.Item2
                        );
                    message.Add(link);
                }
                elements.Add(message);
            }
            return elements.ToArray();
        }

        protected void AddExtraProcessingParameterSet(ConversionExtraParameters parameters)
        {
            extraProcessingParameters.Add(parameters);
        }

        protected void AddExperienceTrackingMessage(XElement experienceTrackingMessage)
        {
            experienceTrackingMessages.Add(experienceTrackingMessage);
        }

        protected void AddInformationDetails(ConversionDetailsMessage detailsMessage)
        {
            information.Add(detailsMessage);
        }

        /// <summary>
        /// Copies errors, warnings and information into this service's lists, then clears the
        /// source so that a later call does not add the same messages twice.
        /// </summary>
        protected void ConsumeConversionDetails(IConversionDetailsSource source)
        {
            errors.AddRange(source.ConversionErrors);
            warnings.AddRange(source.ConversionWarnings);
            information.AddRange(source.ConversionInformation);
            source.ClearAll();
        }

        protected void AddWarningDetails(ConversionDetailsMessage detailsMessage)
        {
            warnings.Add(detailsMessage);
        }

        protected void AddErrorDetails(ConversionDetailsMessage detailsMessage)
        {
            errors.Add(detailsMessage);
        }

        private void TimedOut(object sender, EventArgs e)
        {
            timeoutEvent.Set();
        }

        public void Open(string fileName, byte[] parameters)
        {
            // Removing the operation timeout and subscribing to Closed ties the reader's lifetime
            // to this client channel, so closing the channel is what triggers CloseReader.
            OperationContext.Current.Channel.OperationTimeout = TimeSpan.MaxValue;
            OperationContext.Current.Channel.Closed += Channel_Closed;
            using (timeout.DeferTimeoutChecking())
            {
                try
                {
                    OpenReader(fileName, parameters);
                }
                catch (DetailedConversionException exception) when (exception.Details != null)
                {
                    AddErrorDetails(exception.Details);
                    failed = true;
                }
            }
        }

        public bool MoveNext()
        {
            // The check happens before the lock, so a failed open never reaches ReaderMoveNext.
            if (failed)
            {
                return false;
            }
            lock (LockObject)
            {
                using (timeout.DeferTimeoutChecking())
                {
                    return ReaderMoveNext();
                }
            }
        }

        /// <summary>
        /// The reader is closed before importFinished is set, so a host released from WaitToClose
        /// finds the reader already closed.
        /// </summary>
        private void Channel_Closed(object sender, EventArgs e)
        {
            CloseReader();
            importFinished.Set();
        }

        /// <summary>
        /// Blocks the calling thread until the channel has closed or the inactivity timeout has
        /// fired, whichever comes first.
        /// </summary>
        public void WaitToClose()
        {
            WaitHandle.WaitAny(new WaitHandle[] { importFinished, timeoutEvent });
        }
    }
}
