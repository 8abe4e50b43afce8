/*
 * Defines the WCF contract through which a client drives a remote scan reader. The client opens a
 * file, calls MoveNext and then Current for each scan, can ask for a file preview or for
 * post-processing of MS and MSMS peak arrays, and collects the conversion details as an XML
 * string. ProfiledOrCentroided is declared as a known type so that values of it can cross the
 * wire.
 */
using System;
using System.Diagnostics.Contracts;
using System.ServiceModel;
using Nonlinear.RawDataReader.Interfaces;
using WcfLibrary;

namespace WcfRawDataReaderService
{
    [ServiceContract(Namespace = "http://Nonlinear.WcfRawDataReaderService")]
    [ServiceKnownType(typeof(ProfiledOrCentroided))]
    public interface IRemoteSideReader
    {
        /// <summary>
        /// The attributes sit on the getter, so reading this property is itself a service
        /// operation.
        /// </summary>
        bool RequiresBackgroundProcessing { [Pure][OperationContract] get; }
        [OperationContract]
        void Open(string fileName, byte[] parameters);
        [OperationContract]
        bool MoveNext();
        [OperationContract]
        RemoteSideFilePreview PreviewFile(string fileName);
        [OperationContract]
        string GetConversionDetails();
        [OperationContract]
        RemoteSideProcessedMSScan PostProcessMS(float[] masses, float[] intensities,
            bool[] saturated, float[] lowerAreas, float[] higherAreas, TimeSpan retentionTime);
        [OperationContract]
        RemoteSideProcessedMsmsScan PostProcessMsms(double[] masses, double[] intensities, 
            TimeSpan retentionTime, int scanNumber, double precursorMZ);
        [OperationContract]
        RemoteSideScanData Current();
        /// <summary>
        /// Without OperationContract this is not exposed to clients; only code holding the service
        /// object itself can call it.
        /// </summary>
        void WaitToClose();
    }
}
