/*
 * Writes trace lines to a text file, but only after EnableLog has created the file; before that,
 * Trace does nothing.
 */
using System;
using System.IO;

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public class LogHandler
    {
        StreamWriter m_LogFileObj=null;
        public void EnableLog()
        {
            try
            {
                lock (this)
                {
                    // Creates or overwrites the file, relative to the process's current directory.
                    m_LogFileObj = File.CreateText("VoyagerLI.log");                    
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void Trace(String traceString)
        {
            try
            {
                lock (this)
                {
                    if (m_LogFileObj != null)
                    {
                        m_LogFileObj.WriteLine(traceString);
                        // Flushing after each line keeps the file current even if the writer is
                        // never closed.
                        m_LogFileObj.Flush();
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
