using System;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;
using Agilent.MSAcquisition.ScriptUtility.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Text.RegularExpressions;


namespace Agilent.MSAcquisition.ScriptUtility
{
    /// <summary>
    /// Defines all the methods in ITallalorScriptUtility interface
    /// </summary>
    [GuidAttribute("9421CAAC-3C1C-45d0-8731-E567CF3C7DEE")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class CTallalorScriptUtility : ITallalorScriptUtility
    {
        /// <summary>
        /// Constructor for CTallalorScriptUtility class. Sets trace module name.
        /// </summary>
        public CTallalorScriptUtility()
        {
            // The trace module is set before Entry, so the constructor's entry and exit records
            // already carry the "ScriptUtility" module name.
            TraceMe.TR_SET_MODULE("ScriptUtility");
            const string METHOD_NAME = "CTallalorScriptUtility..ctor";
            TraceMe.Entry(1, METHOD_NAME);
            TraceMe.Exit(1, METHOD_NAME);
        }

        #region ITallalorScriptUtility Members

        /// <summary>
        /// Reads sample worklist information from scriptname\SCP_RunInfo.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="arrSampleInfo">Reference of a string array passed by the
        /// caller that has to be completely filled with the multi-dimensional array.
        /// The 1st index of the array will be the 1st index of arrSampleInfo parameter.
        /// The 2nd index of the array will have the 1st element as the NAME and 
        /// 2nd element as the corresponding VALUE from all the child
        /// elements in the 'SampleInfo' Section of the XML file.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        /// <exception cref="System.IO.FileNotFoundException">If the XML file is not
        /// found on disk.</exception>
        void ITallalorScriptUtility.ReadSampleInformation(string folderPath, ref string[,] arrSampleInfo)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.ReadSampleInformation";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                // This is logged at level 9 before validation, so even a rejected call records the
                // path it was given and whether the array was null.
                TraceMe.TraceInfo(9,
                    METHOD_NAME,
                    "Script XML folder path='{0}'. SamplerInfoArray isNull={1}",
                    folderPath, (arrSampleInfo == null).ToString());
                // Null and empty paths are rejected before any file work. With an empty folder,
                // Path.Combine would return just "SCP_RunInfo.xml" and resolve it against the
                // working directory.
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                // Load Script run info
                String XMLFile = Path.Combine(folderPath, "SCP_RunInfo.xml");
                // Reading requires the file to exist already. Only the save path goes through
                // GetRunInfoFile, which creates it.
                if (File.Exists(XMLFile) == false)
                {
                    TraceMe.TraceError(1, METHOD_NAME, "Script XML file '{0}' not found.", XMLFile);
                    throw new FileNotFoundException(Resources.IDS_ERR_SCRIPTINFOFILENOTFOUND);
                }
                XmlDocument doc = new XmlDocument();
                // With a null resolver the loader fetches no external DTDs or entities, so only
                // the file's own content is parsed.
                doc.XmlResolver = null;
                doc.Load(XMLFile);
                // "//" matches the first SampleInfo element anywhere in the document, not only one
                // directly under RunInfo.
                XmlNode xmlNodeSampleInfo = doc.SelectSingleNode("//SampleInfo");
                if (xmlNodeSampleInfo == null)
                {
                    // A missing section yields a zero-row, two-column array instead of null.
                    // Callers can loop on GetLength(0) without a null check.
                    arrSampleInfo = new string[0, 2];
                    TraceMe.TraceWarning(1, METHOD_NAME,
                        "Script XML file '{0}' does not contain sample information.", XMLFile);
                    return;
                }

                // ChildNodes holds every child node, comments and text included, and each one
                // becomes a row. For example,
                // <SampleInfo><Name>A</Name><DataFileName>x.d</DataFileName></SampleInfo> gives
                // {{"Name","A"},{"DataFileName","x.d"}}.
                XmlNodeList nodeList = xmlNodeSampleInfo.ChildNodes;
                int i = 0;
                // The array is zero-based and sized to the node count before the loop, so i stays
                // within 0..Count-1.
                arrSampleInfo = new string[nodeList.Count, 2];
                foreach (XmlNode node in nodeList)
                {
                    // Names come back as the element names CreateScriptNode wrote, such as
                    // "Identifier" or "DataFileName", not the worklist column names the caller
                    // saved, such as "Sample ID" or "Data File".
                    arrSampleInfo.SetValue(node.Name, i, 0);
                    arrSampleInfo.SetValue(node.InnerText, i, 1);
                    i++;
                }

                doc = null;
            }
            catch (Exception exp)
            {
                // Every failure is traced and then rethrown with "throw;", which keeps the
                // original exception and stack trace for the COM caller.
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                // Exit is traced on both the success and the exception paths, so entry and exit
                // records always pair up.
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Saves sample worklist information to [scriptname]\SCP_RunInfo.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="arrSampleInfo">String array passed by the caller containing
        /// the data that has to be saved in the XML file. The 1st index of the array 
        /// will be the 1st index of arrSampleInfo parameter. The 2nd index of the 
        /// array will have the 1st element as the NAME and 2nd element as the 
        /// corresponding VALUE stored in an XML file.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        /// <exception cref="System.ArgumentNullException">If the arrSampleInfo parameter is
        /// null.</exception>
        void ITallalorScriptUtility.SaveSampleInformation(string folderPath, ref string[,] arrSampleInfo)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.SaveSampleInformation";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                TraceMe.TraceInfo(9,
                    METHOD_NAME,
                    "Script XML folder path='{0}'. SamplerInfoArray isNull={1}",
                    folderPath, (arrSampleInfo == null).ToString());
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                // The array is checked after the folder, so a call with both arguments bad reports
                // the folder error first.
                if (arrSampleInfo == null)
                {
                    TraceMe.TraceError(1, METHOD_NAME, "Sample information array is null.");
                    throw new ArgumentNullException("arrSampleInfo", "Sample information array is null.");
                }

                // Load Script run info and add the SampleInfo section
                String XMLFile = GetRunInfoFile(folderPath);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // GetRunInfoFile guarantees the file exists, holding at least an empty <RunInfo>
                // root, so Load does not fail for a missing file.
                doc.Load(XMLFile);
                // The new section becomes a child of the first RunInfo element, so the file must
                // contain one.
                XmlNode xmlNodeRunInfo = doc.SelectSingleNode("//RunInfo");
                // An empty namespace URI writes the element without a prefix or xmlns attribute,
                // which matches what the read side selects by plain name.
                XmlNode xmlNodeSampleInfo = doc.CreateNode(XmlNodeType.Element, "SampleInfo", "");

                // Bounds are read from the array instead of assumed to be zero, so COM arrays with
                // other lower bounds work. For an array [1..3, 1..2], the name column is 1, the
                // value column is 2, and rows run from 1 to 3.
                int iScriptAttributeNameColumn = arrSampleInfo.GetLowerBound(1);
                int iScriptAttributeValueColumn = arrSampleInfo.GetLowerBound(1) + 1;
                int iLowerBoundForRows = arrSampleInfo.GetLowerBound(0);
                int iUpperBoundForRows = arrSampleInfo.GetUpperBound(0);
                for (int iRowIndex = iLowerBoundForRows; iRowIndex <= iUpperBoundForRows; iRowIndex++)
                {
                    string systemName = arrSampleInfo[iRowIndex, iScriptAttributeNameColumn];
                    // A row with a blank name is traced and skipped, not treated as fatal. The
                    // remaining rows are still written.
                    if (string.IsNullOrEmpty(systemName))
                    {
                        TraceMe.TraceError(1, METHOD_NAME,
                            "Null or empty system name in sample info array.");
                        continue;
                    }
                    // System names such as "Data File" or "Sample Amount" are not valid XML
                    // element names, so they are mapped or cleaned up in CreateScriptNode.
                    XmlNode node = CreateScriptNode(systemName, arrSampleInfo[iRowIndex, iScriptAttributeValueColumn], doc);
                    // Children keep the row order of the array.
                    xmlNodeSampleInfo.AppendChild(node);
                }
                xmlNodeRunInfo.AppendChild(xmlNodeSampleInfo);
                // Save the script run info
                doc.Save(XMLFile);

                doc = null;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Reads run control information from [scriptname]\SCP_RunInfo.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="arrRunInfo">Reference of a string array passed by the
        /// caller that has to be completely filled with the multi-dimensional array.
        /// The 1st index of the array will be the 1st index of arrRunInfo parameter.
        /// The 2nd index of the array will have the 1st element as the NAME and 
        /// 2nd element as the corresponding VALUE from all the child
        /// elements in the 'ScriptInfo' Section of the XML file.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        /// <exception cref="System.IO.FileNotFoundException">If the XML file is not
        /// found on disk.</exception>
        void ITallalorScriptUtility.ReadScriptInformation(string folderPath, ref string[,] arrRunInfo)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.ReadScriptInformation";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                TraceMe.TraceInfo(9,
                    METHOD_NAME,
                    "Script XML folder path='{0}'. ArrRunInfo isNull={1}",
                    folderPath, (arrRunInfo == null).ToString());
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                // Load Script run info
                String XMLFile = folderPath + "\\SCP_RunInfo.xml";
                // The path is built by plain concatenation. A folder that ends in a backslash
                // gives a doubled separator, which Windows path resolution accepts.
                if (File.Exists(XMLFile) == false)
                {
                    TraceMe.TraceError(1, METHOD_NAME, "Script run info file '{0}' does not exists.",
                        XMLFile);
                    throw new FileNotFoundException(Resources.IDS_ERR_SCRIPTINFOFILENOTFOUND);
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(XMLFile);
                // This takes the first ScriptInfo element anywhere in the document.
                XmlNode xmlNodeScriptInfo = doc.SelectSingleNode("//ScriptInfo");
                if (xmlNodeScriptInfo == null)
                {
                    arrRunInfo = new string[0, 2];
                    TraceMe.TraceWarning(1, METHOD_NAME,
                        "Script XML file '{0}' does not contain script information.", XMLFile);
                    return;
                }

                XmlNodeList nodeList = xmlNodeScriptInfo.ChildNodes;
                int i = 0;
                // The rows are zero-based and follow the document order of the children, as in
                // ReadSampleInformation.
                arrRunInfo = new string[nodeList.Count, 2];
                foreach (XmlNode node in nodeList)
                {
                    arrRunInfo.SetValue(node.Name, i, 0);
                    arrRunInfo.SetValue(node.InnerText, i, 1);
                    i++;
                }

                doc = null;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Saves run control information to [scriptname]\SCP_RunInfo.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="arrRunInfo">String array passed by the caller containing
        /// the data that has to be saved in the XML file. The 1st index of the array 
        /// will be the 1st index of arrRunInfo parameter. The 2nd index of the 
        /// array will have the 1st element as the NAME and 2nd element as the 
        /// corresponding VALUE stored in an XML file.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        /// <exception cref="System.ArgumentNullException">If the arrRunInfo parameter 
        /// is null.</exception>
        void ITallalorScriptUtility.SaveScriptInformation(string folderPath, ref string[,] arrRunInfo)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.SaveScriptInformation";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                TraceMe.TraceInfo(9,
                    METHOD_NAME,
                    "Script XML folder path='{0}'. ArrRunInfo isNull={1}",
                    folderPath, (arrRunInfo == null).ToString());
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                if (arrRunInfo == null)
                {
                    TraceMe.TraceError(1, METHOD_NAME, "arrRunInfo is null.");
                    throw new ArgumentNullException("arrRunInfo", "Null array of arrRunInfo has been passed.");
                }

