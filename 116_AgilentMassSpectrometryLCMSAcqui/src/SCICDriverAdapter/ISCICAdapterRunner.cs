using System.Collections.Generic;
using System.Collections;


namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// This interface provides the interface methods for third party accessing.
    /// The generated Configruation XML file of Device Image can be retrieved by Third party software.
    /// </summary>
    public interface IRCControlGetConfig
    {
        /// <summary>
        /// Get the configruation settings data. The supported devices
        /// including the device image XML and the setup XML if exists.
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="configXML"></param>
        void GetConfigSettings(string deviceName, out string configXML);
    }

    /// <summary>
    /// This interface provides the interface methods for controlling the device run, such as:start/stop/abort/...
    /// It also provides the methods for instrument event handling
    /// </summary>
    public interface IRCControlRun
    {
        /// <summary>
        /// This method will load the configruation file for the desired device name
        /// </summary>
        /// <param name="deviceName"></param>
        void LoadDeviceImageConigXML(string deviceName);

        /// <summary>
        /// This method will indicate the instrument event handler.
        /// </summary>
        /// <returns></returns>
        EventConverter GetSCICAdapterEventHandler();

        /// <summary>
        /// Initialize Device
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="signalBufferService"></param>
        void InitializeDevice(string resourceName, object signalBufferService);

        /// <summary>
        /// Terminates device driver
        /// </summary>
        /// <param name="resourceName"></param>
        void Terminate(string resourceName);

        /// <summary>
        /// Download the setting for various points, depends on seetPointTypeID  
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="method"></param>
        /// <param name="setPointTypeID"></param>
        void DownloadSettings(string resourceName, object method, object setPointTypeID);

        /// <summary>
        /// Upload the setting for various points, depends on seetPointTypeID.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="methodString"></param>
        /// <param name="setPointTypeID"></param>
        void UploadSettings(string resourceName, ref object methodString, object setPointTypeID);

        /// <summary>
        /// Initializes members, starts LC to get ready for run, gets LC CAL- value, 
        /// and starts heater and its vailidity checking
        /// </summary>
        /// <param name="resourceName"></param>
        void InitializeDeviceForRun(string resourceName);

        /// <summary>
        /// Returns true if the device was initialized for run.
        /// </summary>
        bool IsInitializedForRun();

        /// <summary>
        /// Check LC device READY and get LC READY, ERROR, TimeTable Running message.
        /// Also, check heater and heater block time and uCPipController and coupling valve.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="isReady"></param>
        void DoOperationReady(string resourceName, bool isReady);

        /// <summary>
        /// In this method, LC is waiting for READY state, and then starts the LC Pump to 
        /// control pressure and solvent bottle B for wash.
        /// Also, it starts the heater and its collum heater for pressor heating.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="isForExternalRun"></param>
        void StartRun(string resourceName, bool isForExternalRun);

        /// <summary>
        /// Checks the LC autosampler injection state and trigger the contact closure for start signal purpose.
        /// </summary>
        void PerformInjection();

        /// <summary>
        /// Aborts the current run
        /// </summary>
        /// <param name="resourceName"></param>
        void AbortRun(string resourceName);

        /// <summary>
        /// Set LC data file path
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="dataFilePath"></param>
        void SetDataFilePath(string resourceName, string dataFilePath);

        /// <summary>
        /// Get the device status
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="deviceStatusStr"></param>
        void GetDeviceStatus(string resourceName, out string deviceStatusStr);

        /// <summary>
        /// Perform direct control on LC.
        /// </summary>
        /// <param name="resourceName"></param>
        /// <param name="directControlStr"></param>
        void DoDirectControl(string resourceName, string directControlStr);

        /// <summary>
        /// Perform direct control on corresponding device.
        /// </summary>
        /// <param name="requestStr">Request request string.</param>
        /// <param name="responseStr">Response string.</param>
        void DoRequestResponse(string requestStr, out string responseStr);

        /// <summary>
        /// This method is to get injection information such as injection volume and method from job file
        /// </summary>
        /// <param name="injectionInfo"></param>
        /// <param name="msParam">MS System Parameters</param>
        /// <param name="additionalSampleInfo">
        /// Holds the additional sample info pertaining to the run.
        /// </param>
        void SetInjectionInfo(Agilent.RapidControl.DataInterfaces.IRCInjectionInfo injectionInfo, SortedList<string, string> msParam, SortedList<string, string> additionalSampleInfo);

        /// <summary>
        /// Resets the SCIC Device Adapter as well as the Adapted control.
        /// </summary>
        void DoReset();

        /// <summary>
        /// This method will set the device state to either ERCDeviceActivityState.eActive or ERCDeviceActivityState.eInActive
        /// </summary>
        /// <param name="state"></param>
        void SetDeviceActiveState(Agilent.RapidControl.Types.ERCDeviceActivityState state);

        /// <summary>
        /// This method gets the "actual" items of the PhxInterface associated with the SCIC device
        /// </summary>
        /// <param name="actualItems">This is the list of actual items tracked in the SCIC Device Adapter</param>
        void GetActualItems(out System.Collections.ArrayList actualItems);

        /// <summary>
        /// This method gets the actual values in the PhxInterface associated with the SCIC device
        /// </summary>
        /// <param name="actualItems">The items to read the actual value from</param>
        /// <param name="actualValues">A list of actual values associated with the actualItems</param>
        void GetActualValues(string[] actualItems, out string[] actualValues);

        /// <summary>
        /// Save the adapted device's own control data to data file.
        /// </summary>
        /// <param name="writer"></param>
        void SaveDataToFile(Agilent.MassSpectrometry.Acquisition.ILCDataWriter writer);

        /// <summary>
        /// To get the Device Resource Property
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="values"></param>
        void GetDeviceResourceProperty(ref string[] ids, out object[] values);
    }


    /// <summary>
    /// These values are single bit flags: 0x10 is 16, 0x20 is 32, 0x40 is 64, 0x80 is 128 and 0x100
    /// is 256. They can be combined or tested with bitwise operations, so any new value should take
    /// an unused bit.
    /// </summary>
    internal enum SCIC_OnErrorEventTypes
    {
        eNormal   = 0x00000010,
        eError    = 0x00000020,
        eWarning  = 0x00000040,
        eAudit    = 0x00000080,
        eSummary  = 0x00000100,
    }
}
