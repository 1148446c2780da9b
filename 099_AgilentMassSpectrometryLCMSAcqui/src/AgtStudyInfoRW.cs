using System;
using System.Linq;

#pragma warning disable 618,1591,3019,1573,1572,1570,162
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW
{
    using System.Runtime.InteropServices;
    using System.IO;
    using System.Xml;
    using Agilent.MSAcquisition.CustomizeFolder;
    using Agilent.MSAcquisition.HashSignature;
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtStudyInfoRW.Properties;

    #region Agilent AgtStudyInfoRW class

    /// <summary>
    /// Provides methods to read/write study information to study xml.
    /// </summary>
    [ComVisible(true), Guid("AC305361-8ABB-4f0f-8B8A-005F6791A7C1")]
    public class AgtStudyInfoRW : IAgtStudyInfoRW
    {
        #region Private members

        // Xml document containing study information
        private XmlDocument m_StudyInfoXmlDoc;
        // Constant-Study info version
        private double m_CurrStudyInfoVersion = 1.3;

        #endregion

        /// <summary>
        /// Public constructor method
        /// </summary>
        public AgtStudyInfoRW()
        {
            m_StudyInfoXmlDoc = null;
        }

        #region Public methods

        /// <summary>
        /// Creates m_StudyInfoXmlDoc by loading an empty Study document
        /// from the embedded resource.
        /// </summary>
        /// <returns></returns>
        void IAgtStudyInfoRW.CreateStudy()
        {
            try
            {
                m_StudyInfoXmlDoc = new XmlDocument();
                m_StudyInfoXmlDoc.LoadXml(Resource.Study);
            }
            catch (Exception)
            {
                // Any failure to parse the template is reported with this single message.
                throw new Exception(Resource.IDS_ERR_CREATESTUDY);
            }
        }

        /// <summary>
        /// Loads the specified Study from file.
        /// </summary>
        /// <param name="studyFilePath"> Study Path </param>
        void IAgtStudyInfoRW.LoadStudy(string studyFilePath)
        {
            try
            {
                // The caller passes the study folder, and the file is found in its system
                // subfolder.
                studyFilePath = System.IO.Path.Combine(studyFilePath, Globals.STUDY_XML_FILE_NAME);
                //Check if the file exits
                if (!System.IO.File.Exists(studyFilePath))
                {
                    throw new Exception(Resource.IDS_ERR_STUDY_NOT_EXISTS);
                }

                if (m_StudyInfoXmlDoc == null)
                {
                    m_StudyInfoXmlDoc = null;
                    m_StudyInfoXmlDoc = new XmlDocument();
                }
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during the load.
                m_StudyInfoXmlDoc.XmlResolver = null;
                // Load replaces the whole content of an existing document. Migration runs before
                // anything else reads the document.
                m_StudyInfoXmlDoc.Load(studyFilePath);
                MigrateStudyInfo();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the specified Study from xml string.
        /// </summary>
        /// <param name="studyXMLString"> Study xml string </param>
        void IAgtStudyInfoRW.LoadStudyXML(string studyXMLString)
        {
            try
            {
                // A null or empty string is rejected before the existing document is touched.
                if (!string.IsNullOrEmpty(studyXMLString))
                {
                    if (m_StudyInfoXmlDoc == null)
                    {
                        m_StudyInfoXmlDoc = new XmlDocument();
                    }
                    m_StudyInfoXmlDoc.XmlResolver = null;
                    m_StudyInfoXmlDoc.LoadXml(studyXMLString);
                    MigrateStudyInfo();
                }
                else
                {
                    throw new Exception("Study informaiton cannot be NULL.");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns study xml string.
        /// </summary>
        /// <param name="studyXMLString"> study xml string </param>
        void IAgtStudyInfoRW.GetStudyXML(out string studyXMLString)
        {
            try
            {
                // Returns an empty string when nothing has been created or loaded.
                studyXMLString = string.Empty;
                if (m_StudyInfoXmlDoc != null)
                {
                    studyXMLString = m_StudyInfoXmlDoc.InnerXml;
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Saves Study information from m_StudyInfoRWDoc to the specified Study in the file.
        /// </summary>
        /// <param name="studyFilePath"> Study Path </param>
        void IAgtStudyInfoRW.SaveStudy(string studyFilePath)
        {
            try
            {
                //If studyFilePath is invalid
                if (!Directory.Exists(studyFilePath))
                {
                    Directory.CreateDirectory(studyFilePath);
                }

                //Create the "system" folder
                string studyPathStorage = Path.Combine(studyFilePath, Globals.SYSTEM_DIR_NAME);

                if (!Directory.Exists(studyPathStorage))
                {
                    Directory.CreateDirectory(studyPathStorage);
                }

                // A failure to set the folder icon is ignored so that the XML is still saved.
                try
                {
                    IAgtCustomizeFolder customiseFolderObj = new AgtCustomizeFolder();
                    customiseFolderObj.SetFolderIcon(studyFilePath, Globals.STUDY_FOLDER_ICON, 0);
                }
                catch
                {
                    //No study icon should be updated.
                    //Just ignore the error
                }

                // Save the XmlDOM to XML
                studyFilePath = Path.Combine(studyFilePath, Globals.STUDY_XML_FILE_NAME);
                // The document must have been created or loaded first.
                m_StudyInfoXmlDoc.Save(studyFilePath);
            }
            catch (Exception)
            {
                // Any failure, including directory creation, is reported with this single generic
                // message.
                throw new Exception(Resource.IDS_ERR_SAVE_STUDY);
            }
        }

        /// <summary>
        /// Saves Study information from m_StudyInfoRWDoc to xml.
        /// </summary>
        /// <param name="studyFilePath"></param>

        void IAgtStudyInfoRW.SaveStudyXML(string studyFilePath)
        {
            try
            {
                // A bare file name has no directory part, so no folder is created and the file
                // goes to the working directory.
                string directory = Path.GetDirectoryName(studyFilePath);
                //If studyFilePath is invalid
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // Save the XmlDOM to XML
                m_StudyInfoXmlDoc.Save(studyFilePath);
            }
            catch (Exception)
            {
                throw new Exception(Resource.IDS_ERR_SAVE_STUDY);
            }
        }

        /// <summary>
        /// Gets the specified study info field.
        /// </summary>
        void IAgtStudyInfoRW.GetStudyInfoField(string fieldName, out string fieldValue)
        {
            try
            {
                // Get the study info field

                XmlNode studyInfoField = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE_XPATH
                                                                                      + fieldName);

                //Check the result
                if (studyInfoField == null)
                {
                    throw new Exception(Resource.IDS_ERR_FILE_NOT_FOUND);
                }

                // Set the outparam
                fieldValue = studyInfoField.InnerText;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all the study info fields.
        /// </summary>
        void IAgtStudyInfoRW.GetStudyInfoFields(out string[] fieldNames, out string[] fieldValues)
        {
            try
            {
                // Set the outparams to null
                fieldNames = null;
                fieldValues = null;

                // Get the study info fields
                XmlNode studyInfoFields = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE);

                //Check the result
                if (studyInfoFields == null)
                {
                    throw new Exception(Resource.IDS_ERR_NO_PARAMS);
                }

                // Create new string array to save the node values
                fieldNames = new string[studyInfoFields.ChildNodes.Count];
                fieldValues = new string[studyInfoFields.ChildNodes.Count];

                // Iterate through the child nodes
                int count = 0;
                foreach (XmlNode studyInfoField in studyInfoFields.ChildNodes)
                {
                    fieldNames[count] = studyInfoField.Name;
                    fieldValues[count] = studyInfoField.InnerText;
                    count++;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the specified study info field.
        /// </summary>
        void IAgtStudyInfoRW.SetStudyInfoField(string fieldName, string fieldValue)
        {
            try
            {
                // Get the node 
                XmlNode studyInfoField = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE_XPATH
                                                                                      + fieldName);

                // An unknown field is reported rather than created, so only fields already in the
                // template or added by migration can be set.
                if (studyInfoField == null)
                {
                    throw new Exception(Resource.IDS_ERR_FILE_NOT_FOUND);
                }

                //update started/completed time with local time format
		/* if user has not passed any vlues, update with Datetime.Now */
                if ((fieldName == Globals.STUDYSTARTEDAT_NODE) || (fieldName == Globals.STUDYCOMPLETEDAT_NODE))
                {
                    if (fieldValue == null)
                    {
                        DateTime dtNow = DateTime.Now;
                        fieldValue = dtNow.ToString("G", System.Globalization.CultureInfo.CreateSpecificCulture("en-us"));
                        if (fieldName.Equals(Globals.STUDYSTARTEDAT_NODE))
                        {
                            UpdateStudyTimeField(Globals.STUDYSTARTEDATUTC_NODE, dtNow);
                        }
                        else if (fieldName.Equals(Globals.STUDYCOMPLETEDAT_NODE))
                        {
                            UpdateStudyTimeField(Globals.STUDYCOMPLETEDATUTC_NODE, dtNow);
                        }
                    }
                }
                // A null value for a UTC field itself becomes the current time in the form
                // yyyy-MM-ddTHH:mm:ssZ, converted to UTC.
                if ((fieldName.Equals(Globals.STUDYSTARTEDATUTC_NODE)) || (fieldName.Equals(Globals.STUDYCOMPLETEDATUTC_NODE)))
                {
                    if (fieldValue == null)
                    {
                        DateTime dtNow = DateTime.Now;
                        fieldValue = dtNow.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    }
                }
                // Any other null value is written as given.
                studyInfoField.InnerText = fieldValue;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds a new study operation under the 
        /// StudyOperations section in the Study file.
        /// </summary>
        void IAgtStudyInfoRW.AddStudyOperation(string studyOperationName, string inputFilePath, double estRunTime, double timeout)
        {
            try
            {
                //Create the new StudyOperation node...
                XmlNode name = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.NAME_NODE, "");
                XmlNode inputFile = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.INPUTFILE_NODE, "");
                XmlNode estimatedRunTime = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.ESTIMATEDRUNTIME_NODE, "");
                XmlNode timeOut = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.TIMEOUT_NODE, "");
                // All nodes are built first. If StudyOperations is missing, the method throws
                // before anything is attached, so the document is unchanged.
                XmlNode studyOperation = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.STUDYOPERATION_NODE, "");

                //...and set node respective values. 
                name.InnerText = studyOperationName;
                inputFile.InnerText = inputFilePath;
                // The numbers are written with the current culture, which is the same culture used
                // to parse them back.
                estimatedRunTime.InnerText = estRunTime.ToString();
                timeOut.InnerText = timeout.ToString();

                //...and append it to the StudyOperation node
                studyOperation.AppendChild(name);
                studyOperation.AppendChild(inputFile);
                studyOperation.AppendChild(estimatedRunTime);
                studyOperation.AppendChild(timeOut);

                //Get StudyOperations node in the study document
                XmlNode studyOpsNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.STUDYOPERATIONS_NODE);

                if (studyOpsNode == null)
                {
                    throw new Exception(Resource.IDS_ERR_NO_STUDY_OPS);
                }

                //PAppend the study operation node to StudyOperations node.
                studyOpsNode.AppendChild(studyOperation);

                // The Parameters total is recomputed from every operation, including the one just
                // added.
                double estimatedRunTimeForStudy = GetEstimatedRunTimeForStudy();

                XmlNode estimatedRunTimeNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.XPATH_STUDY_ESTIMATEDRUNTIME);
                estimatedRunTimeNode.InnerText = estimatedRunTimeForStudy.ToString();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets all the study operations from the Study.
        /// </summary>
        void IAgtStudyInfoRW.GetStudyOperations(out string[] studyOperationNames, out string[] inputFilePaths, out double[] estRunTimes, out double[] timeouts)
        {
            try
            {
                //Set OUT paramters to null
                studyOperationNames = null;
                inputFilePaths = null;
                estRunTimes = null;
                timeouts = null;

                //Retrieve the StudyOperations node
                XmlNode studyOpsNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.STUDYOPERATIONS_NODE);

                //No Study operations are associated in the study document
                if (studyOpsNode == null)
                {
                    return;
                }

                //Set OUT paramters to correct value
                studyOperationNames = new string[studyOpsNode.ChildNodes.Count];
                inputFilePaths = new string[studyOpsNode.ChildNodes.Count];
                estRunTimes = new double[studyOpsNode.ChildNodes.Count];
                timeouts = new double[studyOpsNode.ChildNodes.Count];

                // Iterate through the str SOs in StudyOperations node
                int count = 0;

                double estRunTime;
                double timeout;
                XmlNode nameNode;
                XmlNode inputFileNode;
                XmlNode estRunTimeNode;
                XmlNode timeOutNode;

                foreach (XmlNode studyOp in studyOpsNode.ChildNodes)
                {
                    // A missing or unparsable run time or timeout is reported as -1. Name and
                    // InputFile are required on each operation.
                    estRunTime = -1;
                    timeout = -1;

                    nameNode = studyOp.SelectSingleNode(Globals.NAME_NODE);
                    inputFileNode = studyOp.SelectSingleNode(Globals.INPUTFILE_NODE);
                    estRunTimeNode = studyOp.SelectSingleNode(Globals.ESTIMATEDRUNTIME_NODE);
                    timeOutNode = studyOp.SelectSingleNode(Globals.TIMEOUT_NODE);

                    studyOperationNames[count] = nameNode.InnerText;
                    inputFilePaths[count] = inputFileNode.InnerText;
                    if (estRunTimeNode != null && !double.TryParse(estRunTimeNode.InnerText, out estRunTime))
                    {
                        estRunTime = -1;
                    }
                    if (timeOutNode != null && !double.TryParse(timeOutNode.InnerText, out timeout))
                    {
                        timeout = -1;
                    }
                    estRunTimes[count] = estRunTime;
                    timeouts[count] = timeout;

                    //Increment count
                    count++;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates the specified child node of a study operation.
        /// </summary>
        void IAgtStudyInfoRW.UpdateStudyOperation(string studyOperation, string key, string value)
        {
            try
            {
                //Retrieve the StudyOperations node
                XmlNode studyOpsNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.STUDYOPERATIONS_NODE);

                //No Study operations are associated in the study document
                if (studyOpsNode == null)
                {
                    throw new System.ApplicationException(string.Format(Resource.IDS_ERR_STUDY_OPERATION_NOT_FOUND, studyOperation));
                }

                // Iterate through the str SOs in StudyOperations node
                foreach (XmlNode studyOp in studyOpsNode.ChildNodes)
                {
                    //Get the Name node which contains the name of SO
                    XmlNode name = studyOp.SelectSingleNode(Globals.NAME_NODE);

                    //If name is not found throw error
                    if (string.IsNullOrEmpty(name.InnerText))
                    {
                        throw new System.ApplicationException(Resource.IDS_ERR_INVALID_STUDY_XML);
                    }

                    //If this is the SO which is required to be updated
                    //Retrieve the translated xml path from the map and
                    //update teh value
                    if (studyOperation.Equals(name.InnerText, StringComparison.OrdinalIgnoreCase))
                    {
                        XmlNode node = studyOp.SelectSingleNode(key);
                        node.InnerText = value;
                        break;
                    }
                }

                // Determine the Estimated run time for the study
                if (key.Equals(Globals.ESTIMATEDRUNTIME_NODE))
                {
                    double estimatedRunTimeForStudy = GetEstimatedRunTimeForStudy();
                    //Update the root estimated run time node
                    XmlNode estimatedRunTimeNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.XPATH_STUDY_ESTIMATEDRUNTIME);
                    if (estimatedRunTimeNode == null)
                    {
                        throw new System.ApplicationException(Resource.IDS_ERR_EST_RUN_TIME_NODE_ABSENT);
                    }
                    estimatedRunTimeNode.InnerText = estimatedRunTimeForStudy.ToString();
                }
            }
            catch
            {
                throw;
            }
        }

       /// <summary>
       /// Create the Study Checksum
       /// </summary>
        void IAgtStudyInfoRW.CreateStudyChecksum() 
        {
            try
            {
                XmlNode StudyParametersNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE);
                
                if(StudyParametersNode == null)
                {
                    throw new NullReferenceException(Resource.IDS_ERR_NO_STUDY_PARAMETERS_NODE);
                }

                XmlNode studyPath = StudyParametersNode.SelectSingleNode(Globals.STUDY_PATH);
                XmlNode studyName = StudyParametersNode.SelectSingleNode(Globals.STUDY_NAME);

                if (studyName == null || studyPath == null) 
                {
                    throw new NullReferenceException(Resource.IDS_ERR_STUDY_PATH_NAME_EMPTY);
                }

                // The folder to hash is StudyPath combined with StudyName, both read from
                // Parameters.
                string strStudyPath = Path.Combine(studyPath.InnerText, studyName.InnerText);

                IHashComponent hashComponent = new CHashComponent();
                hashComponent.GenerateHash(strStudyPath, string.Empty);
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Private method helpers

        /// <summary>
        /// Loops over all StudyOperation nodes in the StudyOperations
        /// section in the Study Document and adds their 
        /// estimated run time, and returns the same.
        /// </summary>
        double GetEstimatedRunTimeForStudy()
        {
            try
            {
                double totalRunTime = 0;

                double [] estRunTimes = null;

                XmlNodeList allStudyOpsEstimatedRunTime = m_StudyInfoXmlDoc.SelectNodes(Globals.XPATH_STUDYOP_ESTIMATEDRUNTIME);

                // With no operations the total is 0.
                if (allStudyOpsEstimatedRunTime.Count > 0)
                {
                    estRunTimes = new double[allStudyOpsEstimatedRunTime.Count];

                    int count = 0;
                    double estRunTime;
                    foreach(XmlNode runTimeNode in allStudyOpsEstimatedRunTime)
                    {
                        estRunTime = 0;
                        // Text that fails to parse counts as 0. For example, "5", "x" and "2.5"
                        // give a total of 7.5. Parsing uses the current culture, the same culture
                        // ToString uses when the values are written.
                        if(double.TryParse(runTimeNode.InnerText, out estRunTime))
                        {
                            estRunTimes[count] = estRunTime;
                        }
                        count++;
                    }

                    // Let us calculate total estimated run time for study
                    foreach (double estimatedRunTimeOfSO in estRunTimes)
                    {
                        double runTimeOfSO = estimatedRunTimeOfSO;
                        totalRunTime += runTimeOfSO;
                    }
                }
                return totalRunTime;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Helper method thats migrate the study info to latest version.
        /// </summary>
        private void MigrateStudyInfo()
        {
            //Get the Study version from the study xml
            XmlNode versionNode = m_StudyInfoXmlDoc.SelectSingleNode("//Version");
            double studyXmlVersion;

            //If the study xml is of version 1.0, DP has to add all the new SI parameters.
            if (versionNode != null)
            {
                studyXmlVersion = (double)1.0;

                // The version is parsed with the current culture, and each branch runs every
                // remaining step in order. For example, "1.1" runs 1.1→1.2 then 1.2→1.3, and "1.3"
                // or higher runs nothing. Later steps rely on the nodes that earlier steps add.
                if (double.TryParse(versionNode.InnerText, out studyXmlVersion))
                {
                    if (studyXmlVersion < m_CurrStudyInfoVersion)
                    {
                        //Migrate from study xml version V1.0 to latest version
                        //what ever are the version differences.
                        if (studyXmlVersion < 1.1)
                        {
                            Migrate_V1_0_to_V1_1();
                            Migrate_V1_1_to_V1_2();
                            Migrate_V1_2_to_V1_3();
                        }
                        else if (studyXmlVersion < 1.2)
                        {
                            Migrate_V1_1_to_V1_2();
                            Migrate_V1_2_to_V1_3();
                        }
                        else
                        {
                            Migrate_V1_2_to_V1_3();
                        }
                    }
                }
                else
                {
                    //This means version node is available but with incorrect value.
                    Migrate_V1_0_to_V1_1();
                    Migrate_V1_1_to_V1_2();
                    Migrate_V1_2_to_V1_3();

                }
                // This runs after any migration and also when no migration was needed, so a higher
                // version such as "1.4" is rewritten to the current version. The value is
                // formatted with the current culture.
                versionNode.InnerText = m_CurrStudyInfoVersion.ToString();
            }
            else //No version node available. Assume that its version1.0
            {
                // A document without a Version element is treated as 1.0. The new element is then
                // inserted as the first child of StudyInfo, so StudyInfo must exist.
                Migrate_V1_0_to_V1_1();
                Migrate_V1_1_to_V1_2();
                Migrate_V1_2_to_V1_3();

                //add the new version node.
                XmlNode studyInfoNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.STUDYINFO_NODE);
                versionNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.VERSION_NODE, "");
                versionNode.InnerText = m_CurrStudyInfoVersion.ToString();

                studyInfoNode.InsertBefore(versionNode, studyInfoNode.FirstChild);
            }
        }

        /// <summary>
        /// Help method thats migrates Study xml from version 1.0 to 1.1
        /// </summary>
        private void Migrate_V1_0_to_V1_1()
        {
            XmlNode paramNode = null;
            XmlNode studyCreatorPathNode = null;
            XmlNode acqLockedModeNode = null;
            XmlNode studyTypeNode = null;

            paramNode = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE);

            //Migrate Study parameters
            studyCreatorPathNode = paramNode.SelectSingleNode(Globals.STUDYCREATORPATH_NODE);
            if (studyCreatorPathNode == null)
            {
                studyCreatorPathNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.STUDYCREATORPATH_NODE, "");
                paramNode.AppendChild(studyCreatorPathNode);
            }

            acqLockedModeNode = paramNode.SelectSingleNode(Globals.ACQDATALOCKEDMDOE_NODE);
            if (acqLockedModeNode == null)
            {
                acqLockedModeNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.ACQDATALOCKEDMDOE_NODE, "");
                acqLockedModeNode.InnerText = "False";
                paramNode.AppendChild(acqLockedModeNode);
            }

            studyTypeNode = paramNode.SelectSingleNode(Globals.STUDYTYPE_NODE);
            if (studyTypeNode == null)
            {
                studyTypeNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.STUDYTYPE_NODE, "");
                paramNode.AppendChild(studyTypeNode);
            }

            //Migrate StudyOperation 
            XmlNodeList studyOpNodes = null;
            studyOpNodes = m_StudyInfoXmlDoc.SelectNodes(Globals.STUDYOPERATION_XPATH);

            foreach (XmlNode studyOpNode in studyOpNodes)
            {
                XmlNode estimatedRunTimeNode = null;
                XmlNode timeoutNode = null;

                estimatedRunTimeNode = studyOpNode.SelectSingleNode(Globals.ESTIMATEDRUNTIME_NODE);
                if (estimatedRunTimeNode == null)
                {
                    estimatedRunTimeNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.ESTIMATEDRUNTIME_NODE, "");
                    // Defaults for operations written before these fields existed: a run time of 0
                    // adds nothing to the study total, and a timeout of -1 matches the value
                    // GetStudyOperations reports when a timeout is missing.
                    estimatedRunTimeNode.InnerText = "0";
                    studyOpNode.AppendChild(estimatedRunTimeNode);
                }

                timeoutNode = studyOpNode.SelectSingleNode(Globals.TIMEOUT_NODE);
                if (timeoutNode == null)
                {
                    timeoutNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.TIMEOUT_NODE, "");
                    timeoutNode.InnerText = "-1";
                    studyOpNode.AppendChild(timeoutNode);
                }
            }
        }

        /// <summary>
        /// Help method which migrates Study xml from version 1.1 to 1.2
        /// With the DMFs are having an option to enter Codex (DMF version), backward compatibility should be maintained.
        /// </summary>
        private void Migrate_V1_1_to_V1_2()
        {
            XmlNode paramNode = null;
            XmlNode codexNode = null;
            XmlNode submitterNode = null;

            paramNode = m_StudyInfoXmlDoc.SelectSingleNode("//StudyInfo/Parameters");
            submitterNode = paramNode.SelectSingleNode(Globals.SUBMITTER_NODE);
            codexNode = paramNode.SelectSingleNode(Globals.CODEX_NODE);
            // Codex is positioned directly after Submitter, so it is added only when Submitter
            // exists and Codex does not.
            if (submitterNode != null && codexNode == null)
            {
                codexNode = m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.CODEX_NODE, string.Empty);
                paramNode.InsertAfter(codexNode, submitterNode);
            }
        }

        /// <summary>
        /// Adds start and end timings(in UTC format) for study run.
        /// </summary>
        private void Migrate_V1_2_to_V1_3()
        {
            try
            {
                XmlNode paramNode = null;
                XmlNode startTimeNode = null;
                XmlNode endTimeNode = null;

                paramNode = m_StudyInfoXmlDoc.SelectSingleNode("//StudyInfo/Parameters");

                // These two elements are appended after any existing Parameters children.
                startTimeNode =  m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.STUDYSTARTEDATUTC_NODE, string.Empty);
                if(startTimeNode != null)
                    paramNode.AppendChild(startTimeNode);

                endTimeNode =  m_StudyInfoXmlDoc.CreateNode(XmlNodeType.Element, Globals.STUDYCOMPLETEDATUTC_NODE, string.Empty);
                if(endTimeNode != null)
                    paramNode.AppendChild(endTimeNode);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// updates the study time with utc or local time format
        /// </summary>
        /// <param name="fieldName"> utc or local time field</param>
        /// <param name="dateTime">time to be added in the study info file</param>
        void UpdateStudyTimeField(string fieldName, DateTime dateTime)
        {
            /* update time parameters with UTC format as per requirement */
            try
            {
                XmlNode studyInfoField;
                string newDateTimeStr = String.Empty;
                studyInfoField = m_StudyInfoXmlDoc.SelectSingleNode(Globals.PARAMETERS_NODE_XPATH + fieldName);
                if (studyInfoField == null)	/* time field not found */
                {
                    throw new Exception(Resource.IDS_ERR_FILE_NOT_FOUND);
                }

                if (fieldName.Equals(Globals.STUDYSTARTEDATUTC_NODE) || fieldName.Equals(Globals.STUDYCOMPLETEDATUTC_NODE))
				{
					// Any field other than the two UTC fields is written as an empty string.
					newDateTimeStr = dateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", System.Globalization.DateTimeFormatInfo.InvariantInfo);
				}
                
                studyInfoField.InnerText = newDateTimeStr;
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }

    #endregion
}

#pragma warning restore 618,1591,3019,1573,1572,1570,162
