/*
 * Static helpers for the instrument configuration tool: host-name and IPv4 resolution through DNS,
 * appending a line to the Windows hosts file, message boxes with fixed captions, and a check for
 * listed processes that are running. ValidateIP normalises a host or address through GetIPAddress.
 * AppendHOSTSEntry uses the reverse lookup in GetHostByAddress to decide whether a new hosts line
 * is needed. Most helpers trace entry and exit and report failures through return values, out
 * parameters or message boxes, while AreProcessesRunning rethrows.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Configuration;
using System.Diagnostics;
using System.Linq;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    class InstrCfgUtils
    {
        const string APPNAME = "Instrument Configuration";
        const string HLP_INSTR_CONFIG_INSTR_DETAILS = "56160";
        const string INSTR_CONFIG_TRACEKEY = "InstrCfg";

        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private InstrCfgUtils()
        {
            TraceMe.TR_SET_MODULE(INSTR_CONFIG_TRACEKEY);
            TraceMe.Entry(1, "InstrCfgUtils::InstrCfgUtils");
            TraceMe.Exit(1, "InstrCfgUtils::InstrCfgUtils");
        }

        /// <summary>
        /// Address is replaced by the first resolved address, of whichever family comes first, even
        /// when no alias follows. The first alias is returned, or "" when there is none or the
        /// lookup throws.
        /// </summary>
        public static string GetHostNameFromIP(ref string Address)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetHostNameFromIP");
            try
            {
                IPHostEntry ihostEntry;
                ihostEntry = Dns.GetHostEntry(Address);
                if (ihostEntry != null)
                {
                    if (ihostEntry.AddressList != null && ihostEntry.AddressList.GetLength(0) > 0)
                        Address = ihostEntry.AddressList[0].ToString();

                    string[] aliases = ihostEntry.Aliases;
                    if (aliases != null && aliases.GetLength(0) > 0)
                    {
                        TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Host Name is:- " + aliases[0].ToString());
                        return aliases[0].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                TraceMe.Entry(TraceMe.TR_FUNCTION, "Exception:- " + ex.Message);
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetHostNameFromIP");
            }

            return "";
        }

        public static string GetIPAddress(string HostNameOrAddress, out string ErrMessage)
        {
            ErrMessage = "";

            TraceMe.Entry(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetIPAddress");
            try
            {

                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetIPAddress", "Original IP is " + HostNameOrAddress);

                IPAddress ipAdd = System.Net.Dns.GetHostAddresses(HostNameOrAddress).FirstOrDefault(addr => addr.AddressFamily.Equals(System.Net.Sockets.AddressFamily.InterNetwork));
                if (ipAdd != null)
                {
                    TraceMe.TracePrint(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetIPAddress", "Resolved IP address = " + ipAdd.ToString());
                    return ipAdd.ToString();
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetIPAddress", "Exception:- " + ex.Message);
                ErrMessage = ex.Message;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetIPAddress");
            }

            return "";
        }

        /// <summary>
        /// True when a reverse DNS lookup of IP succeeds. Only SocketException is caught, so a
        /// malformed or null IP throws a different exception that reaches the caller.
        /// </summary>
        public static bool GetHostByAddress(string IP)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetHostByAddress");
            try
            {
                Dns.GetHostByAddress(IP);
                return true;
            }
            catch (SocketException ex)
            {
                TraceMe.Entry(TraceMe.TR_FUNCTION, "Exception:- " + ex.Message);
                return false;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::GetHostByAddress");
            }

        }

        /// <summary>
        /// Blank or whitespace input becomes "localhost", and on success Address is overwritten
        /// with the dotted IPv4 form. On failure errMessage is the lookup message plus " : " and
        /// the trimmed input, e.g. " : myhost" when resolution found no IPv4 address without
        /// throwing. A null Address throws at Trim.
        /// </summary>
        public static bool ValidateIP(ref string Address, out string errMessage)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "InstrCfgUtils::ValidateIP");

            errMessage = "";
            string _IP = "";

            Address = Address.Trim();
            if (Address == "")
                Address = "localhost";

            _IP = GetIPAddress(Address, out errMessage).Trim();
            if (_IP == "")
            {
                errMessage = errMessage + " : " + Address;
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Error:- " + errMessage);
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::ValidateIP");
                return false;
            }

            TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "IP:-" + _IP);
            TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::ValidateIP");
            Address = _IP;
            return true;
        }

        public static void AppendHOSTSEntry(string strIP, string strDeviceName, string strReserved)
        {
            TraceMe.Entry(TraceMe.TR_FUNCTION, "InstrCfgUtils::AppendHOSTSEntry");

            bool bIsPresent = GetHostByAddress(strIP);
            if (true == bIsPresent)
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::AppendHOSTSEntry");
                return;     //- Do not make an entry
            }


            //***** append an entry in hosts *****
            string filename = "";
            try
            {
                string HostsEntry;
                HostsEntry = strIP + "   " + strDeviceName + strIP + strReserved + "   #Added by Instrument Configuration " + DateTime.Now.ToString();

                filename = System.Environment.SystemDirectory + "\\drivers\\etc\\HOSTS";

                if ( System.IO.File.Exists(filename) )
                {
                    using( StreamWriter sw = System.IO.File.AppendText(filename))
                    {
                        // The blank line keeps the new entry from being joined to a last line that
                        // has no trailing newline.
                        sw.WriteLine();
                        sw.WriteLine(HostsEntry);
                        sw.Flush();
                        sw.Close();
                    }
                }
                else
                {
                    WarnMsgBox("Unable to append entry to " + filename);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TR_FUNCTION, "", "Exception:- " + ex.Message);

                WarnMsgBox("Unable to append entry to " + filename + "\n\n" + ex.Message);
            }
            finally 
            {
                TraceMe.Exit(TraceMe.TR_FUNCTION, "InstrCfgUtils::AppendHOSTSEntry");
            }
        }

        /// <summary>
        /// This box differs from the three below only in its caption. Those three share APPNAME and
        /// differ only by icon.
        /// </summary>
        public static void DebugMsgBox(string text)
        {
            MessageBox.Show(text,
                        ("Instrument Configuration ---- DEBUG ---- "),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void WarnMsgBox(string text)
        {
            MessageBox.Show(text,
                        (APPNAME),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void InfoMsgBox(string text)
        {
            MessageBox.Show(text,
                        (APPNAME),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void ErrorMsgBox(string text)
        {
            MessageBox.Show(text,
                        (APPNAME),
                        MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Reads the '|'-separated CheckRunningExecutables app setting and returns true as soon as
        /// any listed name has a running process. A missing or empty setting returns false. Lookup
        /// errors are traced and rethrown.
        /// </summary>
        public static bool AreProcessesRunning()
        {
            string methodName = "InstrCfgUtils.AreProcessesRunning";
            TraceMe.Entry(TraceMe.TR_NOTIFY, methodName);
            try
            {
                string applicationProcesses = ConfigurationManager.AppSettings["CheckRunningExecutables"];
                if (string.IsNullOrEmpty(applicationProcesses))
                    return false;

                string[] processes = applicationProcesses.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string process in processes)
                {
                    // get only process name (remove extension if present)
                    string processName = (Path.HasExtension(process))
                                                    ? Path.GetFileNameWithoutExtension(process)
                                                    : process;

                    // GetProcessesByName matches names without an extension, so "tool.exe|svc"
                    // checks "tool" and "svc". A listed name with a dot in it, such as "my.app",
                    // is looked up as "my".
                    Process[] processCll = Process.GetProcessesByName(processName);
                    if (processCll.Length > 0)
                        return true;
                }

                return false;
            }
            catch (System.Exception ex)
            {
                TraceMe.TraceException(TraceMe.TR_FUNCTION, methodName, ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TR_NOTIFY, methodName);
            }
        }

    }
}
