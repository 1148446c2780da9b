/*
 * Entry point that takes the script-process folder as its first argument, checks that it exists,
 * then calls CAcqScript's Init, ReadRunInformation, ReadSampleInformation and Run in that order.
 * Run saves its own result, so Main writes the result XML in that folder only when an exception
 * escapes one of these calls, filling the template from Globals.
 */
using System;
using System.IO;
using Agilent.MSAcquisition.AcqScripts.Properties;
using System.Xml;

namespace Agilent.MSAcquisition.AcqScripts
{
    internal class CMH_Acq_Scripts
    {
        ////***************************************************************
        //// Main Entrance of ACQ Script IP Tool
        ////****************************************************************
        static void Main(string[] args)
        {
            XmlDocument doc = null;
            String ScriptProcPath = null;
          
        

            try
            {
                
                doc = new XmlDocument();
                // The template is loaded before any check so both handlers can set Status and
                // ErrorMessage.
                doc.LoadXml(Globals.RESULTSTRING);

                // Check if Method Script Process Path argument is passed
                if (args.Length == 0)
                {
                    throw new ArgumentException(Resources.IDS_ERR_NOSCRIPTPROCPATH);
                }

                // Only the first argument is used; any others are ignored.
                ScriptProcPath = args[0];

                // Check if Method Script Process Path exists
                if (!Directory.Exists(ScriptProcPath))
                {
                    throw new ArgumentException(Resources.IDS_ERR_INVALIDSCRIPTPROCPATH);
                }



                CAcqScript objAcqScript = new CAcqScript();
                if (objAcqScript == null)
                {
                    throw new Exception(Resources.IDS_ERR_ACQSCRIPTOBJFAILED);
                }

                objAcqScript.Init(args[0]);
                objAcqScript.ReadRunInformation();
                objAcqScript.ReadSampleInformation();
                objAcqScript.Run();



            }
            catch (ArgumentException ex)
            {
                // Argument errors keep their own message, such as a missing or nonexistent path.
                XmlNode xnStatus = doc.SelectSingleNode(@"//Status");
                xnStatus.InnerText = Globals.ERROR;
                XmlNode xnErrorMsg = doc.SelectSingleNode(@"//ErrorMessage");
                xnErrorMsg.InnerText = ex.Message;
                
                // On a missing or bad path, a folder is created so the result file can still be
                // written. If no argument was given, ScriptProcPath is null and no file is written.
                if (ScriptProcPath != null && !Directory.Exists(ScriptProcPath))
                {
                    Directory.CreateDirectory(ScriptProcPath);
                }

                if (ScriptProcPath != null)
                    doc.Save(ScriptProcPath + @"\" + Globals.RESULTFILE);

            }
            catch (Exception)
            {               
                // Other exceptions, such as an odd quote count raised by ReadRunInformation, are
                // saved with one generic message rather than their own text.
                XmlNode xnStatus = doc.SelectSingleNode(@"//Status");
                xnStatus.InnerText = Globals.ERROR;
                XmlNode xnErrorMsg = doc.SelectSingleNode(@"//ErrorMessage");
                xnErrorMsg.InnerText = Resources.IDS_ERR_SCRIPTEXEFAILED;

                if (!Directory.Exists(ScriptProcPath))
                {
                    Directory.CreateDirectory(ScriptProcPath);
                }

                doc.Save(ScriptProcPath + @"\" + Globals.RESULTFILE);
            }
        }

        
    }
}
