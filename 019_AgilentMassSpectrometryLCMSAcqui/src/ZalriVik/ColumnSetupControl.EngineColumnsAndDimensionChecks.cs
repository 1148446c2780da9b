/*
 * Builds a table of tagged column rows. It finds the configured modules that match the TCC device
 * name, asks the acquisition engine for the two tag slots on each one, and maps the returned
 * values into rows marked Left or Right. Module lookup goes through GetIVoyModules, which opens
 * the instrument configuration file into a cached reader field and also writes the instrument name
 * into the tagged-columns grid caption. GetDeviceDisplayName calls it again to label each row. The
 * void volume, particle size and column diameter validators each turn a grid cell value into a
 * double, record a range or conversion message on the bound data row through SetColumnError, and
 * set the shared m_isError flag to the result of that one check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using AgtVoyAcgEngLib;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik.Properties;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Win.UltraWinGrid;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;


namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    /// <summary>
    /// This form provides a UI to set up the system columns.
    /// </summary>
    public partial class ColumnSetupControl : Form, IVoyMenuInfoProvider, IVoyMenuInvoker
    {
        /// <summary>
        /// Get Tagged columns details for unassigned tcc
        /// </summary>
        /// <returns>Collection of tagged columns details</returns>
        private DSColumnInfo.ColumnInfoDataTable GetTaggedColumnDetailsFromEngine(string resourceName)
        {
            const string strFName = "ColumnSetupControl.GetTaggedColumnDetailsFromEngine";
            TraceMe.Entry(traceLvlSetup, strFName);

            // Rows are collected here and returned only on success; on any exception the caller
            // gets a fresh empty table instead, so a partly filled table never escapes.
            DSColumnInfo.ColumnInfoDataTable colInfoDetails = new DSColumnInfo.ColumnInfoDataTable();

            // The order of these names matters. Values are matched back to names by index, and a
            // slot's row is only created when its State entry is reached. So each Tag_State and
            // Tag2_State must come before the content names of its slot, or those values are
            // dropped because the row is still null. The first fourteen names describe the Left
            // slot and the last fourteen the Right slot.
            Array propertyNames = new string[] {"Tag_State",
    "Tag_Content_Description",
    "Tag_Content_Length",
    "Tag_Content_Diameter",
    "Tag_Content_ParticleSize",
    "Tag_Content_ProductNumber",
    "Tag_Content_SerialNumber",
    "Tag_Content_BatchNumber",
    "Tag_Content_VoidVolume",
    "Tag_Content_MaxPressure",
    "Tag_Content_MaxTemperature",
    "Tag_Content_MaxPH",
    "Tag_Content_Injections",
    "Tag_Content_Comment",
    "Tag2_State",
    "Tag2_Content_Description",
    "Tag2_Content_Length",
    "Tag2_Content_Diameter",
    "Tag2_Content_ParticleSize",
    "Tag2_Content_ProductNumber",
    "Tag2_Content_SerialNumber",
    "Tag2_Content_BatchNumber",
    "Tag2_Content_VoidVolume",
    "Tag2_Content_MaxPressure",
    "Tag2_Content_MaxTemperature",
    "Tag2_Content_MaxPH",
    "Tag2_Content_Injections",
    "Tag2_Content_Comment"};

            // Working variables shared across loop passes; the two row references are reset for
            // each TCC before its values are read.
            string currentTCCDeviceId = string.Empty;
            bool resourceExists = false;
            DSColumnInfo.ColumnInfoRow newColumnEnt = null;
            DSColumnInfo.ColumnInfoRow newColumnEnt2 = null;
            // Held outside the try so the finally block can release the COM reference even when a
            // later step throws.
            AgtVoyAcgEngLib.IAgtVoyAcqEng spEng = null;

            try
            {
                // if there is no resoure available no need to go ahead
                IVoyModule[] modules = GetIVoyModules();

                // A null or empty module list means there is no usable instrument configuration
                // (see GetIVoyModules), so an empty table is returned without touching the engine.
                if (modules == null || modules.Length < 1)
                {
                    TraceMe.TraceInfo(traceLvlSetup, strFName, "Instrument not configured.Ignoring tagged columns");
                    return colInfoDetails;
                }
                else
                {
                    // The device map is rebuilt on every call, replacing whatever an earlier call
                    // stored. It maps module serial number to device id.
                    m_tccDevicesList = new Dictionary<string, string>();
                    foreach (IVoyModule module in modules)
                    {
                        // A module qualifies only if it is non-null, its DevName equals the TCC
                        // device name resource exactly (ordinal, case-sensitive), it is an RC
                        // device and it has a device id. Modules that fail any test are skipped
                        // silently.
                        if (module != null && !string.IsNullOrEmpty(module.DevName) &&
                            module.DevName.Equals(Resources.TCC_DeviceName) &&
                            module.isRCDevice && !string.IsNullOrEmpty(module.DevID))
                        {
                            // Dictionary.Add throws on a null serial number or on a serial already
                            // added. The catch below then turns that into an empty result for all
                            // devices, not just the duplicate one.
                            m_tccDevicesList.Add(module.SerialNumber, module.DevID);
                            // Assignment is allowed as soon as any qualifying TCC is found; this
                            // method sets the flag to true but never clears it.
                            m_isAssignallowed = true;
                        }
                    }
                }

                // No qualifying TCC means there are no tag slots to read, so the empty table is
                // returned and no engine instance is created.
                if (m_tccDevicesList.Keys.Count == 0)
                {
                    // No TCC devices found
                    return colInfoDetails;
                }
                else
                {
                    // One engine instance serves every TCC in the loop. It is released once, in
                    // the finally block.
                    spEng = GetAcqEngine();
                    foreach (var TccSerialNumber in m_tccDevicesList.Keys)
                    {
                        // The key comes from the map's own key set, so the lookup always succeeds.
                        // The empty-id test still guards the engine call.
                        resourceExists = m_tccDevicesList.TryGetValue(TccSerialNumber, out currentTCCDeviceId);
                        if (resourceExists && !string.IsNullOrEmpty(currentTCCDeviceId))
                        {
                            // propertyNames is passed by ref, so the engine may hand back a
                            // different array. The loop below reads names from propertyNames after
                            // the call, and those names decide how each value index is
                            // interpreted.
                            Array myArray = spEng.GetDeviceResourceProperty(currentTCCDeviceId, resourceName, ref propertyNames);

                            // Values are paired with names purely by index. A missing result or a
                            // length mismatch skips this TCC entirely and produces no rows for it,
                            // while the other devices are still processed.
                            if (myArray != null && myArray.Length > 0 && propertyNames.Length == myArray.Length)
                            {
                                // Cleared per device so a row built for the previous TCC is not
                                // filled again or added a second time.
                                newColumnEnt = null;
                                newColumnEnt2 = null;
                                for (int i = 0; i < propertyNames.Length; i++)
                                {
                                    // Each name is cast to string before the empty test, so a
                                    // non-string entry throws InvalidCastException and ends in the
                                    // empty-table catch. Null or empty names are skipped.
                                    object currentValue = propertyNames.GetValue(i);
                                    if (currentValue != null && !string.IsNullOrEmpty((string)currentValue))
                                    {
                                        // Content cases only write into an existing row. If the
                                        // slot's state was not "Inserted", the row is still null
                                        // and that slot's content values are ignored.
                                        switch (currentValue.ToString())
                                        {
                                            // This case sits before Tag_State in the switch, but
                                            // the switch does not decide execution order; the
                                            // index order of propertyNames does.
                                            case "Tag_Content_SerialNumber":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.SerialNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag_State":
                                                // Object.Equals compares the boxed value to
                                                // "Inserted" using string value equality. Any other
                                                // state, including a null or non-string value,
                                                // leaves the Left row unset.
                                                if (myArray.GetValue(i) != null && Object.Equals(myArray.GetValue(i), "Inserted"))
                                                {
                                                    // NewColumnInfoRow creates a detached row with the
                                                    // table's schema. It joins the table only through
                                                    // AddColumnInfoRow after all values are read.
                                                    newColumnEnt = colInfoDetails.NewColumnInfoRow();
                                                    newColumnEnt.Tagged = true;
                                                }
                                                break;
                                            case "Tag_Content_Description":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.Description = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag_Content_Length":
                                                if (newColumnEnt != null)
                                                {
                                                    // The numeric fields unbox directly with a (Double)
                                                    // cast. A value boxed as another type, such as a
                                                    // float or an int, throws InvalidCastException and
                                                    // the whole method returns an empty table. A null
                                                    // value becomes 0.
                                                    newColumnEnt.ColumnLength = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_Diameter":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.ColumnDiameter = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_ParticleSize":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.ParticleSize = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_ProductNumber":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.ProductNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag_Content_BatchNumber":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.BatchNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag_Content_VoidVolume":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.VoidVolume = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_MaxPressure":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.MaxPressure = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_MaxTemperature":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.MaxTemperature = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_MaxPH":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.MaxpH = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_Injections":
                                                if (newColumnEnt != null)
                                                {
                                                    // Injections unbox with an (int) cast, so the engine
                                                    // must return a boxed Int32 here. A null gives 0;
                                                    // any other type throws and empties the result.
                                                    newColumnEnt.NoOfInjections = (myArray.GetValue(i) != null) ? (int)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag_Content_Comment":
                                                if (newColumnEnt != null)
                                                {
                                                    newColumnEnt.Comment = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag2_Content_SerialNumber":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.SerialNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag2_State":
                                                // Same rule as Tag_State, but for the Right slot.
                                                // The Left and Right slots are independent, so a TCC
                                                // can yield zero, one or two rows.
                                                if (myArray.GetValue(i) != null && Object.Equals(myArray.GetValue(i), "Inserted"))
                                                {
                                                    newColumnEnt2 = colInfoDetails.NewColumnInfoRow();
                                                    newColumnEnt2.Tagged = true;
                                                }
                                                break;
                                            case "Tag2_Content_Description":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.Description = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag2_Content_Length":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.ColumnLength = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_Diameter":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.ColumnDiameter = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_ParticleSize":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.ParticleSize = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_ProductNumber":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.ProductNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag2_Content_BatchNumber":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.BatchNumber = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            case "Tag2_Content_VoidVolume":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.VoidVolume = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_MaxPressure":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.MaxPressure = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_MaxTemperature":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.MaxTemperature = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_MaxPH":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.MaxpH = (myArray.GetValue(i) != null) ? (Double)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_Injections":
                                                if (newColumnEnt2 != null)
                                                {
                                                    // Same Int32 unboxing rule as the Left injections
                                                    // value.
                                                    newColumnEnt2.NoOfInjections = (myArray.GetValue(i) != null) ? (int)myArray.GetValue(i) : 0;
                                                }
                                                break;
                                            case "Tag2_Content_Comment":
                                                if (newColumnEnt2 != null)
                                                {
                                                    newColumnEnt2.Comment = (myArray.GetValue(i) != null) ? (string)myArray.GetValue(i) : string.Empty;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                if (newColumnEnt != null)
                                {
                                    // The label is the module's display name followed by the
                                    // serial in brackets. For serial "ABC" with display name "TCC
                                    // 1" this gives "TCC 1 [ABC]". When no display name is found,
                                    // the label is " [ABC]" with a leading space.
                                    newColumnEnt.DeviceName = GetDeviceDisplayName(TccSerialNumber) + " [" + TccSerialNumber + "]";
                                    newColumnEnt.DeviceSerialNumber = TccSerialNumber;
                                    // Rows built from Tag_ names are always Left and rows from
                                    // Tag2_ names are always Right.
                                    newColumnEnt.Position = "Left";
                                    // The device id from the map is stored with the row, alongside
                                    // the serial number and the display label.
                                    newColumnEnt.DeviceID = currentTCCDeviceId;
                                    // The same fixed "AsFirmware" value is written on every tagged
                                    // row, whatever the engine returned.
                                    newColumnEnt.IncrementCounter = "AsFirmware";
                                    // The row joins the table only after all of its values are
                                    // set, so an exception partway through leaves it out, and the
                                    // catch discards the table anyway.
                                    colInfoDetails.AddColumnInfoRow(newColumnEnt);
                                }
                                if (newColumnEnt2 != null)
                                {
                                    newColumnEnt2.DeviceName = GetDeviceDisplayName(TccSerialNumber) + " [" + TccSerialNumber + "]";
                                    newColumnEnt2.DeviceSerialNumber = TccSerialNumber;
                                    newColumnEnt2.Position = "Right";
                                    newColumnEnt2.DeviceID = currentTCCDeviceId;
                                    newColumnEnt2.IncrementCounter = "AsFirmware";
                                    colInfoDetails.AddColumnInfoRow(newColumnEnt2);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(traceLvlSetup, strFName, ex.ToString());
                // Any failure, whether an engine call, an unboxing cast or a duplicate device key,
                // yields an empty table rather than an exception. Rows already added for earlier
                // devices are therefore lost.
                return new DSColumnInfo.ColumnInfoDataTable();
            }
            finally
            {
                // Releases the runtime-callable wrapper for the engine whether the method returns
                // early or fails. The IsComObject test avoids calling ReleaseComObject on a plain
                // managed object, where it would throw.
                if (spEng != null && System.Runtime.InteropServices.Marshal.IsComObject(spEng))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(spEng);
                }
                TraceMe.Exit(traceLvlSetup, strFName);
            }
            // Reached only on the success path; the early returns above hand back the same,
            // possibly empty, table.
            return colInfoDetails;
        }

        /// <summary>
        /// Gets a display name for the device based on given serial number  
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        private string GetDeviceDisplayName(string serialNumber)
        {
            const String strFName = "ColumnSetupControl.GetDeviceName";
            TraceMe.Entry(2, strFName);

            String displayName = string.Empty;
            IVoyModule[] instrmodules;
            try
            {
                // Each call re-reads the module list through GetIVoyModules, which also rewrites
                // the grid caption as a side effect.
                instrmodules = GetIVoyModules();
                // A null list means the configuration could not be read. The caller gets an empty
                // name rather than a failure.
                if (instrmodules == null)
                {
                    //Can't track module instead of fail the use case, use an empty display name
                    TraceMe.TraceInfo(2, strFName, "Unable to get device name for the serial number - " + serialNumber);
                    return displayName;
                }

                foreach (IVoyModule module in instrmodules)
                {
                    // The first RC module whose serial matches the argument, ignoring case, and
                    // that has a non-empty display name wins. Non-RC modules and modules without a
                    // display name are passed over even if their serial matches.
                    if (module.isRCDevice && !string.IsNullOrEmpty(module.SerialNumber) &&
                        module.SerialNumber.Equals(serialNumber, StringComparison.OrdinalIgnoreCase) &&
                        !string.IsNullOrEmpty(module.DisplayName))
                    {
                        displayName = module.DisplayName;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, strFName, ex.ToString());
                // Exceptions are logged and rethrown. Inside GetTaggedColumnDetailsFromEngine they
                // end in its catch, which returns an empty table.
                throw;
            }
            finally
            {
                TraceMe.Exit(2, strFName);
            }
            return displayName;
        }

        /// <summary>
        /// Get IVoyModule collection from Instrument Config
        /// </summary>
        /// <returns>IVoyModule collection</returns>
        private IVoyModule[] GetIVoyModules()
        {
            const string strFName = "ColumnSetupControl.GetIVoyModules";
            TraceMe.Entry(1, strFName);
            IVoyModule[] IvoyModules = null;

            try
            {
                // The file's existence is checked on every call, even after the reader has been
                // cached. If the file is missing, null is returned even though an older reader
                // exists.
                String instrConfigFile = ConfigHelper.GetDefaultInstrConfigXml();
                if (File.Exists(instrConfigFile))
                {
                    // The reader is created once and kept in m_InstConfigRW, so later calls reuse
                    // the file contents loaded the first time.
                    if (m_InstConfigRW == null)
                    {
                        m_InstConfigRW = new FensaVanRW(instrConfigFile);
                    }
                }
                else
                {
                    TraceMe.TraceInfo(3, strFName, "Instrument configuration file not found. Check if Instrument is configured properly.");
                    return IvoyModules;
                }

                if (m_InstConfigRW == null)
                {
                    TraceMe.TraceInfo(3, strFName, "Failed to create instrument configuration RW component");
                    return IvoyModules;
                }

                //Get Instrument object
                IVoyInstrInfo instrInfo = m_InstConfigRW.GetInstr();
                //Display the instrument name on the tagged columns grid
                if (instrInfo != null && !string.IsNullOrEmpty(instrInfo.InstrName))
                {
                    // Besides reading modules, this method sets the tagged-columns grid caption,
                    // so calling it changes visible UI. As with any WinForms control, it must run
                    // on the control's thread.
                    this.ugTaggedColumns.Text = Resources.Instrument + instrInfo.InstrName;
                }

                IvoyModules = m_InstConfigRW.GetConfiguredModule();

                // An empty or null module array is logged but still returned as is. Callers test
                // for both null and zero length.
                if ((IvoyModules == null || IvoyModules.Length < 1))
                {
                    TraceMe.TraceInfo(3, strFName, "Instrument not configured.");
                    return IvoyModules;

                }
                return IvoyModules;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, strFName, ex.ToString());
                // Exceptions are logged and rethrown, so callers get either a module array, null,
                // or an exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strFName);
            }
        }

        /// <summary>
        /// Validate Void Volume
        /// </summary>
        /// <param name="e">CellEventArgs</param>
        private void ValidateVoidVolume(CellEventArgs e)
        {
            const string strFName = "ColumnSetupControl.ValidateVoidVolume";
            TraceMe.Entry(2, strFName);

            try
            {
                // The error is recorded on the bound DataRow. If the grid row is not bound to a
                // DataRowView, dataRow is null and SetColumnError does nothing, while the flag
                // below is still updated.
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                var volume = Convert.ToDouble(e.Cell.Value);

                // Accepted range is 0 to 25 inclusive. For example, 25 clears the error, 25.01
                // gets the range message and -0.5 gets the negative message.
                if (volume > 25d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Void_Volume_Value_Error);
                    // m_isError is one flag shared by every validator and is overwritten on each
                    // call. It reflects only the most recent check, not whether any cell in the
                    // grid is in error.
                    this.m_isError = true;
                }
                else if (volume < 0d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    this.m_isError = true;
                }
                else
                {
                    // An empty message removes any earlier error text on this column of the row.
                    this.SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    this.m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, strFName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // The conversion failure message becomes the cell's error, and the flag is set as
                // for an out-of-range value.
                this.SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                this.m_isError = true;
            }
            finally
            {
                TraceMe.Exit(2, strFName);
            }
        }

        /// <summary>
        /// Set Column Error In Data Row
        /// </summary>
        /// <param name="dataRow">DataRowView</param>
        /// <param name="columnKey">Column Key</param>
        /// <param name="errorMessage">Error Message</param>
        private void SetColumnError(DataRowView dataRow, String columnKey, String errorMessage)
        {
            const String strFName = "ColumnSetupControl.SetColumnError";
            TraceMe.Entry(1, strFName);

            try
            {
                // A null row view, a view with no row, or an empty column key is silently ignored.
                // No error is set and nothing is thrown.
                if (null != dataRow && null != dataRow.Row && !string.IsNullOrEmpty(columnKey))
                {
                    // DataRow keeps one error string per column. Setting it replaces the previous
                    // text, and an empty string clears it.
                    dataRow.Row.SetColumnError(columnKey, errorMessage);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, strFName, ex.ToString());
                // Failures are rethrown. When this is called from a validator's catch block, the
                // exception leaves that validator as well.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strFName);
            }
        }

        /// <summary>
        /// Validate Particle Size
        /// </summary>
        /// <param name="e">CellEventArgs</param>
        private void ValidateParticleSize(CellEventArgs e)
        {
            const string strFName = "ColumnSetupControl.ValidateParticleSize";
            TraceMe.Entry(2, strFName);

            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // Same conversion rules as void volume: null counts as 0, and unconvertible values
                // are reported through the catch.
                var size = Convert.ToDouble(e.Cell.Value);

                // Accepted range is 0 to 25 inclusive, the same bounds as void volume, but with
                // its own message for values above the limit.
                if (size > 25d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Partical_Size_Value_Error);
                    this.m_isError = true;
                }
                else if (size < 0d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    this.m_isError = true;
                }
                else
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    // Setting the flag to false here can clear an error that another cell's
                    // validation set earlier.
                    this.m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, strFName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                this.SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                this.m_isError = true;
            }
            finally
            {
                TraceMe.Exit(2, strFName);
            }
        }

        /// <summary>
        /// Validates the column diameter
        /// </summary>
        /// <param name="e">CellEventArgs</param>
        private void ValidateColumnDiameter(CellEventArgs e)
        {
            const string strFName = "ColumnSetupControl.ValidateColumnDiameter";
            TraceMe.Entry(2, strFName);

            try
            {
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // Same conversion rules as the other validators: null counts as 0, and non-numeric
                // text is reported through the catch.
                var diameter = Convert.ToDouble(e.Cell.Value);

                // Accepted range is 0 to 9 inclusive. For example, 9 is valid, 9.5 gets the
                // diameter range message and -1 gets the negative message.
                if (diameter > 9d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Column_Diameter_Value_Error);
                    this.m_isError = true;
                }
                else if (diameter < 0d)
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, Resources.Negative_Error);
                    this.m_isError = true;
                }
                else
                {
                    this.SetColumnError(dataRow, e.Cell.Column.Key, string.Empty);
                    this.m_isError = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(2, strFName, ex.ToString());
                DataRowView dataRow = e.Cell.Row.ListObject as DataRowView;
                // Conversion errors are shown on the cell and set the shared flag, matching the
                // other validators.
                this.SetColumnError(dataRow, e.Cell.Column.Key, ex.Message);
                this.m_isError = true;
            }
            finally
            {
                TraceMe.Exit(2, strFName);
            }
        }
    }
}
