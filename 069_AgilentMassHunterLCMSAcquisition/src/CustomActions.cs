/*
 * Installer helper that reads an install folder and a customer folder from the raw command line,
 * then rewrites RCDriver.config so that its logging listener file paths point into the customer
 * folder. ProcessCmdParameters finds both options with regexes and passes the two matched
 * fragments to UpdateRCConfig. UpdateRCConfig strips each option prefix and its quotes, checks
 * that both folders exist, replaces the [CustomerHome] token in matching listener fileName
 * attributes, and saves the file. Failures are written through Logger rather than shown to the
 * user. Errors inside UpdateRCConfig are logged and rethrown, so its caller logs them a second
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.IO;

namespace Agilent.MassHunter.LCMS.Acquisition.InstallationCustomActions
{
    /// <summary>
    /// Shared constants: the config file location relative to the install folder, the XPath and
    /// attribute that hold log file paths, the placeholder token, and the long and short option
    /// prefixes, which are compared case-insensitively.
    /// </summary>
    public static class Globals
    {
        public const string RCCONFIG_FILEPATH = @"Bin\RCDriver.config";           //Relative path of config file
        /// <summary>
        /// Each // step matches at any depth, so add elements nested anywhere below listeners are
        /// selected.
        /// </summary>
        public const string RCCONFIG_FILENODE_XPATH = "configuration//loggingConfiguration//listeners//add";
        public const string RCCONFIG_CUSTOMERHOME = "[CustomerHome]";
        public const string RCCONFIG_FILENAME_ATTRIBUTE = "fileName";

        //Command line parameters constants
        public const string PARAM_INSTALLHOME = "/InstallHome=";
        public const string PARAM_CUSTOMERHOME = "/CustomerHome=";
        public const string PARAM_INSTALLHOMESHORT = "/I=";
        public const string PARAM_CUSTOMERHOMESHORT = "/C=";
    }

    public class CustomActions
    {
        public void ProcessCmdParameters(string commandLine)
        {
            string location = "CustomActions.ProcessCmdParameters";
            string[] matchcommands = new string[2];
            try
            {

                // The match keeps the opening quote but stops before the closing one, so
                // /I="C:\Inst" yields /I="C:\Inst, and an unquoted value does not match at all.
                // With IgnoreCase set, the /i alternative also accepts /I.
                Regex regexInstallHome = new Regex(@"(/i|/InstallHome)=""[^""\r\n]*", RegexOptions.IgnoreCase);
                Regex regexCustomerHome = new Regex(@"(/C|/CustomerHome)=""[^""\r\n]*", RegexOptions.IgnoreCase);

                Match matchInstallHome = regexInstallHome.Match(commandLine);
                Match matchCustomerHome = regexCustomerHome.Match(commandLine);


                // Both options are required. If either is missing, the config is left untouched,
                // and the failed match appears in the log as an empty string.
                if (matchInstallHome.Success && matchCustomerHome.Success)
                {
                    matchcommands[0] = matchInstallHome.ToString();
                    matchcommands[1] = matchCustomerHome.ToString();
                    // The order in the array does not matter, because UpdateRCConfig identifies
                    // each entry by its prefix.
                    UpdateRCConfig(matchcommands);
                }
                else
                {
                    string mssg = string.Format("{0}: Match strings null or empty: InstallHome= '{1}', CustomerHome= '{2}'", location, matchInstallHome.ToString(), matchCustomerHome.ToString());
                    Logger.LogErrorMessage(mssg);
                }
            }
            catch (Exception e)
            {
                // This handler also receives exceptions that UpdateRCConfig rethrows after logging
                // them.
                Logger.LogErrorMessage(e.ToString());
            }
        }

        private void UpdateRCConfig(string[] processedparams)
        {
            string location = "CustomActions.UpdateRCConfig";
            try
            {
                //Fetch the values after the "/InstallHome="
                string InstallHome = processedparams.Where(a => !string.IsNullOrEmpty(a)).Select(a => new { Cmd = a, Type = new { Verbose = a.Trim(), IsExpanded = a.StartsWith(Globals.PARAM_INSTALLHOME, StringComparison.OrdinalIgnoreCase), IsShort = a.StartsWith(Globals.PARAM_INSTALLHOMESHORT, StringComparison.OrdinalIgnoreCase) } }).Where(a => a.Type.IsExpanded || a.Type.IsShort).Select(a => (a.Type.IsExpanded ? a.Cmd.Remove(0, Globals.PARAM_INSTALLHOME.Length) : a.Cmd.Remove(0, Globals.PARAM_INSTALLHOMESHORT.Length)).Replace("\"", "")).FirstOrDefault();
                // Example: /I="C:\Inst loses the 3-character /I= prefix and then its quote,
                // leaving C:\Inst. This Replace then drops any '=' still left in the value.
                InstallHome = InstallHome.Replace("=", "");

                //Fetch the values after the "/CustomerHome="
                string CustomerHome = processedparams.Where(a => !string.IsNullOrEmpty(a)).Select(a => new { Cmd = a, Type = new { Verbose = a.Trim(), IsExpanded = a.StartsWith(Globals.PARAM_CUSTOMERHOME, StringComparison.OrdinalIgnoreCase), IsShort = a.StartsWith(Globals.PARAM_CUSTOMERHOMESHORT, StringComparison.OrdinalIgnoreCase) } }).Where(a => a.Type.IsExpanded || a.Type.IsShort).Select(a => (a.Type.IsExpanded ? a.Cmd.Remove(0, Globals.PARAM_CUSTOMERHOME.Length) : a.Cmd.Remove(0, Globals.PARAM_CUSTOMERHOMESHORT.Length)).Replace("\"", "")).FirstOrDefault();
                CustomerHome = CustomerHome.Replace("=", "");

                // An empty value such as /C="" stops processing here, after the log records which
                // of the two values is empty.
                if (string.IsNullOrEmpty(InstallHome) || string.IsNullOrEmpty(CustomerHome))
                {
                    string mssg = "";
                    if (string.IsNullOrEmpty(InstallHome) && string.IsNullOrEmpty(CustomerHome))
                    {
                        mssg = "installHome and customerHome";
                    }
                    else if (string.IsNullOrEmpty(InstallHome))
                    {
                        mssg = "installHome";
                    }
                    else
                    {
                        mssg = "customerHome";
                    }

                    mssg = string.Format("{0}: {1} String(s) null or empty", location, mssg);
                    Logger.LogErrorMessage(mssg);
                    return;
                }

                if (Directory.Exists(InstallHome) && Directory.Exists(CustomerHome))
                {
                    bool updated = false;

                    //Build the complete path to the Rcconfig file
                    string rcconfigFile = Path.Combine(InstallHome, Globals.RCCONFIG_FILEPATH);
                    XmlDocument doc = new XmlDocument();
                    // Setting the resolver to null means no external DTDs or entities are fetched
                    // while the config is parsed.
                    doc.XmlResolver = null;
                    if (File.Exists(rcconfigFile))
                    {
                        doc.Load(rcconfigFile);

                        XmlNodeList node = doc.SelectNodes(Globals.RCCONFIG_FILENODE_XPATH);

                        foreach (XmlNode child in node)
                        {
                            // Only listeners whose fileName contains the [CustomerHome] token are
                            // changed. Once the token is replaced it is gone, so a second run
                            // finds no match and leaves the file unsaved.
                            if (child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE] != null && child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE].Value.Contains(Globals.RCCONFIG_CUSTOMERHOME))
                            {
                                child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE].Value = child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE].Value.Replace(Globals.RCCONFIG_CUSTOMERHOME, CustomerHome);
                                // GetFullPath normalizes the combined path. For example,
                                // CustomerHome D:\Data and fileName [CustomerHome]\Logs\rc.log
                                // give D:\Data\Logs\rc.log, and a relative result would be
                                // resolved against the current directory.
                                child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE].Value = Path.GetFullPath(child.Attributes[Globals.RCCONFIG_FILENAME_ATTRIBUTE].Value);
                                updated = true;
                            }
                        }
                        //Save the document with modified values
                        if (updated)
                        {
                            // Clearing attributes such as read-only lets Save overwrite the
                            // existing file.
                            File.SetAttributes(rcconfigFile, FileAttributes.Normal);
                            doc.Save(rcconfigFile);
                        }
                    }
                    else
                    {
                        // The message names the install folder, not the full config path.
                        string mssg = string.Format("{0}: RCDriver config file not found at {1}", location, InstallHome.ToString());
                        Logger.LogErrorMessage(mssg);
                    }
                }
                else
                {
                    // Builds the log text naming whichever folder or folders are missing.
                    string faultyDir = "";
                    if (!Directory.Exists(InstallHome) && !Directory.Exists(CustomerHome))
                    {
                        faultyDir = InstallHome + " and " + CustomerHome;
                    }
                    else if (!Directory.Exists(InstallHome))
                    {
                        faultyDir = InstallHome;
                    }
                    else
                    {
                        faultyDir = CustomerHome;
                    }
                    string mssg = string.Format("{0}: {1} Directory doesn't exists", location, faultyDir);
                    Logger.LogErrorMessage(mssg);
                }
            }
            catch (Exception e)
            {
                Logger.LogErrorMessage(e.ToString());
                // Rethrowing after logging lets ProcessCmdParameters see the failure as well.
                throw;
            }
        }
    }
}