                // Load Script run info and add the ScriptInfo section
                String XMLFile = GetRunInfoFile(folderPath);
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(XMLFile);
                XmlNode xmlNodeRunInfo = doc.SelectSingleNode("//RunInfo");
                XmlNode xmlNodeScriptInfo = doc.CreateNode(XmlNodeType.Element, "ScriptInfo", "");

                // These are the same bound rules as SaveSampleInformation: the name column is the
                // lower bound of dimension 1 and the value column is the next index.
                int iScriptAttributeNameColumn = arrRunInfo.GetLowerBound(1);
                int iScriptAttributeValueColumn = arrRunInfo.GetLowerBound(1) + 1;
                int iLowerBoundForRows = arrRunInfo.GetLowerBound(0);
                int iUpperBoundForRows = arrRunInfo.GetUpperBound(0);
                for (int iRowIndex = iLowerBoundForRows; iRowIndex <= iUpperBoundForRows; iRowIndex++)
                {
                    // Unlike sample info, names go in unmapped. Each must already be a valid XML
                    // name, or CreateNode throws and nothing is saved. GetValue(...).ToString()
                    // needs a non-null cell in both columns.
                    XmlNode node =
                        doc.CreateNode(
                            XmlNodeType.Element,
                            arrRunInfo.GetValue(iRowIndex, iScriptAttributeNameColumn).ToString(),
                            "");
                    node.InnerText = arrRunInfo.GetValue(iRowIndex, iScriptAttributeValueColumn).ToString();
                    xmlNodeScriptInfo.AppendChild(node);
                }
                // The file on disk is only rewritten after every row has been built. A failure on
                // any row leaves the file as it was.
                xmlNodeRunInfo.AppendChild(xmlNodeScriptInfo);
                // Save the script run info
                doc.Save(XMLFile);

