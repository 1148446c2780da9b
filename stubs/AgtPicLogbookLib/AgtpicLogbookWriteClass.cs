// Stand-in for the system logbook writer (a COM server): appends each entry as one tab-separated line to
// Logbook/SystemLog.txt under the customer home (from the registry, as the system services read it).
using System;
using System.IO;
using AgtpicLogbookData;
using AGTPICSYSSERVICESLib;

namespace AgtPicLogbookLib
{
    public class AgtpicLogbookWriteClass : IAgtPicLogbookWrite
    {
        static readonly object sync = new object();

        public void AppendSystemLog(object logType, string message, object logSource, object logCategory, int helpId, string user)
        {
            string home = new UtilityClass().GetPicardCustomerHome();
            if (home == null)
                throw new InvalidOperationException("The customer home is not set; the system logbook has no folder.");
            string dir = Path.Combine(home, "Logbook");
            string line = string.Join("\t", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), (LogType)Convert.ToInt32(logType),
                logSource, logCategory, helpId, user, message);
            lock (sync)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, "SystemLog.txt"), line + Environment.NewLine);
            }
        }
    }
}
