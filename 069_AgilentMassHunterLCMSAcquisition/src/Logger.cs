/*
 * Appends timestamped error lines to a log file in the working directory, and can recreate that
 * file with only a header line.
 */
using System;
using System.IO;

namespace Agilent.MassHunter.LCMS.Acquisition.InstallationCustomActions
{
    //It's static class so that when used, the static variable logFile isn't reseted every time it is used 
    static class Logger
    { 
        /// <summary>
        /// Resolved once, from the current directory at the time the class is first used.
        /// </summary>
        public static string s_LogFile = Path.Combine(Directory.GetCurrentDirectory(), @"InstallationActionsLog.log");

        public static void LogErrorMessage(string message)
        {
            // Opening happens outside the try, so a failure to open the file reaches the caller.
            // AppendText creates the file if it does not exist.
            StreamWriter logFile = File.AppendText(s_LogFile);
            // Removing CRLF keeps multi-line text, such as exception stack traces, on one log
            // line.
            message = message.Replace("\r\n", "");
            try
            {
                string text = string.Format("[{0}], Error: {1}", DateTime.Now.ToString("dd:MM:yyyy-HH:mm:ss"), message);
                logFile.WriteLine(text);
            }
            catch (IOException)
            {
                
            }
            finally
            {
                logFile.Close();
            }
        }
        public static void CreateLogFile()
        {
            try
            {
                // FileMode.Create truncates any existing log, so earlier entries are lost. All
                // errors in this method are ignored.
                FileStream f = new FileStream(s_LogFile, FileMode.Create);
                StreamWriter write = new StreamWriter(f);
                string Headertext = @"Time, Description";
                write.WriteLine(Headertext);
                write.Close();
                f.Close();
            }
            catch (Exception)
            {

            }
        }
    }
}
