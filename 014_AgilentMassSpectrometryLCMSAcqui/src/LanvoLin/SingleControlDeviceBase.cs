/*
 * Holds one controlled device's object, process interface, log and state handlers and five status
 * fields, and leaves virtual hooks that subclasses fill in. The constructor stores these and
 * resets the status fields through setDefaultState. ProcessRCDoDirectControlForScript parses a
 * direct-control string into actions and sends each one to the SetDeviceActiveState or
 * DoDirectDeviceCommunication hook. ProcessResourceKeyValue turns paired key values and results
 * into plate-info items, which it groups under "PlateInfoN" names in the resource XML helper. Two
 * static helpers read and write an IRCKeyValue of any of four value types, and every method pairs
 * trace Entry and Exit calls in try/finally.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Agilent.RapidControl.Types;
// using Agilent.RapidControl.Methods; (nothing of this outside namespace is used here, and it is not present)
// using Agilent.RapidControl.Events; (nothing of this outside namespace is used here, and it is not present)
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
// using Agilent.RapidControl.RapidControlInterfaces; (nothing of this outside namespace is used here, and it is not present)
using Agilent.RapidControl.ResourceInterfaces;
// using Agilent.RapidControl.RunInterfaces; (nothing of this outside namespace is used here, and it is not present)
// using Agilent.RapidControl.RunKeyValues; (nothing of this outside namespace is used here, and it is not present)
using Agilent.RapidControl;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo;
using Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    /// <summary>
    /// Base device wrapper; every public virtual method here is either an empty hook or returns
    /// null outputs, so device behaviour depends on the subclass that overrides them.
    /// </summary>
    public class SingleControlDeviceBase
    {
        /// <summary>
        /// Device object passed to the constructor; exposed read-only through ControlIFOrImo and
        /// never reassigned in this class.
        /// </summary>
        protected object m_DeviceObj;
        /// <summary>
        /// Process interface; replaceable through ProcessIF, and used by UpdateProcessIFMethod only
        /// when it implements IRCProcessIFMethod.
        /// </summary>
        protected object m_ProcessIF;
        protected StateHandler m_StateHandlerObj;
        /// <summary>
        /// The -1 initializer is always overwritten by the constructor's idx argument; the value is
        /// exposed as DeviceNumber.
        /// </summary>
        protected int m_IdxInArray = -1;
        protected LogHandler m_LogHandlerObj;
        /// <summary>
        /// Device name from the constructor, returned by both GetResourceName and DeviceId.
        /// </summary>
        protected string m_ResourceName;

        /// <summary>
        /// These five status fields are assigned only by setDefaultState within this class.
        /// </summary>
        protected BralaLix.CommonEnum.DeviceConnectionStates m_CurrConnectionStates;
        protected BralaLix.CommonEnum.DeviceErrorStates m_CurrDeviceErrorStates;
        protected BralaLix.CommonEnum.DeviceReadyStates m_CurrDeviceReadyStates;
        protected BralaLix.CommonEnum.DeviceRunStates m_CurrDeviceRunStates;
        protected BralaLix.CommonEnum.RawDataStates m_CurrRawDataStates;
        /// <summary>
        /// Assigned only by the constructor; nothing in this class reads it.
        /// </summary>
        protected bool m_SupportPrePostSequence;
        /// <summary>
        /// Not set by the constructor, so it stays false until the ISMSDevice setter is called.
        /// </summary>
        protected bool m_ISMSDevice;
        /// <summary>
        /// Receives every plate-info item that ProcessResourceKeyValue builds.
        /// </summary>
        protected DalvoZo.IDalvoZo m_resourceXMLHelper;
        /// <summary>
        /// Stores the arguments and resets the status fields; any exception is traced with its
        /// message and rethrown unchanged, and the Exit trace runs in finally whether construction
        /// succeeds or fails.
        /// </summary>
        public SingleControlDeviceBase(string devName,StateHandler stateHandlerObj,LogHandler logHandler, 
                                                              DalvoZo.IDalvoZo resourceXMLHelper, int idx, 
                                                              object deviceObj, object processIF, bool supportPrePostSequence)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::SingleControlDeviceBase");
                m_StateHandlerObj = stateHandlerObj;
                m_DeviceObj = deviceObj; 
                m_IdxInArray = idx; 
                m_LogHandlerObj = logHandler;
                m_ResourceName = devName;
                m_ProcessIF = processIF;         
                // setDefaultState touches only the five status fields, so calling it before the
                // last two assignments is harmless.
                setDefaultState();  
                m_SupportPrePostSequence = supportPrePostSequence;
                m_resourceXMLHelper = resourceXMLHelper;
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::SingleControlDeviceBase", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::SingleControlDeviceBase");
            }
        }

        public object ProcessIF
        {
            get
            {
                return m_ProcessIF;
            }
            set
            {
                m_ProcessIF = value;
            }
        }

        public bool ISMSDevice
        {
            get
            {
                return m_ISMSDevice;
            }
            set
            {
                m_ISMSDevice = value;
            }
        }
        public string GetResourceName()
        {
            return m_ResourceName;
        }

        /// <summary>
        /// Public so the status can be reset after construction; sets connection to Initializing,
        /// error to Ok, ready to ReadyForAcq, raw data to NonUsing and run to PreRun.
        /// </summary>
        public void setDefaultState()
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::setDefaultState");
                m_CurrConnectionStates = BralaLix.CommonEnum.DeviceConnectionStates.Initializing;
                m_CurrDeviceErrorStates = BralaLix.CommonEnum.DeviceErrorStates.Ok;
                m_CurrDeviceReadyStates = BralaLix.CommonEnum.DeviceReadyStates.ReadyForAcq;
                m_CurrRawDataStates=     BralaLix.CommonEnum.RawDataStates.NonUsing;
                m_CurrDeviceRunStates = BralaLix.CommonEnum.DeviceRunStates.PreRun;                
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::setDefaultState", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::setDefaultState");
            }
            return;
        }
    
        /// <summary>
        /// The "as string" cast turns a non-string method object into null, which is then passed to
        /// SetMethodSettings. If the process interface does not implement IRCProcessIFMethod, the
        /// call is skipped with no log entry.
        /// </summary>
        public virtual void UpdateProcessIFMethod(object method)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::UpdateProcessIFMethod");
                string methodSettings = method as string;
                IRCProcessIFMethod methodIF = m_ProcessIF as IRCProcessIFMethod;
                if (methodIF != null)
                {
                    // The trace lines around the call show in the log whether SetMethodSettings
                    // returned or threw.
                    m_LogHandlerObj.Trace("About to call ProcessIF MethodSetting.\n");
                    methodIF.SetMethodSettings(methodSettings);
                    m_LogHandlerObj.Trace("Finish calling ProcessIF MethodSetting.\n");
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::UpdateProcessIFMethod", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::UpdateProcessIFMethod");
            }
        }
        /// <summary>
        /// Empty reset hook for subclasses to override.
        /// </summary>
        public virtual void DoReset()
        {
        }

        /// <summary>
        /// The parser fills a SortedList keyed by action name, so each action runs at most once,
        /// and actions run in key-sort order rather than in the order they appear in the string.
        /// For example, "On", "SendModule" and "Standby" are handled in that order. Unrecognized
        /// action names are ignored.
        /// </summary>
        public void ProcessRCDoDirectControlForScript(string directControlStr)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::ProcessRCDoDirectControlForScript");
                DeviceImageConfigXMLParser imageXMLParserObj = new DeviceImageConfigXMLParser();
                System.Collections.SortedList imageControlInfo = new System.Collections.SortedList();
                imageXMLParserObj.BuildControlActionAndValue(directControlStr, ref imageControlInfo);
                // Enumerating Keys of a SortedList gives the sorted order, which decides the order
                // of state changes and sent commands.
                foreach (string  actionStr in  imageControlInfo.Keys)
                {
                    switch (actionStr)
                    {
                        case "Standby":
                            SetDeviceActiveState(ERCDeviceActivityState.eRCStandby);
                            break;
                        case "On":
                            SetDeviceActiveState(ERCDeviceActivityState.eRCOn);
                            break;
                        case "SendModule":
                            // The SendModule value must be an ArrayList; any other type makes this
                            // cast throw, and that exception is traced and rethrown.
                            ArrayList infoList = (ArrayList) imageControlInfo[actionStr];
                            // Only the first list element is sent as the command, and any further
                            // elements are ignored; an empty list throws the resource message for
                            // a missing SendModule parameter.
                            if (infoList.Count >= 1)
                            {
                                string cmd = (string) infoList[0];
                                DoDirectDeviceCommunication(cmd);
                            }
                            else
                            {
                                throw new Exception(global::LanvoLin.Properties.Resources.IDS_MISSING_PARAM_FOR_SEND_MODULE);
                            }
                            break;
                        default:
                            break;
                     }
                }
              
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessRCDoDirectControlForScript", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::ProcessRCDoDirectControlForScript");
            }
        }
        /// <summary>
        /// Empty hook; called by ProcessRCDoDirectControlForScript for the "Standby" and "On"
        /// actions.
        /// </summary>
        public virtual void SetDeviceActiveState(ERCDeviceActivityState state)
        {
        }
        /// <summary>
        /// Empty hook; receives the first parameter of a "SendModule" action.
        /// </summary>
        public virtual void DoDirectDeviceCommunication(string firmwareCmdStr)
        {
        }
        /// <summary>
        /// keyValue[i] is paired with results[i], so unequal lengths throw before any processing.
        /// Only entries whose result is eResourceResultOk are handled, and the rest are only
        /// traced. Because items go to whichever group is current when a key arrives, the order of
        /// the keys decides which group each value lands in.
        /// </summary>
        public void ProcessResourceKeyValue(IRCKeyValue[] keyValue, IRCResourceResult[] results)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::ProcessResourceKeyValue");
                if (keyValue.Length != results.Length)
                {
                    throw new System.Exception(global::LanvoLin.Properties.Resources.IDS_NO_RESOURCE_DATA);
                }
                // Name of the current group ("PlateInfo" plus trayNum) that following items are
                // added to.
                string plateInfoStr = string.Empty;
                // Counts groups; it rises for each tray-type key and for each plate after the
                // first in a tray.
                int trayNum = 0;
                // Counts tray-type keys only, and supplies the "T" number written in every group.
                int plateNumInTray = 0;
                // Despite its name, this counts plate identifiers seen since the last tray-type
                // key, not well-plate rows.
                int rows = 0;
                string trayType = string.Empty;
                TallalorVoyPlateInfoItem plateInfo = null;
                string traywellkplateIdentifier = string.Empty;
                for (int i=0;i < keyValue.Length;i++)
                {
                    if (results[i].ResourceResult == EResourceResult.eResourceResultOk)
                    {

                        string mssage = String.Format("Result is OK for ID: {0}", keyValue[i].ID);
                        TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", mssage);
                        IRCKeyValueString rckeyStr = null;
                        // ID matching is exact and case-sensitive; unlisted IDs fall to default
                        // and add nothing.
                        switch (keyValue[i].ID)
                        {
                            case "Tray_Type":
                            case "Tray2_Type":
                            case "Tray3_Type":
                                // A tray key that is not a string key value is skipped by
                                // continue, which moves to the next loop index with no extra
                                // trace.
                                rckeyStr = keyValue[i] as IRCKeyValueString;
                                if (rckeyStr == null) continue;
                                // Each tray starts a new group, and rows is reset at the end so
                                // the tray's first identifier reuses this group. Trace: Tray_Type
                                // "A" first gives PlateInfo1 with TrayNumber T1 and TrayType A.
                                trayNum++;
                                plateInfoStr = string.Format("PlateInfo{0}", trayNum);
                                plateNumInTray++;
                                plateInfo = new TallalorVoyPlateInfoItem();
                                plateInfo.Name = "TrayNumber";
                                plateInfo.DisplayName = "Tray Number";
                                plateInfo.Value = string.Format("T{0}", plateNumInTray);
                                plateInfo.ValueType = "string";
                                m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                // The tray type is kept in trayType so that later plate groups of
                                // the same tray can repeat it.
                                traywellkplateIdentifier = rckeyStr.Value;
                                trayType = traywellkplateIdentifier;
                                string msg = string.Format("Value:{0}", traywellkplateIdentifier);
                                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", msg);
                                plateInfo = new TallalorVoyPlateInfoItem();
                                plateInfo.Name = "TrayType";
                                plateInfo.DisplayName = "Tray Type";
                                plateInfo.Value = traywellkplateIdentifier;
                                plateInfo.ValueType = "string";
                                m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                rows = 0;
                                break;
                            case "Tray_Wellplate_NumberOfRows":
                            case "Tray_Wellplate_NumberOfColumns":
                            case "Tray_Wellplate_WellVolume":
                            case "Tray_Wellplate2_NumberOfRows":
                            case "Tray_Wellplate2_NumberOfColumns":
                            case "Tray_Wellplate2_WellVolume":
                            case "Tray_Wellplate3_NumberOfRows":
                            case "Tray_Wellplate3_NumberOfColumns":
                            case "Tray_Wellplate3_WellVolume":
                                // Dimension keys must be int key values; a mismatch is skipped by
                                // continue.
                                IRCKeyValueInt rckeyInt = keyValue[i] as IRCKeyValueInt;
                                if (rckeyInt == null) continue;
                                int value = rckeyInt.Value;
                                string msg2 = string.Format("Value:{0}", value);
                                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", msg2);
                                plateInfo = new TallalorVoyPlateInfoItem();
                                // The item name comes from a substring of the ID: "Rows", then
                                // "Columns", and otherwise Volume, which covers the WellVolume
                                // keys.
                                if (keyValue[i].ID.Contains("Rows"))
                                {
                                    plateInfo.Name = "Rows";
                                    plateInfo.DisplayName = "Rows";
                                }
                                else if (keyValue[i].ID.Contains("Columns"))
                                {
                                    plateInfo.Name = "Columns";
                                    plateInfo.DisplayName = "Columns";
                                }
                                else
                                {
                                    plateInfo.Name = "Volume";
                                    plateInfo.DisplayName = "Volume";
                                }
                                plateInfo.Value = string.Format("{0}", value);
                                plateInfo.ValueType = "int";
                                // Goes into the current group, so a dimension key that arrives
                                // after a tray's second identifier lands in that plate's group.
                                m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                break;
                            case "Tray_Wellplate_Identifier":
                            case "Tray_Wellplate2_Identifier":
                            case "Tray_Wellplate3_Identifier":
                                rckeyStr = keyValue[i] as IRCKeyValueString;
                                if (rckeyStr == null) continue;
                                // The first identifier after a tray key shares the tray's group;
                                // each later one opens a new group that repeats the tray number
                                // and type.
                                rows++;
                                if (rows > 1)
                                {
                                    // Trace continuing from Tray_Type "A":
                                    // Tray_Wellplate_Identifier "X" makes rows 1 and adds
                                    // PlateNumber P1 and PlateName X to PlateInfo1.
                                    // Tray_Wellplate2_Identifier "Y" then makes rows 2 and trayNum
                                    // 2, so PlateInfo2 receives TrayNumber T1, TrayType A,
                                    // PlateNumber P2 and PlateName Y.
                                    trayNum++;
                                    plateInfoStr = string.Format("PlateInfo{0}", trayNum);
                                    plateInfo = new TallalorVoyPlateInfoItem();
                                    plateInfo.Name = "TrayNumber";
                                    plateInfo.DisplayName = "Tray Number";
                                    // This uses plateNumInTray, not trayNum, so groups from one
                                    // tray share the same "T" number even though their group names
                                    // differ.
                                    plateInfo.Value = string.Format("T{0}", plateNumInTray);
                                    plateInfo.ValueType = "string";
                                    m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                    plateInfo = new TallalorVoyPlateInfoItem();
                                    plateInfo.Name = "TrayType";
                                    plateInfo.DisplayName = "Tray Type";
                                    plateInfo.Value = trayType;
                                    plateInfo.ValueType = "string";
                                    m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                }
                                plateInfo = new TallalorVoyPlateInfoItem();
                                plateInfo.Name = "PlateNumber";
                                plateInfo.DisplayName = "Plate Number";
                                plateInfo.Value = string.Format("P{0}", rows);
                                plateInfo.ValueType = "string";
                                m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                traywellkplateIdentifier = rckeyStr.Value;
                                string msg3 = string.Format("Value:{0}", traywellkplateIdentifier);
                                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", msg3);
                                plateInfo = new TallalorVoyPlateInfoItem();
                                plateInfo.Name = "PlateName";
                                plateInfo.DisplayName = "Plate Name";
                                plateInfo.Value = traywellkplateIdentifier;
                                plateInfo.ValueType = "string";
                                m_resourceXMLHelper.AddNameValueItem(plateInfoStr, plateInfo);
                                break;
                            default:
                                break;
                        }

                    }

                    else
                    {
                        // A failed result is only traced; processing goes on with the next index.
                        string errorMsg = string.Format("The result is not OK, error: {0}", results[i].ResultString);
                        TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", errorMsg);
                    }
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(1, "SingleControlDeviceBase::ProcessResourceKeyValue", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::ProcessResourceKeyValue");
            }

        }

        /// <summary>
        /// Default outputs are null, so callers get null unless a subclass overrides this.
        /// </summary>
        public virtual void GetActualItems(out ArrayList actualItems)
        {
            actualItems = null;
        }

        /// <summary>
        /// Default returns null values regardless of the requested items.
        /// </summary>
        public virtual void GetActualValues(string[] actualItems, out string[] actualValues)
        {
            actualValues = null;
        }

        /// <summary>
        /// ids is passed by ref so an override can change it; the default leaves it as given and
        /// outputs null values.
        /// </summary>
        public virtual void GetDeviceResourceProperty(string resourceName, ref string[] ids, out object[] values)
        {
            values = null;
        }

        /// <summary>
        /// Empty hook for writing device resource properties.
        /// </summary>
        public virtual void SetDeviceResourceProperty(string resourceName, string[] ids, object[] values)
        {
        }

        /// Return the value of the IRCKeyValue, regardless of the TYPE 
        protected static object GetPropertyValue(IRCKeyValue keyValue)
        {
            // Stays null when keyValue matches none of the four typed interfaces.
            object aValue=null;
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::GetPropertyValue");
                 
                 IRCKeyValueString valueString = keyValue as IRCKeyValueString;
                IRCKeyValueBool valueBool = keyValue as IRCKeyValueBool;
                IRCKeyValueDouble valueDouble = keyValue as IRCKeyValueDouble;
                IRCKeyValueInt valueInt = keyValue as IRCKeyValueInt;
                // Types are tested in the order string, int, double, bool, and the first match
                // wins; int, double and bool values are returned boxed. An unknown type is traced
                // and null is returned. A null keyValue reaches the else branch, where GetType
                // throws, and that exception is traced and rethrown.
                if (valueString != null)
                {
                    aValue = valueString.Value;
                }
                else if (valueInt != null)
                {
                    aValue = valueInt.Value;
                }
                else if (valueDouble != null)
                {
                    aValue = valueDouble.Value;
                }
                else if (valueBool != null)
                {
                    aValue = valueBool.Value;
                }
                else
                {
                    TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::GetPropertyValue",
                        "unknown IRCKeyValue type=" + keyValue.GetType());
                }
                
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(5, "SingleControlDeviceBase::GetPropertyValue", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::GetPropertyValue");
            }
            return aValue;
        }

        /// newValue must be the same TYPE as keyvalue
        protected static void SetPropertyValue(IRCKeyValue keyValue, object newValue)
        {
            try
            {
                TallalorVoyTrace.TraceMe.Entry(5, "SingleControlDeviceBase::SetPropertyValue");
                // The key's type decides what newValue must be, and no conversion is done. For
                // example, a boxed int 5 given for a double key fails "is double" and leaves the
                // value unchanged.
                IRCKeyValueString valueString = keyValue as IRCKeyValueString;
                IRCKeyValueBool valueBool = keyValue as IRCKeyValueBool;
                IRCKeyValueDouble valueDouble = keyValue as IRCKeyValueDouble;
                IRCKeyValueInt valueInt = keyValue as IRCKeyValueInt;
                // On every mismatch the helper only traces the actual type and returns without
                // changing the key value or throwing.
                if (valueString != null)
                {
                    string newStringValue = newValue as string;
                    if (newStringValue != null)
                    {
                        valueString.Value = newStringValue;
                    }
                    else
                    {
                        TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::SetPropertyValue",
                            "value must be string, but is " + newValue.GetType());
                        // Do nothing.
                    }
                }
                else if (valueInt != null)
                {
                    if (newValue is int)
                    {
                        valueInt.Value = (int)newValue;
                    }
                    else
                    {
                        TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::SetPropertyValue",
                            "value must be int, but is " + newValue.GetType());
                        // Do nothing.
                    }
                }
                else if (valueDouble != null)
                {
                    if (newValue is double)
                    {
                        valueDouble.Value = (double)newValue;
                    }
                    else
                    {
                        TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::SetPropertyValue",
                            "value must be double, but is " + newValue.GetType());
                        // Do nothing.
                    }
                    
                }
                else if (valueBool != null)
                {
                    if (newValue is bool)
                    {
                        valueBool.Value = (bool)newValue;
                    }
                    else
                    {
                        TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::SetPropertyValue",
                            "value must be bool, but is " + newValue.GetType());
                        // Do nothing.
                    }
                    
                }
                else
                {
                    TallalorVoyTrace.TraceMe.TracePrint(4, "SingleControlDeviceBase::SetPropertyValue",
                        "Unknown IRCKeyValue type=" + keyValue.GetType());
                    // Do nothing.
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TracePrint(5, "SingleControlDeviceBase::SetPropertyValue", ex.Message);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(5, "SingleControlDeviceBase::SetPropertyValue");
            }
        }

        /// <summary>
        /// Empty hook for per-sample override key values.
        /// </summary>
        public virtual void SetSampleExtensionValues(IRCKeyValue[] overrideValues)
        {
        }

        /// <summary>
        /// Read-only; returns the device object given to the constructor.
        /// </summary>
        public object ControlIFOrImo
        {
            get
            {
                return m_DeviceObj;
            }
        }
        /// <summary>
        /// Position index given to the constructor.
        /// </summary>
        public int DeviceNumber
        {
            get
            {
                return m_IdxInArray;
            }
        }
        /// <summary>
        /// Returns the same name as GetResourceName.
        /// </summary>
        public string DeviceId
        {
            get
            {
                return m_ResourceName;
            }

        }
    }
}
