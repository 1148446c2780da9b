/*
 * Authenticates a Windows account by user name, password and domain. On success it wraps the
 * resulting logon token in a WindowsPrincipal for role checks. The method returns a Win32 error
 * code instead of throwing on bad credentials, so callers test for 0 before using the principal.
 */
using System;
using System.Runtime.InteropServices;
using Agilent.MSAcquisition.Compliance.Properties;
using System.Security.Principal;

namespace Agilent.MSAcquisition.Compliance
{
    class CLoginUtils
    {
        /// <summary>
        /// Standard Win32 values: logon type 2 is an interactive logon, and provider 0 lets Windows
        /// choose its default logon provider.
        /// </summary>
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT  = 0;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool LogonUser(
            string pszUsername,
            string pszDomain,
            string pszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken
            );

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private extern static bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Returns 0 with a non-null principal on success. Otherwise it returns the Win32 error
        /// code and principal stays null. Any exception is rethrown unchanged.
        /// </summary>
        internal static int LogonUser(string userName, string password, string domain, out WindowsPrincipal principal)
        {
            int        LastError = 0;
            IntPtr     logonToken= new IntPtr(0);
            try
            {
                principal = null;

                logonToken = IntPtr.Zero;

                // A null or empty domain falls back to the local machine name, so bare user names
                // are checked as local accounts.
                if (String.IsNullOrEmpty(domain))
                {
                    domain = System.Environment.MachineName;
                }

                //
                // Call windows API to authenticate user (here: its stand-in, stubs/Advapi32)
                //
                bool returnValue = Advapi32.NativeMethods.LogonUser (userName, 
                                              domain, 
                                              password, 
                                              LOGON32_LOGON_INTERACTIVE, 
                                              LOGON32_PROVIDER_DEFAULT, 
                                              ref logonToken);

                // If authentication failed, Get last error and return the error
                if (false == returnValue)
                {
                    LastError = Marshal.GetLastWin32Error();
                }
                else
                {
                    // The principal is built here, before the finally block releases the token
                    // handle.
                    WindowsIdentity identity = new WindowsIdentity(logonToken);
                    principal = new WindowsPrincipal(identity);
                }

                return LastError;
            }
            catch (SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                // Runs on every path out of the try block, including exceptions.
                Advapi32.NativeMethods.CloseHandle(logonToken);
            }
        }

    }
}
