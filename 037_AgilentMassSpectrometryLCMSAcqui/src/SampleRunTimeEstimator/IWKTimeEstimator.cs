using System;
using System.Runtime.InteropServices;
using AgtVoyEngLauncherLib;
using AGTPICWORKLISTLib;
using AGTPICSYSSERVICESLib;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// The GUID and signature are the COM contract implemented by WorklistRunTimeEstimator.
    /// </summary>
    [Guid("6214DDFA-DC51-4aef-B666-8BFA3FD5BEDF")]
    [ComVisible(true)]
    public interface IWKTimeEstimator
    {
        /// <summary>
        /// Get the estimated worklist run time.
        /// </summary>
        /// <param name="swkFilePath">A worklist full file path.</param>
        /// <param name="IsNoLimit">Whether the worklist run time is unlimted.</param>
        /// <returns>the estimated run time of worklist.</returns>
        double GetWorklistEstimatedTime(string swkFilePath, out bool IsNoLimit);
    }

    /// <summary>
    /// Internal shape of one method count; hidden from COM.
    /// </summary>
    [ComVisible(false)]
    internal interface IWKTimeItem
    {
        /// <summary>
        /// The full path of method.
        /// </summary>
        string MethodName { get; set; }

        /// <summary>
        /// the repeate time of running the method.
        /// </summary>
        int RepeatTime { get; set; }
    }
}
