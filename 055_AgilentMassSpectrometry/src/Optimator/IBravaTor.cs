using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.Optimator.Optimizer;
using Agilent.MassSpectrometry.Optimator.DataAccessManager;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// IBravaTor is a COM interface which is implemented by the OptExecutor class
    /// which is expsed as a COM component.</summary>

    [ComVisible(true)]
    [Guid("F357D546-9C4B-497e-A455-14700EACD8C9")]
    public interface IBravaTor
    {
        /// <summary>
        /// Initiulizes optimator with the voyager interfaces
        /// </summary>
        /// <returns></returns>
        [DispId(1)]
        bool Initialize(bool bOnlineMode, out string error);

        /// <summary>
        /// free up all the optimator resources including disconnecting from voyager
        /// </summary>
        /// <param name="error"> Out param holding the error message of any error ocurred</param>
        /// <returns></returns>
        [DispId(2)]
        bool Shutdown(out string error);

        /// <summary>
        /// Performs optimization run in "ONLINE" mode
        /// </summary>
        /// <param name="inputXmlFile"> File path of the study xml, which holds the compounds and methods information
        /// that needs to be optimized </param>
        /// <param name="error">Out param holding the error message of any error ocurred</param>
        /// <returns>TRUE/FALSE on success/failure</returns>
        [DispId(3)]
        bool StartOptimization(string inputXmlFile, out string error);
        
        /// <summary>
        /// Aborts optimization in Online mode.This function is redundant in 
        /// Offline mode as subsequent invocation of StartOptimization API aborts
        /// an already running optimization
        /// </summary>
        /// <param name="error">Out param holding the error message of any error ocurred</param>
        /// <returns>TRUE/FALSE on success/failure</returns>
        [DispId(4)]
        bool StopOptimization(out string error);

        /// <summary>
        /// Returns OptVoyagerAdapter since the file GUID is not exported by OptVoyagerAdapter
        /// GUID to get the GUID values to manipulate Device configuration and Device State changes
        /// Used in TinyDB studies while acquiring data. 
        /// </summary>
        /// <returns>The Optimator Voyager Adapter instance.</returns>
        [ComVisible(false)]
        IOptVoyagerAdapter GetVoyagerAdapter();
    }
}
