/*
 * A modal dialog that lets an administrator switch two HKLM registry flags: compliance logging
 * under a product key chosen by the first command-line argument, and TDA conversion under the
 * fixed Acq key. The constructor builds the localized help file path. The Load handler checks
 * administrator rights and compliance support, reads both current values into the check boxes, and
 * only then hooks the CheckedChanged handlers that count toggles. Ok_Click writes only the
 * settings whose counters are nonzero; enabling compliance first creates four local groups through
 * net.exe and then writes 1, while disabling writes 0. F1 opens a help topic from the .chm file
 * when that file exists.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SystemConfiguration
{
    using System;
    using System.Windows.Forms;
    using System.IO;
    using System.Diagnostics;
    using Microsoft.Win32;
    using System.Security.Principal;     // For 'WindowsIdentity'
    using SyvaTiaTrace;
    using System.Globalization;
    using ISyvaTiaSystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
    using SyvaTiaSystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

    public partial class SystemConfiguration : Form
    {
        #region Member Fields

        /// <summary>
        /// Major OS version number, copied from Environment.OSVersion by the Load handler.
        /// </summary>
        private int _OsVersion;
        /// <summary>
        /// HKLM-relative path of the product key that holds the Setup, ComplianceSupported and
        /// compliance values; it is built in the Load handler, so it stays null until the form
        /// loads.
        /// </summary>
        private String _baseSoftwareRegKey;
        /// <summary>
        /// Counts CheckedChanged events on the compliance box rather than holding a boolean:
        /// toggling on then off gives 2, which Ok_Click still treats as changed, and it then writes
        /// the box's current state.
        /// </summary>
        private int _complianceChangedFlag;
        /// <summary>
        /// Same toggle counter for the TDA box, tested the same way by Ok_Click.
        /// </summary>
        private int _tdaChangedFlag;
        /// <summary>
        /// Acquisition home returned by the helper; it stays empty if the constructor's try block
        /// fails before this assignment.
        /// </summary>
        private string _installHome = String.Empty;
        /// <summary>
        /// Full path of the help file opened on F1; if construction fails it stays empty or ends at
        /// the help folder, and File.Exists then reports it missing.
        /// </summary>
        private string _helpFilePath = String.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Any failure while building the controls or the help path is shown in a message box and
        /// swallowed, so the form object is still returned and passed to Application.Run.
        /// </summary>
        public SystemConfiguration()
        {
            try
            {
                this.InitializeComponent();

                //Get Acq home
                ISyvaTiaSystemHelper sysHelper = new SyvaTiaSystemHelper();
                _installHome = sysHelper.GetAcqHome();
                // The trailing backslash makes this the help folder, to which the language folder
                // and file name are appended below.
                _helpFilePath = Path.Combine(_installHome, @"help\");

                //Get current UI language
                string lang = "enu";
                // The installed UI culture of the OS replaces the initial value, so the folder
                // follows the OS install language rather than the current thread's culture.
                lang = System.Globalization.CultureInfo.InstalledUICulture.Name;

                //build help file name
                _helpFilePath = Path.Combine(_helpFilePath, lang);
                // Example: a home of C:\X with an en-US installed UI culture gives
                // C:\X\help\en-US\acq.chm.
                _helpFilePath = Path.Combine(_helpFilePath, "acq.chm");
            }
            catch (Exception)
            {
                // This can run even when InitializeComponent itself failed, so the message may
                // appear before any window is shown.
                MessageBox.Show(
                    Properties.Resources.IDS_COMPLIANCE_INITIALIZATION_FAILED,
                    Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Eventhandlers

        /// <summary>
        /// This function serves as an event handler for the form load event
        /// </summary>
        /// <param name="sender">The object that is the trigger for the event</param>
        /// <param name="e">Event arguments</param>
        private void SystemConfiguration_Load(object sender, EventArgs e)
        {
            String methodName = "SystemConfiguration.SystemConfiguration_Load";

            // Entry and the Exit in the finally block bracket the handler in the trace, including
            // the early-return path.
            TraceMe.Entry(TraceMe.TR_INTERMEDIATE, methodName);

            try
            {
                // Get the command line arguments
                string[] commandLineArgList = Environment.GetCommandLineArgs();
                OperatingSystem os = Environment.OSVersion;
                _OsVersion = os.Version.Major;

                // The path is rebuilt from the fixed base on every load; GetCommandLineArgs puts
                // the executable path at index 0, so index 1 is the first real argument.
                _baseSoftwareRegKey = "SOFTWARE\\Agilent\\MassHunter\\Workstation";

                if (commandLineArgList.Length > 1)
                {
                    // Path.Combine joins with a backslash, so an argument X selects
                    // SOFTWARE\Agilent\MassHunter\Workstation\X under HKLM.
                    _baseSoftwareRegKey = Path.Combine(_baseSoftwareRegKey, commandLineArgList[1]);
                }
                else
                {
                    // Without an argument, the product subkey name comes from the resources.
                    _baseSoftwareRegKey = Path.Combine(_baseSoftwareRegKey, Properties.Resources.IDS_DEFAULT_SOFTWARE);
                }

                // Every registry read and write in this class targets HKLM, so a user who is not
                // an administrator is turned away before any value is shown.
                if (this.IsAnAdministrator())
                {
                    // IsComplianceSupported throws on a non-numeric Setup value; that exception
                    // lands in this handler's catch block and the form stays open.
                    if (this.IsComplianceSupported())
                    {
                        if (this.IsComplianceEnabled())
                        {
                            this.checkComplianceEnabler.Checked = true;
                        }
                        else
                        {
                            this.checkComplianceEnabler.Checked = false;
                        }
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.IDS_COMPLIANCE_NOTSUPPORTED,
                                        Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                        // When compliance is unsupported, the box is unchecked and disabled, so
                        // the user cannot toggle it and its counter stays zero.
                        this.checkComplianceEnabler.Checked = this.checkComplianceEnabler.Enabled = false;
                    }
                }
                else
                {
                    MessageBox.Show(Properties.Resources.IDS_NO_ADMIN_RIGHTS,
                                    Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                    // Closing here skips the TDA read and the handler hookup below; the finally
                    // block still traces the exit.
                    this.Close();
                    return;
                }

                // TDA state is read from its fixed key, whatever product argument was given.
                if (this.IsTDAEnabled())
                {
                    this.checkTDAEnabler.Checked = true;
                }
                else
                {
                    this.checkTDAEnabler.Checked = false;
                }

                // The handlers are attached only after the initial Checked values are set, so
                // loading the current state does not count as a user change; attaching them
                // earlier would make OK write both settings every time.
                this.checkComplianceEnabler.CheckedChanged += new EventHandler(checkComplianceEnabler_CheckedChanged);
                this.checkTDAEnabler.CheckedChanged += new EventHandler(checkTDAEnabler_CheckedChanged);
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_IMPORTANT, methodName, ex);
                // After an exception the dialog stays open, and if it happened before the handlers
                // were attached, later toggles are not counted and OK reports the configuration
                // unchanged.
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_INTERMEDIATE, methodName);
            }
        }

        /// <summary>
        /// This function serves as an event handler for the OK button click event
        /// </summary>
        /// <param name="sender">The object that is the trigger for the event</param>
        /// <param name="e">Event arguments</param>
        private void Ok_Click(object sender, EventArgs e)
        {
            String methodName = "SystemConfiguration.Ok_Click";

            TraceMe.Entry(TraceMe.TR_IMPORTANT, methodName);

            try
            {
                // Both counters are zero when neither box was toggled, or when the handlers were
                // never attached; nothing is written in that case.
                if ((_complianceChangedFlag == 0) && (_tdaChangedFlag == 0))
                {
                    MessageBox.Show(this, Properties.Resources.ConfigurationUnchanged,
                                           Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Information);
                    this.Close();
                    return;
                }
                // Compliance is applied before TDA; if it throws, the TDA write is skipped, the
                // error is shown and the dialog stays open.
                if (_complianceChangedFlag != 0)
                {
                    if (this.checkComplianceEnabler.Checked)
                    {
                        // The bool results of the enable and disable calls are not inspected; a
                        // failure shows up only as an exception.
                        this.EnableCompliance();
                    }
                    else
                    {
                        this.DisableCompliance();
                    }
                }

                if (_tdaChangedFlag != 0)
                {
                    if (this.checkTDAEnabler.Checked)
                    {
                        this.EnableTDA();
                    }
                    else
                    {
                        this.DisableTDA();
                    }
                }

                // Reached only after every requested write returned without throwing.
                MessageBox.Show(this, Properties.Resources.IDS_RESTART_ENGINE_MESSAGE,
                                       Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Information);

                this.Close();
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_IMPORTANT, methodName, ex);
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_IMPORTANT, methodName);
            }
        }

        /// <summary>
        /// This function will check whether the compliance 
        /// is enabled or not.If enabled the compliance logging is 
        /// automatically done by the acquision software
        /// </summary>
        /// <returns>returns true if enabled else returns false</returns>
        private bool IsComplianceEnabled()
        {
            bool result = false;
            try
            {
                // CheckIfSubkeyExist matches the resource-named value case-insensitively before it
                // is read.
                if (this.CheckIfSubkeyExist(_baseSoftwareRegKey, Properties.Resources.IDS_COMPLIANCE_ON))
                {
                    string res = this.GetValueFromRegistry(_baseSoftwareRegKey, Properties.Resources.IDS_COMPLIANCE_ON);
                    if (!String.IsNullOrEmpty(res))
                    {
                        int nRes = 0;
                        // A DWORD value reads back as its decimal text, and text that fails to
                        // parse leaves nRes at 0; for example "1" gives true, while "0", "-1" or
                        // "abc" give false.
                        Int32.TryParse(res, NumberStyles.Any, null, out nRes);
                        result = nRes > 0;
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// check whether td analysis is enabled
        /// </summary>
        /// <returns></returns>
        private bool IsTDAEnabled()
        {
            bool result = false;
            try
            {
                // Uses the fixed Acq key, the same path that DisableTDA and
                // CreateTDAConversionRegKey write to.
                if (this.CheckIfSubkeyExist("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "TDAConversion"))
                {
                    string res = this.GetValueFromRegistry("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq", "TDAConversion");
                    if (!String.IsNullOrEmpty(res))
                    {
                        int nRes = 0;
                        Int32.TryParse(res, NumberStyles.Any, null, out nRes);
                        // As with compliance, only a value that parses to a positive number counts
                        // as enabled.
                        result = nRes > 0;
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_IMPORTANT, "SystemConfiguration.IsTDAEnabled", ex);
                throw;
            }

            return result;
        }

        /// <summary>
        /// This function will enable the compliance
        /// </summary>
        private bool EnableCompliance()
        {
            String methodName = "SystemConfiguration.EnableCompliance";

            TraceMe.Entry(TraceMe.TR_IMPORTANT, methodName);

            bool result = false;
            try
            {
                //Create Windows Local Group on the local system.
                if (this.CreateWindowsLocalGroups())
                {
                    // The registry value is written only after the group step returns true;
                    // CreateWindowsLocalGroups either returns true or throws, so either result is
                    // true or an exception reaches Ok_Click.
                    if (this.CreateComplianceOnRegKey())
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_IMPORTANT, methodName, ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_IMPORTANT, methodName);
            }
        }

        /// <summary>
        /// This function will enable the Tda conversion
        /// </summary>
        /// <returns></returns>
        private bool EnableTDA()
        {
            bool result = false;
            try
            {
                // The result mirrors CreateTDAConversionRegKey, which either returns true or
                // throws.
                if (this.CreateTDAConversionRegKey())
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                throw;
            }
            return result;
        }

        /// <summary>
        ///  This function will disable the Tda conversion
        /// </summary>
        /// <returns></returns>
        private bool DisableTDA()
        {
            RegistryKey setupKey = null;
            bool result = false;
            try
            {
                setupKey = Registry.LocalMachine;

                // CreateSubKey opens the key writable, creating it if it is absent; the value is
                // set to 0 rather than deleted, and IsTDAEnabled reads 0 as disabled.
                setupKey = setupKey.CreateSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq");
                setupKey.SetValue("TDAConversion", 0, RegistryValueKind.DWord);
                result = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (setupKey != null)
                {
                    setupKey.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Despite the parameter name, subKey is compared with the value names of registryKey under
        /// HKLM, ignoring case; a missing key gives false rather than an exception.
        /// </summary>
        private bool CheckIfSubkeyExist(string registryKey, string subKey)
        {
            bool result = false;
            RegistryKey currentKey;
            RegistryKey wossoftKey = null;
            currentKey = Registry.LocalMachine;
            try
            {
                // OpenSubKey opens the key read-only and returns null when the key does not exist.
                wossoftKey = currentKey.OpenSubKey(registryKey);
                if (wossoftKey == null)
                {
                    return false;
                }
                String[] valueNames = wossoftKey.GetValueNames();

                foreach (String valueName in valueNames)
                {
                    if (String.Equals(valueName, subKey, StringComparison.OrdinalIgnoreCase))
                    {
                        result = true;
                        break;
                    }
                }

                return result;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Closes the opened key on both the found and the not-found paths; HKLM itself is
                // not closed here.
                if (wossoftKey != null)
                {
                    wossoftKey.Close();
                }
            }
        }
        /// <summary>
        /// This function will disable the compliance
        /// </summary>
        private bool DisableCompliance()
        {
            RegistryKey setupKey = null;
            bool result = false;
            try
            {
                setupKey = Registry.LocalMachine;

                // Writes DWORD 0 under the product key, creating the key if needed; the local
                // groups created by EnableCompliance are left in place.
                setupKey = setupKey.CreateSubKey(_baseSoftwareRegKey);
                setupKey.SetValue(Properties.Resources.IDS_COMPLIANCE_ON, 0, RegistryValueKind.DWord);
                result = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (setupKey != null)
                {
                    setupKey.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// This function checks whether the current user has got Administrator permissions
        /// to install ENable compliance tool
        /// </summary>
        /// <returns></returns>
        private bool IsAnAdministrator()
        {
            // Checks membership of the built-in Administrators role for the Windows identity of
            // the running process.
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// The Function checks whether the compliance is supported on the software
        /// and returns true or false based on the output
        /// </summary>
        /// <returns></returns>
        private bool IsComplianceSupported()
        {
            bool result = false;

            try
            {
                // There are two gates: the Setup value must be exactly 1, and ComplianceSupported
                // must parse to a positive number. For example, Setup 1 with ComplianceSupported 1
                // gives true, while Setup 2 gives false whatever else is set.
                if (this.CheckIfSubkeyExist(_baseSoftwareRegKey, "Setup"))
                {
                    string id = this.GetValueFromRegistry(_baseSoftwareRegKey, "Setup");
                    int val = 0;
                    if (!String.IsNullOrEmpty(id))
                    {
                        // Unlike the TryParse calls, Convert.ToInt32 throws on non-numeric or
                        // out-of-range text such as "yes", and the exception propagates to the
                        // Load handler.
                        val = Convert.ToInt32(id);
                        if (val.Equals(1))
                        {
                            id = String.Empty;
                            if (this.CheckIfSubkeyExist(_baseSoftwareRegKey, "ComplianceSupported"))
                            {
                                id = this.GetValueFromRegistry(_baseSoftwareRegKey, "ComplianceSupported");
                                val = 0;
                                if (!String.IsNullOrEmpty(id))
                                {
                                    Int32.TryParse(id, NumberStyles.Any, null, out val);
                                    result = val > 0;
                                }
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return result;

        }

        /// <summary>
        /// returns the value of the index in the registry
        /// </summary>
        /// <param name="registryKey"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private string GetValueFromRegistry(string registryKey, string name)
        {
            String methodName = "SystemConfiguration.GetValueFromRegistry";

            TraceMe.Entry(TraceMe.TR_IMPORTANT, methodName);

            RegistryKey currentKey;
            RegistryKey wossoftKey = null;
            // A missing key and a missing value both give an empty string, which every caller
            // treats as not enabled.
            string result = String.Empty;

            try
            {
                currentKey = Registry.LocalMachine;
                wossoftKey = currentKey.OpenSubKey(registryKey);
                if (wossoftKey != null)
                {
                    // The ?? turns a null GetValue result into an empty string before ToString,
                    // and a DWORD becomes its decimal text.
                    result = (wossoftKey.GetValue(name) ?? String.Empty).ToString();
                }
                return result;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_IMPORTANT, "", ex);
                throw;
            }
            finally
            {
                if (wossoftKey != null)
                {
                    wossoftKey.Close();
                }
                TraceMe.Exit(TraceMe.TR_IMPORTANT, methodName);
            }
        }


        /// <summary>
        /// This function will create the Registry entry 
        /// in the registry which will enable the TDA conversion
        /// </summary>
        /// <returns></returns>
        private bool CreateTDAConversionRegKey()
        {
            bool result = false;
            RegistryKey setupKey = null;
            try
            {
                // The value goes under the key IsTDAEnabled reads it from.
                setupKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Agilent\\MassHunter\\Workstation\\Acq");
                // Writes DWORD 1, which IsTDAEnabled reads back as a positive number and so as
                // enabled.
                setupKey.SetValue("TDAConversion", 1, RegistryValueKind.DWord);
                result = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (setupKey != null)
                {
                    setupKey.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// This function will create the Registry entry 
        /// in the registry which will enable the tooll to create
        /// the Compliance log DB files
        /// </summary>
        /// <returns></returns>
        private bool CreateComplianceOnRegKey()
        {
            bool result = false;
            RegistryKey setupKey = null;
            try
            {
                setupKey = Registry.LocalMachine.CreateSubKey(_baseSoftwareRegKey);
                // The value name is the same resource string that IsComplianceEnabled and
                // DisableCompliance use, so all three act on one value.
                setupKey.SetValue(Properties.Resources.IDS_COMPLIANCE_ON, 1, RegistryValueKind.DWord);
                result = true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (setupKey != null)
                {
                    setupKey.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// This function will create the Windows Local groups 
        /// Acq_Operator
        /// Acq_Chemist
        /// Acq_Manager
        /// Acq_NoPrivileges
        /// </summary>
        /// <returns></returns>
        private bool CreateWindowsLocalGroups()
        {
            String strGrpName, strGrpDesc;
            bool result = false;
            try
            {
                // The four groups are created in a fixed order, each from a resource name and
                // description pair.
                strGrpName = Properties.Resources.IDS_GRP_NAME_ACQ_OPERATOR;
                strGrpDesc = Properties.Resources.IDS_GRP_DESC_ACQ_OPERATOR;

                this.CreateGroup(strGrpName, strGrpDesc);

                strGrpName = Properties.Resources.IDS_GRP_NAME_ACQ_CHEMIST;
                strGrpDesc = Properties.Resources.IDS_GRP_DESC_ACQ_CHEMIST;

                this.CreateGroup(strGrpName, strGrpDesc);

                strGrpName = Properties.Resources.IDS_GRP_NAME_ACQ_MANAGER;
                strGrpDesc = Properties.Resources.IDS_GRP_DESC_ACQ_MANAGER;

                this.CreateGroup(strGrpName, strGrpDesc);

                strGrpName = Properties.Resources.GroupName_NoPrivileges;
                strGrpDesc = Properties.Resources.GroupDesc_NoPrivileges;

                this.CreateGroup(strGrpName, strGrpDesc);

                // CreateGroup reports no failure, so result becomes true once all four calls have
                // returned.
                result = true;
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// This function will create the Windows groups in the local
        /// system, given the group name and Description
        /// </summary>
        /// <param name="strGrpName"></param>
        /// <param name="strGrpDesc"></param>
        private void CreateGroup(string strGrpName, string strGrpDesc)
        {
            string script = "net.exe";
            // The first net.exe command creates the group with its description as the comment; a
            // name such as A"B is passed as "A'B" inside the quotes.
            string arguments = "LOCALGROUP \"" + StripQuotes(strGrpName) + "\" /add /COMMENT:\"" + StripQuotes(strGrpDesc) + "\"";
            this.RunProcess(script, arguments);
            // The second command adds the new group as a member of the local Power Users group;
            // RunProcess does not read exit codes, so an existing group or a failed add does not
            // stop the remaining calls.
            arguments = "LOCALGROUP \"Power Users\" \"" + StripQuotes(strGrpName) + "\" /add";
            this.RunProcess(script, arguments);
        }

        /// <summary>
        /// Keeps a value from breaking out of its quoted command line argument
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string StripQuotes(string value)
        {
            // Every double quote becomes a single quote and null becomes empty; for example He
            // said "hi" becomes He said 'hi'.
            return value == null ? String.Empty : value.Replace("\"", "'");
        }

        /// <summary>
        /// This Function is used to run the windows executables with the required arguments
        /// </summary>
        /// <param name="cmdName"></param>
        /// <param name="cmdArguments"></param>
        private void RunProcess(string cmdName, string cmdArguments)
        {
            Process proc = new Process();
            ProcessStartInfo procStrInfo = new ProcessStartInfo();
            try
            {
                // The window is hidden, and WaitForExit blocks the UI thread until net.exe
                // finishes, so the second command in CreateGroup runs after the first has ended.
                procStrInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procStrInfo.FileName = cmdName;
                procStrInfo.Arguments = cmdArguments;
                proc.StartInfo = procStrInfo;
                proc.Start();
                proc.WaitForExit();
            }
            catch (Exception ex)
            {
                // A start failure, for example when net.exe cannot be found, is shown and
                // swallowed, so the callers continue and still return true.
                MessageBox.Show(ex.Message, Properties.Resources.IDS_CAPTION_COMPLIANCE_ENABLER,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                procStrInfo = null;
                proc = null;
            }
        }


        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Cancel also carries DialogResult.Cancel and is the form's CancelButton, so pressing
            // Esc ends here too.
            this.Close();
        }

        /// <summary>
        /// Shows the F1 help topic of this dialog when the user presses F1.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // ProcessCmdKey sees the key before the focused control does; returning true marks
                // F1 as handled, so it goes no further.
                if (keyData == Keys.F1)
                {
                    String helpID = String.Empty;

                    // A missing file, including an empty path left by a failed constructor, shows
                    // this message instead of calling Help.
                    if (!File.Exists(_helpFilePath))
                    {
                        MessageBox.Show(Properties.Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);

                        return true;
                    }

                    // The long constant 57130 becomes the string "57130", which is passed as a
                    // topic id into the .chm file.
                    helpID = SystemConfigurationHelpID.SYSTEM_CONFIGURATION.ToString();

                    Help.ShowHelp(this, _helpFilePath, HelpNavigator.TopicId, helpID);

                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Other keys, and F1 when the block above threw, fall through to the default handling.
            return base.ProcessCmdKey(ref msg, keyData);
        } // ProcessCmdKey

        #endregion

        /// <summary>
        /// Counts every toggle after the handler is attached, programmatic ones included; Ok_Click
        /// only tests whether the count is nonzero.
        /// </summary>
        private void checkComplianceEnabler_CheckedChanged(object sender, EventArgs e)
        {
            this._complianceChangedFlag++;
        }

        /// <summary>
        /// Same counting rule for the TDA box.
        /// </summary>
        private void checkTDAEnabler_CheckedChanged(object sender, EventArgs e)
        {
            this._tdaChangedFlag++;
        }
    }
}
