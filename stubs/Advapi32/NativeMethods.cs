// Stand-in for the Windows sign-in service (advapi32 LogonUser, and kernel32 CloseHandle for the token it hands out).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Advapi32
{
    /// <summary>
    /// Signs in only an account listed in the file that the environment variable LOGON_ACCOUNTS_FILE
    /// names (one "user:password" a line) and that is a local account of this machine (domain empty,
    /// "." or the machine name, and a user of that name in /etc/passwd); everything else is refused.
    /// The token is that user's uid, which is what Mono's WindowsIdentity takes a token for on Unix,
    /// so WindowsPrincipal.IsInRole answers from the user's Unix groups.
    /// </summary>
    public static class NativeMethods
    {
        static readonly List<IntPtr> openTokens = new List<IntPtr>();

        public static bool LogonUser(string userName, string domain, string password, int logonType, int logonProvider, ref IntPtr token)
        {
            token = IntPtr.Zero;
            int uid = -1;
            string file = Environment.GetEnvironmentVariable("LOGON_ACCOUNTS_FILE");
            bool local = domain == "." || string.Equals(domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
            if (local && !string.IsNullOrEmpty(userName) && password != null && !string.IsNullOrEmpty(file) && File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0 && string.Equals(line.Substring(0, colon), userName, StringComparison.OrdinalIgnoreCase) && line.Substring(colon + 1) == password)
                    {
                        uid = LocalUid(userName);
                    }
                }
            }
            lock (openTokens)
            {
                if (uid < 0)
                {
                    // As the native call does (SetLastError): ERROR_LOGON_FAILURE for Marshal.GetLastWin32Error.
                    typeof(Marshal).GetMethod("SetLastWin32Error", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 1326 });
                    return false;
                }
                token = new IntPtr(uid);
                openTokens.Add(token);
            }
            return true;
        }

        public static bool CloseHandle(IntPtr handle)
        {
            lock (openTokens)
            {
                return openTokens.Remove(handle);
            }
        }

        static int LocalUid(string userName)
        {
            foreach (string line in File.ReadAllLines("/etc/passwd"))
            {
                string[] fields = line.Split(':');
                if (fields.Length > 2 && string.Equals(fields[0], userName, StringComparison.OrdinalIgnoreCase))
                {
                    return int.Parse(fields[2]);
                }
            }
            return -1;
        }
    }
}