                doc = null;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Reads DA analysis results from [scriptname]\SCP_Results.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="errStatus">The status read from the results file.
        /// If the file does not exist, its value will be "Success".</param>
        /// <param name="errMessage">The error message read from the results file.
        /// If the file does not exist, it will be empty.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        void ITallalorScriptUtility.ReadResults(string folderPath, ref string errStatus, ref string errMessage)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.ReadResults";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                TraceMe.TraceInfo(9,
                    METHOD_NAME, "Script XML folder path='{0}'.", folderPath);
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                // Check if the results file exists
                String XMLFile = folderPath + "\\SCP_Results.xml";
                // A missing results file is reported as "Success" with an empty message, so a
                // script that writes no results counts as a successful run.
                if (File.Exists(XMLFile) == true)
                {
                    // Load Script results
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(XMLFile);
                    XmlNode xmlNodeStatus = doc.SelectSingleNode("//Status");
                    XmlNode xmlNodeErrMsg = doc.SelectSingleNode("//ErrorMessage");
                    // An existing file must contain both a Status and an ErrorMessage element, or
                    // the read fails.
                    errStatus = xmlNodeStatus.InnerText;
                    errMessage = xmlNodeErrMsg.InnerText;

                    doc = null;
                }
                else
                {
                    // This literal matches the default written into the SaveResults template.
                    errStatus = "Success";
                    errMessage = "";
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }

        }

        /// <summary>
        /// Saves DA analysis results to [scriptname]\SCP_Results.xml file.
        /// </summary>
        /// <param name="folderPath">The folder containing the intermediate XML files
        /// used to accomplish script data exchange.</param>
        /// <param name="errStatus">The status returned from the DA chromatogram process.
        /// If the process fails, its value will be "Failed". 
        /// On success, its value will be "Success".</param>
        /// <param name="errMessage">The error message returned from the DA process.
        /// If the process fails, the description of the failure is
        /// included in this error message.</param>
        /// <exception cref="System.ArgumentException">If the folderPath parameter is
        /// null or empty string.</exception>
        void ITallalorScriptUtility.SaveResults(string folderPath, string errStatus, string errMessage)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.SaveResults";
            TraceMe.Entry(1, METHOD_NAME);

            try
            {
                TraceMe.TraceInfo(9,
                    METHOD_NAME, "Script XML folder path='{0}', errStatus={1}, errMsg={2}",
                    folderPath, errStatus, errMessage);
                if ((string.IsNullOrEmpty(folderPath)))
                {
                    string strNullArgMsgStr;
                    strNullArgMsgStr = "Script temp folder path cannnot be null or empty.";
                    TraceMe.TraceError(1, METHOD_NAME, strNullArgMsgStr);
                    throw new ArgumentException(strNullArgMsgStr, "folderPath");
                }
                bool bPathIsRooted = Path.IsPathRooted(folderPath);

                // Create the script folder if it does not exist
                if (Directory.Exists(folderPath) == false)
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(folderPath);
                }

                // Create results info
                String XMLFile = folderPath + "\\SCP_Results.xml";
                XmlDocument doc = new XmlDocument();
                // The template fixes the element structure. The values are assigned through
                // InnerText, so characters like '<' or '&' in a message are escaped, not parsed as
                // markup.
                doc.LoadXml("<ScriptResults><Status>Success</Status><ErrorMessage></ErrorMessage></ScriptResults>");
                XmlNode xmlNodeStatus = doc.SelectSingleNode("//Status");
                XmlNode xmlNodeErrMsg = doc.SelectSingleNode("//ErrorMessage");
                // This replaces the "Success" default from the template.
                xmlNodeStatus.InnerText = errStatus;
                xmlNodeErrMsg.InnerText = errMessage;
                // Save the script results
                doc.Save(XMLFile);

                doc = null;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        #endregion

        /// <summary>
        /// Gets the full path to the SCP_RunInfo.xml file, creating an empty one if needed.
        /// </summary>
        /// <param name="FolderPath">The script folder.</param>
        /// <returns>The full path of the run info file.</returns>
        private string GetRunInfoFile(string FolderPath)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.GetRunInfoFile";
            TraceMe.Entry(1, METHOD_NAME);
            try
            {
                string sDataFolder = null;
                sDataFolder = FolderPath + "\\SCP_RunInfo.xml";
                // The file is created only when it is missing. Existing contents are kept, so the
                // sample and script sections can be written by separate calls.
                if (File.Exists(sDataFolder) == false)
                {
                    // create new XML file
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml("<RunInfo></RunInfo>");
                    // The empty root is saved before the path is returned, so the caller's Load
                    // always finds a well-formed document.
                    doc.Save(sDataFolder);
                    doc = null;
                }
                return sDataFolder;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, METHOD_NAME);
            }
        }

        /// <summary>
        /// Creates a new XML node based on the user's XML node name and value.
        /// </summary>
        /// <param name="systemName">The entry in string array like "Sample ID", "Method"
        /// exposed by system and stored in the string array passed for
        /// SaveSampleInformation.</param>
        /// <param name="value">The data/value for the node.</param>
        /// <param name="doc">XmlDocument object which will create a new Node object.</param>
        /// <returns>Node object containing the newly created XML node.</returns>
        private static XmlNode CreateScriptNode(string systemName, string value, XmlDocument doc)
        {
            const string METHOD_NAME = "CTallalorScriptUtility.CreateScriptNode";
            TraceMe.Entry(7, METHOD_NAME);

            try
            {
                string nodeName;
                // The comparison is ordinal and ignores case, so "sample id" and "SAMPLE ID" both
                // map to "Identifier". The first match in this chain wins.
                if (string.Equals(SharedWorklistStrings.SampleID, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "Identifier";
                }
                else if (string.Equals(SharedWorklistStrings.SampleName, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "Name";
                }
                else if (string.Equals(SharedWorklistStrings.RackCode, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "RackCode";
                }
                else if (string.Equals(SharedWorklistStrings.RackPosition, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "RackPosition";
                }
                else if (string.Equals(SharedWorklistStrings.PlateCode, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "PlateCode";
                }
                else if (string.Equals(SharedWorklistStrings.PlatePosition, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "PlatePosition";
                }
                else if (string.Equals(SharedWorklistStrings.SamplePosition, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "SamplePosition";
                }
                else if (string.Equals(SharedWorklistStrings.AcqMethod, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "AcqMethod";
                }
                else if (string.Equals(SharedWorklistStrings.DAMethod, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "DAMethod";
                }
                else if (string.Equals(SharedWorklistStrings.DataFileName, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "DataFileName";
                }
                else if (string.Equals(SharedWorklistStrings.SampleType, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "SampleType";
                }
                else if (string.Equals(SharedWorklistStrings.MethodExecutionType, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "MethodExecutionType";
                }
                else if (string.Equals(SharedWorklistStrings.BalanceType, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "BalanceType";
                }
                else if (string.Equals(SharedWorklistStrings.InjectionVolume, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "InjectionVolume";
                }
                else if (string.Equals(SharedWorklistStrings.EquilibrationTime, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "EquilibrationTime";
                }
                else if (string.Equals(SharedWorklistStrings.DilutionFactor, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "DilutionFactor";
                }
                else if (string.Equals(SharedWorklistStrings.WeightPerVolume, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "WeightPerVolume";
                }
                else if (string.Equals(SharedWorklistStrings.Description, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "Description";
                }
                else if (string.Equals(SharedWorklistStrings.Barcode, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "Barcode";
                }
                else if (string.Equals(SharedWorklistStrings.CalibLevelName, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "CalibLevelName";
                }
                else if (string.Equals(SharedWorklistStrings.SampleInformation, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "SampleInformation";
                }
                else if (string.Equals(SharedWorklistStrings.SampleGroup, systemName, StringComparison.OrdinalIgnoreCase))
                {
                    nodeName = "SampleGroup";
                }
                else
                {
                    // The fallback applies to names with no explicit mapping. pattern1 drops
                    // everything except ASCII letters, digits, '_' and '-', so spaces, '.', '/',
                    // '(' and 'µ' all go. pattern2 then strips any leading run of digits,
                    // underscores and hyphens, because an XML name cannot start with them.
                    const string pattern1 = @"[^a-zA-Z0-9_-]";
                    const string pattern2 = @"^(\d|_|-)+";

                    // Remove invalid XML name characters
                    nodeName = Regex.Replace(systemName, pattern1, "");

                    // Remove invalid first character if necessary
                    nodeName = Regex.Replace(nodeName, pattern2, "");
                }

                // Don't continue if the node name is empty.
                if (string.IsNullOrEmpty(nodeName))
                {
                    String strErrorMsg;
                    strErrorMsg = "System name '" + systemName + "' is invalid and cannot be used as a node name in XML. " +
                        "Please define a mapping in Script utility's method CreateScriptNode.";
                    
                    TraceMe.TraceError(1, METHOD_NAME, strErrorMsg);
                    throw new ArgumentException(strErrorMsg, "systemName");
                }

                // On the fallback path the name now starts with an ASCII letter and holds only
                // name characters, so CreateNode accepts it.
                XmlNode node = doc.CreateNode(XmlNodeType.Element, nodeName, "");
                // The value is stored as escaped text content, not as markup.
                node.InnerText = value;
                return node;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(1, METHOD_NAME, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, METHOD_NAME);
            }
        }
    }
}
