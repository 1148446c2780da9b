/*
 * Declares the contracts through which callers drive an LC/MS acquisition controller, without
 * implementing them. IHelperInterface is exposed to COM. Through it a client initializes an
 * instrument, loads, saves, downloads and uploads methods, runs single or worklist samples, stops
 * or aborts runs, and exchanges XML commands, status and settings with individual devices.
 * ISingleton is hidden from COM. It receives an opcode-parsing logical controller and offers stop,
 * abort and shutdown.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    using System;
    using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
    using AgtpicLogbookData;                                     // TallalorPicLogbookLib
    using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
    using System.Runtime.InteropServices;
    using System.Diagnostics;                       // For Conditional Attribute.
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;    // For commonly used enum types

    /// <summary>
    /// Marked COM-visible so that unmanaged clients can call it; results come back through int
    /// return codes, out/ref parameters or return values.
    /// </summary>
    [ComVisible(true)]
    public interface IHelperInterface
    {
        /// <summary>
        /// Because the Obsolete attribute has no error flag, callers of these two members only get
        /// a compiler warning and still build.
        /// </summary>
        [Obsolete("This method is obsolete now. Use GetMethodScriptInfo(...) method instead.")]
        string GetMethodInfo(string sInfo);
        [Obsolete("This method is obsolete now. Use SetMethodScriptInfo(...) method instead.")]
        void SetMethodInfo(string sinfo);
        int Initlize(string sinstrName);
        /// <summary>
        /// The opcode is taken as a plain int because the internal eRCOpcode enum cannot appear in
        /// a public interface signature; callers pass its numeric value, for example 9 for
        /// eStartRun.
        /// </summary>
        int DoRCOperation(int eRCOpcode, string str1, string str2);
        int GetMethodSetting(string str1, out string str2);
        /// <summary>
        /// LPArray marshals the objects as a C-style array for unmanaged callers instead of a
        /// SAFEARRAY.
        /// </summary>
        void SetObjList([MarshalAs(UnmanagedType.LPArray)] Object[] obj);
        void GetConfigedSCICDevices(out object[] ar);
        void GetSignalBufferService(out object obj);
        void RunSingleSample(string sSampInfo, string sExecParams, string sDAExecInfo, string complianceUserName);
        void GetDeviceDriverObj(string sID, out object obj);
        void StopRun();
        void Abort(bool sysAbort, string complianceUserName);
        void ShutDown();
        void RunWorklistSample(string sSampInfo, string sExecParams, string sNextSampInfo, string complianceUserName);
        void DoDirectCommand(string DeviceID, string commandXML);
        void DoRequestResponse(string DeviceID, string requestXML, out string responseXML);
        void GetDeviceStatus(string DeviceID, out string statusXML);
        void GetLastMethodNameLoaded(out string sMethPath);
        void GetSCICSetPointIMO(string sResourceID, ref object obj);
        void SetSCICSetPointsIMO(string sResourceID, object obj);
        void GetDevicesWithNoMethod(string sPath, out string[] psaDevList, out Int32[] pslMethodTyp);
        void DoPresequence();
        void DoPostsequence();

        // Method script info for the method upgrade feature, used by the IMO based interface
        void GetMethodScriptInfo(out object methScriptInfo);
        void SetMethodScriptInfo(object obj);

        int OnSetPretreatmentSetting(string sID, string xmlSetting);
        int OnGetPretreatmentSetting(string sID, out string xmlSetting);
        int OnSetMethodMetaDataSetting(string[] psaDeviceIDs, string[] psaMethodSettings);
        int OnGetMethodMetaDataSetting(string[] psaDeviceIDs, out string[] psaMethodSettings);
        int OnLoadMethod(string sPath, bool bAllowDefaultsSettings, out bool bMissingMethodSettings, out bool bInconsistent);
        int OnGetDevicesInConsistent(string sPath, out string[] psaDeviceIDs, out Int32[] plaMethodType, 
            out Int32[] plaInconsistencyRes, out string[] psaMethodSettings, out string[] psaInconsistencies);
        int OnDownloadMethodSettings(string[] psaDeviceIDs, Int32[] plaMethodType, string[] psaMethodSettings);
        int OnUploadMethodSettings(string[] psaDeviceIDs, Int32[] plaMethodType, out string[] psaMethodSettings);
        int GetPlateInfoListXML(string sDeviceID, string[] psaPlateInfoNames, out string sPlateInfoXML);
        

        // Order does matter as VB audit trails did in .NET.
        int GetActaulInfoXML(string deviceID, out string actualInfoXML);
        int GetActualValues(string deviceID, string[] actualItems, out string[] actualValues);
        /// <summary>
        /// ids is passed by ref, so an implementation may replace the caller's array as well as
        /// fill values.
        /// </summary>
        int GetDeviceResourceProperty(string deviceID, string resourceName, ref string[] ids, out Object[] values);
        int SetDeviceResourceProperty(string deviceID, string resourceName, string[] ids, Object[] values);

        int SetConfigSettings(string[] deviceIDs, string[] configSettings);

        int IsRunning(out bool isRunning);
        //Added for Read only scenario
        Object GetInstrumentStatus();
    }

    /// <summary>
    /// Not COM-visible, so only managed code can use this interface.
    /// </summary>
    [ComVisible(false)]
    public interface ISingleton
    {
        /// <summary>
        /// The parser type is fully qualified here because the LanvoLin namespace is not imported
        /// in this file.
        /// </summary>
        void SetLogicalCtrl(Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin.IOpcodeParser ctrl);
        void Stop();
        void AbortRun(bool sysAbort);
        void ShutDown();
    }

}
