/*
 * Appends ASCII lines to OEMDevice.log in the folder held by FilePath, which OEMDeviceInfo.Init
 * sets. Messages tagged with a device ID are written only for IDs registered in isLogging.
 */
using System.Collections;
using System.Linq;
using System.Text;

namespace Agilent.MassSpectrometry.OEM
{
    class LogFile
    {
        static byte[] CRLF = { 13, 10 };
        static public Hashtable isLogging = new Hashtable();
        static public string FilePath;

        static public void Log(string log)
        {
            Log(-1, log);
        }

        static public void Log(int deviceID, string log)
        {
            // Negative IDs, including the -1 passed by Log(string), always log. Other IDs need a
            // key in isLogging; the stored value is ignored.
            if ((deviceID < 0) || (isLogging.ContainsKey(deviceID)))
            {
                System.IO.FileStream logFile = null;
                try
                {
                    logFile = System.IO.File.Open(FilePath + "\\OEMDevice.log", System.IO.FileMode.Append);

                    if (logFile != null)
                    {
                        ASCIIEncoding encoder = new ASCIIEncoding();
                        byte[] toSend = encoder.GetBytes(log);

                        logFile.Seek(0, System.IO.SeekOrigin.End);
                        logFile.Write(toSend, 0, toSend.GetLength(0));
                        logFile.Write(CRLF, 0, 2);
                        logFile.Close();
                    }
                }
                catch
                {
                    // Open or write errors are swallowed, so logging does not disturb the caller;
                    // the stream is closed if it was opened.
                    if (logFile != null)
                        logFile.Close();
                }
            }
        }
    }
}
