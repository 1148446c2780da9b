/*
 * Builds and refreshes a table of live instrument readings ("actuals") taken from an acquisition
 * engine. The engine is a COM object obtained on first use through a launcher and cached until
 * Dispose. GetActualItems reads the engine's name-value XML and keeps only devices that also
 * appear among the configured instrument modules. It adds one row per reported item, renamed,
 * hidden or limit-gated by entries in the resource-id configuration. UpdateActualValues then asks
 * the engine for current values device by device, writes them into those rows and tints any row
 * whose numeric value is outside its limits. ActualData is a standalone holder for one reading,
 * keyed by device id plus actual id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.SyvaTiaTrace;
using TallalorVoyEngLauncherLib = AgtVoyEngLauncherLib;
using ITallalorVoyEngLauncher = AgtVoyEngLauncherLib.IAgtVoyEngLauncher;
using TallalorVoyEngLauncherClass = AgtVoyEngLauncherLib.AgtVoyEngLauncherClass;
using ITallalorVoyAcqEng = AgtVoyAcgEngLib.IAgtVoyAcqEng;
using TallalorVoyResourceIdConfigMgr = Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyResourceIdConfigMgr;
using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.Actual
{
    #region ActualsItem interface and classes

    // unique actual identified by device id + name.

    internal class ActualData : IActualData, IData
    {
        /// <summary>
        /// The shorter constructors chain to the five-argument one, passing null for any title,
        /// value or unit they omit.
        /// </summary>
        public ActualData(string deviceId, string actualId)
            : this(deviceId, actualId, null, null, null)
        {
        }

        public ActualData(string deviceId, string actualId, string title)
            : this(deviceId, actualId, title, null, null)
        {
        }

        public ActualData(string deviceId, string actualId, string title, object value)
            : this(deviceId, actualId, title, value, null)
        {
        }

        public ActualData(string deviceId, string actualId, string title, object value, string unit)
        {
            // Both ids are required because together they form Id; null and empty strings are
            // rejected the same way.
            if (string.IsNullOrEmpty(deviceId))
            {
                throw new ArgumentException("DeviceId cannot be null or empty.", "deviceId");
            }

            if (string.IsNullOrEmpty(actualId))
            {
                throw new ArgumentException("ActualId cannot be null or empty.", "actualId");
            }

            _actualId = actualId;
            _deviceId = deviceId;
            // The composite key joins the two ids with a colon, so device "Pump1" and actual
            // "Pressure" give "Pump1:Pressure".
            _uniqueId = string.Concat(_deviceId, ":", _actualId);
            _title = title;
            _value = value;
            _unit = unit;
        }

        #region Field
        /// <summary>
        /// Computed once in the constructor; the ids have no setters, so the key cannot drift from
        /// them.
        /// </summary>
        private string _uniqueId;
        private string _deviceId;
        private string _actualId;
        private string _title;
        private object _value;
        private string _unit; 
        #endregion

        public string ActualId
        {
            get { return _actualId; }
        }

        public string DeviceId
        {
            get { return _deviceId; }
        }

        public string Id
        {
            get { return _uniqueId; }
        }

        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }

            set
            {
                _unit = value;
            }
        }

        /// <summary>
        /// Produces text such as "{ActualID#Pump1:Pressure, Value:12, Unit:bar}". A null value or
        /// unit concatenates as nothing, giving "Value:, Unit:}".
        /// </summary>
        public override string ToString()
        {
            string info = "{ActualID#" + _uniqueId + ", Value:" + _value;
            info += ", Unit:" + _unit + "}";

            return info;
        }
    }
    #endregion

    /// <summary>
    /// ActualsDataProvider has wrapped acqEng interface. The purpose
    /// is to be able to communicate with engline in-process or out-of-process
    /// without modifing ActualsPane. (as a libray)
    /// </summary>
    public class ActualsDataProvider : IDisposable
    {
        /// <summary>
        /// Only sets the trace module and records entry and exit. The engine is not contacted until
        /// AcqEngine is first read.
        /// </summary>
        public ActualsDataProvider()
        {
            TraceMe.TR_SET_MODULE("ActualsPane");
            TraceMe.Entry(1, "ActualsDataProvider.ctor");
            TraceMe.Exit(1, "ActualsDataProvider.ctor");
        }

        /// <summary>
        /// Get a list of device ids (name + device model) that current configured for acq engine.
        /// </summary>
        /// <returns></returns>
        public string[] GetSupportedDevices()
        {
            TraceMe.Entry(1, "ActualsDataProvider.GetSupportedDevices");
            try
            {
                string actualInfo;
                // An empty string is passed as the first argument, and the engine's reply is its
                // whole name-value XML text.
                AcqEngine.GetActualItems(string.Empty, out actualInfo);
                if (!string.IsNullOrEmpty(actualInfo))
                {
                    DalvoZo.IDalvoZo actualInfoRW = new DalvoZo.TallalorVoyActualInfoXMLHelper();
                    actualInfoRW.SetNameValueXMLString(actualInfo);
                    string[] deviceIndice;
                    // Each group name in the XML is returned as a device id. A null enumeration
                    // becomes an empty array, so callers never receive null.
                    actualInfoRW.GroupEnumerator(out deviceIndice);
                    if (deviceIndice == null)
                    {
                        deviceIndice = new string[0];
                    }

                    return deviceIndice;
                }
                else
                {
                    return new string[0];
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceError(1, "ActualsDataProvider.GetSupportedDevices", "Failed to get actuals supported devices from acquisition engine.");
                TraceMe.TraceException(1, "ActualsDataProvider.GetSupportedDevices", ex);
                // Failures are traced and then rethrown unchanged; the finally block still traces
                // the exit.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ActualsDataProvider.GetSupportedDevices");
            }
        }

        const string filename = "Configuration\\System\\ResourceIDConfig.xml";
        /// <summary>
        /// Resource name passed to the resource-id lookup for every actual item.
        /// </summary>
        const string resourceName = "status";

        /// <summary>
        /// Cached engine reference, filled lazily by AcqEngine and released and cleared by Dispose.
        /// </summary>
        ITallalorVoyAcqEng _acqEngine;
        /// <summary>
        /// Parser for the engine's XML. It is replaced on each GetActualItems call and then used
        /// for the group, name and value lookups in that call.
        /// </summary>
        DalvoZo.IDalvoZo _actualInfoRW; //_nameValueHelper
        TallalorVoyResourceIdConfigMgr.ResourceIDConfigRW _resourceIdRW;

        /// <summary>
        ///    1. Come up default item configuration for each device
        ///        and so generate a set(static) of supported actual items.
        ///    2. Resolve each item against acquisition item, so to generate a add-ed item set.
        /// </summary>
        public SelriTra.DSActuals.ActualsDataTable GetActualItems()
        {
            // Creates fresh parser and table objects, so repeated calls rebuild the whole list
            // from the engine rather than merging into an earlier result.
            TraceMe.Entry(1, "ActualsDataProvider.GetActual_Items");

            #region Implement 2.0

            string[] deviceIDs = null;

            string actualInfo;

            _actualInfoRW = new DalvoZo.TallalorVoyActualInfoXMLHelper();
            SelriTra.DSActuals.ActualsDataTable dtActuals = new SelriTra.DSActuals.ActualsDataTable();

            try
            {
                _resourceIdRW = new TallalorVoyResourceIdConfigMgr.ResourceIDConfigRW();
                // deviceIDs starts as null, so the device list always comes from
                // GetSupportedDevices. That method makes its own engine query before the one just
                // below.
                if (deviceIDs == null || deviceIDs.Length < 1)
                {
                    deviceIDs = GetSupportedDevices();
                }

                AcqEngine.GetActualItems(string.Empty, out actualInfo);
                _actualInfoRW.SetNameValueXMLString(actualInfo);
                string[] supportedIndice;
                _actualInfoRW.GroupEnumerator(out supportedIndice);
                List<string> toLoadIds = new List<string>(deviceIDs);

                TallalorVoySystemHelper sysHelper = new TallalorVoySystemHelper();
                // Loads the resource-id configuration once per call; the per-row lookups below
                // depend on it.
                _resourceIdRW.LoadResourceIDConfigXml();

                // Need to do filter with instrument configuration. only configured modules be added.
                FensaVan.IVoyModule[] modules = new FensaVan.IVoyModule[0];
                // If the instrument configuration file is missing, modules stays an empty array.
                // The module query below then matches nothing, so an empty table is returned.
                string filepath = FensaVan.ConfigHelper.GetDefaultInstrConfigXml();
                if (System.IO.File.Exists(filepath))
                {
                    FensaVan.IFensaVanRW instrConfig = new FensaVan.FensaVanRW(filepath);
                    modules = instrConfig.GetConfiguredModule();
                    if (modules == null || modules.Length < 1)
                    {
                        // A configuration file that exists but lists no modules also yields an
                        // empty table. The finally block still traces the exit.
                        return dtActuals;
                    }
                }

                // all touch the supported indice.
                //  touch the loaded and supported.
                List<string> touchedSupported = new List<string>();
                // Keeps the engine-reported device ids that are also in the list to load,
                // preserving the engine's order.
                foreach (string id in supportedIndice)
                {
                    if (toLoadIds.Contains(id))
                    {
                        touchedSupported.Add(id);
                    }
                }

                // For each kept id, takes the first module whose DevID matches it exactly
                // (case-sensitive). Ids with no configured module are dropped, so rows appear only
                // for devices that are both reported and configured.
                foreach (FensaVan.IVoyModule module in (from m in (from id in touchedSupported select new { id = id, m = modules.Where(mod => String.Equals(mod.DevID, id, StringComparison.Ordinal)).FirstOrDefault() }) where (m.m != null) select m.m))
                {
                    if (string.IsNullOrEmpty(module.DevID))
                    {
                        TraceMe.TraceWarning(1, "ActualsDataProvider.GetActual_Items", "Null or empty deviceID returned by AcqEngine. Skipping it...");
                        continue;
                    }

                    string[] actualItems = null;
                    // The item names under this device's group are the actuals it exposes. A
                    // device with none produces no rows.
                    _actualInfoRW.NameEnumerator(module.DevID, out actualItems);
                    if (actualItems == null || actualItems.Length < 1)
                    {
                        continue;
                    }

                    DalvoZo.ITallalorVoyNameValueItem[] actualValueItems = null;
                    // Fetches each named item's details: its name, its display name, and a
                    // ValueType that is later used as the unit.
                    _actualInfoRW.GetNameValueItems(module.DevID, actualItems, out actualValueItems);

                    foreach (DalvoZo.ITallalorVoyNameValueItem actualValueItem in actualValueItems)
                    {
                        SelriTra.DSActuals.ActualsRow row = dtActuals.NewActualsRow();
                        row.DeviceId = module.DevID;
                        row.ActualId = actualValueItem.Name;
                        if (!string.IsNullOrEmpty(module.DisplayName))
                        {
                            // The label pairs the module's display name, or its DevID when the
                            // display name is empty, with the item's display name through the
                            // shared resource format.
                            row.Parameter = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Resources.ActualsValueDisplayFormat,
                                module.DisplayName, actualValueItem.DisplayName);
                        }
                        else
                        {
                            row.Parameter = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Resources.ActualsValueDisplayFormat,
                                module.DevID, actualValueItem.DisplayName);
                        }

                        // If not defined in resourceidconfig.xml, default value of this
                        // attribute is true
                        row.AllowLimit = true;
                        // The engine's display name is the default; a non-empty display name from
                        // the resource-id configuration replaces it below.
                        row.DisplayName = actualValueItem.DisplayName;
                        //check ideconfig file if name has been localized.
                        if (_resourceIdRW == null)
                        {
                            _resourceIdRW = new TallalorVoyResourceIdConfigMgr.ResourceIDConfigRW();
                            _resourceIdRW.LoadResourceIDConfigXml();
                        }

                        // The lookup is keyed by the module's DevName, not its DevID, together
                        // with the item name and the "status" resource name. A null result leaves
                        // the defaults in place.
                        TallalorVoyResourceIdConfigMgr.ResourceIdConfigXmlParameter paramDetail
                            = _resourceIdRW.GetParameterDetailsByResourceName(module.DevName, actualValueItem.Name, resourceName);

                        if (paramDetail != null)
                        {
                            // If not defined in resourceidconfig.xml, default value of this
                            // attribute is false
                            if (paramDetail.ActualsHidden)
                            {
                                // A hidden item skips the Rows.Add call, so its freshly created
                                // row is simply discarded.
                                continue;
                            }

                            if (!string.IsNullOrEmpty(paramDetail.DisplayName))
                            {
                                // Unlike the default label, this override always uses
                                // module.DisplayName, with no fallback to DevID.
                                row.Parameter = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Resources.ActualsValueDisplayFormat,
                                module.DisplayName, paramDetail.DisplayName);

                                row.DisplayName = paramDetail.DisplayName;
                            }

                            // -only parameters whose attribute actualsAllowLimit from
                            // -resourceidconfig.xml is true will shows this.
                            row.AllowLimit = paramDetail.ActualsAllowLimit;
                        }

                        // The row key is built with the same display format from DevID and item
                        // name, so it does not change when display names are renamed.
                        row.UniqueId = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Resources.ActualsValueDisplayFormat,
                                module.DevID, actualValueItem.Name);
                        row.Unit = actualValueItem.ValueType;
                        // Only rows that reach this point become part of the returned table.
                        dtActuals.Rows.Add(row);
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "ActualsDataProvider.GetActual_Items", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ActualsDataProvider.GetActual_Items");
            }
            return dtActuals;
            #endregion
        }

        /// <summary>
        /// Each row's ActualId must be a name the engine accepts for that row's DeviceId, as
        /// produced by GetActualItems. Limits already set on rows are kept and checked against the
        /// new values.
        /// </summary>
        public void UpdateActualValues(SelriTra.DSActuals.ActualsDataTable dtActuals)
        {
            TraceMe.Entry(1, "ActualsDataProvider.GetActualValues");
            try
            {
                // Groups the work by device so the engine is queried once per distinct device id
                // rather than once per row.
                List<string> uniqDevIds = dtActuals.Select(t => t.DeviceId)
                                           .Distinct(StringComparer.Ordinal).ToList();

                foreach (string devId in uniqDevIds)
                {
                    var devParams = (from p in dtActuals
                                     where p.DeviceId == devId select p.ActualId).ToArray();

                    // The returned array is read by position: element i is taken as the value for
                    // devParams[i].
                    Array vActualValues = AcqEngine.GetActualValues(devId, devParams);

                    string[] errorStrings = null;

                    // Values are consumed as strings, and each one is later parsed as a decimal
                    // only for the limit checks.
                    errorStrings = vActualValues as string[];

                    for (int i = 0; i < devParams.Length; i++)
                    {
                        // Finds the row by exact device and actual id. If a device lists the same
                        // actual twice, both values land on the first matching row, and the later
                        // one wins.
                        var dv = dtActuals.Where(p => string.Equals(p.ActualId, devParams[i], StringComparison.Ordinal) &&
                                string.Equals(p.DeviceId, devId, StringComparison.Ordinal));

                        SelriTra.DSActuals.ActualsRow row = dv.FirstOrDefault();
                        if (row != null)
                        {
                            row.ActualValue = errorStrings[i];
                            // Value is the display text formed from the raw value and the row's
                            // unit; ActualValue keeps the raw string for parsing.
                            row.Value = string.Format(Agilent.MassSpectrometry.LCMSAcquisition.SelriTra.Resources.ActualsValueUnitDisplayFormat, errorStrings[i], row.Unit);
                            // Each row is reset to white first, so a value that returns within its
                            // limits loses an earlier highlight.
                            row.ValueBackColor = Color.White.ToArgb();

                            decimal v;
                            // An upper limit of 50 and a value of "52.3" turn the row MistyRose. A
                            // non-numeric value such as "n/a" fails TryParse and stays white, as
                            // does any row with no limit set.
                            if (!row.IsUpperLimitNull() &&
                                decimal.TryParse(row.ActualValue, out v) &&
                                v > row.UpperLimit)
                            {
                                row.ValueBackColor = Color.MistyRose.ToArgb();
                            }

                            // The lower limit is checked on its own, so either bound alone can
                            // flag the row. A value of 3 against a lower limit of 5 is flagged.
                            if (!row.IsLowerLimitNull() &&
                                decimal.TryParse(row.ActualValue, out v) &&
                                v < row.LowerLimit)
                            {
                                row.ValueBackColor = Color.MistyRose.ToArgb();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "ActualsDataProvider.GetActualValues", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "ActualsDataProvider.GetActualValues");
            }
        }

        /// <summary>
        /// Returns the cached engine when present. Otherwise it checks the launcher's engine
        /// states, fetches "AcqEng", caches it, and releases the launcher whether or not that
        /// succeeds.
        /// </summary>
        ITallalorVoyAcqEng AcqEngine
        {
            get
            {
                ITallalorVoyEngLauncher voyLauncher = null;
                try
                {
                    if (_acqEngine != null)
                    {
                        return _acqEngine;
                    }

                    // A new launcher COM object is created on every uncached access; the finally
                    // block releases it.
                    voyLauncher = new TallalorVoyEngLauncherClass();
                    object acqEngine = null;

                    Array engineNames, states;
                    voyLauncher.GetEngineStates(out engineNames, out states);
                    // Missing or empty state arrays are only traced, and the code still tries to
                    // fetch the engine below.
                    if (engineNames != null && states != null && engineNames.Length > 0 && states.Length > 0)
                    {
                        var realEngineNames = engineNames as string[];
                        var engineStates = states as TallalorVoyEngLauncherLib.EngineState[];

                        if (realEngineNames != null &&
                            engineStates != null)
                        {
                            // The engine name is matched without regard to case, and its index is
                            // used to read the matching state.
                            int idx = new List<string>(realEngineNames).FindIndex(n =>
                                String.Equals(n, "AcqEng", StringComparison.OrdinalIgnoreCase));

                            if (idx > -1)
                            {
                                // A stopped engine is the only state that aborts here. The
                                // InvalidOperationException passes through the catch below and
                                // reaches the caller.
                                if (engineStates[idx] == TallalorVoyEngLauncherLib.EngineState.STATE_STOPPED)
                                {
                                    TraceMe.TraceError(5, "ActualsDataProvider.AcqEngine", "Acquisition engine must be in running state in order to obtain actual values.");
                                    throw new InvalidOperationException("Acquisition engine must be in running state in order to obtain actual values.");
                                }
                                else if (engineStates[idx] == TallalorVoyEngLauncherLib.EngineState.STATE_ERROR)
                                {
                                    // An error state is only logged; the engine is still fetched,
                                    // and later calls may be slow or fail.
                                    TraceMe.TraceWarning(5, "ActualsDataProvider.AcqEngine", "Acquisition engine is in 'NOT_RESPONDING'. Actual values may not be obtained or there will be delay.");
                                }
                            }
                            else
                            {
                                TraceMe.TraceWarning(5, "ActualsDataProvider.AcqEngine", "Failed to obtain acquisition engine state from launcher. Attemting to continue...");
                            }
                        }
                        else
                        {
                            TraceMe.TraceWarning(5, "ActualsDataProvider.AcqEngine", "Failed to obtain valid engine states from launcher. Attemting to continue...");
                        }
                    }
                    else
                    {
                        TraceMe.TraceWarning(5, "ActualsDataProvider.AcqEngine", "Failed to obtain engine states from launcher. Attemting to continue...");
                    }

                    voyLauncher.GetEngine("AcqEng", ref acqEngine);
                    // The engine is cached only if it casts to the expected interface, so a later
                    // access retries whenever the cast fails.
                    _acqEngine = acqEngine as ITallalorVoyAcqEng;

                    if (_acqEngine == null)
                    {
                        if (acqEngine != null)
                        {
                            // An object that came back with the wrong interface is released before
                            // throwing, so it is not left referenced.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(acqEngine);
                        }

                        throw new InvalidOperationException("Failed to obtain Acquisition Engine from launcher.");
                    }
                }
                catch (Exception ex)
                {
                    TraceMe.TraceException(5, "ActualsDataProvider.AcqEngine", ex);
                    throw;
                }
                finally
                {
                    // The IsComObject check guards ReleaseComObject, which accepts only COM
                    // objects. The engine reference fetched through the launcher is kept after the
                    // launcher is released.
                    if (voyLauncher != null && System.Runtime.InteropServices.Marshal.IsComObject(voyLauncher))
                    {
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(voyLauncher);
                    }
                }

                return _acqEngine;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Releases and clears the cached engine. A later read of AcqEngine goes through the
        /// launcher again to get a new one, and calling Dispose twice does nothing further.
        /// </summary>
        public void Dispose()
        {
            if (_acqEngine != null)
            {
                if (System.Runtime.InteropServices.Marshal.IsComObject(_acqEngine))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(_acqEngine);
                _acqEngine = null;
            }
        }
        #endregion
    }
}
