/*
 * Reads and writes the info.xml stored in ".m" method folders: prerun and postrun script settings,
 * a description, an estimated run time and, for DA methods, a list of DA operations. A load or
 * NewMethodInfo call picks the method type, resets the in-memory DravoVia model and, for ACQ
 * methods, fills it from info.xml. GetMethodParam and SetMethodParam then read and change that
 * model, and Save writes it back. DA methods are marked by a DaMethod subfolder; for them, loading
 * and saving only check or create folders. Most methods trace entry and exit and rethrow after
 * logging, but IsMethodInfoFileValid and IsMethodReadOnly turn errors into false.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Xml;
using System.IO;

using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.RalvoRo;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;

using TallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;


namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{

    /// <summary>
    /// This is the implementation coclass for IDravoViaRW defined 
    /// in the core io definitions
    /// The class is COM visible for binding the object within .NET assembly.
    /// </summary>
    [ComVisible(true)]
    [Guid("185E1076-2F11-4576-AE00-24FC5F407EE4")]
    public class DravoViaRW : IDravoViaRW
    {
        /// <summary>
        /// Only a successful LoadMethodInfo2, LoadMethodInfoFromVersion or NewMethodInfo sets this
        /// to true, as its last step. While it is false, SetMethodParam and Save throw
        /// InvalidOperationException. Nothing in this class sets it back to false, so once set it
        /// stays set, even if a later load throws after resetting the model.
        /// </summary>
        private bool m_isMethodLoaded;
        /// <summary>
        /// Passed to TrimEnd so trailing separators are dropped from a caller's path before its
        /// ".m" extension is checked. For example, D:\M\A.m\ becomes D:\M\A.m.
        /// </summary>
        private static char[] DIR_SEPARATION_CHAR = { Path.DirectorySeparatorChar };
        /// <summary>
        /// DA operation strings. ResetScriptInfo replaces them with an empty array, and
        /// ReadFromMethodXMLFile fills them from DAOperations for DA methods. SetMethodParam may
        /// replace the array, or set it to null when given an array that is not string[].
        /// GetMethodParam hands out the array itself, so a caller's edits to it land here.
        /// </summary>
        private string[] m_arrayDAOper;
        /// <summary>
        /// Set by the last load or NewMethodInfo call. It decides whether info.xml or the DaMethod
        /// folder is used, whether DAOperations is read or written, and which branch
        /// GetAcqDADescription takes. Before any such call it holds the enum's default value.
        /// </summary>
        private EnumMethodType m_methodType;
        /// <summary>
        /// The in-memory method model. ResetScriptInfo swaps in a fresh object on every load, and
        /// SaveMethodInfo in ACQ mode adopts the caller's object. References obtained earlier
        /// through GetMethodParam may therefore no longer be part of what gets saved.
        /// </summary>
        private IDravoVia m_dravoVia;
        /// <summary>
        /// Supplies the acquisition home folder and the default method folder. It is created once
        /// in the constructor and used only for these path lookups.
        /// </summary>
        private TallalorVoySystemHelper m_systemHelper;

		/// <summary>
		/// Sets the trace module name before the first trace call, then builds the helper and an
		/// empty model, so GetMethodParam already returns empty values before any load. The
		/// instance still counts as not loaded. A failure is traced and rethrown, so no half-built
		/// object reaches the caller.
		/// </summary>
		public DravoViaRW()
		{
            TraceMe.TR_SET_MODULE("MethodInfo");
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW..ctor");

            try
			{
                m_systemHelper = new TallalorVoySystemHelper();
                // Besides creating the model, this turns m_arrayDAOper from null into an empty
                // array, because Array.Resize creates a new array when the reference it is given
                // is null.
                ResetScriptInfo();
                m_isMethodLoaded = false;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW..ctor", ex);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW..ctor");
            }
		}


        /// <summary>
        ///  Returns the descriptions of the acquisition part and the DA parts of the method
        /// </summary>
        /// <returns></returns>
        private string GetAcqDADescription()
        {
            // Returns the ACQ heading resource followed by the acquisition description, then the
            // DA text appended. The info.xml files are read from disk on every call, so the result
            // reflects the files as saved, not unsaved changes in the model. Either part is left
            // out when its description is empty or its Description element is missing. With
            // neither part the result is an empty string.
            string XmlString = String.Empty;
            string AcqInfo = String.Empty;
            string DAInfo = String.Empty;
            string TXpath = String.Empty;
            string defDir = String.Empty;
            string subDirName = String.Empty;
            string infoFileName = String.Empty;

            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.GetAcqDADescription");

            try
            {
                // MethodPath holds the .m folder for loaded methods, or the DaMethod subfolder
                // after a DA Save. A missing or malformed file makes Load throw, and the error is
                // traced and rethrown below.
                TXpath = Path.Combine( m_dravoVia.MethodPath, "info.xml");
                XmlDocument xDocObj = new XmlDocument();
                xDocObj.Load(TXpath);
                XmlNode xNode;
                xNode = xDocObj.SelectSingleNode("//Properties");

                //Read the  information in method file
                xNode = xDocObj.SelectSingleNode("//Description");
                // ACQ branch: the method's own info.xml supplies the acquisition description, and
                // every subfolder of DaMethod adds text built from its folder name plus its own
                // description.
                if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                {
                    if (xNode != null)
                    {
                        AcqInfo = xNode.InnerText;
                    }

                    // defDir is the text before "info.xml" and is used as the base
                    // for the DaMethod folder.
                    int firstIndex = TXpath.IndexOf("info.xml", 0);
                    if (firstIndex != 0)
                    {
                        defDir = TXpath.Substring(0, firstIndex);
                    }

                    // DaMethod is optional. Without it, only the acquisition part is returned.
                    TXpath = Path.Combine(defDir, "DaMethod");
                    if (Directory.Exists(TXpath))
                    {
                        string[] directoryList = Directory.GetDirectories(TXpath);
                        // Each DA subfolder must hold its own info.xml. A subfolder without one
                        // makes Load throw, which ends the whole call rather than skipping that
                        // folder. Descriptions accumulate in the order Directory.GetDirectories
                        // returns the folders.
                        foreach (string DAMethodFolder in directoryList)
                        {
                            subDirName = DAMethodFolder.Substring(DAMethodFolder.LastIndexOf(@"\"));
                            if (subDirName.Length == 0)
                            {
                                subDirName = Resource.IDS_DA_PART;
                            }
                            else
                            {
                                subDirName = @"\r\n" + subDirName;
                            }

                            infoFileName = System.IO.Path.Combine(DAMethodFolder, "info.xml");
                            xDocObj.Load(infoFileName);
                            xNode = xDocObj.SelectSingleNode("Properties");

                            //Read the  information in DA method file
                            xNode = xDocObj.SelectSingleNode("//Description");

                            DAInfo += subDirName;
                            if (xNode != null)
                            {
                                DAInfo += xNode.InnerText;
                            }
                        }
                    }
                }
                else
                {
                    //Read the  information in method file
                    if (xNode != null)
                    {
                        // In this branch the file just loaded is the DA method's info.xml, so its
                        // description becomes the DA part.
                        DAInfo = xNode.InnerText;
                    }

                    // The acquisition folder is the text before "DaMethod", or before "info.xml"
                    // when the path has no DaMethod segment. Example: D:\M\A.m\DaMethod\info.xml
                    // is cut at DaMethod, giving D:\M\A.m\, so the acquisition description is read
                    // from D:\M\A.m\info.xml.
                    int firstIndex = TXpath.IndexOf("DaMethod", 0);
                    if (firstIndex < 0)
                    {
                        firstIndex = TXpath.IndexOf("info.xml", 0);
                    }
                    if (firstIndex != 0)
                    {
                        defDir = TXpath.Substring(0, firstIndex);
                    }
                    TXpath = Path.Combine(defDir, "info.xml");
                    xDocObj.Load(TXpath);

                    //Read the  information in method file
                    xDocObj.SelectSingleNode("//Properties");
                    xNode = xDocObj.SelectSingleNode("//Description");
                    if (xNode != null)
                    {
                        // AcqInfo is still empty in this branch, so += simply takes the
                        // acquisition description.
                        AcqInfo += xNode.InnerText;
                    }
                }


                // The ACQ heading is added only when an acquisition description exists. The DA
                // text is appended after it, or stands alone when the acquisition description is
                // empty.
                if (!String.IsNullOrEmpty(AcqInfo))
                {
                    XmlString = Resource.IDS_ACQ_PART + AcqInfo;
                }

                if (!String.IsNullOrEmpty(DAInfo))
                {
                    XmlString += DAInfo;
                }
                xDocObj =  null;
                xNode = null;
            }

            catch (Exception exp)
            {
                // File and XML errors are traced here and rethrown unchanged. GetMethodParam
                // traces them again at its own level before they reach the caller.
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.GetAcqDADescription", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.GetAcqDADescription");
            }

            return XmlString;
        }

        /// <summary>
        /// Returns true only for an ACQ info.xml whose document element is named Properties. The
        /// script, description and other values read into tmp are discarded and do not affect the
        /// result. Any exception, including a file that does not exist or does not parse, is traced
        /// and becomes false instead of reaching the caller. Only the ACQ branch ever sets the
        /// result to true.
        /// </summary>
        private bool IsMethodInfoFileValid(string strFullPath, EnumMethodType methodType)
        {
            bool valid = false;
            string tmp = String.Empty;

            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.IsMethodInfoFileValid");
            try
            {
                // An enum value outside the three listed cases matches no case, so the result
                // stays false and nothing is traced.
                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                        XmlDocument xDocObj = new XmlDocument();
                        xDocObj.Load(strFullPath);
                        XmlNode xNode;
                        XmlNode xChld;

                        //Read the  information in method file
                        xNode = xDocObj.SelectSingleNode("Properties");

                        // SelectSingleNode("Properties") on the document only matches the root
                        // element. A file with a different root leaves the result false without
                        // any error.
                        if (xNode != null)
                        {
                            xChld = xNode.SelectSingleNode("//PreRunScript");
                            if (xChld != null)
                            {
                                //Read the  information in method file
                                xChld = xChld.SelectSingleNode("ProjectName");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PreRunScript");
                                xChld = xChld.SelectSingleNode("ProcedureName");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PreRunScript");
                                xChld = xChld.SelectSingleNode("InParameter");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PreRunScript");
                                xChld = xChld.SelectSingleNode("DisplayString");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }
                            }

                            xChld = xNode.SelectSingleNode("//PostRunScript");
                            if (xNode.SelectSingleNode("//PreRunScript") != null)
                            {

                                //Read the  information in method file
                                xChld = xChld.SelectSingleNode("ProjectName");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PostRunScript");
                                xChld = xChld.SelectSingleNode("ProcedureName");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PostRunScript");
                                xChld = xChld.SelectSingleNode("InParameter");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }

                                //Read the  information in method file
                                xChld = xNode.SelectSingleNode("//PostRunScript");
                                xChld = xChld.SelectSingleNode("DisplayString");
                                if (xChld != null)
                                {
                                    tmp = xChld.InnerText;
                                }
                            }

                            xChld = xNode.SelectSingleNode("//Description");
                            if (xChld != null)
                            {
                                tmp = xChld.InnerText;
                            }
                            // Reaching this line is what makes the file valid. The optional
                            // Description element read just above does not change the outcome.
                            valid = true;
                        }
                        xDocObj = null;
                        xChld = null;

                        break;

                    // For DA, strFullPath is expected to be a folder, not a file. A missing folder
                    // is traced and thrown, and the catch below turns that into false.
                    case EnumMethodType.MU_MTYPE_DA:
                        if (!Directory.Exists(strFullPath))
                        {
                            TraceMe.TraceError(TR_LEG.LOW, "DravoViaRW.IsMethodInfoFileValid", "Directory '{0}' do not exists, DA method appears to be corrupted.", strFullPath);
                            ArgumentException argException = new ArgumentException(Resource.IDS_ERR_FILECORRUPT, "strFullPath");
                            throw argException;
                        }
                        break;

                    // The combined type is rejected here. The exception is caught below, so
                    // callers receive false rather than an error.
                    case EnumMethodType.MU_MTYPE_ACQ_DA:
                        TraceMe.TraceError(TR_LEG.LOW, "DravoViaRW.IsMethodInfoFileValid", "Method type '{0}' is not supported.", methodType);
                        InvalidOperationException exception = new InvalidOperationException(Resource.IDS_ERR_METHODTYPEMISMATCH);
                        throw exception;
                }
            }

            catch (Exception exp)
            {
                // Swallowing the exception keeps this a plain yes/no check. Callers such as
                // IsMethodValid never see load or parse errors from here.
                valid = false;
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.IsMethodInfoFileValid", exp);
            }

            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.IsMethodInfoFileValid");
            }

            return valid;
        }

        /// <summary>
        /// Gives the instance a fresh model: empty script infos for both prerun and postrun, empty
        /// description and path, zero runtime, and an empty DA operation array. The constructor
        /// calls it, and every load calls it before the path is checked. A load that throws
        /// therefore leaves these empty values in place.
        /// </summary>
        private void ResetScriptInfo()
        {
            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.ResetScriptInfo");
            try
            {
                // A new DravoVia object is created, not a cleared one. References handed out
                // earlier keep their old values.
                m_dravoVia = new DravoVia();
                m_dravoVia.PreRunScriptInfo = new TallalorVoyScriptInfo();
                m_dravoVia.PreRunScriptInfo.DisplayString = String.Empty;
                m_dravoVia.PreRunScriptInfo.InParameter = String.Empty;
                m_dravoVia.PreRunScriptInfo.ModuleName = String.Empty;
                m_dravoVia.PreRunScriptInfo.ProcedureName = String.Empty;
                m_dravoVia.PreRunScriptInfo.ProjectName = String.Empty;

                m_dravoVia.PostRunScriptInfo = new TallalorVoyScriptInfo();
                m_dravoVia.PostRunScriptInfo.DisplayString = String.Empty;
                m_dravoVia.PostRunScriptInfo.InParameter = String.Empty;
                m_dravoVia.PostRunScriptInfo.ModuleName = String.Empty;
                m_dravoVia.PostRunScriptInfo.ProcedureName = String.Empty;
                m_dravoVia.PostRunScriptInfo.ProjectName = String.Empty;
                m_dravoVia.EstimateSampleRuntime = 0;
                m_dravoVia.MethodDescription = String.Empty;
                m_dravoVia.MethodPath = String.Empty;
                // Resizing to 0 yields an empty array whether the field was null or filled. After
                // a reset, GetMethodParam returns an empty array for DA operations, not null.
                Array.Resize(ref m_arrayDAOper, 0);
            }

            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.ResetScriptInfo", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.ResetScriptInfo");
            }
        }

        /// <summary>
        /// Fills the model from an ACQ info.xml. Every element read here except EstimatedRunTime is
        /// required. A missing one surfaces as a NullReferenceException, which the catch below
        /// converts into a TallalorVoyException with the corrupt-properties message and the same
        /// code used for a parse failure. Other errors, such as FileNotFoundException for a missing
        /// file, are rethrown as they are.
        /// </summary>
        private void ReadFromMethodXMLFile(string fullMethodPath)
        {
            string methName = "DravoViaRW.ReadFromMethodXMLFile";
            TraceMe.Entry(TR_LEG.LOW, methName);

            try
            {
                // These traces log the model as it stands before this file is read. Callers set
                // MethodPath just before calling, so that value is already the new one.
                TraceMe.TraceInfo(TR_LEG.LOW, methName, m_dravoVia.MethodPath);
                TraceMe.TraceInfo(TR_LEG.LOW, methName, m_dravoVia.PreRunScriptInfo.DisplayString);
                TraceMe.TraceInfo(TR_LEG.LOW, methName, m_dravoVia.PostRunScriptInfo.DisplayString);
                TraceMe.TraceInfo(TR_LEG.LOW, methName, m_dravoVia.MethodDescription);

                XmlDocument xDocObj = new XmlDocument();
                try
                {
                    // Only XML syntax errors are caught here. They become a TallalorVoyException
                    // with the corrupt-properties message, which keeps the parse error as its
                    // inner exception.
                    xDocObj.Load(fullMethodPath);
                }
                catch (XmlException xExc)
                {
                    TraceMe.TraceError(TR_LEG.LOW, methName, "Cannot open method information file from method {0}.", fullMethodPath);

                    ITallalorVoyUserMessage usrMsg = new TallalorVoyUserMessage(UserMessageType.Error, Resource.CorruptPropertiesFile);
                    throw new TallalorVoyException(usrMsg, xExc, unchecked((int)0x80040FA6));
                }

                XmlNode xPropNode;
                XmlNode xNode;
                XmlNode xChld;
                XmlNodeList xNodeList = null;
                // "//Properties" matches a Properties element anywhere in the document. The
                // //PreRunScript, //PostRunScript and //Description queries below also search the
                // whole document, not just this node's children.
                xPropNode = xDocObj.SelectSingleNode("//Properties");

                //Read PreRunScript
                xChld = xPropNode.SelectSingleNode("//PreRunScript");

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("ProjectName");
                // Project names equal to either listed .mac name are loaded as MH_Acq_Scripts.exe;
                // any other name is kept as written. Example: AcqEngSystem.mac is loaded as
                // MH_Acq_Scripts.exe. The next save writes the mapped name back, because
                // WriteToMethodXMLFile stores ProjectName from the model.
                if (xNode.InnerText == "AcqEngSystem.mac" || xNode.InnerText == "WkLstEngSystem.mac")
                {
                    m_dravoVia.PreRunScriptInfo.ProjectName = "MH_Acq_Scripts.exe";
                }
                else
                {
                    m_dravoVia.PreRunScriptInfo.ProjectName = xNode.InnerText;
                }

                xNode = xChld.SelectSingleNode("ProcedureName");
                m_dravoVia.PreRunScriptInfo.ProcedureName = xNode.InnerText;

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("InParameter");
                m_dravoVia.PreRunScriptInfo.InParameter = xNode.InnerText;

                /// Need this way to construct the Inparm and Display String for Pre run
                /// because, we have logic in EditType of  ExpressionEditor
                /// to edit automation scripts expression as Procedure(param){Macro}
                /// Bcos of this we need a way to cosnsruct the pre run display string.

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("DisplayString");
                // A stored display string is not used as text. When it is non-empty, it is rebuilt
                // from the three fields just read as Procedure(InParameter){Project}. Example:
                // procedure Start, parameter 5 and project MH_Acq_Scripts.exe give
                // Start(5){MH_Acq_Scripts.exe}. An empty stored string stays empty, so no display
                // string is made for an unused script.
                if (!String.IsNullOrEmpty(xNode.InnerText))
                {
                    m_dravoVia.PreRunScriptInfo.DisplayString =
                             m_dravoVia.PreRunScriptInfo.ProcedureName +
                             "(" +
                             m_dravoVia.PreRunScriptInfo.InParameter +
                             "){" +
                             m_dravoVia.PreRunScriptInfo.ProjectName +
                             "}";

                }
                else
                {
                    m_dravoVia.PreRunScriptInfo.DisplayString = xNode.InnerText;
                }

                //Read PostRunScript
                xChld = xPropNode.SelectSingleNode("//PostRunScript");

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("ProjectName");
                // The same .mac-to-MH_Acq_Scripts.exe mapping as for the prerun script, applied to
                // the postrun project name.
                if (xNode.InnerText == "AcqEngSystem.mac" || xNode.InnerText == "WkLstEngSystem.mac")
                {
                    m_dravoVia.PostRunScriptInfo.ProjectName = "MH_Acq_Scripts.exe";
                }
                else
                {
                    m_dravoVia.PostRunScriptInfo.ProjectName = xNode.InnerText;
                }

                xNode = xChld.SelectSingleNode("ProcedureName");
                m_dravoVia.PostRunScriptInfo.ProcedureName = xNode.InnerText;

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("InParameter");
                m_dravoVia.PostRunScriptInfo.InParameter = xNode.InnerText;

                //Read the  information in method file
                xNode = xChld.SelectSingleNode("DisplayString");
                // The same rebuild rule as for the prerun script. A non-empty stored string
                // becomes Procedure(InParameter){Project} from the postrun values; an empty one
                // stays empty.
                if (!String.IsNullOrEmpty(xNode.InnerText))
                {
                    m_dravoVia.PostRunScriptInfo.DisplayString =
                             m_dravoVia.PostRunScriptInfo.ProcedureName +
                             "(" +
                             m_dravoVia.PostRunScriptInfo.InParameter +
                             "){" +
                             m_dravoVia.PostRunScriptInfo.ProjectName +
                             "}";
                }
                else
                {
                    m_dravoVia.PostRunScriptInfo.DisplayString = xNode.InnerText;
                }


                //Read the  information in method file
                xNode = xPropNode.SelectSingleNode("//Description");
                // Description is required. An absent element takes the NullReferenceException path
                // and is reported as a corrupt file, whereas an empty element loads as an empty
                // description.
                m_dravoVia.MethodDescription = xNode.InnerText;

                // EstimatedRunTime is optional and is parsed with the current culture. A missing
                // or unparsable value leaves 0, since TryParse sets its output to 0 when it fails.
                // Example: "12.5" loads as 12.5 under a culture with a dot decimal separator,
                // while "abc" loads as 0 with a warning.
                XmlNode xEstimatedRunTimeNode = xPropNode.SelectSingleNode("//EstimatedRunTime");
                Double estimatedRunTimeValue = 0;

                if (xEstimatedRunTimeNode != null)
                {
                    string estimatedRunTimeString = xEstimatedRunTimeNode.InnerText;
                    bool boolSuccess = double.TryParse(estimatedRunTimeString, out estimatedRunTimeValue);
                    if (boolSuccess == false)
                    {
                        TraceMe.TraceWarning(TR_LEG.LOW, methName, "Invalid value for EstimatedRunTime node in Info.xml.Setting default value for EstimatedRunTime");
                    }
                }
                else
                {
                    TraceMe.TraceWarning(TR_LEG.LOW, methName, "EstimatedRunTime node absent in the Info.xml.Setting default value for EstimatedRunTime");
                }

                m_dravoVia.EstimateSampleRuntime = estimatedRunTimeValue;

                // If method type is ACQ_DA then it will have both ACQ part and DA part, but ACQ part wont have 
                // DA operations. So reading of DA portion has to be restricted to only DA part
                if (m_methodType == EnumMethodType.MU_MTYPE_DA)
                {
                    //Read the  information in method file
                    xNode = xPropNode.SelectSingleNode("DAOperations");
                    // DAOperations is searched only among the direct children of the Properties
                    // element, unlike the // queries above. In DA mode it is required: its absence
                    // ends in the corrupt-file exception.
                    xNodeList = xNode.ChildNodes;
                    if (xNodeList != null)
                    {
                        int count = 0;
                        count = xNodeList.Count;
                        if (count > 0)
                        {
                            Array.Resize(ref m_arrayDAOper, count - 1);
                            for (int i = 0; i < count; i++)
                            {
                                xChld = xNodeList.Item(i);
                                if (xChld != null)
                                {
                                    m_arrayDAOper[i] = xChld.InnerText.ToString();
                                }
                            }
                        }
                        else
                        {
                            // An empty DAOperations element leaves an empty array.
                            Array.Resize(ref m_arrayDAOper, 0);
                        }
                    }
                }
                else
                {
                    // ACQ methods carry no DA operations, so any earlier array is replaced by an
                    // empty one.
                    Array.Resize(ref m_arrayDAOper, 0);
                }

                xDocObj = null;
                xNode = null;
                xNodeList = null;
            }
            catch (NullReferenceException nullEx)
            {
                // Missing required elements are reported the same way as unparsable XML. Callers
                // get one exception type and message for any info.xml they cannot use.
                TraceMe.TraceException(TR_LEG.LOW, methName, nullEx);
                ITallalorVoyUserMessage usrMsg = new TallalorVoyUserMessage(UserMessageType.Error, Resource.CorruptPropertiesFile);
                throw new TallalorVoyException(usrMsg, nullEx, unchecked((int)0x80040FA6));
            }
            catch (Exception e)
            {
                TraceMe.TraceException(TR_LEG.LOW, methName, e);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, methName);
            }
        }

        /// <summary>
        /// Writes a skeleton info.xml to the given path, overwriting any file there; the folder
        /// must already exist or Save throws. The skeleton has an XML declaration, a comment, and a
        /// Properties root. The root holds Version B.05.00, PreRunScript and PostRunScript blocks
        /// of four empty children each, an empty Description and EstimatedRunTime 0. It contains
        /// every element ReadFromMethodXMLFile requires, so a new file loads without the
        /// corrupt-file error.
        /// </summary>
        private void CreateMethodXMLFile(string fullMethodPath)
        {
            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.CreateMethodXMLFile");
            try
            {
                XmlDocument xDocObj = new XmlDocument();
                XmlNode xNode = null;
                XmlNode xChld = null;
                XmlComment xCom = null;
                XmlProcessingInstruction procinstruct = null;

                // The "xml" processing instruction becomes the XML declaration. It is appended
                // first, ahead of the comment and the root, where a declaration has to be.
                procinstruct = xDocObj.CreateProcessingInstruction("xml", "version=\"1.0\"");
                xDocObj.AppendChild(procinstruct);
                procinstruct = null;

                xCom = xDocObj.CreateComment("Voyager Method XML file");
                xDocObj.AppendChild(xCom);
                xCom = null;

                xNode = xDocObj.CreateNode(XmlNodeType.Element, "Properties", "");

                xChld = xDocObj.CreateNode(XmlNodeType.Element, "Version", "");
                xChld.InnerText = "B.05.00";
                xNode.AppendChild(xChld);

                xChld = xDocObj.CreateNode(XmlNodeType.Element, "PreRunScript", "");
                xNode.AppendChild(xChld);

                XmlNode xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "ProjectName", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "ProcedureName", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "InParameter", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "DisplayString", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);


                xChld = xDocObj.CreateNode(XmlNodeType.Element, "PostRunScript", "");
                xNode.AppendChild(xChld);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "ProjectName", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "ProcedureName", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "InParameter", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);

                xNode11 = xDocObj.CreateNode(XmlNodeType.Element, "DisplayString", "");
                xNode11.InnerText = String.Empty;
                xChld.AppendChild(xNode11);


                xChld = xDocObj.CreateNode(XmlNodeType.Element, "Description", "");
                xChld.InnerText = String.Empty;
                xNode.AppendChild(xChld);

                xChld = xDocObj.CreateNode(XmlNodeType.Element, "EstimatedRunTime", String.Empty);
                // Convert.ToString(0d) yields "0", which TryParse reads back as 0 in any culture.
                xChld.InnerText = System.Convert.ToString(0d);
                xNode.AppendChild(xChld);

                // Only DA info.xml files get DAOperations, here with one empty DAOperation child.
                // WriteToMethodXMLFile removes the element from ACQ files.
                if (m_methodType == EnumMethodType.MU_MTYPE_DA)
                {
                    xChld = xDocObj.CreateNode(XmlNodeType.Element, "DAOperations", "");
                    xChld.InnerText = "";

                    XmlNode xChld1 = xDocObj.CreateNode(XmlNodeType.Element, "DAOperation", "");
                    xChld.InnerText = "";
                    xChld.AppendChild(xChld1);

                    xNode.AppendChild(xChld);
                }

                // The root is attached only after all its children are built. Save then creates or
                // overwrites the file, and any error, such as a missing folder, is traced and
                // rethrown.
                xDocObj.AppendChild(xNode);
                xDocObj.Save(fullMethodPath);
                xDocObj = null;
            }

            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.ReadFromMethodXMLFile", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.ReadFromMethodXMLFile");
            }
        }

        /// <summary>
        /// Merges the model into an existing info.xml. The file must exist and parse, since it is
        /// loaded first; callers create the skeleton beforehand when needed. Missing elements are
        /// created, EngineName and ModuleName elements are dropped, and the remaining ones receive
        /// the model's values. Other elements already in the file are left in place and saved back
        /// with it.
        /// </summary>
        private void WriteToMethodXMLFile(string fullMethodPath)
        {
            int count = 0;
            string str = string.Empty;
            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile");
            try
            {
                // Logs the model being written, before any file access.
                TraceMe.TraceInfo(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile", m_dravoVia.MethodPath);
                TraceMe.TraceInfo(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile", m_dravoVia.PreRunScriptInfo.DisplayString);
                TraceMe.TraceInfo(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile", m_dravoVia.PostRunScriptInfo.DisplayString);
                TraceMe.TraceInfo(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile", m_dravoVia.MethodDescription);

                XmlDocument xDocObj = new XmlDocument();
                xDocObj.Load(fullMethodPath);
                XmlNode xNode = xDocObj.SelectSingleNode("//Properties");

                if (xNode == null)
                {
                    xNode = xDocObj.CreateNode(XmlNodeType.Element, "Properties", "");
                }

                // The version text is compared with culture-sensitive string ordering and is only
                // ever raised, never lowered. Example: B.04.01 becomes B.05.00, while B.06.00 is
                // kept. A missing Version element is created and inserted as the first child.
                XmlNode xNodeVersion = xNode.SelectSingleNode("//Version");
                if (xNodeVersion != null)
                {
                    string version_string = xNodeVersion.InnerText;
                    int comparison = version_string.CompareTo("B.05.00");
                    if (comparison < 0)
                    {
                        xNodeVersion.InnerText = "B.05.00";
                    }
                }
                // if node not there create one
                else if (xNodeVersion == null)
                {
                    xNodeVersion = xDocObj.CreateNode(XmlNodeType.Element, "Version", "");
                    xNodeVersion.InnerText = "B.05.00";
                    // XmlNodeList's indexer returns null past the last child, and InsertBefore
                    // with a null reference node appends at the end. This insert and the
                    // positional ones below therefore never fail on a short list; the node just
                    // goes last.
                    xNode.InsertBefore(xNodeVersion, xNode.ChildNodes[0]);
                }
                XmlNode xChld;
                // The positional inserts aim at the order CreateMethodXMLFile writes: Version,
                // PreRunScript, PostRunScript, Description, EstimatedRunTime, then DAOperations.
                xChld = xNode.SelectSingleNode("//PreRunScript");
                // if node not there create one
                if (xChld == null)
                {
                    xChld = xDocObj.CreateNode(XmlNodeType.Element, "PreRunScript", "");
                    xNode.InsertBefore(xChld, xNode.ChildNodes[1]);
                }
                XmlNode xScript;
                //writing the information to the method file
                xScript = xChld.SelectSingleNode("EngineName");
                // EngineName is removed from the script block whenever it is present, on every
                // write.
                if (xScript != null)
                {
                    xChld.RemoveChild(xScript);
                }
                xScript = xChld.SelectSingleNode("ProjectName");
                // Each script field follows the same rule: a missing element is created and
                // placed, and an existing one gets the model's text. A null model value leaves the
                // existing text untouched rather than clearing it.
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "ProjectName", "");
                    xChld.InsertBefore(xScript, xChld.ChildNodes[1]);
                }
                else if (m_dravoVia.PreRunScriptInfo.ProjectName != null)
                {
                    xScript.InnerText = m_dravoVia.PreRunScriptInfo.ProjectName;
                }
                // ModuleName is removed on every write, and this method does not write the model's
                // ModuleName value anywhere.
                xScript = xChld.SelectSingleNode("ModuleName");
                if (xScript != null)
                {
                    xChld.RemoveChild(xScript);
                }

                //writing the information to the method file
                xScript = xChld.SelectSingleNode("ProcedureName");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "ProcedureName", "");
                    // The child positions are counted after the removals above, so where a created
                    // element lands depends on what was removed. A position past the end appends.
                    xChld.InsertBefore(xScript, xChld.ChildNodes[3]);
                }
                else if (m_dravoVia.PreRunScriptInfo.ProcedureName != null)
                {
                    xScript.InnerText = m_dravoVia.PreRunScriptInfo.ProcedureName;
                }

                //writing the information to the method file

                xScript = xChld.SelectSingleNode("InParameter");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "InParameter", "");
                    xChld.InsertBefore(xScript, xChld.ChildNodes[4]);
                }
                else if (m_dravoVia.PreRunScriptInfo.InParameter != null)
                {
                    xScript.InnerText = m_dravoVia.PreRunScriptInfo.InParameter;
                }

                //writing the information to the method file
                xScript = xChld.SelectSingleNode("DisplayString");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "DisplayString", "");
                    xChld.AppendChild(xScript);
                }
                else if (m_dravoVia.PreRunScriptInfo.DisplayString != null)
                {
                    xScript.InnerText = m_dravoVia.PreRunScriptInfo.DisplayString;
                }

                // The postrun block is handled exactly like the prerun block: created if missing,
                // EngineName and ModuleName dropped, and each field created or overwritten.
                xChld = xNode.SelectSingleNode("//PostRunScript");
                //writing the information to the method file
                if (xChld == null)
                {
                    xChld = xDocObj.CreateNode(XmlNodeType.Element, "PostRunScript", "");
                    xNode.InsertBefore(xChld, xNode.ChildNodes[2]);
                }
                xScript = xChld.SelectSingleNode("EngineName");
                if (xScript != null)
                {
                    xChld.RemoveChild(xScript);
                }
                xScript = xChld.SelectSingleNode("ProjectName");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "ProjectName", "");
                    xChld.InsertBefore(xScript, xChld.ChildNodes[1]);
                }
                else if (m_dravoVia.PostRunScriptInfo.ProjectName != null)
                {
                    xScript.InnerText = m_dravoVia.PostRunScriptInfo.ProjectName;
                }
                xScript = xChld.SelectSingleNode("ModuleName");
                if (xScript != null)
                {
                    xChld.RemoveChild(xScript);
                }

                //writing the information to the method file
                xScript = xChld.SelectSingleNode("ProcedureName");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "ProcedureName", "");
                    xChld.InsertBefore(xScript, xChld.ChildNodes[3]);
                }
                else if (m_dravoVia.PostRunScriptInfo.ProcedureName != null)
                {
                    xScript.InnerText = m_dravoVia.PostRunScriptInfo.ProcedureName;
                }

                //writing the information to the method file
                xScript = xChld.SelectSingleNode("InParameter");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "InParameter", "");
                    xChld.InsertBefore(xScript, xChld.ChildNodes[4]);
                }
                else if (m_dravoVia.PostRunScriptInfo.InParameter != null)
                {
                    xScript.InnerText = m_dravoVia.PostRunScriptInfo.InParameter;
                }

                //writing the information to the method file
                xScript = xChld.SelectSingleNode("DisplayString");
                if (xScript == null)
                {
                    xScript = xDocObj.CreateNode(XmlNodeType.Element, "DisplayString", "");
                    xChld.AppendChild(xScript);
                }
                else if (m_dravoVia.PostRunScriptInfo.DisplayString != null)
                {
                    xScript.InnerText = m_dravoVia.PostRunScriptInfo.DisplayString;
                }


                //writing the information to the method file
                xChld = xNode.SelectSingleNode("//Description");
                // A missing Description is created at the fourth position, and an existing one is
                // overwritten with the model's description.
                if (xChld == null)
                {
                    xChld = xDocObj.CreateNode(XmlNodeType.Element, "Description", "");
                    xNode.InsertBefore(xChld, xNode.ChildNodes[3]);
                }
                else
                {
                    xChld.InnerText = m_dravoVia.MethodDescription;
                }

                // The runtime is written with the current culture on both paths, matching the
                // culture-dependent TryParse in ReadFromMethodXMLFile. Example: 12.5 is written as
                // "12.5" under a culture with a dot decimal separator and read back as 12.5 under
                // the same culture.
                XmlNode xEstimatedRunTimeNode = xNode.SelectSingleNode("//EstimatedRunTime");
                if (xEstimatedRunTimeNode == null)
                {
                    xEstimatedRunTimeNode = xDocObj.CreateNode(XmlNodeType.Element, "EstimatedRunTime", String.Empty);
                    xEstimatedRunTimeNode.InnerText = m_dravoVia.EstimateSampleRuntime.ToString();
                    xNode.InsertBefore(xEstimatedRunTimeNode, xNode.ChildNodes[4]);
                }
                else
                {
                    xEstimatedRunTimeNode.InnerText = m_dravoVia.EstimateSampleRuntime.ToString();
                }

                // Writing the DAoper
                XmlNode xDAOperChld;
                // Writing the information to the method file
                xDAOperChld = xNode.SelectSingleNode("DAOperations");

                // If xDAOperChld is null, create it.
                // but create it only if it is DA method
                if (xDAOperChld == null && (m_methodType == EnumMethodType.MU_MTYPE_DA))
                {
                    xDAOperChld = xDocObj.CreateNode(XmlNodeType.Element, "DAOperations", "");
                    xNode.InsertBefore(xDAOperChld, xNode.ChildNodes[5]);
                }
                // If xDAOperChld is not null and method type is ACQ then its should be removed because 
                // DA operations should not be there in info.xml
                else if (xDAOperChld != null && ((m_methodType == EnumMethodType.MU_MTYPE_ACQ)))
                {
                    xNode.RemoveChild(xDAOperChld);
                }
                else if (xDAOperChld != null)
                {
                    XmlNodeList xNodeList = xDAOperChld.ChildNodes;
                    // Using ForEach to remove the child nodes
                    foreach (XmlNode childNode in xNodeList)
                    {
                        xDAOperChld.RemoveChild(childNode);
                    }


                    // This is doing the following based on the array size
                    //	- Makes sure the node exists, if needed create it
                    //	- Write the new value

                    count = m_arrayDAOper.GetUpperBound(m_arrayDAOper.Length);
                    // If the array has 1+ items then go though writing them to the info file
                    // if given a text value, then create the node (if needed) and write into it
                    if (count >= 0)
                    {
                        // using a for loop instead of For-each statement because we need to retrive index
                        // to write new value.
                        for (int i = m_arrayDAOper.GetLowerBound(m_arrayDAOper.Length); i < count; i++)
                        {
                            str = m_arrayDAOper[i];
                            //If this string is empty the don't process
                            if (!string.IsNullOrEmpty((str)))
                            {
                                // Get the node
                                XmlNode xChildNode = xDAOperChld.ChildNodes[i];

                                //If the node doesnt exist create it
                                if (xChildNode == null)
                                {
                                    xChildNode = xDocObj.CreateNode(XmlNodeType.Element, "DAOperation", "");
                                    xDAOperChld.AppendChild(xChildNode);
                                }
                                //Write it
                                xChildNode.Value = m_arrayDAOper[i];
                            }
                        }
                    }
                }


                // The edited document is saved back to the same path, overwriting the file loaded
                // above.
                xDocObj.Save(fullMethodPath);
                xDocObj = null;
            }

            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.WriteToMethodXMLFile");
            }
        }


        /// <summary>
        /// Writes a caller-supplied model to its own MethodPath. It rejects a null model and an
        /// empty path, requires a ".m" folder name, and creates every missing folder on the way. In
        /// ACQ mode it then adopts the model as this instance's own and writes info.xml. The mode
        /// is the one left by the last load, not a property of the argument, and no load is needed
        /// beforehand.
        /// </summary>
        private void SaveMethodInfo(IDravoVia methodInfo)
        {
            bool exists = false;
            int count = 0;
            string fileName = string.Empty;
            string methodPath = string.Empty;
            string ext = string.Empty;
            string directory = string.Empty;

            TraceMe.Entry(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo");
            try
            {
                // Both the null and the empty-path checks run before any folder is touched.
                if (null == methodInfo)
                {
                    throw new ArgumentNullException("methodInfo");
                }
                TraceMe.TraceInfo(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo", "Method Path:" + methodInfo.MethodPath);

                methodPath = methodInfo.MethodPath;
                if (String.IsNullOrEmpty(methodPath))
                {
                    TraceMe.TraceError(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo",
                        "Method directory '{0}' either does not exist or is not accessible programmatically.", methodPath);
                    string strErrorString = string.Format(Resource.MethodDoesNotExistOrInaccessible, methodPath);
                    throw new ArgumentException(strErrorString, "methodInfo");
                }

                methodPath = methodInfo.MethodPath;
                // TrimEnd removes trailing separators, so ".m" is the final extension and a
                // trailing separator cannot hide it; a leading one (the root) stays.
                methodPath = methodPath.TrimEnd(DIR_SEPARATION_CHAR);

                // Path.GetExtension returns the extension with its dot, and the comparison ignores
                // case. A.M passes, while A.mx or a name without an extension throws.
                ext = Path.GetExtension(methodPath);
                if (string.Equals(ext, ".m", StringComparison.OrdinalIgnoreCase) == false)
                {
                    TraceMe.TraceError(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo", "Method extension '{0}' could not be recognized.", ext);
                    throw new ArgumentException(Resource.IDS_ERR_METHODTYPEMISMATCH, "methodInfo");
                }

                // Walks the path one backslash at a time and creates each missing prefix. Example:
                // D:\Methods\A.m becomes D:\Methods\A.m\, and the searches find backslashes at 2,
                // 10 and 14. These check D:, D:\Methods and D:\Methods\A.m; the next search
                // returns -1 and ends the loop. Each search starts at count + 1, so a backslash at
                // position 0 is never used as a prefix end.
                directory = methodPath + "\\";
                count = 0;

                //
                ///Create the method dir whether acq/DA/either acq or DA. these are must
                ///
                //
                do
                {
                    count = directory.IndexOf("\\", count + 1);
                    if (count > 0)
                    {

                        //
                        ///Check for the Method directory existance
                        ///
                        fileName = directory.Substring(0, count);
                        // Prefixes keep the caller's casing, as the info.xml path below does, so the
                        // file lands in the folder made here also where names are case-sensitive.
                        exists = Directory.Exists(fileName);
                        if (!exists)
                        {
                            Directory.CreateDirectory(fileName);
                        }
                    }
                }
                while (count > 0);


                // For DA methods nothing follows the folder creation: no file is written and the
                // model is not replaced.
                if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                {
                    fileName = Path.Combine(methodInfo.MethodPath, "info.xml");
                }
                else
                {
                    fileName = Path.Combine(methodInfo.MethodPath, "DaMethod");
                }


                //info.xml
                if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                {
                    XmlDocument xDocObj = new XmlDocument();
                    if (null == xDocObj)
                    {
                        methodPath = m_systemHelper.GetDefaultMethodPath();
                    }

                    // methodPath is the trimmed path here, so info.xml lands directly inside the
                    // .m folder whatever trailing separators the caller gave.
                    fileName = Path.Combine(methodPath, "info.xml");
                    // From here the caller's object is the model. Later GetMethodParam,
                    // SetMethodParam and Save calls on this instance work on that same object, and
                    // the caller's own later changes show up here too.
                    m_dravoVia = methodInfo;


                    //Checking the file presence
                    try
                    {
                        // Any load failure, whether a missing file or bad XML, replaces the file
                        // with the skeleton. The previous contents of an unreadable info.xml are
                        // lost before the model is written into it.
                        xDocObj.Load(fileName);
                    }
                    catch
                    {
                        //if not create the file
                        CreateMethodXMLFile(fileName);
                    }
                    // Once the skeleton exists, the file is reloaded and saved again. Errors from
                    // here on are no longer caught locally and reach the outer catch.
                    xDocObj.Load(fileName);
                    xDocObj.Save(fileName);
                    WriteToMethodXMLFile(fileName);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.LOW, "DravoViaRW.SaveMethodInfo");
            }
        }

        void IDravoViaRW.SelectScript(ref object sScriptInfo)
        {
            // Script selection is not offered by this class; every call throws
            // NotSupportedException.
            throw new System.NotSupportedException("The method or operation is not supported.");
        }
        //
        ///By default method type is ACQ. this method is for backward compatibility
        ///
        void IDravoViaRW.LoadMethodInfo(string methodPath)
        {
            // The call goes through an interface reference because explicit interface members
            // cannot be reached through this directly. The one-argument LoadMethodInfo2 then loads
            // as ACQ.
            IDravoViaRW theObject = this;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo");
            try
            {
                theObject.LoadMethodInfo2(methodPath);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo");
            }
        }


        /// <summary>
        /// Saves the given path, script infos and description as a brand-new model through
        /// SaveMethodInfo. The same path, extension and folder rules apply, and in ACQ mode this
        /// new object replaces the loaded model. No earlier load is required.
        /// </summary>
        void IDravoViaRW.SaveMethodInfo(string methodPath, ref object preRunScriptInfo,
                                        ref object postRunScriptInfo, string description)
        {
            string methName = "IDravoViaRW.SaveMethodInfo";
            TraceMe.Entry(TR_LEG.HIGH, methName);

            try
            {
                // Values passed through COM that do not implement ITallalorVoyScriptInfo become
                // empty script infos. WriteToMethodXMLFile dereferences the script info objects, so null must
                // not reach it. The runtime is reset to 0 and written as 0.
                IDravoVia dravoVia = new DravoVia();
                dravoVia.MethodPath = methodPath;
                dravoVia.PreRunScriptInfo = (preRunScriptInfo as ITallalorVoyScriptInfo) ?? new TallalorVoyScriptInfo();
                dravoVia.PostRunScriptInfo = (postRunScriptInfo as ITallalorVoyScriptInfo) ?? new TallalorVoyScriptInfo();
                dravoVia.MethodDescription = description;
                dravoVia.EstimateSampleRuntime = 0;

                // m_methodType is not set here, so whether info.xml is written depends on the
                // instance's last load.
                SaveMethodInfo(dravoVia);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.REG, methName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.REG, methName);
            }
        }

        /// <summary>
        /// Get method parameters
        /// </summary>
        /// <param name="methodParam">Method parameter identifier</param>
        /// <returns>Method parameter value</returns>
        object IDravoViaRW.GetMethodParam(EnumMethodParam methodParam)
        {
            // Reads from the in-memory model without requiring a load, so right after construction
            // it returns empty values. Script infos and the DA array are returned as the stored
            // objects themselves, so edits to them change this instance. The combined description
            // is read from disk on each call, and unknown parameters throw ArgumentException.
            object varMethParam = null;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetMethodParam");

            try
            {
                switch (methodParam)
                {
                    case EnumMethodParam.MU_ACQ_DA_DESCRIPTION:
                        // This can throw file or XML errors, because GetAcqDADescription loads
                        // info.xml files from disk.
                        varMethParam = GetAcqDADescription();
                        break;

                    case EnumMethodParam.MU_DAOPERATIONS:
                        // The array is null only when SetMethodParam stored null. After a reset it
                        // is empty, not null.
                        if (m_arrayDAOper != null)
                        {
                            varMethParam = m_arrayDAOper;
                        }
                        else
                        {
                            varMethParam = null;
                        }
                        break;

                    case EnumMethodParam.MU_DESCRIPTION:
                        varMethParam = m_dravoVia.MethodDescription;
                        break;

                    case EnumMethodParam.MU_POSTRUN_SCRIPT:
                        varMethParam = m_dravoVia.PostRunScriptInfo;
                        break;

                    case EnumMethodParam.MU_PRERUN_SCRIPT:
                        varMethParam = m_dravoVia.PreRunScriptInfo;
                        break;

                    default:
                        {
                            TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.GetMethodParam", "MathodParam '{0}' is not supprted.", methodParam);
                            string strErrorString = string.Format(Resource.MethodParamEnumValueNotSupported, methodParam);
                            throw new ArgumentException(strErrorString, "methodParam");
                        }
                }
            }
            catch (Exception exp)
            {
                varMethParam = null;
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetMethodParam", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.GetMethodParam");
            }

            return varMethParam;
        }


        /// <summary>
        /// Changes only the in-memory model; nothing reaches disk until Save. It needs a prior
        /// load, checked through m_isMethodLoaded, and unknown parameters throw ArgumentException.
        /// </summary>
        void IDravoViaRW.SetMethodParam(EnumMethodParam methodParam, object varMethodParam)
        {
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.SetMethodParam");
            try
            {
                //this check is invoked to avoid
                //a case where the memeberfunction is called
                //without the method being loaded by LoadMethod
                if (m_isMethodLoaded)
                {
                    switch (methodParam)
                    {
                        case EnumMethodParam.MU_PRERUN_SCRIPT:
                            // A value that is not a script info, including null, becomes an empty
                            // script info, so this setter never stores null for either script.
                            m_dravoVia.PreRunScriptInfo = (varMethodParam as ITallalorVoyScriptInfo) ?? new TallalorVoyScriptInfo();
                            break;

                        case EnumMethodParam.MU_POSTRUN_SCRIPT:
                            m_dravoVia.PostRunScriptInfo = (varMethodParam as ITallalorVoyScriptInfo) ?? new TallalorVoyScriptInfo();
                            break;

                        case EnumMethodParam.MU_DESCRIPTION:
                            // A value that is not a string, such as a number, is stored as null
                            // rather than converted to text.
                            m_dravoVia.MethodDescription = varMethodParam as String;
                            break;

                        case EnumMethodParam.MU_DAOPERATIONS:
                            // Null and non-array values are ignored and the current array is kept.
                            // An array of another element type, such as int[], passes this check,
                            // but the cast below stores null for it.
                            if (varMethodParam == null || !(varMethodParam is Array))
                            {
                                break;
                            }

                            m_arrayDAOper = varMethodParam as string[];
                            break;

                        default:
                            TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.SetMethodParam", "MathodParam '{0}' is not supprted.", methodParam);
                            string strErrorString = string.Format(Resource.MethodParamEnumValueNotSupported, methodParam);
                            throw new ArgumentException(strErrorString, "methodParam");
                    }
                }
                else
                {
                    TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.SetMethodParam", "Method is not loaded on this MethodInfoRW instance.");
                    throw new InvalidOperationException(Resource.MethodSaveFailed_NoMethodLoaded);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.SetMethodParam", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.SetMethodParam");
            }
        }

        /// <summary>
        /// Writes the loaded model to methodPath. The path must be non-empty, end in ".m" once
        /// trailing separators are trimmed, and already exist. The model's MethodPath is updated to
        /// this location before anything is written, so GetAcqDADescription follows the new
        /// location. In ACQ mode info.xml is merged, created as a skeleton first when absent; in DA
        /// mode nothing is written.
        /// </summary>
        void IDravoViaRW.Save(string methodPath)
        {
            bool exists = false;
            int count = 0;
            string fileName = string.Empty;
            string ext = string.Empty;
            string directory = string.Empty;
            string methodPath2 = String.Empty;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.Save");
            try
            {
                TraceMe.TraceInfo(TR_LEG.HIGH, "DravoViaRW.Save", "Method path: " + methodPath);

                // This runs before the loaded check, so an empty path gives ArgumentException even
                // on an instance that was never loaded.
                if (String.IsNullOrEmpty(methodPath))
                {
                    throw new ArgumentException(Resource.NullOrEmptyMethodPath, "methodPath");
                }

                if (m_isMethodLoaded)
                {
                    methodPath2 = methodPath;
                    methodPath2 = methodPath2.TrimEnd(DIR_SEPARATION_CHAR);

                    ext = Path.GetExtension(methodPath2);
                    if (string.Equals(ext, ".m", StringComparison.OrdinalIgnoreCase) == false)
                    {
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.Save", "Method type mismatch. Current extension is: '{0}'", ext);
                        throw new ArgumentException(Resource.IDS_ERR_METHODTYPEMISMATCH, "methodPath");
                    }

                    // Unlike SaveMethodInfo, Save does not create the method folder; it must exist
                    // before the call.
                    if (Directory.Exists(methodPath2) == false)
                    {
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.Save", "Method directory '{0}' either does not exist or is not accessible programmatically.", methodPath2);
                        throw new ArgumentException(string.Format(Resource.MethodDoesNotExistOrInaccessible, methodPath));
                    }

                    directory = methodPath2 + "\\";
                    count = 0;

                    do
                    {
                        //
                        //Check for the Method directory existance
                        //
                        count = directory.IndexOf("\\", count + 1);

                        //
                        // Create the method dir whether acq/DA/either acq or DA. these are must
                        //
                        if (count > 0)
                        {
                            fileName = directory.Substring(0, count);
                            exists = Directory.Exists(fileName);
                            if (!exists)
                            {
                                Directory.CreateDirectory(fileName);
                            }
                        }
                    }

                    while (count > 0);

                    //
                    //Copy the method path into the string
                    //
                    if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                    {
                        // ACQ stores the .m folder itself, and DA stores its DaMethod subfolder.
                        // Example: D:\M\A.m becomes D:\M\A.m\DaMethod for a DA method, the form
                        // GetAcqDADescription splits at "DaMethod".
                        m_dravoVia.MethodPath = methodPath2;
                    }
                    else
                    {
                        m_dravoVia.MethodPath = Path.Combine(methodPath2, "DaMethod");
                    }

                    //info.xml
                    if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                    {
                        XmlDocument xDocObj = new XmlDocument();

                        if (null == xDocObj)
                        {
                            methodPath2 = m_systemHelper.GetDefaultMethodPath();
                        }

                        fileName = Path.Combine(methodPath2, "info.xml");

                        //Checking the file presence
                        if (!File.Exists(fileName))
                        {
                            // A missing file gets the skeleton. An existing one is loaded and
                            // saved back first, so bad XML fails here before the merge starts.
                            CreateMethodXMLFile(fileName);
                        }
                        else
                        {
                            xDocObj.Load(fileName);
                            xDocObj.Save(fileName);
                        }
                        xDocObj = null;
                        // WriteToMethodXMLFile loads the file from disk itself, so the local
                        // document plays no further part.
                        WriteToMethodXMLFile(fileName);
                    }
                }
                else
                {
                    TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.Save", "Method info save operation could not be performed because method is not loaded on this MethodInfoRW instance.");
                    throw new InvalidOperationException(Resource.MethodSaveFailed_NoMethodLoaded);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.Save", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.Save");
            }
        }

        /// <summary>
        /// Accepts only ACQ and DA; any other type throws before state changes. For accepted types,
        /// the type is stored and the model reset before the path is checked. An empty path falls
        /// back to the default method under the acquisition home without an existence check. Any
        /// other path must end in ".m" and exist. ACQ reads info.xml through ReadFromMethodXMLFile,
        /// while DA only requires a DaMethod subfolder.
        /// </summary>
        void IDravoViaRW.LoadMethodInfo2(string methodPath, EnumMethodType methodType)
        {
            string methodName = string.Empty;
            string path = string.Empty;
            string ext = string.Empty;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)");
            try
            {
                TraceMe.TraceInfo(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", "MethodPath: " + methodPath);

                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                        m_methodType = methodType;
                        ResetScriptInfo();

                        if (String.IsNullOrEmpty(methodPath))
                        {
                            if (null == m_systemHelper)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", Resource.IDS_ERR_SYSTEMHELPER);
                                throw new InvalidOperationException(Resource.IDS_ERR_SYSTEMHELPER);
                            }

                            // Example: an acquisition home of D:\Acq gives
                            // D:\Acq\methods\default.m. Path.Combine inserts the separator between
                            // the two parts.
                            methodName = Path.Combine(m_systemHelper.GetAcqHome(), "methods\\default.m");
                        }
                        else
                        {
                            methodName = methodPath;
                            methodName = methodName.TrimEnd(DIR_SEPARATION_CHAR);
                            ext = Path.GetExtension(methodName);

                            //
                            ///Confirm that we are dealing with .m files.
                            /// 

                            if (string.Equals(ext, ".m", StringComparison.OrdinalIgnoreCase) == false)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", "Method extension '{0}' not supported.", ext);
                                throw new ArgumentException(Resource.IDS_ERR_METHODTYPEMISMATCH);
                            }

                            //
                            // Check the method directory existence
                            //
                            if (Directory.Exists(methodName) == false)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", Resource.MethodDoesNotExistOrInaccessible, methodName);
                                throw new ArgumentException(string.Format(Resource.MethodDoesNotExistOrInaccessible, methodName));
                            }
                        }
                        //
                        ///Append the Directory name and filename
                        ///
                        //
                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {
                            path = Path.Combine(methodName, "info.xml");
                        }
                        else
                        {
                            path = Path.Combine(methodName, "DaMethod");
                        }

                        //copy the method name into local string
                        m_dravoVia.MethodPath = methodName;

                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {

                            // This fills the fresh model from info.xml. A missing required element
                            // throws the corrupt-file exception, and the instance is not marked
                            // loaded.
                            ReadFromMethodXMLFile(path);
                        }
                        else
                        {
                            // DA loading reads no file. The DaMethod folder's existence is the
                            // only requirement, and the DA array stays empty.
                            if (Directory.Exists(path) == false)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", "Method directory '{0}' either does not exist or is not accessible programmatically.", path);
                                throw new ArgumentException(Resource.IDS_ERR_CANNOTOPENFILE, "methodPath");
                            }
                        }
                        // Set only after every check and read has passed. A failure skips this
                        // line, so the flag keeps its earlier value.
                        m_isMethodLoaded = true;
                        break;

                    default:
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", "Method type '{0}' could not be recognized.", methodType);
                        throw new ArgumentException(Resource.IDS_ERR_INVALIDPARAM, "methodType");
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2(2args)");
            }
        }

        /// <summary>
        /// Follows the same steps as LoadMethodInfo2, except that the path's extension is not
        /// checked. A folder of any name is accepted as long as it exists; for ACQ it must also
        /// contain a readable info.xml.
        /// </summary>
        void IDravoViaRW.LoadMethodInfoFromVersion(string methodPath, EnumMethodType methodType)
        {
            string methodName = string.Empty;
            string path = string.Empty;
            string ext = string.Empty;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion");
            try
            {
                TraceMe.TraceInfo(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion", "MethodPath:" + methodPath);

                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                        // As in LoadMethodInfo2, the type and model reset happen before the path
                        // checks, so a later failure leaves an empty model behind.
                        m_methodType = methodType;
                        ResetScriptInfo();
                        if (String.IsNullOrEmpty(methodPath))
                        {
                            methodName = Path.Combine(m_systemHelper.GetAcqHome(), "methods\\default.m");
                        }
                        else
                        {
                            methodName = methodPath;
                            methodName = methodName.TrimEnd(DIR_SEPARATION_CHAR);
                            ext = Path.GetExtension(methodName);

                            //
                            ///Check the method directory existence
                            ///
                            //
                            if (Directory.Exists(methodName) == false)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion", "Method directory '{0}' either does not exist or is not accessible programmatically.", methodName);
                                throw new ArgumentException(Resource.MethodDoesNotExistOrInaccessible, methodName);
                            }
                        }
                        //
                        ///Append the Directory name and filename
                        ///
                        //
                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {
                            path = Path.Combine(methodName, "info.xml");
                        }
                        else
                        {
                            path = Path.Combine(methodName, "DaMethod");
                        }

                        //copy the method name into local string
                        m_dravoVia.MethodPath = methodName;

                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {
                            // The same required-element rules as in LoadMethodInfo2 apply here,
                            // through ReadFromMethodXMLFile.
                            ReadFromMethodXMLFile(path);
                        }
                        else
                        {
                            if (Directory.Exists(path) == false)
                            {
                                TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion", "Directory '{0}' either does not exist or not accessible.", path);
                                throw new ArgumentException(Resource.IDS_ERR_CANNOTOPENFILE);
                            }
                        }
                        m_isMethodLoaded = true;
                        break;

                    default:
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion", "Method type '{0}' not supported.", methodType);
                        throw new ArgumentException(Resource.IDS_ERR_INVALIDPARAM, "methodType");
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfoFromVersion");
            }
        }

        //
        /// <summary>
        /// Load a method info with default method type.
        /// </summary>
        /// <param name="methodPath"> Method path</param>
        /// 
        //
        void IDravoViaRW.LoadMethodInfo2(string methodPath)
        {
            // Fixes the type to ACQ. The call goes through the interface reference because the
            // two-argument overload is an explicit interface member.
            IDravoViaRW theObject = this;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2");
            try
            {
                theObject.LoadMethodInfo2(methodPath, EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.LoadMethodInfo2");
            }
        }

        //
        /// <summary>
        /// Creates default method object.
        /// </summary>
        /// <param name="methodType">Type of the method to create.</param>
        //
        void IDravoViaRW.NewMethodInfo(EnumMethodType methodType)
        {
            // Points the current model at the default method folder and, for ACQ, reads that
            // folder's info.xml into it. The model is not reset first, so for DA the values from
            // any earlier load stay in place. Other types, including the combined one, throw a
            // plain Exception.
            string directory = string.Empty;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo(1arg)");
            try
            {
                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                        m_methodType = methodType;
                        // For DA, the model's MethodPath is the default folder itself, with no
                        // DaMethod suffix.
                        directory = m_systemHelper.GetDefaultMethodPath();
                        m_dravoVia.MethodPath = directory;

                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {
                            directory = Path.Combine(directory, "info.xml");
                        }

                        //Checking DA datafile or acq data file presence   
                        if (m_methodType == EnumMethodType.MU_MTYPE_ACQ)
                        {
                            // For ACQ, the default info.xml must already exist and parse, because
                            // Load throws on a missing or malformed file.
                            XmlDocument xDocObj = new XmlDocument();
                            xDocObj.Load(directory);

                            if (null == xDocObj)
                            {
                                CreateMethodXMLFile(directory);
                            }
                            // Overwrites the script infos, description, runtime and DA array of
                            // the current model with the default method's values.
                            ReadFromMethodXMLFile(directory);
                        }
                        // The instance is marked loaded even for DA, where nothing was read, so
                        // Save and SetMethodParam work right away.
                        m_isMethodLoaded = true;

                        break;

                    default:
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo(1arg)", "Method type '{0}' is not supported.", methodType);
                        throw new Exception(Resource.IDS_ERR_INVALIDPARAM);
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo(1arg)", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo(1arg)");
            }
        }

        //
        /// <summary>
        /// Create a new method info with default method type
        /// </summary>
        /// <remarks> For backward compatibility </remarks>
        //
        void IDravoViaRW.NewMethodInfo()
        {
            // Forwards to NewMethodInfo with the ACQ type, through the interface reference.
            IDravoViaRW theObject = this;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo");
            try
            {
                theObject.NewMethodInfo(EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.NewMethodInfo");
            }
        }

        //
        /// <summary>
        /// Check wheather the given method is valid or not for the given method type
        /// </summary>
        /// <param name="methodPath"> Method path</param>
        /// <param name="methodType">Type of the method.</param>
        /// <returns> true if the method is valid, false otherwise</returns>
        //
        bool IDravoViaRW.IsMethodValid(string methodPath, EnumMethodType methodType)
        {
            // Bad input raises exceptions rather than returning false: an empty path, a non-".m"
            // name or a missing folder all throw. A false result comes only from the content
            // checks, that is an ACQ info.xml that IsMethodInfoFileValid rejects, or a missing
            // DaMethod folder. Only ACQ, DA and the combined type are accepted.
            bool valid = false;
            string filename = string.Empty;
            string methodName = string.Empty;
            string ext = String.Empty;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)");

            try
            {
                if (String.IsNullOrEmpty(methodPath))
                {
                    TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", "");
                    throw new ArgumentException(Resource.NullOrEmptyMethodPath, "methodPath");
                }

                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                    case EnumMethodType.MU_MTYPE_ACQ_DA:
                        methodName = methodPath;
                        methodName = methodName.TrimEnd(DIR_SEPARATION_CHAR);
                        ext = Path.GetExtension(methodName);
                        if (string.Equals(ext, ".m", StringComparison.OrdinalIgnoreCase) == false)
                        {
                            TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", Resource.IDS_ERR_METHODTYPEMISMATCH);
                            throw new Exception(Resource.IDS_ERR_METHODTYPEMISMATCH);
                        }

                        // Check the method directory existence
                        if (Directory.Exists(methodName) == false)
                        {
                            TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", "Method directory '{0}' either does not exist or is not accessible programmatically.", methodName);
                            throw new ArgumentException(Resource.MethodDoesNotExistOrInaccessible, methodName);
                        }

                        switch (methodType)
                        {
                            case EnumMethodType.MU_MTYPE_ACQ:
                                filename = Path.Combine(methodName, "info.xml");
                                // IsMethodInfoFileValid swallows its own errors, so a missing or
                                // malformed info.xml gives false here rather than an exception.
                                valid = IsMethodInfoFileValid(filename, methodType);
                                break;

                            case EnumMethodType.MU_MTYPE_DA:
                                filename = Path.Combine(methodName, "DaMethod");
                                // A DA method is valid when its DaMethod subfolder exists; the
                                // folder's contents are not inspected.
                                valid = Directory.Exists(filename);
                                break;

                            case EnumMethodType.MU_MTYPE_ACQ_DA:
                                filename = Path.Combine(methodName, "info.xml");
                                valid = IsMethodInfoFileValid(filename, methodType);

                                filename = methodName + @"\DaMethod";
                                valid = Directory.Exists(filename);
                                break;
                        }

                        // Check the method directory existence
                        if (Directory.Exists(methodName) == false)
                        {
                            TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", "Method directory '{0}' either does not exist or is not accessible programmatically.", methodName);
                            throw new ArgumentException(Resource.MethodDoesNotExistOrInaccessible, "");
                        }
                        break;

                    default:
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", "Method type '{0}' is not supported.");
                        throw new ArgumentException(Resource.IDS_ERR_INVALIDPARAM, "methodType");
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.IsMethodValid(2arg)");
            }

            return valid;
        }

        //
        /// Check wheather method path is valid or not for  Acq method. 
        /// This methodis for backward compatibility
        //
        bool IDravoViaRW.IsMethodValid(string methodPath)
        {
            bool isMedhodValid = false;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.IsMethodValid");
            IDravoViaRW theObject = this;

            try
            {
                // Fixes the type to ACQ. Exceptions from the two-argument overload are traced
                // again and passed through.
                isMedhodValid = theObject.IsMethodValid(methodPath, EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.IsMethodValid", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.IsMethodValid");
            }

            return isMedhodValid;
        }
        /// <summary>
        /// Get the default method directory path
        /// </summary>
        /// <param name="methodType">Method type</param>
        /// <returns>Default method path</returns>
        string IDravoViaRW.GetDefaultMethodDir(EnumMethodType methodType)
        {
            // Both supported types share the same default folder from the system helper. The
            // combined type and any other value throw ArgumentException.
            string methodDir = string.Empty;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir(1arg)");

            try
            {
                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                        methodDir = m_systemHelper.GetDefaultMethodPath();
                        break;

                    default:
                        TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir(1arg)", "Method type '{0}' not supported.");
                        throw new ArgumentException(Resource.IDS_ERR_INVALIDPARAM, "methodType");
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir(1arg)", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir(1arg)");
            }

            return methodDir;
        }

        /// <summary>
        /// Get default Acq method directory path
        /// </summary>
        /// <returns>Default Acq method directory path</returns>
        string IDravoViaRW.GetDefaultMethodDir()
        {
            // Fixes the type to ACQ, so the result is the system helper's default method folder.
            string methodDir = string.Empty;
            IDravoViaRW theObject = this;

            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir");
            try
            {
                methodDir = theObject.GetDefaultMethodDir(EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.GetDefaultMethodDir");
            }

            return methodDir;
        }

        /// <summary>
        /// Provides method extension
        /// </summary>
        /// <param name="methodType">Method type</param>
        /// <returns>Method extension</returns>
        string IDravoViaRW.GetMethodExt(EnumMethodType methodType)
        {
            // Returns "m" without the dot. The checks in this class compare against
            // Path.GetExtension output, which includes the dot, so callers building a path from
            // this value must add the dot themselves.
            string methExt = string.Empty;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetMethodExt(1arg)");
            try
            {
                switch (methodType)
                {
                    case EnumMethodType.MU_MTYPE_ACQ:
                    case EnumMethodType.MU_MTYPE_DA:
                        methExt = "m";
                        break;

                    default:
                        throw new ArgumentException(Resource.IDS_ERR_INVALIDPARAM, "methodType");
                }
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetMethodExt(1arg)", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.GetMethodExt(1arg)");
            }
            return methExt;
        }

        /// <summary>
        /// Provides Default Acq method extension
        /// </summary>
        /// <returns>Acq method extension</returns>
        string IDravoViaRW.GetMethodExt()
        {
            // Fixes the type to ACQ, so the result is always "m".
            string methodExt = string.Empty;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetMethodExt");
            IDravoViaRW theObject = this;

            try
            {
                methodExt = theObject.GetMethodExt(EnumMethodType.MU_MTYPE_ACQ);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetMethodExt", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW.GetMethodExt");
            }
            return methodExt;
        }

        /// <summary>
        /// Checks  whether method is readonly or not.
        /// </summary>
        /// <param name="methodName">Method Directory</param>
        /// <returns>True if method is readonly else false</returns>
        bool IDravoViaRW.IsMethodReadOnly(string methodName)
        {
            // Reports whether the info.xml inside the given folder has the ReadOnly attribute.
            // Example: attributes ReadOnly | Archive masked with ReadOnly give ReadOnly, so the
            // result is true. A missing folder gives false. Every error is traced and turned into
            // false, including a missing info.xml and the empty-name ArgumentException, which is
            // thrown inside the try.
            bool readonlyMethod = false;
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.IsMethodReadOnly");
            try
            {
                if (String.IsNullOrEmpty(methodName))
                {
                    TraceMe.TraceError(TR_LEG.HIGH, "DravoViaRW.IsMethodReadOnly", "Method name should not be null or empty.");
                    throw new ArgumentException("Method name should not be null or empty.", "methodName");
                }
                if (methodName.LastIndexOf('\\') != methodName.Length)
                {
                    methodName = methodName + '\\';
                }

                // Only the folder's existence is checked here. A folder without info.xml makes
                // GetAttributes throw, which the catch turns into false.
                if (Directory.Exists(methodName))
                {
                    string infoXmlpath = methodName + "info.xml";
                    readonlyMethod = ((File.GetAttributes(infoXmlpath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
                }
            }
            catch (Exception exp)
            {
                readonlyMethod = false;
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.IsMethodReadOnly", exp);
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW::IsMethodReadOnly");
            }
            return readonlyMethod;
        }

        //
        /// <summary>
        /// This method is to support automation.
        /// Copies and returns the information stored in this instance as an IDravoVia implementation.
        /// </summary>
        /// <returns> Instance of IDravoVia implementation</returns>
        //
        IDravoVia IDravoViaRW.GetMethodInfo()
        {
            // Returns what the model's Clone yields, cast to IDravoVia. The result is null if the
            // model is not ICloneable or the clone is not an IDravoVia. How much the clone shares
            // with the model depends on the model's own Clone.
            TraceMe.Entry(TR_LEG.HIGH, "DravoViaRW.GetMethodInfo");
            try
            {
                IDravoVia metodinfo = null;

                ICloneable clone = m_dravoVia as ICloneable;
                if (clone != null)
                {
                    metodinfo = clone.Clone() as IDravoVia;
                }
                return metodinfo;
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.HIGH, "DravoViaRW.GetMethodInfo", exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.HIGH, "DravoViaRW::IsMethodReadOnly");
            }
        }

        /// <summary>
        /// Saves the caller's model through SaveMethodInfo, with the same path rules. In ACQ mode
        /// the given object becomes this instance's model, so the caller's later changes to it show
        /// up in GetMethodParam.
        /// </summary>
        void IDravoViaRW.SaveMethodInfoEx(IDravoVia methodInfo)
        {
            string methName = "IDravoViaRW.SaveMethodInfoEx";
            TraceMe.Entry(TR_LEG.HIGH, methName);

            try
            {
                SaveMethodInfo(methodInfo);
            }
            catch (Exception exp)
            {
                TraceMe.TraceException(TR_LEG.REG, methName, exp);
                throw;
            }
            finally
            {
                TraceMe.Exit(TR_LEG.REG, methName);
            }
        }
    }
}
