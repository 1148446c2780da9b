using System;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin;
using Agilent.MassSpectrometry.LCMSAcquisition.VelviVia;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// Values are sent as raw ints through DoRCOperation; the gaps (8, 12 to 18) are not defined
    /// here, so existing numbers must not change.
    /// </summary>
    internal enum eRCOpcode
    {
        eInit = 1,
        eLoadMethod = 2,
        eDownLoadMethod = 3,
        eUploadMethod = 4,
        eSaveMethod = 5,
        eSetMethodSetting = 6,
        eGetMethodSetting = 7,
        eStartRun = 9,
        eStopRun = 10,
        ePrepareRun = 11,
        ePostRun = 19,
    }

    //USE ONLY BETWEEN CORE-APPLICATION 
    
    [ComVisible(false)]
    public enum ENUM_RUN_MODE
    {
        /// <summary>
        /// Default value is NO_RUN (0), so an unset field means no run is active.
        /// </summary>
        NO_RUN,
        SINGLESAMPLE_RUN,
        WORKLIST_RUN
    }

    [ComVisible(false)]
    public enum EnumRunType
    {
        /// <summary>
        /// Explicit values fix the numbers if callers store or exchange them as ints.
        /// </summary>
        STANDARD_RUN = 0,
        MANUAL_RUN = 1,
        EXTERNAL_RUN = 2,
        LCONLY_RUN = 3
    }
    
    //UNIQUELY identifies between multiple EVENT types
    //NOTE - enums use carefully
    //      use 0 for indicating "NO_EVENT"
    //      use  1  for  ".. Some other event... just below NO_EVENT"   -- FIXED
    //      use (n) for ".. Some other event... just below .. previous Event (L-T-R).. "
    //      use (n + 1)   ".. Some other Event... just below .. prev ... Event in DECR ORDER .. " -- FIXED
    [ComVisible(false)]
    public enum ENUM_EVENT_TYPE
    {
        /// <summary>
        /// Delegates and events carry these as int, so the numbers, not the names, are the
        /// contract.
        /// </summary>
        NONE = 0,                       // For No event
        DO_NOTHING = NONE,              // the name the run event handler tests
        LOAD_METHOD = 1,                // each client fires respective events and AVG decides what to do further    -- Fixed as of now
        SET_METHOD = 2,                 // -- Fixed as of now
        RUN_SAMPLE = 3,                 //
        SAVE_RESULT = 4,
        RUN_COMPLETE = 5                //-- Fixed as of Now
    }

    /// <summary>
    /// itype and ievent carry ENUM_EVENT_TYPE and event values as plain ints for COM clients.
    /// </summary>
    public delegate void FiredTallalorVoyEngEventEventHandler(int itype, int ievent);
    public delegate void FiredTallalorVoyEngStrEventEventHandler(string sID, string sMsgxml);

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITallalorVoyAvgEvent
    {
        /// <summary>
        /// Dispatch clients bind to the DispId, so 42000 and 42100 must stay fixed even if members
        /// are renamed.
        /// </summary>
        [DispId(42000)]
        void FiredTallalorVoyEngEvent(Int32 ityep, Int32 eventID);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITallalorVoyAvgStrEvent
    {
        [DispId(42100)]
        void FiredTallalorVoyEngStrEvent(string sID, string sMsgxml);
    }

    //NOTE: BELOW is the new generic EventHandler for the  
    //  .NET clients
    public delegate void RunnerEventHandler(object sender, RunnerEventArgs e);
    /// <summary>
    /// The event argument is a bare int rather than an EventArgs type.
    /// </summary>
    public delegate void RunnerExceptionEventHandler(object sender, int e);
}
