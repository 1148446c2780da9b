/*
 * Supports a sample-run pane: it builds the Run and Stop menu entries, copies stored sample
 * information into the pane's text boxes, combo boxes and parameter grid, and validates the sample
 * position and the grid values before a run. m_sampleInfoManager is the shared source of column
 * names, values and field types, and m_agtVoyErrorProvider shows the error icons. Grid rows added
 * by FillValuesinUIFromDataStore carry a Tag only for USER columns, and ValidateColumnsInGrid uses
 * that Tag to choose a numeric check over ValidateGridColumn. LockSampleRunPaneUI uses the
 * worklist engine's job and running state, plus the read-only flag, to enable the buttons and edit
 * controls. OnExecutionStateChanged passes command progress on to whichever handler is registered
 * in m_executionStateHandler.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;
using System.Linq;


using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

using AGENGLib_AGT = AgtVoyAcgEngLib;
using AGWKSLib_AGT = AgtVoyWklsEngLib;

using agtpiccompliance;
using agtpiccompliance.Security;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// Summary description for SampleRunControl.
    /// </summary>
    public sealed partial class SampleRunControl : System.Windows.Forms.UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        #region Member Functions

        #region UI Initialization

        /// <summary>
        /// Loads three images, then adds two MenuInfo entries to m_sampleRunPaneMenu: Run (enabled,
        /// toolbar-capable, with the console image, F5) and Stop (disabled, no image, Shift+F5).
        /// The outer catch only logs, so a failure partway leaves the menu with zero or one entries
        /// and the caller is not told.
        /// </summary>
        private void InitializeSamplePaneMenu()
        {
            const string SourceName = "SampleRunControl.InitializeSamplePaneMenu";
            TraceMe.Entry(TraceMeLevel.Verbose, SourceName);

            try
            {
                //Initialize toolbar images
                Image imgRun = null;
                Image imgStop = null;
                Image imgConsoleRun = null;

                // Each image load has its own try, so a missing bitmap is logged and skipped
                // without stopping the other two loads or the menu setup.
                try
                {
                    imgRun = m_systemHelper.GetImage("SampleRun.bmp");
                }
                catch (Exception exc)
                {
                    TraceMe.TraceException(TraceLevel.Error, SourceName, exc);
                }

                try
                {
                    imgStop = m_systemHelper.GetImage("SampleStop.bmp");
                }
                catch (Exception exc)
                {
                    TraceMe.TraceException(TraceLevel.Error, SourceName, exc);
                }

                try
                {
                    imgConsoleRun = m_systemHelper.GetImage("ConsoleSampleRun.bmp");
                }
                catch (Exception exc)
                {
                    TraceMe.TraceException(TraceLevel.Error, SourceName, exc);
                }

                // When a load failed, the toolbar button keeps whatever image it already had,
                // because only non-null images are assigned.
                if (imgRun != null)
                {
                    tsbSampleRun.Image = imgRun;
                }

                if (imgStop != null)
                {
                    tsbSampleStop.Image = imgStop;
                }

                // Unlike the toolbar images, the console image is never left null; it falls back
                // to the embedded SampleRun resource so the Run menu entry always has bytes to
                // show.
                if (imgConsoleRun == null)
                {
                    imgConsoleRun = Resources.SampleRun;
                }

                // The menu takes the image as BMP-encoded bytes in a stream (ImagePane), not as an
                // Image object, so the bitmap is serialised here.
                MemoryStream ms = new MemoryStream();

                imgConsoleRun.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

                IMenuInfo menuInfo = null;

                //Run Sample
                menuInfo = new MenuInfo();

                menuInfo.Name = "SampleRunPane.RunSample";
                menuInfo.DisplayName = Resources.IDS_RUN_SAMPLE_DISPLAY_NAME;
                menuInfo.ToolTip = Resources.RunSampleTooltip;
                menuInfo.Checked = false;
                menuInfo.Enabled = true;
                // Only the Run entry is marked SupportTool and given an image; the Stop entry sets
                // SupportTool false and ImagePane null.
                menuInfo.SupportTool = true;
                menuInfo.ImagePane = ms;
                //Change IDs MP-5541. Shortcut changed to F5
                menuInfo.Shortcut = "F5";

                m_sampleRunPaneMenu.Add(menuInfo);


                //Stop Sample
                menuInfo = new MenuInfo();

                menuInfo.Name = "SampleRunPane.Stop";
                menuInfo.DisplayName = Resources.IDS_STOP_SAMPLE_DISPLAY_NAME;
                menuInfo.ToolTip = Resources.StopSampleTooltip;
                menuInfo.Checked = false;
                // The Stop entry starts disabled, since no run has been started when the menu is
                // built.
                menuInfo.Enabled = false;
                menuInfo.Separator = false;
                menuInfo.SupportTool = false;
                menuInfo.ImagePane = null;
                //Change IDs MP-5541. Shortcut changed to Shift+F5
                menuInfo.Shortcut = "Shift+F5";

                m_sampleRunPaneMenu.Add(menuInfo);
            }
            catch (Exception exc)
            {
                // Logged at Verbose and swallowed, so menu construction problems never reach the
                // caller.
                TraceMe.TraceException(TraceLevel.Verbose, SourceName, exc.ToString());
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Verbose, SourceName);
            }
        }

        /// <summary>
        /// This method validates the user entered Sample Position text.
        /// </summary>
        private bool ValidateSamplePosition()
        {
            // Returns true without checking when a worklist run has started or the position box is
            // disabled, false when there is no sampler manager, and true (clearing the icon) when
            // no sampler is configured. Otherwise the result depends on whether the text is the
            // no-injection string, and the error icon on cbSamplePosition is set or cleared to
            // match.
            const string SourceName = "SampleRunControl.ValidateSamplePosition";
            TraceMe.Entry(TraceMeLevel.Info, SourceName);
            try
            {
                if ((m_runStartedWorkList) || (!cbSamplePosition.Enabled))
                {
                    return true;
                }

                if (m_samplerManager == null)
                {
                    TraceMe.TraceError(TraceLevel.Error, SourceName, "Internal error: m_samplerManager is null.");
                    return false;
                }

                if (!m_samplerManager.IsSamplerConfigured)
                {
                    m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                    return true;
                }

                string message = string.Empty;
                bool bRetVal = false;
                // Ordinary position text: empty text gets the generic invalid-position error, and
                // any other text is trimmed and checked by the sampler manager, whose own message
                // is shown when it gives one.
                if (!cbSamplePosition.Text.Equals(Resources.IDS_STR_NO_INJ, StringComparison.OrdinalIgnoreCase))
                {
                    // The length test is done before trimming, so whitespace-only text such as "
                    // " passes it and reaches the sampler manager as an empty string.
                    if (cbSamplePosition.Text.Length > 0)
                    {
                        // trim the input string
                        string samplePositionString = cbSamplePosition.Text.Trim();
                        string vial;
                        // When the sampler manager rejects the position, its message is used if it
                        // is non-empty; otherwise the generic IDS_ERR_INVALID_SAMPLEPOS text is
                        // shown.
                        bRetVal = m_samplerManager.ValidateSamplePosition(samplePositionString, out message, out vial);
                        if (!bRetVal)
                        {
                            if (!string.IsNullOrEmpty(message))
                            {
                                m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbSamplePosition, message);
                            }
                            else
                            {
                                m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbSamplePosition, Resources.IDS_ERR_INVALID_SAMPLEPOS);
                            }
                        }
                        else
                        {
                            m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                        }
                    }
                    else
                    {
                        m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbSamplePosition, Resources.IDS_ERR_INVALID_SAMPLEPOS);
                    }
                }
                else
                {
                    // The text is the no-injection string. If m_noInjection is set, it is
                    // accepted. If not, the configured sampler module decides: if one is found,
                    // the icon is set to a license error or to a "no injection not supported"
                    // error, and bRetVal stays false in both cases.
                    if (!m_noInjection)
                    {
                        IVoyModule[] modules = m_instConfigRW.GetConfiguredModule();

                        // FirstOrDefault gives null when no configured module has a DevID equal to
                        // m_samplerDeviceID. In that case the else branch treats the sampler as
                        // not configured and accepts the value.
                        var devModule = modules.Where(p => string.Equals(p.DevID, m_samplerDeviceID)).FirstOrDefault();

                        // A null m_samplerDeviceID can still match a module whose DevID is null.
                        // The IsNullOrEmpty test then rejects that match, so an unset device ID
                        // always takes the accepting else branch.
                        if (devModule != null && !String.IsNullOrEmpty(m_samplerDeviceID))
                        {
                            var CapProvider = m_instConfigRW.GetModuleInfo(devModule.DevID);
                            var validduplicateSN = GetDeviceSerialNumber(devModule.ModuleConfigID);
                            // The license check uses the duplicated-serial-number value from
                            // GetDeviceSerialNumber. That value is an empty string when there are
                            // no result-consumer modules and null when none matches the config ID.
                            bool isLicensed = LicenseManager.Instance.IsValidLicense(validduplicateSN);
                            if (!isLicensed)
                            {
                                m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbSamplePosition, Resources.DeviceLicenseErrorDesc);
                            }
                            else
                            {
                                // The capability provider is initialised only on the licensed
                                // path, just before the not-supported message is built.
                                CapProvider.InitCapabilityProvider();
                                // The null-coalescing chain skips only null names, not empty ones.
                                // An empty DisplayName is kept here and then rejected by
                                // CheckValidDeviceName, which switches to the IDS_CE_Event_Sampler
                                // resource text.
                                String devName = devModule.DisplayName ?? devModule.DevName ?? devModule.DevID;
                                ///CE sampler device DevName is empty create new resource
                                var CEdevName = CheckValidDeviceName(devName) ? devName : Resources.IDS_CE_Event_Sampler;
                                string message1 = string.Format(Resources.NoInjectionNotSupported, CEdevName);
                                m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbSamplePosition, message1);
                            }
                        }
                        else
                        {
                            TraceMe.TraceInfo(TraceLevel.Info, SourceName, "Sampler is not configured.");
                            m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        m_agtVoyErrorProvider.ClearIcons(cbSamplePosition);
                        bRetVal = true;
                    }
                }
                // bRetVal starts false, and only the accepting branches set it to true, so every
                // path that shows an error icon returns false.
                return bRetVal;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceLevel.Info, SourceName, ex);
                // The exception is logged and rethrown, so the caller decides how a validation
                // failure is handled.
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Info, SourceName);
            }
        }

        /// <summary>
        /// Asks the local experiment manager for result-consumer modules and returns the
        /// DuplicatedSNs of the first module whose Config_ID equals configid. It returns an empty
        /// string when the list is missing, is not an AgtModuleInfo array, or is empty, and null
        /// when the list exists but nothing matches.
        /// </summary>
        private string GetDeviceSerialNumber(string configid)
        {
            var serialnumberinfo = string.Empty;

            var localInstance = VOYExperimentMgrClass.GetLocalInstance();
            var modules = localInstance.get_ModuleInfo(AgtModuleType.AGT_RESULT_CONSUMER);
            // The "as" cast gives null, not an exception, when get_ModuleInfo returns some other
            // type, and that null case falls through to the empty-string result.
            var gotmodules = modules as AgtModuleInfo[];
            if (gotmodules != null && gotmodules.Length > 0)
            {
                serialnumberinfo = gotmodules.Where(d => d.Config_ID == configid).Select(x => x.m_cssrAsset.DuplicatedSNs).FirstOrDefault();
            }

            return serialnumberinfo;
        }

        /// <summary>
        /// Removes every character matched by Constants.NonAlphaPattern and reports whether
        /// anything is left. A name made only of such characters, or an empty name, counts as
        /// invalid.
        /// </summary>
        private static bool CheckValidDeviceName(string DisplayName)
        {
            Regex rgx = new Regex(Constants.NonAlphaPattern);
            DisplayName = rgx.Replace(DisplayName, "");
            return !string.IsNullOrEmpty(DisplayName);
        }

        #endregion UI Initialization

        /// <summary>
        /// Synchronises the column list from XML, then goes through every column name. The fixed
        /// columns (sample name, injection volume, comment, position, data file) go to their own
        /// controls; every other visible, non-common column becomes a new row in the first band of
        /// the parameter grid.
        /// </summary>
        private void FillValuesinUIFromDataStore()
        {
            try
            {
                TraceMe.Entry(TraceMeLevel.Verbose, "SampleRunControl.FillValuesinUIFromDataStore");
                //Synchronize to fetch newly added fields
                m_sampleInfoManager.SyncColumnInfoFromXml();

                string[] availableSampleInfoColumns = m_sampleInfoManager.GetColumnCollection();

                foreach (string colName in availableSampleInfoColumns)
                {
                    switch (colName)
                    {
                        case "Sample Name":
                            try
                            {
                                // m_updateSampleName is false only while the stored name is
                                // written into txtSampleName; the finally block restores it even
                                // if GetColumnValue throws.
                                m_updateSampleName = false;
                                txtSampleName.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);
                            }
                            finally
                            {
                                m_updateSampleName = true;
                            }
                            break;

                        // With a sampler, a stored "-1" is shown as the as-method text and any
                        // other value is shown and then validated. Without a sampler, the
                        // as-method text is shown whatever is stored.
                        case "Inj Vol (µl)":
                            if (m_isDeviceSamplerFound)
                            {
                                string injectionVol = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);

                                if (string.Equals(injectionVol, "-1", StringComparison.OrdinalIgnoreCase))
                                {
                                    cbInjectionVol.Text = Resources.IDS_STR_AS_METHOD;
                                }
                                else
                                {
                                    cbInjectionVol.Text = injectionVol;
                                    //Validation code for Injection Volume
                                    ValidateInjectionVolume();
                                }
                            }
                            else
                            {
                                cbInjectionVol.Text = Resources.IDS_STR_AS_METHOD;
                            }
                            break;

                        case "Comment":
                            txtSampleComments.Text = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);
                            break;

                        case "Sample Position":
                            if (m_isDeviceSamplerFound)
                            {
                                string samplePosition = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);

                                //It is not first time
                                if ((!(string.IsNullOrEmpty(samplePosition))) || (!m_noInjection))
                                {
                                    cbSamplePosition.Text = samplePosition;
                                }
                                else
                                {
                                    cbSamplePosition.Text = Resources.IDS_STR_NO_INJ;
                                }
                            }
                            else
                            {
                                cbSamplePosition.Text = Resources.IDS_STR_NO_INJ;
                            }
                            break;

                        case "Data File":

                            string sampleDataFileName = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);
                            // The stored data file value is a single string that
                            // FillSeparatedDataFilePathAndName splits between the path and
                            // file-name boxes.
                            FillSeparatedDataFilePathAndName(sampleDataFileName);

                            break;

                        default:
                            //Handle Custom column values
                            string value = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);

                            List<string> commonColumns = new List<string>();
                            // The common-column list is fetched again for every non-fixed column
                            // name in the loop; common columns get no grid row.
                            commonColumns.AddRange(m_sampleInfoManager.GetCommonColumns());

                            //Not a common column
                            if (!commonColumns.Contains(colName))
                            {
                                var column = m_sampleInfoManager.GetColumn(colName);

                                // Columns whose Visible flag is false get no grid row.
                                // ValidateColumnsInGrid checks them separately through
                                // GetHiddenColumns.
                                if (column.Visible)
                                {
                                    // Each row stores the display name for the user to see and the
                                    // column key in the "Name" cell; validation later reads that
                                    // key, not the display name.
                                    UltraGridRow row = ultraGridSampleView.DisplayLayout.Bands[0].AddNew();

                                    row.Cells["Parameter Name"].Value = column.DisplayName;
                                    row.Cells["Name"].Value = column.Key;

                                    string strFieldType = m_sampleInfoManager.GetColumnFieldType(colName);
                                    // Only USER field-type columns get a Tag on their value cell,
                                    // with "8" when no data type is stored. A row with a Tag is
                                    // checked only by the Tag test in ValidateColumnsInGrid and
                                    // never reaches ValidateGridColumn.
                                    if (string.Equals(strFieldType, "USER", StringComparison.OrdinalIgnoreCase))
                                    {
                                        string datatype = m_sampleInfoManager.GetColumnDataType(colName);

                                        if (!string.IsNullOrEmpty(datatype))
                                        {
                                            row.Cells["Parameter Value"].Tag = datatype;
                                        }
                                        else
                                        {
                                            row.Cells["Parameter Value"].Tag = "8";
                                        }
                                    }

                                    // RunType is stored as a raw value and shown through
                                    // GetRunTypeDisplayValue; every other column is shown exactly
                                    // as stored.
                                    if (string.Equals(colName, "RunType", StringComparison.OrdinalIgnoreCase))
                                    {
                                        row.Cells["Parameter Value"].Value = GetRunTypeDisplayValue(value);
                                    }
                                    else
                                    {
                                        row.Cells["Parameter Value"].Value = value;
                                    }

                                    //Sample Extensions must be fetched from the sample list.
                                    if (m_sampleInfoManager.DeviceColumnMgr.IsConfiguredColumn(colName))
                                    {
                                        row.Cells["Parameter Value"].Value = m_sampleInfoManager.GetSampleExtensionsColumnValue(column.WorklistColumn.Name, column.Value);
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Error, "SampleRunControl::FillValuesinUIFromDataStore", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Verbose, "SampleRunControl.FillValuesinUIFromDataStore");
            }
        }

        /// <summary>
        /// Passes the column name to the sample-info manager; any exception is logged and rethrown.
        /// </summary>
        private void DeleteSampleInfoColumn(string columnName)
        {
            try
            {
                TraceMe.Entry(TraceMeLevel.Verbose, "SampleRunControl::DeleteSampleInfoColumn");
                m_sampleInfoManager.DeleteSampleInfoColumn(columnName);
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceMeLevel.Verbose, "SampleRunControl::DeleteSampleInfoColumn",
                            "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Verbose, "SampleRunControl::DeleteSampleInfoColumn");
            }
        }

        /// <summary>
        /// This method checks for the sample run status
        /// and will return true if a run is currently In-progress
        /// </summary>
        /// <returns>True or False</returns>
        private bool CheckIfSampleRunIsInProgress()
        {
            // Asks the worklist engine for the current job. A null job ID, or any ID other than 0,
            // counts as a run in progress: null gives true, 0 gives false, 7 gives true. The job
            // type is returned but not used in this decision.
            const string SourceName = "SampleRunControl.CheckIfSampleRunIsInProgress";
            TraceMe.Entry(TraceMeLevel.Error, SourceName);
            try
            {
                bool isInProgress = false;
                object JobID;
                AGWKSLib_AGT.EnumJobType currentJobType;

                #region Add Logic to Check the sample run status

                m_pWklsEng.GetCurrentJobID(out JobID, out currentJobType);

                //a null or non-zero job ID means a run is in progress
                if ((JobID == null) || ((JobID != null) && (((int)JobID) != 0)))
                {
                    isInProgress = true;
                }
                #endregion

                return isInProgress;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Error, SourceName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Error, SourceName);
            }
        }

        /// <summary>
        ///This method returns the active worklist data manager[pointer is derived from the worklist engine]
        /// </summary>
        /// <returns>worklist manager[datatype-> data manager]</returns>
        private object GetWDM()
        {
            // Returns the engine's worklist data manager untyped, as object; callers must cast it
            // to the type they expect.
            const string SourceName = "SampleRunControl.GetWDM";
            TraceMe.Entry(TraceMeLevel.Error, SourceName);
            try
            {
                return m_pWklsEng.GetWorklistDataManager();
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Error, SourceName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Error, SourceName);
            }
        }

        /// <summary>
        ///Sets the Ui components according to the Read only mode and In-progress mode
        /// </summary>
        /// <param name="readonlyMode">Bool indicating if its a readonly mode</param>
        private void LockSampleRunPaneUI(bool readonlyMode)
        {
            // Records the read-only flag in m_readOnlyMode, sets the Run and Stop buttons from the
            // job and engine state, and then enables or disables every editable control to match
            // the mode.
            const string SourceName = "SampleRunControl.LockSampleRunPaneUI";
            TraceMe.Entry(TraceMeLevel.Verbose, SourceName);

            try
            {
                m_readOnlyMode = readonlyMode;

                //Determines the status of the controls according to the worklist state
                //Is the worklist in 'In-Progress' state
                if (CheckIfSampleRunIsInProgress())
                {
                    //SampleRun is enabled only if not in readonly mode and the worklist is not running.
                    bool enableSampleRun = ((readonlyMode == false) &&
                                           (m_pWklsEng.IsRunning() == false));
                    EnableSampleRunButton(enableSampleRun);
                }
                else
                {
                    // With no job in progress, Run stays available unless the engine and the
                    // console worklist are both running. For example, engine running with the
                    // console worklist idle still enables Run.
                    bool enableSampleRunButton =
                           ((readonlyMode == false) && ((m_pWklsEng.IsRunning() == false) ||
                                        (IsConsoleWorklistRunning() == false)));

                    EnableSampleRunButton(enableSampleRunButton);

                    // The readonlyMode term can turn Stop on here, but the block below turns it
                    // off again, so in effect Stop is enabled only when the pane is editable and
                    // both the engine and the console worklist are running.
                    bool enableSampleStopButton = readonlyMode || (m_pWklsEng.IsRunning() &&
                            IsConsoleWorklistRunning());

                    EnableStopRunButton(enableSampleStopButton);
                }

                //If Read only mode is selected, the sample stop menu and toolbar button is also disabled.
                if (readonlyMode)
                {
                    EnableStopRunButton(false);
                }

                //Locks the UI components
                txtSampleName.Enabled = !readonlyMode;

                // Without a sampler device, the position and injection-volume boxes stay disabled
                // even when the pane is editable.
                if (m_isDeviceSamplerFound)
                {
                    cbSamplePosition.Enabled = !readonlyMode;
                    cbInjectionVol.Enabled = !readonlyMode;
                }
                else
                {
                    cbSamplePosition.Enabled = false;
                    cbInjectionVol.Enabled = false;
                }

                txtSampleComments.Enabled = !readonlyMode;
                txtSampleDataFileName.Enabled = !readonlyMode;
                cbSampleAutoIncrement.Enabled = !readonlyMode;
                txtSampleDataPath.Enabled = !readonlyMode;
                btnBrowse.Enabled = !readonlyMode;

                btnAddColumn.Enabled = !readonlyMode;
                btnDeleteColumn.Enabled = !readonlyMode;
                btnDown.Enabled = !readonlyMode;
                btnUp.Enabled = !readonlyMode;

                //Disable the grid in read-only mode, so that the user cannot attempt to add rows
                if (readonlyMode)
                {
                    // Only column index 1 of the first band changes between NoEdit and AllowEdit;
                    // the other grid columns keep their own activation settings.
                    ultraGridSampleView.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.NoEdit;
                }
                else
                {
                    ultraGridSampleView.DisplayLayout.Bands[0].Columns[1].CellActivation = Activation.AllowEdit;
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Verbose, SourceName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Verbose, SourceName);
            }
        }

        /// <summary>
        /// Creates the command info for the given action.
        /// </summary>
        /// <param name="actionID">ID of the action</param>
        /// <returns>The command info</returns>
        private IVoyCommandInfo CreateCommandInfo(string actionID)
        {
            // Builds a command whose requester is this pane. If the context knows the action ID,
            // the command uses the registered action ID and owner; otherwise it uses the raw ID
            // and names this pane as the owner.
            const string SourceName = "WorklistPaneControl.CreateCommandInfo";
            TraceMe.Entry(TraceMeLevel.Warning, SourceName);
            try
            {
                IVoyCommandInfo commandInfo = new CommandInfo
                {
                    Requester = PaneID
                };

                IContextActionInfo actionInfo = m_contextInfo.GetActionInfo(actionID);

                if (actionInfo != null)
                {
                    commandInfo.CommandID = actionInfo.ActionID;
                    commandInfo.CommandOwner = actionInfo.OwnerID;
                }
                else
                {
                    commandInfo.CommandID = actionID;
                    commandInfo.CommandOwner = PaneID;
                }

                return commandInfo;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Error, SourceName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Warning, SourceName);
            }
        }

        private void OnExecutionStateChanged(IVoyCommandInfo commandInfo, ExecutionState executionState,
            string errorInfo, double percentCompleted, object result)
        {
            // The handler is copied to a local variable before the null check, so a handler
            // removed between the check and the call cannot cause a null invocation. The arguments
            // are wrapped in a CommandState before they are passed on.
            const string SourceName = "SampleRunControl.OnExecutionStateChanged";
            TraceMe.Entry(TraceMeLevel.Info, SourceName);

            try
            {
                //Notify to all listening panes
                ExecutionStateHandler executionStateChangedDelMethod = m_executionStateHandler;

                if (executionStateChangedDelMethod == null)
                {
                    return; // nobody is listening to this event.
                }

                IVoyCommandState commandState = new CommandState();

                commandState.ErrorInfo = errorInfo;
                commandState.ExecutionState = executionState;
                commandState.PercentCompleted = percentCompleted;
                commandState.Result = result;

                // If the delegate has several handlers and one throws, the handlers after it are
                // not called. The catch below only logs and does not rethrow, so the caller
                // continues either way.
                executionStateChangedDelMethod(commandInfo, commandState);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Error, SourceName, exp.ToString());

                TraceMe.TraceWarning(TraceLevel.Error, SourceName, "ExecutionStateChanged event notification failed for command: "
                    + commandInfo.CommandID + " for some of the panes.");
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Info, SourceName);
            }
        }

        private static string GetAssemblyName(IVoyRCModuleType devModule)
        {
            // A relative ProcessIFAsm path is resolved against the folder of the entry assembly; a
            // rooted path is returned unchanged. For example, "Foo.dll" becomes "<exe
            // folder>\Foo.dll".
            const string SourceName = "SampleRunControl::GetAssemblyName";
            TraceMe.Entry(TraceMeLevel.Debug, SourceName);

            try
            {
                string strfile = devModule.ProcessIFAsm;
                if (!Path.IsPathRooted(strfile))
                {
                    Assembly thisExe;
                    thisExe = System.Reflection.Assembly.GetEntryAssembly();
                    strfile = Path.Combine(Path.GetDirectoryName(thisExe.Location), strfile);
                }
                return strfile;
            }
            catch (Exception exp)
            {
                TraceMe.TracePrint(TraceLevel.Debug,
                         "SampleRunControl::GetAssemblyName",
                         "Exception:- " + exp.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Debug, SourceName);
            }
        }

        #region Validation

        /// <summary>
        /// Set error icons in grid if the column value is not valid
        /// </summary>
        private bool ValidateColumnsInGrid(out string error)
        {
            // Checks every grid row and every hidden column. error is filled with a list of the
            // failing column keys, separated by the CommaSpace resource, and the method returns
            // false if any check fails. Rows with a Tag get only the numeric check, and all other
            // rows and the hidden columns go through ValidateGridColumn.
            TraceMe.Entry(TraceMeLevel.Info, "SampleRunControl.ValidateColumnsInGrid");
            try
            {
                bool isValid = true;

                error = string.Empty;

                foreach (UltraGridRow row in ultraGridSampleView.Rows)
                {
                    // Update commits any pending cell edit to the data source, so the values read
                    // below match what the user last typed.
                    row.Update();

                    string colName = row.Cells["Name"].Value.ToString();
                    string colValue = row.Cells["Parameter Value"].Value.ToString();

                    if (row.Cells["Parameter Value"].Tag != null)
                    {
                        string datatype = row.Cells["Parameter Value"].Tag.ToString();

                        // Only a Tag of "5" causes a check, which requires numeric-only text. Rows
                        // tagged with any other value pass without being checked. For example,
                        // "abc" in a "5" row keyed Volume adds "Volume" to error.
                        if (string.Equals(datatype, "5",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            if (!AgtVoyUtilities.CheckForNumericOnly(colValue))
                            {
                                isValid = false;

                                // The separator is added only when error already holds a name, so
                                // the list never starts with a separator.
                                if (!string.IsNullOrEmpty(error))
                                {
                                    error = error + Resources.CommaSpace;
                                }

                                error = error + colName;
                            }
                        }
                    }
                    else
                    {
                        // The row's underlying DataRowView is passed on so that ValidateGridColumn
                        // and the validators it calls can set or clear errors on the bound
                        // DataRow.
                        DataRowView drv = (DataRowView)row.ListObject;

                        string retValue = string.Empty;
                        bool bIsValidValue = ValidateGridColumn(colName, colValue, drv, out retValue);

                        if (!bIsValidValue)
                        {
                            isValid = bIsValidValue;

                            if (!string.IsNullOrEmpty(error))
                            {
                                error = error + Resources.CommaSpace;
                            }

                            error = error + colName;
                        }
                    }
                }

                //Validate the Hidden Columns, which column's display property set to false will be considered as hidden column
                foreach (string colName in m_sampleInfoManager.GetHiddenColumns())
                {
                    string colValue = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, colName);
                    string retValue = string.Empty;
                    bool bIsValidValue = ValidateGridColumn(colName, colValue, null, out retValue);

                    if (!bIsValidValue)
                    {
                        isValid = bIsValidValue;

                        if (!string.IsNullOrEmpty(error))
                        {
                            error = error + Resources.CommaSpace;
                        }

                        error = error + colName;
                    }
                }

                return isValid;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.ValidateColumnsInGrid", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Info, "SampleRunControl.ValidateColumnsInGrid");
            }
        }

        /// <summary>
        /// Validate grid column values
        /// </summary>
        private bool ValidateGridColumn(string columnName, string columnValue, DataRowView drv, out string value)
        {
            // Checks one column value. Device-configured columns are checked first by the device
            // column manager; known built-in columns go to their own validators; CUSTOM columns
            // are checked against their definition; anything else is accepted as given. value
            // receives the accepted text.
            TraceMe.Entry(TraceMeLevel.Info, "SampleRunControl.ValidateGridColumn");
            try
            {
                bool isValid = true;
                value = string.Empty;

                //Check whether column is configured
                if (m_sampleInfoManager.DeviceColumnMgr.IsConfiguredColumn(columnName))
                {
                    //by default cell change sends event even if we leave empty string.
                    //if column value is empty means then need to fill as PV_FROM_METHOD.
                    //so don't allow to send again to configured device.
                    string strColumnValue = (columnValue ?? string.Empty).Trim();

                    bool isUserColumn;
                    // Because of operator precedence, this reads (CE device column AND not a user
                    // column AND as-method text) OR empty. So an empty or whitespace value is
                    // accepted for every configured column, and its row errors are cleared.
                    if (m_sampleInfoManager.IsCEDeviceColumn(columnName, out isUserColumn) && ((isUserColumn == false) &&
                               string.Equals(strColumnValue, Resources.DefaultValue_AsMethod, StringComparison.OrdinalIgnoreCase)) || (string.IsNullOrEmpty(strColumnValue)))
                    {
                        if (drv != null)
                        {
                            drv.Row.ClearErrors();
                        }

                        // The early return leaves value as an empty string, even when the input
                        // was the as-method text.
                        return true;
                    }

                    // Any other configured-column value is checked by the device column manager.
                    // On success the row errors are cleared and the trimmed text is returned in
                    // value; on failure the manager's message is set on column index 1 of the
                    // bound DataRow.
                    isValid = m_sampleInfoManager.DeviceColumnMgr.ValidateColumnValue(columnName, strColumnValue, out string errorMessage);

                    if (isValid)
                    {
                        if (drv != null)
                        {
                            drv.Row.ClearErrors();
                        }

                        value = strColumnValue;
                    }
                    else if (drv != null)
                    {
                        drv.Row.SetColumnError(1, errorMessage);
                    }

                    return isValid;
                }

                // Each built-in column name has its own validator, which receives the untrimmed
                // value and sets value and any row error itself.
                switch (columnName)
                {
                    case "ReadyTimeOut":

                        isValid = ValidateReadyTimeOut(columnValue, drv, out value);
                        break;

                    case "RunType":

                        isValid = ValidateRunType(columnValue, drv, out value);
                        break;

                    case "Balance Override":

                        isValid = ValidateBalanceOverride(columnValue, drv, out value);
                        break;

                    case "Override DA Method":

                        isValid = ValidateDAMethod(columnValue, drv, out value);
                        break;

                    case "Dilution":

                        isValid = ValidateDilution(columnValue, drv, out value);
                        break;

                    case "Equilib Time (min)":

                        isValid = ValidateEquilibTime(columnValue, drv, out value);
                        break;

                    case "Plate Code":

                        isValid = ValidatePlateCode(columnValue, drv, out value);
                        break;

                    case "Method Type":

                        isValid = ValidateMethodExecutionType(columnValue, drv, out value);
                        break;

                    case "Sample Type":

                        isValid = ValidateSampleType(columnValue, drv, out value);
                        break;

                    case "Wt/Vol":

                        isValid = ValidateWeightPerVolume(columnValue, drv, out value);
                        break;

                    default:

                        //Handle Custom Columns
                         if(string.Equals(m_sampleInfoManager.GetColumnFieldType(columnName), "CUSTOM", StringComparison.OrdinalIgnoreCase))
                        {
                            // The result of the custom check decides isValid for custom columns,
                            // and the row error mark also reflects a failure.
                            isValid = ValidateCustomColumns(columnName, columnValue, drv, out value);
                        }
                        else
                        {
                            value = columnValue;
                        }

                        break;
                }

                return isValid;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.ValidateGridColumn", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Info, "SampleRunControl::ValidateGridColumn");
            }
        }

        /// <summary>
        /// Validates the value of the custom column
        /// </summary>
        private bool ValidateCustomColumns(string columnName, string columnValue, DataRowView drv, out string value)
        {
            // Finds the custom column definition from the name mapped by GetCustomColumnName and
            // checks the value against it. The row error on column index 1 is set or cleared to
            // match. value stays empty on every path.
            TraceMe.Entry(TraceMeLevel.Info, "SampleRunControl.ValidateCustomColumns");
            try
            {
                string customColumnName = m_sampleInfoManager.GetCustomColumnName(columnName);

                bool isValid = true;

                value = string.Empty;

                // The emptiness test uses the incoming columnName, not the mapped
                // customColumnName; an empty columnName skips everything and returns true.
                if (!string.IsNullOrEmpty(columnName))
                {
                    AgtVoyCustomColumnList customColumns = m_sampleInfoManager.GetCustomColumnList();

                    AgtVoyCustomColumn customColumn = customColumns.GetCustomColumn(customColumnName, 0);

                    // When no definition is found, isValid stays true, so values in columns with
                    // no definition always pass and any row errors are cleared.
                    if (customColumn != null)
                    {
                        isValid = AgtVoyUtilities.ValidateCustomColumn(columnValue, customColumn);
                    }

                    if (!isValid)
                    {
                        if (drv != null)
                        {
                            drv.Row.SetColumnError(1, Resources.IDS_ERR_INVALID_VALUE);
                        }
                    }
                    else
                    {
                        if (drv != null)
                        {
                            drv.Row.ClearErrors();
                        }
                    }
                }

                return isValid;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TraceLevel.Info, "SampleRunControl.ValidateCustomColumns", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMeLevel.Info, "SampleRunControl.ValidateCustomColumns");
            }
        }
        #endregion Validation

        #endregion Member Functions
    }
}
