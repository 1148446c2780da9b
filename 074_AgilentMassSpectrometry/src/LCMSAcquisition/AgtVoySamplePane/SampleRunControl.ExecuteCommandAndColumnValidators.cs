/*
 * Implements the sample run pane's console commands and menu queries, plus the checks that decide
 * whether a sample's entries can be accepted. The grid validators take a cell's text and its
 * DataRowView, then either set an error on column index 1 of that row or clear the row's errors,
 * and hand back the accepted text through an out parameter that stays empty on rejection. A null
 * DataRowView lets them return a verdict without touching any row. The form-field validators show
 * or clear icons through m_agtVoyErrorProvider, and the two Enable methods gate the run and stop
 * buttons on both a caller flag and the context's allowed actions.
 */
using System;
using System.Data;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using Infragistics.Win.UltraWinGrid;
using IAgtVoyConsolePane = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePane;
using IAgtVoyConsolePaneEvents = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyConsolePaneEvents;
using IAgtVoyContext = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContext;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    public sealed partial class SampleRunControl : UserControl, IAgtVoyConsolePane, IAgtVoyConsolePaneEvents, IAgtVoyContext, IVoyCommand
    {
        #region Interface Implementations
        /// <summary>
        /// This routine will prepare a message to be sent to the Console Application from the sampel run pane
        /// When the Result is true then the Message will be sent to the Console
        /// When the Result is false then no message will be sent to the console
        /// When the Command is not in the list of commands then we will return false
        /// When the result is True then the SampleRun Pane will be enabled/disabled as appropriate.
        /// Note that if the Result is TRUE the message will always be sent to the console
        /// If the command was unable to prepare the message, then return false
        /// </summary>
        /// <param name="command"></param>
        /// <param name="parameters"></param>
        /// <param name="result"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool ExecuteCommand(string command, Object[] parameters, out Object result, out string errMsg)
        {
            // Both out parameters are set first so every path leaves them defined; a recognized
            // command leaves result null.
            result = null;
            errMsg = string.Empty;

            // A null or empty command skips the switch entirely, so nothing changes and errMsg
            // stays empty.
            if (!string.IsNullOrEmpty(command))
            {
                switch (command)
                {
                    // "NoEventMessages" sets m_noEventMessages from the first parameter. The cast
                    // throws if that element isn't a boxed bool, and with no parameters the flag
                    // keeps its previous value.
                    case "NoEventMessages":
                        {
                            if ((parameters != null) && (parameters.Length > 0))
                            {
                                m_noEventMessages = (bool)parameters[0];
                            }
                        }
                        break;
                    // An unknown command is reported through errMsg and a boxed false in result,
                    // not through the return value.
                    default:
                        {
                            errMsg = "Invalid command";
                            result = false;
                        }
                        break;
                }
            }

            // The return value is true on every path, so a caller learns of an unknown command
            // only from errMsg or result.
            return true;
        }

        /// <summary>
        /// The asynchronous entry point is not supported by this pane; any call throws
        /// NotImplementedException with a resource message.
        /// </summary>
        bool IAgtVoyConsolePane.ExecuteCommandAsynchronously(string command, Object[] parameters, out string errMsg)
        {
            //Not implemented for the sample run pane
            throw new NotImplementedException(Resources.IDS_SAMPLERUN_NOT_IMPLEMENTED);
        }

        /// <summary>
        /// Hands out the pane's menu only when m_menuChanged is set, then clears the flag, so a
        /// second call with no change in between gets null.
        /// </summary>
        void IAgtVoyConsolePane.GetCurrentMenu(out IMenuInfo[] MenuItems)
        {
            try
            {
                // Allow default Menu for Sample Provisioning Pane
                TraceMe.Entry(1, "SampleRunControl::GetCurrentMenu");            

                // Null is the answer whenever the menu hasn't changed since the last delivered
                // copy.
                MenuItems = null;
                if (m_menuChanged)
                {
                    MenuItems = m_sampleRunPaneMenu.ToArray();
                    // The flag is cleared only after ToArray succeeds, so each change is delivered
                    // once; if ToArray throws, the flag stays set and the next call tries again.
                    m_menuChanged = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and swallowed here, unlike in the validators below, so the
                // console receives a null menu rather than an exception.
                TraceMe.TracePrint(1, "SampleRunControl::GetCurrentMenu", "Exception:- " + ex.ToString());
                MenuItems = null;
            }
            finally
            {
                // The exit trace runs on every path and pairs with the entry trace above.
                TraceMe.Exit(1, "SampleRunControl::GetCurrentMenu");
            }
        }

        /// <summary>
        /// Supplies the top-level menu name from the IDS_MAIN_MENU_NAME resource; there is no
        /// exception handling, so a resource lookup failure reaches the caller.
        /// </summary>
        void IAgtVoyConsolePane.GetDynamicMenuName(out string mainMenu)
        {
            TraceMe.Entry(1, "SampleRunControl::GetDynamicMenuName");

            // Since ACQ dll has different name for Sample Provision Pane, need to set proper string here
            // To not to change the format of config file or entire Data Acq and Data Analysis
            mainMenu = Resources.IDS_MAIN_MENU_NAME;

            TraceMe.TracePrint(1, "SampleRunControl::GetDynamicMenuName", "SampleRun pane main menu name is " + mainMenu);
            TraceMe.Exit(1, "SampleRunControl::GetDynamicMenuName");
        }   

        #endregion

        #region Validation routines
        /// <summary>
        /// This routine validates weight per volume
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool ValidateWeightPerVolume(string columnValue, DataRowView drv, out string value)
        {
            // Entry at trace level 5 pairs with the exit in finally; the same pattern, at level 5,
            // 7 or 1, wraps every method below.
            TraceMe.Entry(5, "SampleRunControl.ValidateWeightPerVolume");
            try
            {
                bool result = true;
                value = string.Empty;

                // AgtVoyUtilities.CheckForNumericOnly decides what counts as numeric. A rejected
                // value leaves value empty, so the caller has nothing to store.
                if (!AgtVoyUtilities.CheckForNumericOnly(columnValue))
                {
                    if (drv != null)
                    {
                        // The error goes on column index 1 of the bound row. When drv is null, the
                        // method only returns a verdict.
                        drv.Row.SetColumnError(1, Resources.IDS_ERR_NUMERIC_ONLY);
                    }
                    result = false;
                }
                else
                {
                    // The accepted text is passed through unchanged, with no trimming or numeric
                    // conversion.
                    value = columnValue;
                    if (drv != null)
                    {
                        // ClearErrors removes every error on the row, not just column 1, so a
                        // valid entry also wipes an earlier error left on the same row.
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateWeightPerVolume", ex);
                // The bare throw keeps the original stack trace after the exception has been
                // logged.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateWeightPerVolume");
            }
        }

        /// <summary>
        /// This routine validates SampleType
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateSampleType(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateSampleType");
            try
            {
                var found = false;
                var result = true;
                value = string.Empty;
                //validate if the entered sample type is present in drop down table.
                for (var i = 0; i < m_dropdownForTableSampleType.Rows.Count; i++)
                {
                    // The lookup is a linear, case-insensitive ordinal comparison against the
                    // first cell of each dropdown row. For example, "blank" matches a "Blank"
                    // entry, and value then holds the typed "blank", not the list's casing.
                    if (string.Equals(m_dropdownForTableSampleType.Rows[i].Cells[0].Text, columnValue, StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                // If the dropdown table has no rows, nothing is ever found and every entry is
                // rejected.
                if (!found)
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_STR_INVALID_SAMPLE_TYPE);
                    }
                    result = false;
                }
                else
                {
                    // Only a listed sample type is passed back for storing.
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateSampleType", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateSampleType");
            }
        }

        /// <summary>
        /// This routine validates the method execution type
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateMethodExecutionType(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateMethodExecutionType");
            try
            {
                //** Acquisition method tab code *///
                bool found = false;
                bool result = true;
                value = string.Empty;
                //validate if the entered method is present in drop down table.
                for (int i = 0; i < m_dropdownForTableMethod.Rows.Count; i++)
                {
                    // This uses the same case-insensitive first-cell lookup as the other dropdown
                    // checks, here against the method list.
                    if (string.Equals(m_dropdownForTableMethod.Rows[i].Cells[0].Text, columnValue, StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                // A method type not in the list marks the row and sets the result to false, but
                // the DA method check below still runs.
                if (!found)
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_STR_INVALID_METHOD_EXECUTION_TYPE);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }

                //** DA Method Code **//
                DataRowView drvDAMethod = null;
                // After the method type is checked, the Override DA Method entry is checked again,
                // because ValidateDAMethod's handling of an empty value depends on the method
                // type. The DA value is read from m_sampleInfoManager, not from the grid.
                String daMethodColumnValue = m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Override DA Method");
                m_sampleInfoManager.GetColumnValue(InfoType.SampleInfo, "Method");

                // This loop finds the grid row whose Name cell equals "Override DA Method",
                // ignoring case, to get the DataRowView where ValidateDAMethod places its error. A
                // null Name value makes ToString throw, which is traced and rethrown below.
                foreach (UltraGridRow gridRow in ultraGridSampleView.Rows)
                {
                    string curCellName = gridRow.Cells["Name"].Value.ToString();
                    if (string.Equals("Override DA Method", curCellName, StringComparison.OrdinalIgnoreCase))
                    {
                        drvDAMethod = (DataRowView)gridRow.ListObject;
                        break;
                    }
                }

                string daMethodValue = string.Empty;
                // If no such row exists, drvDAMethod stays null and ValidateDAMethod only computes
                // a verdict. Its return and daMethodValue are not used, so a bad DA method shows
                // as a row error without changing this method's result.
                ValidateDAMethod(daMethodColumnValue, drvDAMethod, out daMethodValue);

                // Refresh repaints the grid so the error state set or cleared on the DA method row
                // shows at once.
                ultraGridSampleView.Refresh();

                // The result reflects only the method execution type check.
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateMethodExecutionType", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateMethodExecutionType");
            }
        }
        /// <summary>
        /// This routine validates plate code
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidatePlateCode(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidatePlateCode");
            try
            {
                bool found = false;
                bool result = true;
                value = string.Empty;
                //validate if the entered Plate code is present in drop down table.
                for (int i = 0; i < m_dropdownForTablePlateCode.Rows.Count; i++)
                {
                    // The entered plate code is matched against the first cell of each plate code
                    // dropdown row, ignoring case; the typed text, not the list's casing, is
                    // returned.
                    if (string.Equals(m_dropdownForTablePlateCode.Rows[i].Cells[0].Text, columnValue, StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                // An unmatched code, including any code when the list is empty, marks the row and
                // returns false.
                if (!found)
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_STR_INVALID_PLATE_CODE);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidatePlateCode", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidatePlateCode");
            }
        }
        /// <summary>
        /// This routine validates EquilibTime
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool ValidateEquilibTime(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateEquilibTime");
            try
            {
                bool result = true;
                value = string.Empty;

                // The same numeric-only rule and IDS_ERR_NUMERIC_ONLY message apply here as for
                // weight per volume; the method is static and reads no instance state.
                if (!AgtVoyUtilities.CheckForNumericOnly(columnValue))
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_ERR_NUMERIC_ONLY);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateEquilibTime", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateEquilibTime");
            }
        }

        /// <summary>
        /// This routine validates Dilution
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool ValidateDilution(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateDilution");
            try
            {
                bool result = true;
                value = string.Empty;

                // Dilution follows the same numeric-only rule, passing the text through unchanged
                // on success.
                if (!AgtVoyUtilities.CheckForNumericOnly(columnValue))
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_ERR_NUMERIC_ONLY);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl::ValidateDilution", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl::ValidateDilution");
            }
        }

        /// <summary>
        /// This routine validates DA Method
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateDAMethod(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateDAMethod");
            try
            {
                bool result = true;
                value = string.Empty;

                // A nonempty DA method must pass AgtVoyUtilities.IsValidDAMethod; an empty one is
                // judged by the sample's method type instead.
                if (!string.IsNullOrEmpty(columnValue))
                {
                    if (!AgtVoyUtilities.IsValidDAMethod(columnValue))
                    {
                        if (drv != null)
                        {
                            drv.Row.SetColumnError(1, Resources.IDS_ERR_INVALID_DAMETHOD);
                        }
                        result = false;
                    }
                    else
                    {
                        value = columnValue;
                        if (drv != null)
                        {
                            drv.Row.ClearErrors();
                        }
                    }
                }
                else
                {
                    //----------------------------------------------
                    // When Method Type is "Both Acquisition and DA" or
                    // "DA Only", DA column is empty, show error message.
                    //----------------------------------------------
                    string methodTypeColumnValue = string.Empty;
                    // The method type comes from m_sampleInfoManager, not from a parameter, so
                    // this check uses whatever value the manager holds at the time of the call.
                    methodTypeColumnValue = m_sampleInfoManager.GetColumnValue(
                        InfoType.SampleInfo, "Method Type");

                    // The comparison is exact and case-sensitive. For example, Method Type "DA
                    // Only" with an empty DA method is rejected, while any other method type text
                    // accepts the empty entry.
                    if (methodTypeColumnValue == "Both Acquisition and DA" ||
                        methodTypeColumnValue == "DA Only")
                    {
                        if (drv != null)
                        {
                            drv.Row.SetColumnError(1,
                                Resources.IDS_ERR_EMPTY_DAMETHOD);
                        }
                        result = false;
                    }
                    else
                    {
                        // Here value is the empty columnValue, so an accepted empty entry still
                        // returns empty text; only the return value tells it apart from a
                        // rejection.
                        value = columnValue;
                        if (drv != null)
                        {
                            drv.Row.ClearErrors();
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateDAMethod", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateDAMethod");
            }
        }

        /// <summary>
        /// This routine validates the balance override value
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateBalanceOverride(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateBalanceOverride");
            try
            {
                bool found = false;
                bool result = true;
                value = string.Empty;
                //validate if the entered balance override is present in drop down table.
                for (int i = 0; i < m_dropdownForTableBalanceOverride.Rows.Count; i++)
                {
                    // The balance override is matched against the first cell of each balance
                    // override dropdown row, ignoring case.
                    if (string.Equals(m_dropdownForTableBalanceOverride.Rows[i].Cells[0].Text, columnValue, StringComparison.OrdinalIgnoreCase))
                    {
                        found = true;
                        break;
                    }
                }
                // When no row matches, the row error IDS_STR_INVALID_BALANCE_OVERRIDE is set and
                // value stays empty.
                if (!found)
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_STR_INVALID_BALANCE_OVERRIDE);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateBalanceOverride", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateBalanceOverride");
            }
        }

        /// <summary>
        /// This routine validates the RunType
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool ValidateRunType(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateRunType");
            try
            {
                bool result = true;

                // With no row to mark, the method never rejects. Empty input gives an empty value,
                // and other input goes through GetRunTypeValue; true is returned either way.
                if (drv == null)
                {
                    if (string.IsNullOrEmpty(columnValue))
                    {
                        value = string.Empty;
                    }
                    else
                    {
                        value = GetRunTypeValue(columnValue);
                    }
                }
                else
                {
                    // With a row, GetRunTypeValue decides: an empty result, which includes empty
                    // input, marks column 1 and returns false. Unlike the other validators, value
                    // holds GetRunTypeValue's output rather than the typed text.
                    value = GetRunTypeValue(columnValue);
                    if (string.IsNullOrEmpty(value))
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_STR_INVALID_RUNTYPE);
                        result = false;
                    }
                    else
                    {
                        drv.Row.ClearErrors();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateRunType", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateRunType");
            }
        }

        /// <summary>
        /// This routine validates the Ready timeout
        /// </summary>
        /// <param name="columnValue"></param>
        /// <param name="drv"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool ValidateReadyTimeOut(string columnValue, DataRowView drv, out string value)
        {
            TraceMe.Entry(5, "SampleRunControl.ValidateReadyTimeOut");
            try
            {
                bool result = true;
                value = string.Empty;

                // The ready timeout uses the same numeric-only check and error text as the other
                // numeric columns.
                if (!AgtVoyUtilities.CheckForNumericOnly(columnValue))
                {
                    if (drv != null)
                    {
                        drv.Row.SetColumnError(1, Resources.IDS_ERR_NUMERIC_ONLY);
                    }
                    result = false;
                }
                else
                {
                    value = columnValue;
                    if (drv != null)
                    {
                        drv.Row.ClearErrors();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(5, "SampleRunControl.ValidateReadyTimeOut", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "SampleRunControl.ValidateReadyTimeOut");
            }
        }

        /// <summary>
        /// This routine validates the injection volume
        /// </summary>
        /// <returns></returns>
        private bool ValidateInjectionVolume()
        {
            // This method and the other form-field validators trace at level 7 and report through
            // icons on the controls rather than through row errors.
            TraceMe.Entry(7, "SampleRunControl.ValidateInjectionVolume");
            try
            {
                string errMessage = string.Empty;

                // A disabled box is accepted without touching its icon, so an icon from an earlier
                // check stays on the control.
                if (!cbInjectionVol.Enabled)
                {
                    //No Need to do further validation
                    return true;
                }

                // A missing sampler manager fails validation with only a trace entry and no icon
                // change.
                if (m_samplerManager == null)
                {
                    TraceMe.TraceError(1, "SampleRunControl.ValidateSamplePosition", "Internal error: m_samplerManager is null.");
                    return false;
                }

                // With no sampler configured there is nothing to check against, so the icon is
                // cleared and the entry is accepted.
                if (!m_samplerManager.IsSamplerConfigured)
                {
                    m_agtVoyErrorProvider.ClearIcons(cbInjectionVol);
                    return true;
                }

                bool valid = false;
                // This is an ordinal, case-sensitive comparison of the untrimmed text with
                // IDS_STR_AS_METHOD. That value is accepted as is; any other text is checked as a
                // volume.
                if (!cbInjectionVol.Text.Equals(Resources.IDS_STR_AS_METHOD))
                {
                    string enteredInjValue = cbInjectionVol.Text.Trim();
                    // Whitespace-only input trims to empty and is rejected before the sampler
                    // manager is consulted.
                    if (string.IsNullOrEmpty(enteredInjValue))
                    {
                        m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbInjectionVol, Resources.IDS_ERR_INVALID_INJVOL);
                        return false;
                    }

                    // The sampler manager judges the trimmed value and supplies the message shown
                    // on the icon; the second argument is always the empty string here.
                    valid = m_samplerManager.ValidateInjectionVolume(enteredInjValue, string.Empty, out errMessage);

                    if (!valid)
                    {
                        m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, cbInjectionVol, errMessage);
                    }
                    else
                    {
                        m_agtVoyErrorProvider.ClearIcons(cbInjectionVol);
                    }
                }
                else
                {
                    valid = true;
                    m_agtVoyErrorProvider.ClearIcons(cbInjectionVol);
                }
                return valid;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, "SampleRunControl.ValidateInjectionVolume", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "SampleRunControl::ValidateInjectionVolume");
            }
        }

        /// <summary>
        /// Validate data file name
        /// </summary>
        /// <returns></returns>
        private bool ValidateDataFileName()
        {
            TraceMe.Entry(7, "SampleRunControl.ValidateDataFileName");
            try
            {
                //  Check for invalid filename only
                if (txtSampleDataFileName.Text.Trim() == ".d")
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataFileName, Resources.IDS_STR_DATAFILE_NAMENOTVALID);
                    return false;
                }


                // Each passing step clears the icon, so a stale error disappears as soon as that
                // step passes, even if a later step sets a new one.
                m_agtVoyErrorProvider.ClearIcons(txtSampleDataFileName);

                // Empty or whitespace-only names are rejected with their own message.
                if (string.IsNullOrEmpty(txtSampleDataFileName.Text.Trim()))
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataFileName, Resources.IDS_STR_DATA_FILE_NAME_CANNOT_BE_EMPTY);
                    return false;
                }

                m_agtVoyErrorProvider.ClearIcons(txtSampleDataFileName);
                // Path.GetInvalidFileNameChars gives the characters the platform forbids in file
                // names. Any of them in the trimmed text, or a leading dot, fails the name:
                // "Sample01.d" passes, while "Run\01.d" or ".hidden" fail.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                if ((txtSampleDataFileName.Text.Trim().IndexOfAny(invalidChars) > -1) || (txtSampleDataFileName.Text.StartsWith(".")))
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataFileName,
                                                      Resources.IDS_STR_DATAFILE_NAMENOTVALID);
                    return false;
                }
                else
                {
                    m_agtVoyErrorProvider.ClearIcons(txtSampleDataFileName);
                    return true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, "SampleRunControl.ValidateDataFileName", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "SampleRunControl.ValidateDataFileName");
            }
        }

        /// <summary>
        /// This routine validates data file path
        /// </summary>
        /// <returns></returns>
        private bool ValidateDataFilePath()
        {
            TraceMe.Entry(7, "SampleRunControl.ValidateDataFilePath");
            try
            {
                // The null-or-empty test runs on the raw text. Whitespace-only input passes it and
                // is caught by the drive check after trimming.
                if (string.IsNullOrEmpty(txtSampleDataPath.Text))
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataPath, Resources.IDS_ERR_INVALID_DATA_PATH);
                    return false;
                }

                string dataPath = txtSampleDataPath.Text.Trim();

                // The trimmed path must contain ":\" somewhere. A drive-qualified path such as
                // "D:\Data" does, but a UNC path such as "\\host\share" or a relative path does
                // not.
                bool valid = dataPath.Contains(@":\");
                if (valid == false)
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataPath, Resources.IDS_ERR_INVALID_DATA_PATH);
                    return false;
                }

                // Directory.Exists also returns false when the folder cannot be accessed, so a
                // missing or unreadable folder is reported with the path inserted into
                // Err_DataFilePathDoesNotExists.
                if (!Directory.Exists(dataPath))
                {
                    m_agtVoyErrorProvider.SetErrorIcon(NotificationType.Error, txtSampleDataPath, string.Format(Resources.Err_DataFilePathDoesNotExists, dataPath));
                    return false;
                }
                // The icon is cleared only after all three checks pass.
                m_agtVoyErrorProvider.ClearIcons(txtSampleDataPath);
                return true;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(7, "SampleRunControl.ValidateDataFilePath", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "SampleRunControl.ValidateDataFilePath");
            }
        }

        /// <summary>
        /// This routine will enable/disable Sample run button based on value of the isEnable flag & Context information
        /// </summary>
        /// <param name="isEnable"></param>
        private void EnableSampleRunButton(bool isEnable)
        {
            // strSource names the method once for all three trace calls.
            string strSource = "SampleRunControl.EnableSampleRunButton";

            TraceMe.Entry(1, strSource);

            try
            {
                // The button is enabled only when the caller asks for it and m_contextInfo allows
                // "SampleRunPane.RunSample"; every other case disables it.
                if (isEnable)
                {
                    if (null != m_contextInfo)
                    {
                        // isEnable is already true inside this branch, so the permission check
                        // alone decides.
                        if ((m_contextInfo.IsAllowedAction("SampleRunPane.RunSample") == true) && (isEnable != false))
                        {
                            tsbSampleRun.Enabled = true;
                        }
                        else
                        {
                            tsbSampleRun.Enabled = false;
                        }

                    }
                    else
                    {
                        // Without context information the button stays disabled, and the missing
                        // context is traced as an error.
                        tsbSampleRun.Enabled = false;
                        TraceMe.TraceError(1, strSource, "Context information not available.");
                    }
                }
                else
                {
                    // A false flag disables the button without consulting the context, so it wins
                    // over any permission.
                    tsbSampleRun.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, strSource, ex);
                // Exceptions from the context or the button are traced, then rethrown to the
                // caller.
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strSource);
            }
        }

        /// <summary>
        /// This routine will enable/disable Stop Run button based on value of the isEnable flag & Context information
        /// </summary>
        /// <param name="isEnable"></param>
        private void EnableStopRunButton(bool isEnable)
        {
            string strSource = "SampleRunControl.EnableStopRunButton";

            TraceMe.Entry(1, strSource);

            try
            {
                // This follows the same rule as the run button, but it checks the "Console.Stop"
                // permission and controls tsbSampleStop.
                if (isEnable)
                {
                    if (null != m_contextInfo)
                    {
                        if ((m_contextInfo.IsAllowedAction("Console.Stop") == true) && (isEnable != false))
                        {
                            tsbSampleStop.Enabled = true;
                        }
                        else
                        {
                            tsbSampleStop.Enabled = false;
                        }

                    }
                    else
                    {
                        // A missing context keeps Stop disabled and logs the same error text as
                        // the run button.
                        tsbSampleStop.Enabled = false;
                        TraceMe.TraceError(1, strSource, "Context information not available.");
                    }
                }
                else
                {
                    // A false flag disables Stop regardless of context.
                    tsbSampleStop.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, strSource, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, strSource);
            }
        }
        #endregion
    }
}
