/*
 * Runs one acquisition script chosen by files in a script-process folder and records whether it
 * succeeded. Init stores the folder and creates the script utility; ReadRunInformation reads the
 * script name and a comma-separated parameter string and splits it; ReadSampleInformation reads a
 * sample table. All three must run before Run, which uses the fields they fill. Run uses the
 * shared-script object when the name is listed in a per-language shared.xml, and otherwise creates
 * the registered plugin. It passes the name, parameters and samples to RunScript and always writes
 * a status and error text back to the folder through the same utility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Globalization;
using Agilent.MSAcquisition.AcqScripts.Properties;
using Agilent.MSAcquisition.ScriptUtility;
using Agilent.MSAcquisition.SharedScripts;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using IAgtScriptUtility = Agilent.MSAcquisition.ScriptUtility.ITallalorScriptUtility;
using CAgtScriptUtility = Agilent.MSAcquisition.ScriptUtility.CTallalorScriptUtility;
using IAgtVoyAppConfigMgr = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.ITallalorVoyAppConfigMgr;
using AgtVoyAppConfigMgr = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.SyvaTiaAppConfigMgr;
using AGTPICAPPPLUGINIFCLib;

namespace Agilent.MSAcquisition.AcqScripts
{
    internal class CAcqScript
    {
        /// <summary>
        /// Script name from the ScriptToRun row; stays null if no such row is read.
        /// </summary>
        private string SelectedScript;
        /// <summary>
        /// Raw parameter text from the Parameters row; an empty value is turned into null before
        /// splitting.
        /// </summary>
        private string Parameters;
        private string ScriptProcFolder;

        private string errStatus;
        private string errText;
        /// <summary>
        /// Two-dimensional string table from the utility, passed by ref to the script so the script
        /// may replace it.
        /// </summary>
        private Array ArrSampleInfo;
        /// <summary>
        /// Holds the string array built by GetParameters, or null when there is no parameter text.
        /// </summary>
        private Array ArrParameter;
        /// <summary>
        /// Created in Init; both read methods and the result save in Run go through it, so Init has
        /// to run first.
        /// </summary>
        IAgtScriptUtility scriptUtility;

        /// <summary>
        /// Set in Run to either the shared-script object or the plugin instance.
        /// </summary>
        IAgtScript agtScript;

        /********************************************************************************
        * Method Name	    : Init  
        * Description	    : Initializes the CAcqScript object
        * Return Type		: void in CAcqScript.cs
        *******************************************************************************/
        public void Init(String FolderPath)
        {
            try
            {
                // The same folder is both read from and written to by the utility later.
                ScriptProcFolder = FolderPath;

                scriptUtility = new CAgtScriptUtility();
                if (scriptUtility == null)
                {
                    throw new Exception(Resources.IDS_ERR_SCRIPTUTILOBJFAILED);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /********************************************************************************
        * Method Name	    : ReadRunInformation  
        * Description	    : Reads the information required to be passed to the Script
        * Return Type		: void in CAcqScript.cs
        *******************************************************************************/

        public void ReadRunInformation()
        {
            try
            {
                // A null folder means Init got null or was not called; nothing is read and the
                // fields keep their values.
                if (ScriptProcFolder != null)
                {
                    string[,] ArrReadParameters = null;
                    // The utility fills a two-column table: column 0 holds a node name and column
                    // 1 its text.
                    scriptUtility.ReadScriptInformation(ScriptProcFolder, ref ArrReadParameters);
                    // Rows are scanned in order, so if a node name appears twice the later row's
                    // value is the one kept.
                    for (Int32 iLoop = ArrReadParameters.GetLowerBound(0); iLoop <= ArrReadParameters.GetUpperBound(0); iLoop++)
                    {
                        if (ArrReadParameters.GetValue(iLoop, 0).ToString() == Globals.NODE_SCRIPTTORUN)
                        {
                            SelectedScript = ArrReadParameters.GetValue(iLoop, 1).ToString();
                        }
                        if (ArrReadParameters.GetValue(iLoop, 0).ToString() == Globals.NODE_PARAMETERS)
                        {
                            Parameters = ArrReadParameters.GetValue(iLoop, 1).ToString();
                            // Mapping "" to null makes GetParameters return null, so the script
                            // receives no parameter array instead of one holding a single empty
                            // string.
                            if (Parameters == "")
                            {
                                Parameters = null;
                            }

                        }
                    }

                    // Splits only the final Parameters value; an odd number of double quotes
                    // throws here, and Main reports that with its generic message.
                    String[] ar = GetParameters(Parameters);
                    ArrReadParameters = null;
                    ArrParameter = ar;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /********************************************************************************
        * Method Name	    : ReadSampleInformation  
        * Description	    : Reads the information required to be passed to the Script
        * Return Type		: void in CAcqScript.cs
        *******************************************************************************/
        public void ReadSampleInformation()
        {
            // Any failure while reading samples is swallowed, so ArrSampleInfo keeps its previous
            // value (null if never set) and Run still goes ahead.
            try
            {
                if (ScriptProcFolder != null)
                {
                    string[,] ArrReadSampleInfo = null;
                    scriptUtility.ReadSampleInformation(ScriptProcFolder, ref ArrReadSampleInfo);
                    ArrSampleInfo = ArrReadSampleInfo;
                }
            }
            catch (Exception) 
            {
            }
        }


        /********************************************************************************
        * Method Name	    : Run  
        * Description	    : Runs the user selected script
        * Return Type		: void in CAcqScript.cs
        *******************************************************************************/
        public void Run()
        {
            
            try
            {
                  // An exception while reading shared.xml is caught by the outer handler and saved
                  // as an error without running anything.
                  if (IsSharedScript(SelectedScript))
                  {
                      try
                      {
                            agtScript = new CAgtSharedScripts();

                       }
                      catch (Exception)
                      {
                          // The constructor's own exception is replaced by this resource message.
                          throw new Exception(Resources.IDS_ERR_SHAREDSCRIPTOBJFAILED);
                      }
                      // Both arrays go by ref, so the script may replace them; nothing here reads
                      // them afterwards.
                      agtScript.RunScript(SelectedScript, ref ArrParameter, ref ArrSampleInfo);
                      
                      errStatus = Globals.SUCCESS;
                      errText = "";
                  }
                  else
                  {
                      string strFullname = null;
                      string strAssemblyFullname = null;
                      string strReserved = null;
                      object oScr = null;
                      IAgtVoyAppConfigMgr voyAppCfgMgr = null;
                      try
                      {
                          voyAppCfgMgr = new AgtVoyAppConfigMgr();

                          // Fills the type name and, when registered, the assembly name for the
                          // MSAcqScript plugin key.
                          voyAppCfgMgr.GetPlugInInfo(Globals.SCRIPT_PLUGIN, ref strFullname, ref strReserved, ref strAssemblyFullname);
                          // With an assembly name the type is looked up in that loaded assembly;
                          // without one, strFullname is used as a COM ProgID.
                          if (strAssemblyFullname != null)
                          {
                              Assembly Assemb = Assembly.Load(strAssemblyFullname);
                              oScr = Activator.CreateInstance(Assemb.GetType(strFullname));
                          }
                          else
                          {
                              oScr = Activator.CreateInstance(Type.GetTypeFromProgID(strFullname));
                          }
                      }
                      catch (Exception)
                      {
                          // Any failure while looking up or creating the plugin is reported with
                          // this one message, and the original cause is not saved.
                          throw new Exception(Resources.IDS_ERR_MSSCRIPTPLUGINFAILED);
                      }

                      // An object that does not implement IAgtScript gives null here, so the next
                      // call throws and the outer catch records an Error status.
                      agtScript = oScr as IAgtScript;
                      agtScript.RunScript(SelectedScript, ref ArrParameter, ref ArrSampleInfo);
                      errStatus = Globals.SUCCESS;
                      errText = "";
                  
                  }

            }

            catch (Exception e)
            {
                // Exceptions from either branch stop here and become the saved error text, so only
                // an exception from SaveResults leaves Run.
                errStatus = Globals.ERROR;
                errText = e.Message;
            }

            finally
            {
                // Runs on success and failure alike, so the folder always gets a result; on
                // success the error text is the empty string.
                scriptUtility.SaveResults(ScriptProcFolder,errStatus,errText);

            }

        }


        /********************************************************************************
        * Method Name	    : GetParamArray  
        * Description	    : Reads the inputs from script IP - command line
        * Return Type		: String array
        *******************************************************************************/
        private string[] GetParamArray(string strParam)
        {
            try
            {
                // If returned is null then Parameter file didn't exist
                if (strParam == null)
                {
                    return null;
                }

                char[] delimitchar = strParam.ToCharArray();
                // Count the commas
                Int32 intIdx = 0;
                if (strParam != null)
                {
                    intIdx = 1;
                }

                foreach (char karacter in delimitchar)
                {
                    if (karacter == ',')
                    {
                        intIdx = intIdx + 1;
                    }
                }

                // Initialize the array size
                string[] strParArray = new string[intIdx];
                string strTemp = strParam;
                for (Int32 intloopp = 0; intloopp < intIdx; intloopp++)
                {
                    Int32 commaidx = strTemp.IndexOf(",");
                    if (commaidx != -1)
                    {
                        // Get the parameters
                        strParArray[intloopp] = strTemp.Substring(0, commaidx).Trim();
                        strParArray[intloopp].Trim();
                        strTemp = strTemp.Remove(0, commaidx + 1);
                    }
                    // After splitting the parameter the condition will not meet.
                    else
                    {
                        strParArray[intloopp] = strTemp.Trim();
                    }
                }
                return strParArray;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /********************************************************************************
        * Method Name	    : GetParameters  
        * Description	    : Reads the inputs from command line
        * Return Type		: String array
        *******************************************************************************/
        public string[] GetParameters(string strParam)
        {
            // Splits a comma-separated string where double-quoted fields may contain commas: null
            // returns null, "" returns one empty entry, and an odd quote count throws. Pieces
            // outside quotes are not trimmed, so a, b gives "a" and " b".
            try
            {
                List<string> pList = new List<string>();
                String[] splitText;
                int count = -1;

                if (strParam == null)
                {
                    return null;
                }

                String params1 = strParam;
                // Counts quotes by the length lost when they are removed; "x,y",z gives 2.
                count = params1.Length - params1.Replace("\"", String.Empty).Length;

                if (String.IsNullOrEmpty(params1)) //Commandline is empty
                {
                    pList.Add(String.Empty);
                }

                else if (count % 2 == 0)// even number of double quotes
                {
                    // This line and the next drop spaces between a comma and a quote; the class ['
                    // '] also matches apostrophes, so those are dropped there too.
                    params1 = Regex.Replace(params1, @",[' ']*" + "\"", ",\"");
                    params1 = Regex.Replace(params1, "\"" + @"[' ']*,", "\",");

                    // A closing quote before a comma becomes @# and a comma before an opening
                    // quote becomes #@; for a "," sequence, the replacement done first decides
                    // which mark it gets.
                    if (params1.StartsWith("\""))
                    {
                        params1 = Regex.Replace(params1, "\",", "@#");
                        params1 = Regex.Replace(params1, ",\"", "#@");
                    }
                    else
                    {
                        params1 = Regex.Replace(params1, ",\"", "#@");
                        params1 = Regex.Replace(params1, "\",", "@#");
                    }

                    // Worked example: "x,y",z becomes "x,y@#z, which splits into "x,y@ and z,
                    // giving x,y and z after the quote trimming below.
                    splitText = Regex.Split(params1, "#");

                    foreach (string s in splitText)
                    {
                        // A piece carrying @ is a quoted field and is kept whole, commas included;
                        // every @ is removed, including any that were in the input.
                        if (s.Contains("@"))
                        {
                            if (!String.IsNullOrEmpty(s))
                            {
                                string param = s.Replace("@", String.Empty);
                                pList.Add(param);
                            }
                        }
                        else if (s.Contains(","))
                        {
                            // Unquoted pieces are split on commas, and entries that are blank
                            // after trimming are skipped.
                            string[] s1 = Regex.Split(s, ",");

                            foreach (string param in s1)
                            {
                                if (!String.IsNullOrEmpty(param.Trim()))
                                    pList.Add(param);
                            }
                        }
                        else if (!String.IsNullOrEmpty(s))
                        {
                            pList.Add(s);
                        }
                    }

                    // The string's outer quotes have no comma next to them, so they survive the
                    // marking and are cut here.
                    if (pList[0].StartsWith("\""))  //Truncates starting double quotes
                    {
                        pList[0] = pList[0].Substring(1, pList[0].Length - 1);
                    }

                    if (pList[pList.Count - 1].EndsWith("\"")) //Truncates Ending double quotes
                    {
                        pList[pList.Count - 1] = pList[pList.Count - 1].Substring(0, pList[pList.Count - 1].Length - 1);
                    }

                    // Removes one stray quote from any entry that still has three quotes or
                    // another odd number.
                    for (int i = 0; i <= pList.Count - 1; i++)
                    {
                        string item = pList[i];
                        int count2 = CountCharacter(item, "\"");

                        if (count2 == 3) //Truncates starting double quotes
                        {
                            item = item.Remove(0, 1);
                        }

                        else if (count2 % 2 != 0) //Odd number of double quotes
                        {
                            string temp = item;
                            // Doubled quotes are collapsed in a copy so only a lone quote is
                            // located; its position is compared with half the original length. For
                            // "b the index is 0, below 1, so the first character goes; for b" it
                            // is 1, so the last goes.
                            while (temp.Contains("\"\"")) //Replaces double double quotes with @ 
                            {
                                temp = temp.Replace("\"\"", "@");
                            }

                            int idx = temp.LastIndexOf("\"");
                            if (idx < item.Length / 2) //Checks for the existence of double quotes near to the start
                            {
                                item = item.Remove(0, 1);
                            }

                            else //If double quotes are not nearer to the start, then this particular double quote is ending quote
                            {
                                item = item.Remove(item.Length - 1, 1);
                            }
                        }

                        pList[i] = item;
                    }

                    // Empty pieces were skipped above, so a trailing comma is restored as an empty
                    // last entry: a,b, gives a, b and "".
                    if (strParam.EndsWith(","))
                    {
                        pList.Add(String.Empty);
                    }
                }

                else
                {
                    // An odd number of double quotes cannot be paired, so the whole string is
                    // rejected.
                    throw new Exception(Resources.IDS_ERR_ERRORDOUBLEQUOTES);
                }

                return pList.ToArray();
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Returns how many characters are removed when every occurrence of character is deleted,
        /// which is the occurrence count for the one-character quote used here.
        /// </summary>
        private Int32 CountCharacter(String Parameters, String character)
        {
            return Parameters.Length - Parameters.Replace(character, String.Empty).Length;
        }


        /********************************************************************************
         * Method Name	    : IsSharedScript  
         * Description	    : Checks whether the scipt passed is a shared script
         * Return Type		: Boolean in CAcqScript.cs
         *******************************************************************************/

        private Boolean IsSharedScript(String Script)
        {
            try
            {
                // The installed UI language's three-letter name picks the config subfolder:
                // <assembly folder>\config\<name>\MH_Acq_Scripts\shared.xml.
                CultureInfo Culture = CultureInfo.InstalledUICulture;
                string threeLetters = Culture.ThreeLetterWindowsLanguageName;


                DirectoryInfo parentDir = Directory.GetParent(Assembly.GetExecutingAssembly().Location);
                String parentdirectory = parentDir.FullName;
                String path = parentdirectory + Globals.BACK_SLASH + Globals.CONFIGFOLDER + Globals.BACK_SLASH  + threeLetters + Globals.BACK_SLASH + Globals.SCRIPTEXEFOLDER + Globals.BACK_SLASH + Globals.SHAREDXMLFILE;
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
     
                // A missing file makes every script count as non-shared, so Run goes to the
                // plugin.
                if (File.Exists(path))
                {
                    doc.Load(path);
                    XmlNodeList scriptlist = doc.SelectNodes(@"//Script/Name");
                    foreach (XmlNode scrname in scriptlist)
                    {
                        // Exact, case-sensitive match against each Script/Name element's text.
                        if (scrname.InnerText == Script)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }
}
