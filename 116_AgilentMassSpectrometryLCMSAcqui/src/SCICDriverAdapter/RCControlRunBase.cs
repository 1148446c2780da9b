/*
 * Adapts one instrument driver to the run-control interface, turning each call into a DoOperation
 * request or a data-access Get/Set against that driver. The constructor takes the driver object.
 * LoadDeviceImageConigXML must then run before status, direct-control or plate queries, because
 * they use the parser it builds. The run path is DownloadSettings, InitializeDeviceForRun,
 * IsInitializedForRun polling, StartRun, then AbortRun or SaveDataToFile. All these calls share
 * run flags and state kept in the EventConverter. GetActualItems fills a name-to-location cache,
 * which GetActualValues and GetDeviceResourceProperty then read. Several branches apply only to
 * the literal device or resource names "ADC_1", "CTCPAL_1" and "402_1".
 */
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;
using IAgtVoyNameValueItem = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.ITallalorVoyNameValueItem;
using AgtVoyActualInfoItem = Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo.TallalorVoyActualInfoItem;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;
using Agilent.MassSpectrometry.Acquisition;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
   /// <summary>
   /// Holds one driver's COM interfaces, its parser and its EventConverter for its whole life.
   /// Every public method traces its entry and exit and rethrows what it catches, except that
   /// DoDirectControl wraps its failures in a new exception.
   /// </summary>
   public class RCControlRunBase: IRCControlRun
   {
      // for Actual Table
      private const string STR_CAP_ACTUALCAP_TABLE_NUMBEROFROWS = "capabilities.ndr[ActualCap].tabhdr[NumberOfRows]";
      /// <summary>
      /// The {0} in these cell paths is a 1-based row index. GetActualItems fills it from 1 up to
      /// the NumberOfRows header value.
      /// </summary>
      private const string STR_CAP_ACTUALCAP_TABLE_COL_DISPLAYNAME = "capabilities.ndr[ActualCap].tabcell[{0},DisplayName]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_LABELTEXT = "capabilities.ndr[ActualCap].tabcell[{0},LabelText]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_UNIT = "capabilities.ndr[ActualCap].tabcell[{0},Unit]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_VALUE = "capabilities.ndr[ActualCap].tabcell[{0},Value]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_LOCATION = "capabilities.ndr[ActualCap].tabcell[{0},Location]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_ENUMTEXT = "capabilities.ndr[ActualCap].tabcell[{0},EnumText]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_ENUMVALUES = "capabilities.ndr[ActualCap].tabcell[{0},EnumValues]";
      private const string STR_CAP_ACTUALCAP_TABLE_COL_FORMAT = "capabilities.ndr[ActualCap].tabcell[{0},Format]";


      /// <summary>
      /// Read by GetNotReadyText for every device except "ADC_1".
      /// </summary>
      private const string STR_ACTUAL_NOTREADYTEXT_LOCSTR = "actual.ndr[NRdyTextLong]";

      // Make Sure it is at least 60 Second
      public const int ADC_TIMEOUT = 60000;

      /// <summary>
      /// Passed as the format argument to every Get and Set here. The only exception is the barcode
      /// Add, which uses NDR_STRING_FORMAT.
      /// </summary>
      protected const string DEFAULT_FORMAT = "VARIANT";
      /// <summary>
      /// Path of the barcode entry in the sample data IMO. SetInjectionInfo first Adds the entry at
      /// this path, then Sets its value.
      /// </summary>
      protected const string LOC_BARCODE = "obj[1].ndr[BarCode]";
      protected const string NDR_STRING_FORMAT = "NDR_STRING_CODE";

      /// <summary>
      /// ResetInjector shares the value -1 with INVALID, so DoDirectControl must also compare the
      /// command text to tell them apart. GetExtendedCommandType throws rather than return INVALID
      /// for unknown text.
      /// </summary>
      private const int SCIC_EXTENDED_COMMAND_INVALID = -1;
      private const int SCIC_EXTENDED_COMMAND_RESETINJECTOR = -1;
      /// <summary>
      /// PrepareRun is the only command kept as a local value that is not taken from the driver's
      /// extended-command enum. DoDirectControl maps it to ACQO_InitializeRun instead of
      /// ACQO_SendExtendedCommand.
      /// </summary>
      private const int SCIC_EXTENDED_COMMAND_PREPARERUN = -1000;

      /// <summary>
      /// One static event shared by every instance. DownloadSettings hands it to the load-setpoint
      /// check and waits on it with ADC_TIMEOUT.
      /// </summary>
      static AutoResetEvent autoEvent = new AutoResetEvent(false);
      /// <summary>
      /// Holds the method object from the last DownloadSettings. InitializeDeviceForRun re-uploads
      /// it by ref for resource "402_1", so the driver may replace it there.
      /// </summary>
      object m_MethodTmp;
      object m_SPIDTmp;
      
      /// <summary>
      /// Obtained with an "as" cast in the constructor, so it is null when the driver object lacks
      /// this interface. Only the data-access cast is checked there.
      /// </summary>
      protected INSTIFACETYPELIBLib.IChemInstrumentComponent m_InstrumentComponent;
      protected HpChemIfc.IChemDataAccess m_IChemDataAccess;
      protected DeviceImageConfigXMLParser m_DeviceImageConfigXMLParser;
      protected EventConverter m_EventConverter;

      protected AGTPICSYSSERVICESLib.Utility m_SysUtil;

      public string DeviceName
      {
         get
         {
            return m_DeviceName;
         }

         set
         {
            m_DeviceName = value;
         }
      }

      protected string m_DeviceName = "";

      /// <summary>
      /// Maps actual-item name to its location, enum and format data. GetActualItems clears and
      /// refills it; GetActualValues and GetDeviceResourceProperty only read it. Keys stay sorted,
      /// so index-based walks follow name order.
      /// </summary>
      protected SortedList<string, IActualItemInfo> m_valueLocationString = new SortedList<string, IActualItemInfo>();
      /// <summary>
      /// Set by SendSignalSetIMO and consumed and cleared by SaveDataToFile, so each signal set is
      /// written at most once.
      /// </summary>
      protected HpChemIfc.IChemDataAccess m_signalSetIMO;

      /// <summary>
      /// The driver object must implement the data-access interface, or construction fails with a
      /// resource message after the detail is traced. The EventConverter is created only after that
      /// check passes.
      /// </summary>
      public RCControlRunBase(Object SCICDeviceObj)
      {
         try
         {
            TraceMe.TR_SET_MODULE("SCICAdapter");
            TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::IRCControlRunBase");

            // The data-access interface is kept alongside the component interface because status,
            // actuals and plate queries read driver values through it.
            m_InstrumentComponent = SCICDeviceObj as INSTIFACETYPELIBLib.IChemInstrumentComponent;
            m_IChemDataAccess = SCICDeviceObj as HpChemIfc.IChemDataAccess;
            if (m_IChemDataAccess == null)
            {
               string strMsg = String.Format("Device driver IMO for device {0} does not contain IChemDataAccess.\n", SCICDeviceObj);
               TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::IRCControlRunBase", strMsg);
               throw new System.Exception(global::SCICDriverAdapter.Properties.Resources.IDS_CAN_NOT_RECEIVE_EVENT);
            }

            m_EventConverter = new EventConverter(SCICDeviceObj);
            m_SysUtil = new AGTPICSYSSERVICESLib.Utility();
         }

         catch (Exception ex)
         {
            TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::IRCControlRunBase", ex.Message);
            throw;
         }

         finally
         {
            TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::IRCControlRunBase");
         }
      }

      /// <summary>
      /// Builds the parser only on the first call, and only then sets m_DeviceName. Later calls
      /// change only the EventConverter's device name, so a different name passed later leaves the
      /// parser and m_DeviceName unchanged.
      /// </summary>
      public void LoadDeviceImageConigXML(string deviceName)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::LoadDeviceImageConigXML");
          
          if (m_DeviceImageConfigXMLParser == null)
          {
            // We need device name used in SCIC
            m_DeviceName = deviceName;
            Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex acqHelper = new Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex();
            string acqHome = acqHelper.GetAcqHome();
            // The XML path is joined by plain concatenation, so GetAcqHome must return a folder
            // ending in a path separator.
            string imageConfigPath = acqHome + "Configuration\\system\\SCICDeviceImageConfig.xml";
            m_DeviceImageConfigXMLParser = new DeviceImageConfigXMLParser(imageConfigPath, m_DeviceName);
            // Builds the parser's location-to-value pairs. GetDeviceStatus later walks these pairs
            // with GetLocString.
            m_DeviceImageConfigXMLParser.BuildActualNValuePair();
          }
          m_EventConverter.DeviceName = deviceName;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::LoadDeviceImageConigXML", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::LoadDeviceImageConigXML");
        }
      }

      public EventConverter GetSCICAdapterEventHandler()
      {
        return m_EventConverter;
      }

      /// <summary>
      /// Sends ACQO_LoadConfiguration with the signal buffer service as its first argument, then
      /// ACQO_Initialize with all-null arguments. This order makes the configuration load happen
      /// before initialization.
      /// </summary>
      public void InitializeDevice(string resourceName, Object signalBufferService)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::InitializeDevice");

          Object param1 = null;
          Object param2 = null;
          Object param3 = null;

          m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_LoadConfiguration, ref signalBufferService, ref param1, ref param2, ref param3);

          Object param = null;

          m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_Initialize, ref param, ref param1, ref param2, ref param3);

        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::InitializeDevice", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::InitializeDevice");
        }

      }

      /// <summary>
      /// Tells the driver to terminate before unregistering events. If DoOperation throws, events
      /// stay registered and the utility COM object is not released.
      /// </summary>
      public void Terminate(string resourceName)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::Terminate");
          Object param1 = null;
          Object param2 = null;
          Object param3 = null;
          Object param4 = null;
          m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_Terminate, 
            ref param1, ref param2, ref param3, ref param4);
          m_EventConverter.UnRegisterEvent();

          // ReleaseComObject is applied only to a runtime-callable wrapper; a plain managed object
          // is left alone.
          if (Marshal.IsComObject(m_SysUtil))
          {
            if (m_SysUtil != null)
            {
              Marshal.ReleaseComObject(m_SysUtil);
            }
          }
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::Terminate", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::Terminate");
        }
      }

      // Download Method Parameter Send by CDS progress
      // Setpoint Type ID is .NET int N07.10:  If it is not for ADC, just download the
      // Method  setpoints.          
      public void DownloadSettings(string resourceName, 
        Object method, Object setPointTypeID)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::DownloadSettings");

          // Cleared before the load so the completion check for "402_1" waits for this load, not
          // an earlier one.
          m_EventConverter.LoadSetpointIsDone = false;
          int typeID = System.Int32.Parse((string)setPointTypeID);
          Object param1 = (Object)typeID;
          // This parameter is used to decide it is runtime or not.
          bool apply = true;
          Object param2 = (Object)apply;
          Object param3 = null;

          // The method is passed by ref, so after this call m_MethodTmp holds whatever the driver
          // left in it.
          m_InstrumentComponent.DoOperation(resourceName,
            INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_LoadSetpoint,
            ref method, ref param1, ref param2, ref param3);

          m_MethodTmp = method;

          // Only resource "402_1" waits for load completion. CheckLoadSetpointIsDone runs on a
          // pool thread and is expected to signal autoEvent. If nothing signals it within 60000
          // ms, the method returns after tracing 60 seconds and never fires the
          // eDeviceMethodUpdated notification.
          if (resourceName.Equals("402_1"))
          {
            ThreadPool.QueueUserWorkItem(new WaitCallback(m_EventConverter.CheckLoadSetpointIsDone), autoEvent);

            if (!autoEvent.WaitOne(ADC_TIMEOUT))
            {
              TraceMe.TraceInfo((int)SCICTraceLevel.Info, "IRCControlRunBase::DownloadSettings", "No response from ADC in {0} seconds", ADC_TIMEOUT / 1000);
              return;
            }
          }
          // This event is used to notify SCAD.
          // SCAD can send notification to CDS progress, for about the
          // download result
          m_EventConverter.FireDeviceNotification(m_DeviceName, eventTypes.eDeviceMethodUpdated);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::DownloadSettings", ex.Message);
          throw;
        }

        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::DownloadSettings");
        }
      }


      // Upload Method. It is not used in current SCIC.
      public void UploadSettings(string resourceName, ref Object methodString, Object setPointTypeID)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::UploadSettings");

          int typeID = (int)setPointTypeID;
          Object param = (Object)typeID;
          Object param1 = null;          
          Object param2 = null;

          m_InstrumentComponent.DoOperation(resourceName,
            INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_UpdateSetpoint,
            ref methodString, ref param, ref param1, ref param2);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::UploadSettings", ex.Message);
          throw;
        }

        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::UploadSettings");
        }
      }

      /// <summary>
      /// Clears InitForRunReady and sets RunHasIssued before contacting the driver.
      /// IsInitializedForRun then reports false until the EventConverter sees readiness again.
      /// </summary>
      public void InitializeDeviceForRun(string resourceName)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::InitializeDeviceForRun");
          // AcqAdapter already passed InitForRunState: SCICAdapterRunStates.eRReady or eADCRunPowerInitializing 
          m_EventConverter.InitForRunReady = false;

          m_EventConverter.RunHasIssued = true;

          Object param1 = null;
          Object param2 = null;          
          Object param3 = null;
          Object param4 = null;

          // The state is set to eRPrerun before the driver call, so it remains eRPrerun even if
          // ACQO_InitializeRun throws.
          m_EventConverter.SetCurrSCICAdapterRunState(SCICAdapterRunStates.eRPrerun);

          m_InstrumentComponent.DoOperation(resourceName,
            INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_InitializeRun, ref param1, ref param2
            , ref param3, ref param4);

          // For resource "402_1" the method saved by the last DownloadSettings is sent back with
          // the run setpoint type. If no download happened yet, m_MethodTmp is null and that null
          // is passed on.
          if (resourceName.Equals("402_1"))
          {
            int typeID = (int)scicLoadSetpointType.LOAD_SET_POINT_RUN_TYPE;
            // Re-upload all the data.
            UploadSettings("402_1", ref m_MethodTmp, (Object)typeID);
          }
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::InitializeDeviceForRun", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::InitializeDeviceForRun");
        }
      }

      /// <summary>
      /// Reports the EventConverter's InitForRunReady flag. For "CTCPAL_1" it first pulls the
      /// not-ready state while the flag is still false. ProcessNotReadyState can therefore change
      /// the flag before it is returned.
      /// </summary>
      public bool IsInitializedForRun()
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::IsInitializedForRun");
          string msgStr = string.Format("the device name = {0} InitForRunReady = {1}", m_DeviceName, m_EventConverter.InitForRunReady);
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::IsInitializedForRun", msgStr);
          if (m_DeviceName.Equals("CTCPAL_1") 
            && (!m_EventConverter.InitForRunReady))
          {
            // Index -1 and the VARIANT format match every other Get in this class.
            object objCurrState = m_IChemDataAccess.Get("actual.ndr[NRdystate]", DEFAULT_FORMAT, -1);

            string logStr = string.Format("pull TELBEZO not ready state = {0}", objCurrState);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::IsInitializedForRun", logStr);
            m_EventConverter.ProcessNotReadyState(objCurrState);
          }
          return m_EventConverter.InitForRunReady;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::IsInitializedForRun", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::IsInitializedForRun");
        }
      }

      /// <summary>
      /// Sends only isReady, boxed as the first of the four operation arguments; the rest are null.
      /// </summary>
      public void DoOperationReady(string resourceName, bool isReady)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::DoOperationReady");

          Object param1 = (Object)isReady;
          Object param2 = null;
          Object param3 = null;
          Object param4 = null;
          m_InstrumentComponent.DoOperation(resourceName,
            INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_Ready, ref param1, ref param2, ref param3, ref param4);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::DoOperationReady", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::DoOperationReady");
        }
      }

      /// <summary>
      /// For an external run the first argument is the trigger type 1. Otherwise all four arguments
      /// are null.
      /// </summary>
      public void StartRun(string resourceName, bool isForExternalRun)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::StartRun");
          int adcTriggerType = 1;
          Object param1 = null;
          Object param2 = null;
          Object param3 = null;
          Object param4 = null;

          if (isForExternalRun)
          {
           param1 = (Object)adcTriggerType;
            string msgStr = string.Format("about to call DoOperation ACQO_StartRun for resource name {0} and param1= {1}\n", resourceName, param1);
            // This informational message is traced at Error level, so it shows whenever error
            // tracing is on.
            TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::StartRun", msgStr);
          }

          m_InstrumentComponent.DoOperation(resourceName,
                        INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_StartRun, ref param1, ref param2, ref param3, ref param4);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::StartRun", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::StartRun");
        }
      }

      /// <summary>
      /// Uses m_DeviceName as the resource name, so LoadDeviceImageConigXML must have set it first.
      /// It always starts a non-external run.
      /// </summary>
      public void PerformInjection()
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::PerformInjection");
          // For Injection.
          StartRun(m_DeviceName, false);

        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::PerformInjection", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::PerformInjection");
        }
      }

      /// <summary>
      /// RunHasIssued is cleared before the abort. eRRunStopped is set only after DoOperation
      /// returns, so a failed abort leaves the previous run state.
      /// </summary>
      public void AbortRun(string resourceName)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::AbortRun");
          m_EventConverter.RunHasIssued = false;
          Object param1 = null;
          Object param2 = null;
          Object param3 = null;
          Object param4 = null;
          m_InstrumentComponent.DoOperation(resourceName,
               INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_AbortRun, ref param1, ref param2, ref param3, ref param4);
          m_EventConverter.SetCurrSCICAdapterRunState(SCICAdapterRunStates.eRRunStopped);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::AbortRun", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::AbortRun");
        }
      }

      /// <summary>
      /// Sends the fixed value 20000 as the sample-interval argument and the path as the third
      /// argument. The first and last arguments are null.
      /// </summary>
      public void SetDataFilePath(string resourceName, string dataFilePath)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::SetDataFilePath");
          int dataSampleInterval = 20000;
          Object param1 = null;
          Object param2 = (Object)dataSampleInterval;
          Object param3 = dataFilePath;
          Object param4 = null;
          m_InstrumentComponent.DoOperation(resourceName,
            INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_SetDataFilePath,
            ref param1, ref param2, ref param3, ref param4);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::SetDataFilePath", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::SetDataFilePath");
        }
      }

      /// <summary>
      /// Requires LoadDeviceImageConigXML first, or throws a user-message exception. It fills the
      /// parser's location strings one index at a time from 0 until GetLocString returns false.
      /// Each value read from the driver is stored back into the parser, which then builds the
      /// returned XML.
      /// </summary>
      public void GetDeviceStatus(string resourceName, out string deviceStatusStr)
      {
        int actualItemIndex = 0;
        string currActualItem = "";
        string methodName = "IRCControlRunBase.GetDeviceStatus";

        TraceMe.Entry((int)SCICTraceLevel.Info, methodName);
        try
        {
          if (m_DeviceImageConfigXMLParser == null)
          {
            throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, global::SCICDriverAdapter.Properties.Resources.IDS_NEED_LOAD_DEVICEIMAGECONFIG));
          }

          while (m_DeviceImageConfigXMLParser.GetLocString(actualItemIndex, ref currActualItem))
          {
            object currValue = null;
            try
            {
              currValue = m_IChemDataAccess.Get(currActualItem, DEFAULT_FORMAT, -1);
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
              // Only this COM error code is traced and skipped; any other COM error aborts the
              // whole status read. A skipped item keeps currValue null, which the format below
              // turns into an empty string.
              if (ex.ErrorCode == -2147220978 /*0x8004020E*/)
              {
                TraceMe.TraceError((int)SCICTraceLevel.Error, methodName, ex.ToString());
              }
              else
              {
                throw;
              }
            }

            // Composite formatting writes a null argument as empty text, so a missing value
            // becomes "".
            string currValueStr = string.Format("{0}", currValue);

            // The run state is replaced by the adapter's own mapped state string instead of the
            // driver's raw value.
            if (currActualItem.Equals("actual.ndr[RunState]"))
            {
               // send the mapping state
               currValueStr = m_EventConverter.GetCurrRunStateValueStr();
            }
            m_DeviceImageConfigXMLParser.SetValueForLocString(currActualItem, currValueStr);
            actualItemIndex++;
          }

          deviceStatusStr = m_DeviceImageConfigXMLParser.BuildStatusXMLString();
        }
        catch (Exception ex)
        {
          TraceMe.TraceException((int)SCICTraceLevel.Error, methodName, ex);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, methodName);
        }
      }

      /// <summary>
      /// Parses the control string into a SortedList of command name to argument list, then runs
      /// each command in sorted key order. Any failure is traced and rethrown as a new exception
      /// whose message names the device and the command being processed; the original exception is
      /// not attached.
      /// </summary>
      public void DoDirectControl(string resourceName, string directControlStr)
      {
        string scicCommandType = String.Empty;
        try
        {
           TraceMe.Entry((int)SCICTraceLevel.Info, "SCICDriverAdapter::DoDirectControl");
           SortedList directControlSortedList = new SortedList();
           m_DeviceImageConfigXMLParser.BuildControlActionAndValue(directControlStr, ref directControlSortedList);

            /* 
            * Supported SCIC commands: 
            * - Standby For IRMK1 (scic-130)
            * - MSOff for IRMK1 (scic-140)
            * - ResetInjector - no equivalent command on IRMK1 (AcqAPI-128)
            * - PrepareRun for IRMK1 
            */

            object param1 = null;
            object param2 = null;
            object param3 = null;

            foreach (string commandType in directControlSortedList.Keys)
            {
               scicCommandType = commandType;
               // Throws for any name GetExtendedCommandType does not know, which aborts the
               // remaining commands.
               int extType = this.GetExtendedCommandType(commandType);

               // PrepareRun and On both become ACQO_InitializeRun with true as the first argument.
               // Neither one uses the parsed argument list.
               if (extType == SCIC_EXTENDED_COMMAND_PREPARERUN)
               {
                  bool forPrerun = true;
                  Object param = forPrerun;
                  m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_InitializeRun, ref param, ref param1, ref param2, ref param3);
               }
               else if (extType == (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_On)
               {
                  bool fullInitialization = true;
                  Object param = fullInitialization;
                  m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_InitializeRun, ref param, ref param1, ref param2, ref param3);
               }
               else if (extType == SCIC_EXTENDED_COMMAND_RESETINJECTOR)
               {
                  // ResetInjector
                  if (commandType.Equals("ResetInjector"))
                  {
                     Object param = null;
                     m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_Reset, ref param, ref param1, ref param2, ref param3);
                  }
               }
               else
               {
                  /* 
                   * For generic commands, the param type is a generic object, so we 
                   * might need to pass undefined or null values into this method through
                   * the m_DeviceImageConfigXMLParser.BuildControlActionAndValue method
                   */
                  if ((extType == (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_Standby)
                     && ((m_DeviceName.Equals("ADC_1")) || (m_DeviceName.Equals("CTCPAL_1"))))
                  {
                     TraceMe.TraceInfo((int)SCICTraceLevel.Info, "SCICDriverAdapter::DoDirectControl",
                        "Returning without calling DoOperation(...) with XCMD_MSStandby extented command as device '" + m_DeviceName + "' doesn't support it.");
                     return;
                  }

                  object param = (object)extType;

                  // The value is cast to ArrayList, so the parser must store an ArrayList for
                  // every generic command, or an InvalidCastException is wrapped by the catch
                  // below.
                  ArrayList values = (ArrayList)directControlSortedList[commandType];

                  /* 
                   * Make sure we have at least 3 params here, if not, expand the list and
                   * put null objects into the remaining slots because the DoOperation method
                   * requires it apparently.
                   */
                  for (int i = values.Count; i < 3; i++)
                  {
                     values.Add(null);
                  }

                  param1 = values[0];
                  param2 = values[1];
                  param3 = values[2];

                  // The extended command id goes first, followed by the three positional
                  // arguments.
                  m_InstrumentComponent.DoOperation(resourceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_SendExtendedCommand, ref param, ref param1, ref param2, ref param3);
               }

            }


        }
        catch (Exception ex)
        {
           string msgStr = string.Format(global::SCICDriverAdapter.Properties.Resources.IDS_OPERATION_ERROR, m_DeviceName, scicCommandType);
           string logStr = msgStr + ":" + ex.Message;
           TraceMe.TracePrint((int)SCICTraceLevel.Error, "SCICDriverAdapter::DoDirectControl", logStr);
           throw new System.Exception(msgStr);
        }

        finally
        {
           TraceMe.Exit((int)SCICTraceLevel.Info, "SCICDriverAdapter::DoDirectControl");
        }
      }

      /// <summary>
      /// Convert the COmmand type string to SCIC extend Command type integer
      /// </summary>
      /// <param name="commandTypeStr">SCIC command Type string</param>
      /// <returns>SCIC extend command type interger</returns>
      public int GetExtendedCommandType(string commandTypeStr)
      {
        int extCommandType;
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetExtendedCommandType");
          // Unknown text never yields this value, because the default case throws. A caller
          // therefore gets either a mapped id, -1 for ResetInjector or -1000 for PrepareRun.
          extCommandType = SCIC_EXTENDED_COMMAND_INVALID;

          // The match is exact and case-sensitive, so "standby" falls to the default case and
          // throws.
          switch (commandTypeStr)
          {
          case "PrepareRun":
            extCommandType = SCIC_EXTENDED_COMMAND_PREPARERUN;
            break;
          case "Standby":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_Standby;
            break;
          case "MSOff":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_MSOff;
            break;
          case "CollisionGasState_On":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_CollisionGasState_On;
            break;
          case "CollisionGasState_Off":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_CollisionGasState_Off;
            break;
          case "DiverterValveState_MS":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_DiverterValveState_MS;
            break;
          case "DiverterValveState_Waste":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_DiverterValveState_Waste;
            break;
          case "Vent":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_Vent;
            break;
          case "PumpDown":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_PumpDown;
            break;
          case "ResetInjector":
            extCommandType = SCIC_EXTENDED_COMMAND_RESETINJECTOR;
            break;
          case "UpdatePlateAssignment":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_UpdatePlateAssignment;
            break;
          case "On":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_On;
            break;
          case "UVLampOn":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_UVLampOn;
            break;
          case "UVLampOff":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_UVLampOff;
            break;
          case "ResetIonSourceType":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_ResetIonSourceType;
            break;
          case "MSCalibValveOn":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_MSCalibValveOn;
            break;
          case "MSCalibValveOff":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_MSCalibValveOff;
            break;
          case "AcquireCalibrantData":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_AcquireCalibrantData;
            break;
          case "CalTOFMassAxisInBothPolarities":
            extCommandType = (int)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_CalTOFMassAxisInBothPolarities;
            break;
          default:
            string msgStr = string.Format(global::SCICDriverAdapter.Properties.Resources.IDS_INVALID_COMMAND_TYPE, commandTypeStr);
            throw new System.Exception(msgStr);
          }
          return extCommandType;

        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::GetExtendedCommandType", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetExtendedCommandType");
        }
      }

      /// <summary>
      /// Only "ViewPlateAssignment" is handled; any other request returns an empty string without
      /// error. The trace labels name GetExtendedCommandType, not this method.
      /// </summary>
      public void DoRequestResponse(string requestStr, out string responseStr)
      {
        try
        {
           TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetExtendedCommandType");
           string responseTmpStr = string.Empty;

           // Current only implemeted ProcessViewPlateAssignment
           switch (requestStr)
           {
              case "ViewPlateAssignment":
                 this.ProcessViewPlateAssignment(out responseTmpStr);
                 break;

              default:
                 break;
           }
           responseStr = responseTmpStr;
        }
        catch (Exception ex)
        {
           TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::GetExtendedCommandType", ex.Message);
           throw;
        }
        finally
        {
           TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetExtendedCommandType");
        }
      }

      /// <summary>
      /// Reads the well-plate table row by row and sends the six cells of each complete row to the
      /// parser's response builder. Rows are counted only when all six cells are non-null.
      /// </summary>
      public void ProcessViewPlateAssignment(out string responseStr)
      {
         try
         {
            TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::ProcessViewPlateAssignment");

            object numberRows = m_IChemDataAccess.Get("configuration.ndr[Wellplates].tabhdr[NumberOfRows]", DEFAULT_FORMAT, -1);
            string currValueStr = string.Format("{0}", numberRows);

            List<string> rowValuesStr = new List<string>();

            // The row count is parsed from its formatted text, so a value that does not format as
            // a plain integer throws FormatException.
            int plateCnt = int.Parse(currValueStr);
            int assignmentsCnt = 0;
            string tableRowCellStr;

            // Table rows are 1-based, so the loop runs from 1 to plateCnt inclusive.
            for (int i = 1; i <= plateCnt; i++)
            {
               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},Plate]", i);
               object plate = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string plateStr = string.Format("{0}", plate);

               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},Stack]", i);
               object stack =  m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string stackStr = string.Format("{0}", stack);

               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},Tray]", i);
               object tray = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string trayStr = string.Format("{0}", tray);

               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},TrayType]", i);
               object trayType = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string trayTypeStr = string.Format("{0}", trayType);

               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},NumRows]", i);
               object numRows = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string numRowsStr = string.Format("{0}", numRows);

               tableRowCellStr = string.Format("configuration.ndr[Wellplates].tabcell[{0},NumCols]", i);
               object numCols = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
               string numColsStr = string.Format("{0}", numCols);

               // A row with any null cell is dropped whole, so the flat list always holds exactly
               // six strings per counted assignment. For example, with 3 rows and row 2's Tray
               // null, the list holds 12 strings and assignmentsCnt is 2.
               if ((plate != null) && (stack != null) && (tray != null) && (trayType != null) && (numRows != null) && (numCols != null))
               {
                  rowValuesStr.Add(plateStr);
                  rowValuesStr.Add(stackStr);
                  rowValuesStr.Add(trayStr);
                  rowValuesStr.Add(trayTypeStr);
                  rowValuesStr.Add(numRowsStr);
                  rowValuesStr.Add(numColsStr);

                  assignmentsCnt++;
               }

            }

            // The 6 passed here is the number of columns per assignment and must match the six
            // Adds above.
            responseStr = m_DeviceImageConfigXMLParser.BuildResponseString("ViewPlateAssignment", assignmentsCnt, 6, rowValuesStr);
         }
         catch (Exception ex)
         {
            TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::ProcessViewPlateAssignment", ex.Message);
            throw;
         }
         finally
         {
            TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::ProcessViewPlateAssignment");
         }
      }


      /// <summary>
      ///  Set the ADC injection information
      /// </summary>
      public void SendSignalSetIMO()
      {
        object SignalIMO = null;
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::SendSignalIMO");
          if (!m_DeviceName.Equals("ADC_1"))
            return;

          // Get New Signal IMO.			
          m_SysUtil.NewIMO(501, ref SignalIMO);

          // Get DataAccess interface
          HpChemIfc.IChemDataAccess SignalIMOAccess = SignalIMO as HpChemIfc.IChemDataAccess;

          // Set DataIMO type. This is probably a bit unnecessary to 
          // have the driver do this. However, Data aquisition expects
          // it to be there, so we will add it anyway
          object V = SignalIMOAccess.Get("objtype", DEFAULT_FORMAT, -1);

          // The IMO goes in the first argument and its object type in the second, the same layout
          // SetInjectionInfo uses for the sample data IMO.
          object param1 = SignalIMOAccess;
          object param2 = V;
          object param3 = null;
          object param4 = null;
          m_InstrumentComponent.DoOperation(m_DeviceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_SetDataFilePath,
            ref param1, ref param2, ref param3, ref param4);
          // Stored only after DoOperation succeeds, so a failed hand-off leaves any previous
          // signal IMO in place.
          m_signalSetIMO = SignalIMOAccess;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::SendSignalIMO", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::SendSignalIMO");
        }
      }

      /// <summary>
      /// set the injection information to the pipeline
      /// </summary>
      /// <param name="injectionInfo"></param>
      /// <param name="msParam"></param>
      /// <param name="additionalSampleInfo"></param>
      public void SetInjectionInfo(IRCInjectionInfo injectionInfo, SortedList<string, string> msParam,
          SortedList<string, string> additionalSampleInfo)
      {
         string methodName = "IRCControlRunBase.SetInjectionInfo";
         TraceMe.Entry((int)SCICTraceLevel.Info, methodName);

         try
         {
            if (injectionInfo == null)
            {
               TraceMe.TraceError((int)SCICTraceLevel.Error, methodName, "injectionInfo=null");
               throw new ArgumentNullException("injectionInfo");
            }

            if (additionalSampleInfo == null || additionalSampleInfo.Count <= 0)
            {
               TraceMe.TraceError((int)SCICTraceLevel.Error, methodName, "additionaSampleInfo=null");
               throw new ArgumentNullException("additionalSampleInfo");
            }

            object injPos = null;
            object injVol = null;
            object sampPosition = null;
            object sampVolume = null;
            int numInj = 0;

            object imo = null;
            m_SysUtil.NewIMO(601, ref imo);

            // Get DataAccess interface
            HpChemIfc.IChemDataAccess SCDIMO = imo as HpChemIfc.IChemDataAccess;

            // Only Injectors[0] is read. An empty injector list throws when indexed here.
            if (injectionInfo.Injectors[0].Injection != null)
            {
               injPos = injectionInfo.Injectors[0].Injection.InjectionVial;
               injVol = injectionInfo.Injectors[0].Injection.InjectionVolume;
            
               /*
                * Potential Problem: 
                * 
                * SettingInjection position to "1", instead of
                * leaving it empty, instead of leaving it empty.
                * 
                * For Example, for a full run where X samples are dispatched,
                * the very first sample will be "1"
                * 
                * if the SCICDriverWrapper fails to send into a Sample Position on the SCD IMO
                * dispatched through this method, we should consider changing this behavior so
                * that we set nothing.... which is better than setting an incorrect value.
                */
               SCDIMO.Set(0, "obj[1].ndr[Sample_Position]", DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref injPos);
               // The value read back is discarded.
               SCDIMO.Get("obj[1].ndr[Sample_Position]", DEFAULT_FORMAT, -1);
               SCDIMO.Set(0, "obj[1].ndr[Injection_Volume]", DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref injVol);            
            }

            if (injectionInfo.Injectors[0].NextInjection != null)
            {
               sampPosition = injectionInfo.Injectors[0].NextInjection.InjectionVial;
               sampVolume = injectionInfo.Injectors[0].NextInjection.InjectionVolume;

               // numInj is always 0 here, the same index the current-injection Sets use.
               SCDIMO.Set(numInj, "obj[1].ndr[Next_Sample_Position]", DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY , ref sampPosition);
               SCDIMO.Set(numInj, "obj[1].ndr[Next_Injection_Volume]", DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref sampVolume);
            }

            string barcode = string.Empty;
            // When the key is missing, TryGetValue sets barcode to null, and that null is what
            // gets stored below.
            if (!additionalSampleInfo.TryGetValue("Barcode", out barcode))
            {
               TraceMe.TraceWarning((int)SCICTraceLevel.Error, methodName, "Sample information does not contain Barcode value.Setting empty barcode on SampleChromDataIMO");
            }

            // Set the Bar_Code in SCD
            SCDIMO.Add(0, LOC_BARCODE, NDR_STRING_FORMAT, (int)VartypeConstants.VT_EMPTY);
            object temBarCode = barcode;
            SCDIMO.Set(0, LOC_BARCODE, DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref temBarCode);

            // The optimization parameters are appended before the IMO is handed over, so the
            // driver receives them in the same object.
            this.AppendOptimParamToSCD(ref SCDIMO, msParam);

            // DataAccess new calling conventions to get the value right into the IMO variant
            object V = SCDIMO.Get("objtype", DEFAULT_FORMAT, -1);

            object param1 = SCDIMO;
            object param2 = V;
            object param3 = null;
            object param4 = null;
            // The sample data IMO reaches the driver before the signal set, because
            // SendSignalSetIMO is called only after this returns.
            m_InstrumentComponent.DoOperation(m_DeviceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_SetDataFilePath,
              ref param1, ref param2, ref param3, ref param4);

            // if this is ADC,send signalset event HACK 
            if (m_DeviceName.Equals("ADC_1"))
            {
               string logStr = string.Format("m_DeviceName = {0}\n", m_DeviceName);
               TraceMe.TraceInfo((int)SCICTraceLevel.Info, methodName, logStr);
               this.SendSignalSetIMO();
            }
         }
      catch (Exception ex)
      {
         TraceMe.TraceException((int)SCICTraceLevel.Error, methodName, ex);
         throw;
      }
      finally
      {
         TraceMe.Exit((int)SCICTraceLevel.Info, methodName);
      }
   }

      /// <summary>
      /// Appends one MSOptimParm row per entry, after the rows already in the table. A null MSParam
      /// adds nothing. For example, with 2 existing rows and 3 parameters, rows 3, 4 and 5 are
      /// filled in sorted key order.
      /// </summary>
      public void AppendOptimParamToSCD(ref HpChemIfc.IChemDataAccess SCDImo,SortedList<string,string> MSParam)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD");

          if (MSParam != null)
          {
            object numRow = SCDImo.Get("obj[1].ndr[MSOptimParm].tabhdr[NumberOfRows]", DEFAULT_FORMAT, -1);

            // The header value must be a boxed int; a double or other type throws
            // InvalidCastException here.
            int newRow = (int)numRow;
            string logStr = string.Format("numRow = {0}", newRow);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD", logStr);
            string LocStr;
            for (int i = 0; i < MSParam.Count; i++)
            {
              newRow++;
              // Each row must be Added before its ParmNameID and ParmValue cells can be Set.
              LocStr = string.Format("obj[1].ndr[MSOptimParm].tabrow[{0}]", newRow);
              // Add a new Row;
              SCDImo.Add(0, LocStr, DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY);
              TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD", "After calling add.");
              // Set New Added Row's ParaNameID
              LocStr = string.Format("obj[1].ndr[MSOptimParm].tabcell[{0},ParmNameID]", newRow);
              string paramNameIDStr = MSParam.Keys[i];
              object paramNameID = paramNameIDStr;
              SCDImo.Set(0, LocStr, DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref paramNameID);
              TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD", "After calling set for ParmNameID.");
              // Set New Added Row's ParaValue
              LocStr = string.Format("obj[1].ndr[MSOptimParm].tabcell[{0},ParmValue]", newRow);
              string paramValStr = MSParam[paramNameIDStr];
              object paramValue = paramValStr;
              SCDImo.Set(0, LocStr, DEFAULT_FORMAT, (int)VartypeConstants.VT_EMPTY, ref paramValue);
              TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD", "After calling set for ParmValue");
            }

            // Read again only for tracing, to confirm how many rows the table has after the
            // appends.
            object numberOfRows = SCDImo.Get("obj[1].ndr[MSOptimParm].tabhdr[NumberOfRows]", DEFAULT_FORMAT, -1);

            string col1val = string.Format("Total row in MSOptimParam is: {0}", numberOfRows);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD", col1val);
          }
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::AppendOptimParamToSCD", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::AppendOptimParamToSCD");
        }
      }

      /// <summary>
      /// Resets the device named by m_DeviceName with all-null arguments, whereas DoDirectControl
      /// resets a caller-given resource.
      /// </summary>
      public void DoReset()
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::DoReste");
          Object param1 = null;
          Object param2 = null;
          Object param3 = null;
          Object param4 = null;
          m_InstrumentComponent.DoOperation(m_DeviceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_Reset, ref param1, ref param2, ref param3, ref param4);
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::DoReste", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::DoReste");
        }
      }

      /// <summary>
      /// Only the Active state does anything: it sends ACQO_InitializeRun with true, like
      /// PrepareRun in DoDirectControl. Every other state returns without contacting the driver.
      /// </summary>
      public void SetDeviceActiveState(ERCDeviceActivityState state)
      {
         try
         {
            TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::SetDeviceActiveState");

            if (state == ERCDeviceActivityState.DEVACTSTATE_Active)
            {
               bool forPrerun = true;
               Object param1 = null;
               Object param2 = null;
               Object param3 = null;
               Object param = (Object)forPrerun;
               m_InstrumentComponent.DoOperation(m_DeviceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_InitializeRun, ref param, ref param1, ref param2, ref param3);
            }
         }
         catch (Exception ex)
         {
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::SetDeviceActiveState",ex.Message);
            throw;
         }
         finally
         {
            TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::SetDeviceActiveState");
         }
      }

      /// <summary>
      /// Asks the driver to refresh its capability table, then reads each row's name, label, unit,
      /// location, enum text, enum values and format. It returns one item per unique non-empty
      /// name. The cache is cleared first, so after a failure it holds only the rows read so far.
      /// </summary>
      public void GetActualItems(out ArrayList actualItems)
      {
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems");
          // clear the array in case.
          m_valueLocationString.Clear();
          actualItems = new ArrayList();
          //send command
          object param1 = null;
          object param2 = null;
          object param3 = null;
          object param = (object)INSTIFACETYPELIBLib.ENUM_SCIC_EXTENDED_COMMAND_IDS.XCMD_Cap_Get_Success_AsIs;
          m_InstrumentComponent.DoOperation(m_DeviceName, INSTIFACETYPELIBLib.ACQ_OpCodes.ACQO_SendExtendedCommand,
            ref param, ref param1, ref param2, ref param3);

          object numberRows = m_IChemDataAccess.Get(STR_CAP_ACTUALCAP_TABLE_NUMBEROFROWS, DEFAULT_FORMAT, -1);

          int numberOfSensors = 0;
          // The row count may come back as a double or an int. The double case truncates, so 4.0
          // becomes 4. Any other type throws on the cast.
          Type t = numberRows.GetType();

          // in SCICacqFW one gets a double...
          if (t == typeof(double))
          {
            double doubleValue = (double)numberRows;
            numberOfSensors = (int)doubleValue;
          }
          else
          {
            numberOfSensors = (int)numberRows;
          }
          string strSN = string.Format("Total actual items: {0} for device {1}\n", numberOfSensors, m_DeviceName);
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", strSN);

          // Rows are 1-based; a count of 0 or less returns an empty list and leaves the cache
          // empty.
          for (int i = 1; i <= numberOfSensors; i++)
          {
            IAgtVoyNameValueItem actualItem = new AgtVoyActualInfoItem();
            //DisplayName
            string tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_DISPLAYNAME, i);
            object V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            string returnedStr = (string)V;
            strSN = string.Format("actual display name: {0}", returnedStr);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", strSN);
            actualItem.Name = returnedStr;

            //LabelText
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_LABELTEXT, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            returnedStr = (string)V;
            //keep this string becasue it can be used for display name
            strSN = string.Format("actual label( used for display name): {0}", returnedStr);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", strSN);
            actualItem.DisplayName = returnedStr;

            // Unit
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_UNIT, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            returnedStr = (string)V;
            strSN = string.Format("actual unit: {0}", returnedStr);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", strSN);
            // The unit text is stored in ValueType.
            actualItem.ValueType = returnedStr; // valueType only has unit information

            //Location string
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_LOCATION, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            returnedStr = (string)V;
            strSN = string.Format("actual location string: {0}", returnedStr);
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", strSN);

            // Put Display Name in Location table,the difference is the display name is bigger than 15 for UI display issue.
            IActualItemInfo itemInfo = new IActualItemInfo();
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_LOCATION, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            itemInfo.LocStrForValue = (string)V;

            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_LOCATION, i);
            itemInfo.EnumString = null;
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_ENUMTEXT, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            // EnumText is split on commas without trimming. GetEnumString trims each entry when it
            // returns it. For example, "Off, On" gives {"Off", " On"}.
            if (V != null)
            {
               returnedStr = (string)V;
               char[] sep1 = { ',' };
               string[] strs1 = returnedStr.Split(sep1);
               itemInfo.EnumString = strs1;
            }

            itemInfo.EnumValues = null;
            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_ENUMVALUES, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            if (V != null)
            {
               returnedStr = (string)V;
               char[] sep = { ',' };
               string[] strs = returnedStr.Split(sep);
               if (strs.Length > 0)
               {
                  itemInfo.EnumValues = new long[strs.Length];
                  for (int j = 0; j < strs.Length; j++)
                  {
                     string strSV = strs[j].Trim();
                     System.Globalization.NumberStyles style;
                     // A "0x" or "0X" prefix parses the entry as hex and marks the item as a
                     // bitmask. IsBitmask is rewritten on every entry, so only the last entry's
                     // prefix decides it. For example, "1,2,0x4" gives values {1,2,4} with
                     // IsBitmask true.
                     if (strSV.ToUpper().StartsWith("0X"))
                     {
                        strSV = strSV.Substring(2);
                        style = NumberStyles.HexNumber;
                        itemInfo.IsBitmask = true;
                     }
                     else
                     {
                        style = NumberStyles.Integer;
                        itemInfo.IsBitmask = false;
                     }

                     // An entry that does not parse, such as "abc", is traced and stored as 0
                     // rather than stopping the read.
                     if (!long.TryParse(strSV, style, NumberFormatInfo.InvariantInfo, out itemInfo.EnumValues[j]))
                     {
                        string logStr = string.Format("item {0}: enum value '{1}' not integer", i, strs[j]);
                        TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", logStr);
                        itemInfo.EnumValues[j] = 0;
                     }
                  }
               }
            }

            tableRowCellStr = string.Format(STR_CAP_ACTUALCAP_TABLE_COL_FORMAT, i);
            V = m_IChemDataAccess.Get(tableRowCellStr, DEFAULT_FORMAT, -1);
            itemInfo.Format = (string)V;

            // Rows with an empty name, or a name already cached, are skipped. For a repeated name
            // the first row wins, and the later row's values are ignored.
            if (string.IsNullOrEmpty(actualItem.Name))
            {
               string logStr = string.Format("item {0}: name is null", i);
               TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", logStr);
               continue;
            }
            else if (m_valueLocationString.ContainsKey(actualItem.Name))
            {
               string logStr = string.Format("item {0}: name '{1}' already present", i, actualItem.Name);
               TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", logStr);
               continue;
            }
            else
            {
               m_valueLocationString.Add(actualItem.Name, itemInfo);
               actualItems.Add(actualItem);
            }
          }
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualItems");
        }
      }

      /// <summary>
      /// Returns one string per requested name, in the same order. Names not in the cache leave a
      /// null entry and are only traced. Values of a type other than double, int, short, long or
      /// string become an empty string.
      /// </summary>
      public void GetActualValues(string[] actualItems, out string[] actualValues) 
      {
        int itemNumber = actualItems.Length;

        actualValues = new string[itemNumber];
        try
        {
          TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualValues");   
          for (int i = 0; i < actualItems.Length; i++)
          {
            string actualStr = actualItems[i];
            if (m_valueLocationString.ContainsKey(actualStr))
            {
              // get the actual value.
              IActualItemInfo itemInfo = m_valueLocationString[actualStr];
              string locStr = itemInfo.LocStrForValue;
              object V = m_IChemDataAccess.Get(locStr, DEFAULT_FORMAT, -1);
              string valueStr = string.Empty;
              Type t = (V == null) ? null : V.GetType();
              if (t == typeof(double))
              {
                double doubleValue = (double)V;
                // An enum item shows text. A double is converted to Int64 for the lookup, so any
                // fractional part is dropped.
                if (itemInfo.EnumString != null)
                {
                  valueStr = GetEnumString((Int64)doubleValue, itemInfo);
                }
                else
                {
                   // A "%d" format is not valid for a double, so it is replaced with "f". The
                   // change is saved in the cached item, so later reads of that item use "f".
                   if(itemInfo.Format.Equals("%d"))
                   {
                     itemInfo.Format = "f";
                   }

                   // A null Format here throws NullReferenceException on the Equals call above.
                   valueStr = doubleValue.ToString(itemInfo.Format);
                }
              }
              else if (t == typeof(int))
              {
                int intValue = (int)V;
                if (itemInfo.EnumString != null)
                {
                  valueStr = GetEnumString((Int64)intValue, itemInfo);
                }
                else
                {
                  valueStr = intValue.ToString(itemInfo.Format);
                }
              }
              else if (t == typeof(short))
              {
                short shortValue = (short)V;
                if (itemInfo.EnumString != null)
                {
                  valueStr = GetEnumString((Int64)shortValue, itemInfo);
                }
                else
                {
                  valueStr = shortValue.ToString(itemInfo.Format);
                }
              }
              else if (t == typeof(long))
              {
                long longValue = (long)V;
                if (itemInfo.EnumString != null)
                {
                  valueStr = GetEnumString(longValue, itemInfo);
                }
                else
                {
                  valueStr = longValue.ToString(itemInfo.Format);
                }
              }
              else if (t == typeof(string))
              {
                valueStr = (string)V;
              }
              actualValues[i] = valueStr;
            }
            else
            {
               string logStr = string.Format("{0}: actual not found (index {1})", actualStr, i);
               TraceMe.TraceError((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualValues", logStr);
            }
          }
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualValues", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetActualValues");
        }
      }

      /// <summary>
      /// Turns a raw value into display text. With enum values it either joins every matching bit
      /// or returns the first exact match. Without enum values it uses the value's absolute value
      /// as an index into the text list. It returns an empty string when nothing matches.
      /// </summary>
      static protected String GetEnumString(Int64 value, IActualItemInfo info)
      {
        TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetEnumString");
        try
        {
           string strResult = string.Empty;
           if (info.EnumValues != null) 
           {
              for (int i = 0; i < info.EnumValues.Length;i++ ) 
              {
                 // In bitmask mode every entry that shares a bit is joined with ", ". For example,
                 // values {1,2,4}, texts {"A","B","C"} and value 5 give "A, C".
                 if(info.IsBitmask)
                 {
                    if ((value & info.EnumValues[i]) != 0) 
                    {
                       if (i < info.EnumString.Length)
                       {
                          if (strResult.Length > 0)
                             strResult += ", ";
                          strResult += info.EnumString[i].Trim();

                       }
                       else
                       {
                          string strError = string.Format("{0}: no enum string for value={1}", info.LocStrForValue, value);
                          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetEnumString", strError);
                       }
                    }
                 } 
                 else 
                 {
                    // In plain mode the first equal entry wins. For example, values {10,20} with
                    // texts {"Lo","Hi"} and value 20 give "Hi". A match with no text at that index
                    // is traced and ends the search with "".
                    if (value == info.EnumValues[i]) 
                    {
                       if (i < info.EnumString.Length) 
                       {
                          return info.EnumString[i].Trim();
                       }
                       else
                       {
                          string strError = string.Format("{0}: no enum string for value={1}", info.LocStrForValue, value);
                          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetEnumString", strError);
                       }
                       break;
                    }
                 }
              }
           } 
           else 
           {
              // Without enum values the text list is indexed directly. For example, value -1 and
              // texts {"Off","On"} give "On". An index past the end is traced and gives "".
              Int64 index = Math.Abs(value);
              if (index < info.EnumString.Length) 
              {
                 return info.EnumString[index].Trim();
              }
              else
              {
                 string strError = string.Format("{0}: no enum string for value={1}", info.LocStrForValue, value);
                 TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetEnumString", strError);
              }
           }
           return strResult;
        }
        finally
        {
           TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetEnumString");            
        }
      }

      /// <summary>
      /// Writes the ADC signal set only after the run has started and a signal IMO exists. It then
      /// drops the IMO so the same signals are not written twice. If the write throws, the IMO is
      /// kept.
      /// </summary>
      public void SaveDataToFile(ILCDataWriter writer)
      {
        TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::SaveDataToFile");
        try
        {
          // if the run Has been started and get the signalIMO
          if ((m_EventConverter.RunStarted) && (m_signalSetIMO != null))
          {
            ADCDataWriter pADCWriter = new ADCDataWriter(m_signalSetIMO);
            pADCWriter.SaveSignalsToFile(writer);
            // destory this signalIMO
            m_signalSetIMO = null;
          }          
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::SaveDataToFile", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::SaveDataToFile");
        }
      }

      /// <summary>
      /// With ids given, reads each id in order. With null or empty ids, it instead reads every
      /// cached actual location and replaces ids with those locations in sorted name order. If the
      /// cache is empty too, values stays null and ids is unchanged.
      /// </summary>
      public void GetDeviceResourceProperty(ref string[] ids,
         out object[] values)
      {
         TraceMe.Entry((int)SCICTraceLevel.Info, "IRCControlRunBase::GetDeviceResourceProperty");
         try
         {
            values = null;

            if ((ids != null) && (ids.Length > 0))
            {
               values = new object[ids.Length];

               for (Int32 i = 0; i < ids.Length; i++)
               {
                  try
                  {
                     // Each read is guarded on its own, so one COM failure nulls only that entry
                     // and the rest are still read.
                     values[i] = m_IChemDataAccess.Get(ids[i], DEFAULT_FORMAT, -1);
                  }
                  catch (System.Runtime.InteropServices.COMException ex)
                  {
                     string strErr = string.Format("{0}: COM Error 0x{1:X8}: {2}", ids[i],
                        ex.ErrorCode, ex.Message);
                     TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::GetDeviceResourceProperty", strErr);
                     values[i] = null;
                  }
               }
            }
            else
            {
               int cnt = m_valueLocationString.Count;
               if (cnt > 0)
               {
                  ids = new string[cnt];
                  values = new object[cnt];

                  for (Int32 i = 0; i < cnt; i++)
                  {
                     string name = m_valueLocationString.Keys[i];
                     IActualItemInfo info = m_valueLocationString[name];
                     string locStr = info.LocStrForValue;
                     ids[i] = locStr;
                     try
                     {
                        values[i] = m_IChemDataAccess.Get(locStr, DEFAULT_FORMAT, -1);
                     }
                     catch (System.Runtime.InteropServices.COMException ex)
                     {
                        string strErr = string.Format("{0}: COM Error 0x{1:X8}: {2}", locStr,
                           ex.ErrorCode, ex.Message);
                        TraceMe.TracePrint((int)SCICTraceLevel.Error, "IRCControlRunBase::GetDeviceResourceProperty", strErr);
                        values[i] = null;
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            TraceMe.TracePrint((int)SCICTraceLevel.Info, "IRCControlRunBase::GetDeviceResourceProperty", ex.Message);
            throw;
         }
         finally
         {
            TraceMe.Exit((int)SCICTraceLevel.Info, "IRCControlRunBase::GetDeviceResourceProperty");
         }
      }

      /// <summary>
      /// Always returns an empty string for "ADC_1" without reading the driver. Otherwise it
      /// returns the driver's long not-ready text, or an empty string when that value is null.
      /// </summary>
      public string GetNotReadyText()
      {
        string notReadyText = string.Empty;
        string methodName = "IRCControlRunBase.GetNotReadyText";
        // Entry and exit are traced at Error level here, unlike the Info level the other methods
        // use.
        TraceMe.Entry((int)SCICTraceLevel.Error, methodName);
        try
        {
          if (!string.IsNullOrEmpty(m_DeviceName)
            && (m_DeviceName.Equals("ADC_1")))
          {
            return string.Empty;
          }
          object V = m_IChemDataAccess.Get(STR_ACTUAL_NOTREADYTEXT_LOCSTR, DEFAULT_FORMAT, -1);
          if (V != null)
          {
            notReadyText = V.ToString();
          }          

        }
        catch (Exception ex)
        {
          TraceMe.TraceException((int)SCICTraceLevel.Error, methodName, ex);
          throw;
        }
        finally
        {
          TraceMe.Exit((int)SCICTraceLevel.Error, methodName);
        }
        return notReadyText;
      } 

   }
}
