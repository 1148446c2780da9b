/*
 * Reads and writes per-sample metadata for a .d data directory as parallel arrays of system names,
 * display names, values, COM variant type codes and units. It also keeps an in-memory XML string
 * of sample fields that callers can build, query and save. The reader prefers sample_info.xml
 * under the chosen processing folder. When that file is missing, it uses worklist.xml plus
 * AcqData/contents.xml and assembles standard columns, custom columns, operator, acquisition
 * meta-data and instrument name from the last JobData entry. The writer turns caller arrays into a
 * new sample_info.xml and marks it read-only. The string-manager methods share
 * m_SampleInfoXMLString, so a cache or load call must come before the add, get, update or
 * save-from-cache calls; schema validation runs only when the matching .xsd file is found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using System.Globalization;

namespace Agilent.MSAcquisition.SampleInfoRW
{
    [ComVisible(true)]
    [Guid("A8EB3D7A-8F44-4ae0-95B1-71E04D91F8F9")]
    public partial class TallalorSampleInfo : ITallalorSampleInfoReader,
                                         ITallalorSampleInfoWriter,
                                         ITallalorSampleInfoXMLStringMgr
    {
        /// <summary>
        /// Subtracted, together with the number of SampleDataArray entries in the last JobData,
        /// from the worklist attribute count in GetLastSampleData to size the first section of the
        /// combined result.
        /// </summary>
        private const int m_nReservedAttributes = 6; // 6 reserved attributes exists between Custom Field tags

        /// <summary>
        /// Fixes the length of the arrays GetLastSampleMetaData returns (AcqTime,
        /// SampleLockedRunMode, RunCompletedFlag) and is counted into the total that
        /// GetLastSampleData allocates.
        /// </summary>
        private const int m_nInternalSampleMetaData = 3; // 3 attributes currently supported

        /// <summary>
        /// Length of the arrays GetExecutionInfo fills; its single entry is OperatorName read from
        /// the worklist Params element.
        /// </summary>
        private const int m_nExecutionInfo = 1; // 1 attribute

        /// <summary>
        /// Length of the arrays GetContentsInfo fills; its single entry comes from the
        /// InstrumentName element of contents.xml.
        /// </summary>
        private const int m_nContentsInfo = 1; // 1 attribute

        /// <summary>
        /// Maps a worklist attribute SystemName to the element name under the last JobData's
        /// SampleInfo node that holds its value. InitializeMaps rebuilds it on each worklist read,
        /// and GetSampleInfoFromWorklistXml clears it afterwards.
        /// </summary>
        private Dictionary<string, string> m_StandardColumnMap;

        /// <summary>
        /// Maps standard system names to localized display names. Built once in the constructor;
        /// CreateSampleXml uses it to supply a display name that the caller left empty.
        /// </summary>
        private Dictionary<string, string> m_StandardDisplayNameMap;


        /// <summary>
        /// Holds the parsed worklist.xml after Load. GetSampleInfo's finally block sets it back to
        /// null, so every worklist read parses the file again.
        /// </summary>
        private XmlDocument m_XmlDocument; //each instance of TallalorSampleInfo manages one sample Info xml Doc

        /// <summary>
        /// Filled by LoadContentsXml and read by GetLastSampleMetaData and GetContentsInfo, both of
        /// which throw if it is null. Like the worklist document, it is dropped at the end of each
        /// GetSampleInfo call.
        /// </summary>
        private XmlDocument m_XmlDoc; //contents.xml of each .d file

        /// <summary>
        /// Set by GetLastSampleData to the SampleInfo child of the last JobData node; standard
        /// column values are read from it by element name through m_StandardColumnMap.
        /// </summary>
        private XmlNode m_XMLLastSampleInfo; //to hold the xml node for the last sample info

        /// <summary>
        /// Schema files (.xsd) Folder Path
        /// </summary>
        private string m_SchemaPath;

        /// <summary>
        /// Flags a successful parse and validation against schema files
        /// of contents.xml
        /// </summary>
        private bool m_IsSchemaValidateSuccessful;

        // New variables for TallalorSampleInfo data members goes here
        private string m_SampleInfoXMLString;

        /// <summary>
        /// Set only through the string manager's SetSchemaPath. IsSampleInfoXmlValid treats it as a
        /// full schema file path when it ends in .xsd, and otherwise as a folder expected to
        /// contain SampleInfo.xsd.
        /// </summary>
        private string m_SampeInfoSchemaPath;
        // New variables for TallalorSampleInfo data members ends here


        public TallalorSampleInfo()
        {
            try
            {
                // Starts false. LoadContentsXml sets it to true before each contents.xml load, and
                // Schemas_ValidationEventHandler sets it back to false on a validation event.
                m_IsSchemaValidateSuccessful = false;
                // The display-name map must exist before any SaveSampleInfo call, because
                // CreateSampleXml calls TryGetValue on it without a null check.
                InitializeDisplayNamesMaps();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Drops the references to both XML documents and empties the two name maps when the object
        /// is finalized; no unmanaged resources are held by these fields.
        /// </summary>
        ~TallalorSampleInfo()
        {
            try
            {
                if (m_XmlDocument != null)
                {
                    m_XmlDocument = null;
                }

                if (m_XmlDoc != null)
                {
                    m_XmlDoc = null;
                }

                if (m_StandardColumnMap != null)
                {
                    m_StandardColumnMap.Clear();
                    m_StandardColumnMap = null;
                }

                if (m_StandardDisplayNameMap != null)
                {
                    m_StandardDisplayNameMap.Clear();
                    m_StandardDisplayNameMap = null;
                }

            }
            catch
            {
                throw;
            }
        }
    }   //end: partial class TallalorSampleInfo

    //  partial class TallalorSampleInfo (part2)
    //  - ITallalorSampleInfoReader implementation
    public partial class TallalorSampleInfo : ITallalorSampleInfoReader
    {
        /// <summary>
        /// Method to set the Schema Path
        /// </summary>
        /// <param name="SchemaPath">Path to access Schema (.xsd) files</param>
        void ITallalorSampleInfoReader.SetSchemaPath(string SchemaPath)
        {
            // A null or empty argument leaves any earlier m_SchemaPath in place. GetSampleInfo
            // later combines the path with Contents.xsd and sample_info.xsd; if either file is
            // missing, that file is simply read without validation instead of failing.
            try
            {
                //return if SchemaPath is null or empty string is assigned
                //SchemaPath ends with '\\'
                if (!string.IsNullOrEmpty(SchemaPath))
                {
                    m_SchemaPath = SchemaPath;
                }
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns five parallel arrays with one element per field, taken either from
        /// sample_info.xml or, when that file is absent, from the worklist and contents files.
        /// Example: "Run1.d" with an empty ProcessingMode reads Run1.d\Reprocessing\sample_info.xml
        /// if the Reprocessing folder exists, and Run1.d\AcqData\sample_info.xml otherwise.
        /// </summary>
        void ITallalorSampleInfoReader.GetSampleInfo(
             string DataFilePath,
             string ProcessingMode,
            out string[] ArrSystemNames,
            out string[] ArrDisplayNames,
            out string[] ArrDataValues,
            out int[] ArrDataType,
            out string[] ArrUnits)
        {
            // This method is part of read interface. 
            // This method should return an array of strings, which 
            // the number of the elements directly corresponding to 
            // the metadata fields inserted in the above table, filling
            // a value for each field gathered from a particular .d data directory
            try
            {
                // Outputs are nulled first so they hold a defined value on every exit path,
                // including the exceptions thrown further down.
                ArrSystemNames = null;
                ArrDisplayNames = null;
                ArrDataValues = null;
                ArrDataType = null;
                ArrUnits = null;

                // An empty path is reported as a NullReferenceException carrying a resource
                // message, not as an ArgumentException, so callers catching by type must expect
                // that.
                if (string.IsNullOrEmpty(DataFilePath))
                {
                    throw new System.NullReferenceException(
                         Properties.Resources.IDS_NULLFILEPATH);
                }

                bool ValidDataFile = false;
                // Only the .d suffix is tested here; whether the directory exists is checked
                // afterwards, through the chosen subfolder.
                ValidDataFile = IsValidDataFile(DataFilePath);
                if (ValidDataFile == false)
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_INVALIDDATAFILE);
                }


                string SampleDataFilePath = null;

                // - If ProcessingMode is empty, read from .d/Reprocessing folder
                // - Else Read from .d/ProcessingMode
                if (string.IsNullOrEmpty(ProcessingMode))
                {
                    // Reprocessing takes precedence over AcqData when both exist. A non-empty
                    // ProcessingMode is used directly as a subfolder name, with no fallback if it
                    // is missing.
                    string tempDataFilePath = Path.Combine(DataFilePath, "Reprocessing");
                    if (Directory.Exists(tempDataFilePath))
                    {
                        SampleDataFilePath = tempDataFilePath;
                    }
                    else
                    {
                        SampleDataFilePath = Path.Combine(DataFilePath, "AcqData");
                    }
                }
                else
                {
                    SampleDataFilePath = Path.Combine(DataFilePath, ProcessingMode);
                }

                //Check if the Directory exists
                if (!Directory.Exists(SampleDataFilePath))
                {
                    throw new System.IO.DirectoryNotFoundException();
                }

                string sampleInfoFilePath = null;
                sampleInfoFilePath = Path.Combine(SampleDataFilePath, "sample_info.xml");

                // The worklist path is taken only when sample_info.xml is missing. In that case
                // worklist.xml must sit in the chosen folder, and contents.xml is always read from
                // AcqData, whichever folder was chosen above.
                if (!(File.Exists(sampleInfoFilePath)))
                {
                    string wrklstFilePath = null;
                    wrklstFilePath = Path.Combine(SampleDataFilePath, "worklist.xml");
                    if (!(File.Exists(wrklstFilePath)))
                    {
                        throw new System.IO.FileNotFoundException();
                    }

                    // Must precede GetSampleInfoFromWorklistXml, which reads m_XmlDocument and
                    // throws if it was never loaded.
                    Load(wrklstFilePath);

                    string contentsfilepath = null;
                    string contentsfilename = null;
                    contentsfilepath = Path.Combine(DataFilePath, @"AcqData");
                    contentsfilename = Path.Combine(contentsfilepath, @"contents.xml");
                    if (!(File.Exists(contentsfilename)))
                    {
                        throw new System.IO.FileNotFoundException();
                    }

                    // Contents.xsd is looked up under m_SchemaPath, or in the process's current
                    // directory when no schema path was set. A null result makes LoadContentsXml
                    // skip validation.
                    string contentsxsdfullpath = null;
                    if (m_SchemaPath != null)
                    {
                        contentsxsdfullpath = Path.Combine(m_SchemaPath, "Contents.xsd");
                        if (!(File.Exists(contentsxsdfullpath)))
                        {
                            contentsxsdfullpath = null;
                        }
                    }
                    else
                    {
                        if (File.Exists("Contents.xsd"))
                        {
                            contentsxsdfullpath = "Contents.xsd";
                        }
                    }
                    LoadContentsXml(contentsfilename, contentsxsdfullpath);
                    // Fills all five outputs from the worklist and contents documents; the finally
                    // block below then drops both documents.
                    GetSampleInfoFromWorklistXml(
                         out ArrSystemNames,
                         out ArrDisplayNames,
                         out ArrDataValues,
                         out ArrDataType,
                         out ArrUnits);
                    return;
                }

                XmlDocument sampleInfoXmlDoc = new XmlDocument();
                // A null XmlResolver stops the loader from fetching external DTDs or entities
                // referenced by the file.
                sampleInfoXmlDoc.XmlResolver = null;
                sampleInfoXmlDoc.Load(sampleInfoFilePath);

                // Unlike the contents schema, sample_info.xsd is searched for only under
                // m_SchemaPath; with no schema path set, sample_info.xml is read unvalidated.
                string smpInfoXSDFilePath = null;
                if (m_SchemaPath != null)
                {
                    smpInfoXSDFilePath = Path.Combine(m_SchemaPath, "sample_info.xsd");
                    if (!(File.Exists(smpInfoXSDFilePath)))
                    {
                        smpInfoXSDFilePath = null;
                    }
                }


                if ((smpInfoXSDFilePath != null) && (!String.IsNullOrEmpty(smpInfoXSDFilePath)))
                {
                    // The handler is attached to the schema set, for problems while adding the
                    // schema, and to Validate. It throws on the first event, so any mismatch
                    // aborts the read with XmlException.
                    sampleInfoXmlDoc.Schemas.ValidationEventHandler += new ValidationEventHandler(SmpSchemas_ValidationEventHandler);
                    sampleInfoXmlDoc.Schemas.Add(null, smpInfoXSDFilePath);
                    sampleInfoXmlDoc.Validate(new ValidationEventHandler(SmpSchemas_ValidationEventHandler));
                }


                // Every Field element anywhere in the document counts, and each becomes one slot
                // in all five arrays, in document order.
                XmlNodeList nlSampleInfo = sampleInfoXmlDoc.GetElementsByTagName("Field");
                int count = nlSampleInfo.Count;

                ArrSystemNames = new string[count];
                ArrDisplayNames = new string[count];
                // Initialize has no effect on string arrays, so elements stay null unless a
                // matching child element sets them.
                ArrDisplayNames.Initialize();
                ArrDataValues = new string[count];
                ArrDataType = new int[count];
                ArrUnits = new string[count];
                ArrUnits.Initialize();

                int i = 0;
                XmlNodeList xnl;

                // i advances for every Field, including one without children, so the five arrays
                // stay aligned; such a Field leaves null strings and a data type of 0.
                foreach (XmlNode node in nlSampleInfo)
                {
                    if (node.HasChildNodes)
                    {
                        xnl = node.ChildNodes;

                        foreach (XmlNode chldNode in xnl)
                        {
                            // A repeated child element overwrites the earlier value for the same
                            // slot, and unknown children are ignored.
                            switch (chldNode.Name)
                            {
                                case "Name":
                                    ArrSystemNames[i] = chldNode.InnerText;
                                    break;
                                case "DisplayName":
                                    ArrDisplayNames[i] = chldNode.InnerText;
                                    break;
                                case "Value":
                                    ArrDataValues[i] = chldNode.InnerText;
                                    break;
                                case "DataType":
                                    // An empty DataType defaults to VT_BSTR (8). Non-numeric text
                                    // makes Convert.ToInt32 throw FormatException, which
                                    // propagates to the caller.
                                    if (string.IsNullOrEmpty(chldNode.InnerText))
                                    {
                                        ArrDataType[i] = (int)System.Runtime.InteropServices.VarEnum.VT_BSTR;
                                    }
                                    else
                                    {
                                        ArrDataType[i] = Convert.ToInt32(chldNode.InnerText);
                                    }
                                    break;
                                case "Units":
                                    // An empty Units element leaves the slot null rather than
                                    // holding an empty string.
                                    if (!string.IsNullOrEmpty(chldNode.InnerText))
                                    {
                                        ArrUnits[i] = chldNode.InnerText;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    i++;
                }
            }
            catch (System.ArgumentException)
            {
                throw;
            }
            catch (System.IO.FileNotFoundException)
            {
                throw;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on success and on failure, so no worklist or contents document outlives one
                // call; Load and LoadContentsXml create fresh documents next time.
                m_XmlDocument = null;
                m_XmlDoc = null;
            }
        }
    }  // end: partial class TallalorSampleInfo (part2)
 
//    partial class TallalorSampleInfo (part3)
//ITallalorSampleInfoWriter implementation
    public partial class TallalorSampleInfo : ITallalorSampleInfoWriter
    {
        /// <summary>
        /// This method will construct an xml file named sample_info.xml 
        /// inside the supplied ProcessingMode folder
        /// </summary>
        void ITallalorSampleInfoWriter.SaveSampleInfo(
            string DataFilePath,
            string ProcessingMode,
            ref string[] ArrSystemNames,
            ref string[] ArrDisplayNames,
            ref string[] ArrDataValues,
            ref int[] ArrDataType,
            ref string[] ArrUnits)
        {
            // This method is part of write interface. This method receives an
            // array of strings and is supposed to construct an xml document out
            // of it and save the changes to sample_info.xml file
            try
            {
                // Unlike the reader, the writer needs an explicit ProcessingMode folder that
                // already exists. It never creates the folder and never falls back to Reprocessing
                // or AcqData.
                if (string.IsNullOrEmpty(DataFilePath))
                {
                    throw new System.NullReferenceException(
                         Properties.Resources.IDS_NULLFILEPATH);
                }

                bool ValidDataFile = false;
                ValidDataFile = IsValidDataFile(DataFilePath);
                if (ValidDataFile == false)
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_INVALIDDATAFILE);
                }

                string datafilepath = null;

                //If ProcessingMode is empty folder, then throw 
                //and exception
                if (string.IsNullOrEmpty(ProcessingMode))
                {
                    // An empty ProcessingMode and a missing folder both raise ApplicationException
                    // with the same path-not-found message.
                    throw new System.ApplicationException(
                         Properties.Resources.IDS_PATHNOTFOUND);
                }
                else
                {
                    datafilepath = Path.Combine(DataFilePath, ProcessingMode);
                }

                //Check if the a valid folder
                if (!(Directory.Exists(datafilepath)))
                {
                    throw new System.ApplicationException(
                         Properties.Resources.IDS_PATHNOTFOUND);
                }

                string sampleInfoFilePath = null;
                sampleInfoFilePath = Path.Combine(datafilepath, "sample_info.xml");

                // The arrays are passed by ref because CreateSampleXml replaces null optional
                // arrays with default-filled ones, and those replacements reach the caller.
                CreateSampleXml(
                sampleInfoFilePath,
                ref ArrSystemNames,
                ref ArrDisplayNames,
                ref ArrDataValues,
                ref ArrDataType,
                ref ArrUnits);
            }
            catch (System.ApplicationException ex)
            {
                throw ex;
            }
            catch
            {
                throw;
            }
        }
    } // partial class TallalorSampleInfo (part3)

    //    partial class TallalorSampleInfo (part4)
    //Private member functions
    public partial class TallalorSampleInfo : ITallalorSampleInfoWriter
    {
        /// <summary>
        /// Validates whether the supplied directory path 
        /// is for valid MassHunter Data file
        /// </summary>
        /// <param name="dataFile">A valid MassHunter Data File Path</param>
        /// <returns>true if valid, false otherwise</returns>
        private bool IsValidDataFile(string dataFile)
        {
            try
            {
                bool isValid = false;
                // Case-insensitive suffix test under the current culture, so "Run1.D" passes and
                // "Run1.d\" with a trailing separator fails. A null argument would throw, but both
                // callers reject null and empty paths first.
                isValid = dataFile.EndsWith(".d", true, CultureInfo.CurrentCulture);
                return isValid;
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Create a sample_info.xml file with the supplied array of values 
        /// </summary>
        private void CreateSampleXml(
             string sampleFilePath,
            ref string[] systemNames,
            ref string[] displayNames,
            ref string[] dataValues,
            ref int[] dataTypes,
            ref string[] units)
        {
            try
            {
                // System names are the only required array. Each other array may be null, in which
                // case it is replaced by one of matching length holding defaults.
                if (systemNames == null)
                {
                    throw new System.NullReferenceException();
                }

                XmlDocument smpdoc = new XmlDocument();

                // The root element is SampleInfo. Every Field element goes directly under it, and
                // that is where the string-manager methods look for fields.
                XmlElement smp_root = smpdoc.CreateElement("SampleInfo");

                smpdoc.AppendChild(smp_root);

                //Create a Node for Version number, since changes are made
                //to the xml to save the additional meta-data. FP-16.0

                XmlElement nodeVersion = smpdoc.CreateElement("Version");
                XmlText VerTextNode = smpdoc.CreateTextNode("1.0");

                nodeVersion.AppendChild(VerTextNode);

                // PrependChild keeps Version as the first child of the root, ahead of all Field
                // elements added later.
                smpdoc.DocumentElement.PrependChild(nodeVersion);

                bool bUniqueValues = true;
                // The duplicate test ignores case, so "Barcode" and "barcode" are rejected
                // together. A lone null name can pass this test, but the per-field null check in
                // the loop below catches it.
                bUniqueValues = IsUniqueValues(ref systemNames);
                if (bUniqueValues == false)
                {
                    throw new System.Exception(
                         Properties.Resources.IDS_DUPLICATE_SYSTEMNAMES);
                }

                // nLength is the size every other non-null array must match; any difference raises
                // ArgumentException.
                int nLength = systemNames.GetLength(0);

                if (displayNames == null)
                {
                    displayNames = new string[nLength];
                    displayNames.Initialize();
                }
                else
                {
                    if (nLength != displayNames.GetLength(0))
                    {
                        throw new System.ArgumentException(Properties.Resources.IDS_INVALID_ARGUMENT);
                    }

                    // Empty display names are excluded before the duplicate check, because they
                    // are filled in later from the standard map or the system name; several blanks
                    // are therefore accepted.
                    string[] namedDisplayNames = Array.FindAll(displayNames,
                        delegate(string s) { return !String.IsNullOrEmpty(s); });
                    bUniqueValues = IsUniqueValues(ref namedDisplayNames);
                    if (bUniqueValues == false)
                    {
                        throw new System.Exception(
                             Properties.Resources.IDS_DUPLICATE_DISPLAYNAMES);
                    }
                }

                if (dataValues == null)
                {
                    dataValues = new string[nLength];
                    dataValues.Initialize();
                }
                else
                {
                    if (nLength != dataValues.GetLength(0))
                    {
                        throw new System.ArgumentException(Properties.Resources.IDS_INVALID_ARGUMENT);
                    }
                }

                int i;
                // A missing data type array means every field is written as VT_BSTR.
                if (dataTypes == null)
                {
                    dataTypes = new int[nLength];

                    //assume dataType is VT_BSTR over here
                    for (i = 0; i < nLength; i++)
                    {
                        dataTypes[i] = (int)VarEnum.VT_BSTR;
                    }
                }
                else if (nLength != dataTypes.GetLength(0))
                {
                    throw new System.ArgumentException(Properties.Resources.IDS_INVALID_ARGUMENT);
                }

                if (units == null)
                {
                    units = new string[nLength];
                    units.Initialize();
                }
                else if (nLength != units.GetLength(0))
                {
                    throw new System.ArgumentException(Properties.Resources.IDS_INVALID_ARGUMENT);
                }


                // Doesn't matter if we use XmlTextWriter or XmlDocument here since
                // whichever we use, the data needs to be kept in memory. XmlTextWriter
                // just writes data onto a file whereas XmlDocument loads it onto memory
                // and writes data.
                int nIndex = 0;
                // Writes one Field per system name in array order, with Name, DisplayName, Value,
                // DataType and Units children in that order; the reader matches these children by
                // name.
                foreach (string name in systemNames)
                {
                    XmlElement nodeField = smpdoc.CreateElement("Field");
                    smpdoc.DocumentElement.AppendChild(nodeField);

                    XmlElement nodeSystemName = smpdoc.CreateElement("Name");
                    XmlElement nodeDisplayName = smpdoc.CreateElement("DisplayName");
                    XmlElement nodeValue = smpdoc.CreateElement("Value");
                    XmlElement nodeDataType = smpdoc.CreateElement("DataType");
                    XmlElement nodeUnits = smpdoc.CreateElement("Units");

                    if (systemNames[nIndex] == null)
                    {
                        throw new System.NullReferenceException();
                    }

                    XmlText nodeSysNameText = smpdoc.CreateTextNode(systemNames[nIndex]);
                    XmlText nodeDispNameText = null;
                    // Display name fallback order is the caller's text, then the localized
                    // standard name, then the system name itself. Example: "Dilution" with an
                    // empty display name gets the localized Dilution text, while "MyField" is
                    // written as its own display name.
                    if (String.IsNullOrEmpty(displayNames[nIndex]))
                    {
                        string stdDispName = null;
                        if (m_StandardDisplayNameMap.TryGetValue(systemNames[nIndex], out stdDispName))
                        {
                            nodeDispNameText = smpdoc.CreateTextNode(stdDispName);
                        }
                        else
                        {
                            nodeDispNameText = smpdoc.CreateTextNode(systemNames[nIndex]);
                        }
                    }
                    else
                    {
                        nodeDispNameText = smpdoc.CreateTextNode(displayNames[nIndex]);
                    }

                    XmlText nodeValueText = smpdoc.CreateTextNode(dataValues[nIndex]);

                    bool isValidDataType = false;
                    // Any integer that is not a defined VarEnum member is stored as VT_BSTR.
                    // Example: 3 (VT_I4) is kept, while 999 is written as 8. Combined flag values
                    // such as VT_ARRAY with VT_BSTR are also not defined members and get replaced.
                    isValidDataType = Enum.IsDefined(typeof(VarEnum), dataTypes[nIndex]);

                    XmlText nodeDataTypeText;
                    if (isValidDataType == true)
                    {
                        nodeDataTypeText = smpdoc.CreateTextNode(dataTypes[nIndex].ToString());
                    }
                    else
                    {
                        nodeDataTypeText = smpdoc.CreateTextNode(
                                                  ((int)VarEnum.VT_BSTR).ToString());
                    }

                    XmlText nodeUnitsText = smpdoc.CreateTextNode(units[nIndex]);


                    nodeField.AppendChild(nodeSystemName);
                    nodeField.AppendChild(nodeDisplayName);
                    nodeField.AppendChild(nodeValue);
                    nodeField.AppendChild(nodeDataType);
                    nodeField.AppendChild(nodeUnits);

                    nodeSystemName.AppendChild(nodeSysNameText);
                    nodeDisplayName.AppendChild(nodeDispNameText);
                    nodeValue.AppendChild(nodeValueText);
                    nodeDataType.AppendChild(nodeDataTypeText);
                    nodeUnits.AppendChild(nodeUnitsText);

                    nIndex++;
                }

                // An existing file is cleared of read-only before deletion, because
                // the file is always marked read-only after saving.
                if (File.Exists(sampleFilePath))
                {
                    File.SetAttributes(sampleFilePath, FileAttributes.Normal);
                    File.Delete(sampleFilePath);
                }

                smpdoc.Save(sampleFilePath);
                // The saved file is made read-only. The attribute is reset above before an
                // existing file is overwritten.
                File.SetAttributes(sampleFilePath, FileAttributes.ReadOnly);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Copies the names into a list and sorts it, so any two names differing only in case end
        /// up next to each other, then compares each neighbour pair ignoring case. The ref argument
        /// itself is never reordered. Example: {"b","A","a"} sorts to {"a","A","b"}, and the first
        /// comparison reports a duplicate.
        /// </summary>
        private bool IsUniqueValues(ref string[] systemNames)
        {
            try
            {
                bool IsUnique = true;
                // Zero or one name is always unique because the loop below never runs.
                List<string> tempList = new List<string>(systemNames);
                tempList.Sort();

                // Nulls sort first, and only positions from index 1 on are tested, so one null
                // passes. A second null reaches the throw below as NullReferenceException.
                for (int i = 1; i < tempList.Count; i++)
                {
                    if (tempList[i] != null)
                    {
                        bool b = tempList[i].Equals(tempList[i - 1],
                                       StringComparison.CurrentCultureIgnoreCase);
                        if (b == true)
                        {
                            IsUnique = false;
                            break;
                        }
                        continue;
                    }
                    throw new System.NullReferenceException();
                }

                return IsUnique;
            }
            catch
            {
                throw;
            }

        }

        private void GetSampleInfoFromWorklistXml(
            out string[] systemNames,
            out string[] displayNames,
            out string[] dataValues,
            out int[] dataTypes,
            out string[] units)
        {
            try
            {
                // The column map must be rebuilt before GetLastSampleData, which looks attribute
                // names up in it.
                InitializeMaps();
                GetLastSampleData(out systemNames, out displayNames, out dataTypes, out dataValues);

                // The worklist holds no units, so units becomes an all-null array sized to the
                // returned names.
                units = null;
                if (systemNames != null)
                {
                    int nLength = 0;
                    nLength = systemNames.GetLength(0);
                    units = new string[nLength];
                    units.Initialize();
                }

                // The column map is emptied after use; the next worklist read rebuilds it through
                // InitializeMaps.
                m_StandardColumnMap.Clear();
            }
            catch
            {
                throw;
            }
        }

        private void InitializeMaps()
        {
            try
            {
                if (m_StandardColumnMap != null)
                {
                    m_StandardColumnMap.Clear();
                    m_StandardColumnMap = null;
                }

                m_StandardColumnMap = new Dictionary<string, string>();

                // Keys are worklist attribute SystemName texts, and values are element names under
                // the last JobData's SampleInfo node. Only attributes whose name is a key here are
                // treated as standard columns by GetLastSampleData.
                m_StandardColumnMap.Add("Sample ID", "Identifier");
                m_StandardColumnMap.Add("Sample Name", "Name");
                m_StandardColumnMap.Add("Rack Code", "RackCode");
                m_StandardColumnMap.Add("Rack Position", "RackPosition");
                m_StandardColumnMap.Add("Plate Code", "PlateCode");
                m_StandardColumnMap.Add("Plate Position", "PlatePosition");
                m_StandardColumnMap.Add("Sample Position", "SamplePosition");
                m_StandardColumnMap.Add("Acq Method", "AcqMethod");
                m_StandardColumnMap.Add("DA Method", "DAMethod");
                m_StandardColumnMap.Add("Data File", "DataFileName");
                m_StandardColumnMap.Add("Sample Type", "SampleType");
                m_StandardColumnMap.Add("Method Type", "MethodExecutionType");
                m_StandardColumnMap.Add("Balance Override", "BalanceType");
                m_StandardColumnMap.Add("Inj Vol (µl)", "InjectionVolume");
                m_StandardColumnMap.Add("Equilib Time (min)", "EquilibrationTime");
                m_StandardColumnMap.Add("Dilution", "DilutionFactor");
                m_StandardColumnMap.Add("Wt/Vol", "WeightPerVolume");
                m_StandardColumnMap.Add("Comment", "Description");
                m_StandardColumnMap.Add("Barcode", "Barcode");
                m_StandardColumnMap.Add("Level Name", "CalibLevelName");
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Initialize the Standard Field's Display Name to Localized Display Name Map
        /// </summary>
        private void InitializeDisplayNamesMaps()
        {
            try
            {
                if (m_StandardDisplayNameMap != null)
                {
                    m_StandardDisplayNameMap.Clear();
                    m_StandardDisplayNameMap = null;
                }

                // Keys follow the names GetLastSampleData emits. That includes the renamed
                // "Method" and "Override DA Method" in place of "Acq Method" and "DA Method", plus
                // the meta-data, operator and instrument names.
                m_StandardDisplayNameMap = new Dictionary<string, string>();
                m_StandardDisplayNameMap.Add("Sample ID",
                                             Properties.Resources.IDS_SAMPLEID);
                m_StandardDisplayNameMap.Add("Sample Name",
                                             Properties.Resources.IDS_SAMPLENAME);
                m_StandardDisplayNameMap.Add("Rack Code",
                                             Properties.Resources.IDS_RACKCODE);
                m_StandardDisplayNameMap.Add("Rack Position",
                                            Properties.Resources.IDS_RACKPOSITION);
                m_StandardDisplayNameMap.Add("Plate Code",
                                             Properties.Resources.IDS_PLATECODE);
                m_StandardDisplayNameMap.Add("Plate Position",
                                            Properties.Resources.IDS_PLATEPOSITION);
                m_StandardDisplayNameMap.Add("Sample Position",
                                            Properties.Resources.IDS_SAMPLEPOSITION);
                m_StandardDisplayNameMap.Add("Method",
                                            Properties.Resources.IDS_METHOD);
                m_StandardDisplayNameMap.Add("Override DA Method",
                                            Properties.Resources.IDS_OVERRIDEDAMETHOD);
                m_StandardDisplayNameMap.Add("Data File",
                                            Properties.Resources.IDS_DATAFILE);
                m_StandardDisplayNameMap.Add("Sample Type",
                                            Properties.Resources.IDS_SAMPLETYPE);
                m_StandardDisplayNameMap.Add("Method Type",
                                            Properties.Resources.IDS_METHODTYPE);
                m_StandardDisplayNameMap.Add("Balance Override",
                                            Properties.Resources.IDS_BALANCEOVERRIDE);
                m_StandardDisplayNameMap.Add("Inj Vol (µl)",
                                            Properties.Resources.IDS_INJVOL);
                m_StandardDisplayNameMap.Add("Equilib Time (min)",
                                            Properties.Resources.IDS_EQUILIBTIME);
                m_StandardDisplayNameMap.Add("Dilution",
                                            Properties.Resources.IDS_DILUTION);
                m_StandardDisplayNameMap.Add("Wt/Vol",
                                            Properties.Resources.IDS_WTVOL);
                m_StandardDisplayNameMap.Add("Comment",
                                            Properties.Resources.IDS_COMMENT);
                m_StandardDisplayNameMap.Add("Barcode",
                                            Properties.Resources.IDS_BARCODE);
                m_StandardDisplayNameMap.Add("Level Name",
                                            Properties.Resources.IDS_LEVELNAME);

                m_StandardDisplayNameMap.Add("AcqTime", Properties.Resources.IDS_ACQTIME);
                m_StandardDisplayNameMap.Add("SampleLockedRunMode", Properties.Resources.IDS_SAMPLELOCKED_RUNMODE);
                m_StandardDisplayNameMap.Add("RunCompletedFlag", Properties.Resources.IDS_RUNCOMPLETEDFLAG);
                m_StandardDisplayNameMap.Add("OperatorName", Properties.Resources.IDS_OPERATORNAME);
                m_StandardDisplayNameMap.Add("InstrumentName", Properties.Resources.IDS_INSTRUMENTNAME);

                // No reader method here produces this name; the entry only supplies a display name
                // when a caller writes a field with this system name.
                m_StandardDisplayNameMap.Add("CombinedExportOutputFile", Properties.Resources.IDS_COMBINEDREPOUTPUTFILE);

            }
            catch
            {
                throw;
            }
        }

        private void Load(string WklFileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(WklFileName))
                {
                    // An existing document object is reused, and XmlDocument.Load replaces its
                    // previous contents.
                    if (m_XmlDocument == null)
                    {
                        m_XmlDocument = new XmlDocument();
                        m_XmlDocument.XmlResolver = null;
                    }
                    m_XmlDocument.Load(WklFileName);
                }
                else
                {
                    throw new ArgumentException(Properties.Resources.IDS_INVALID_WOKRLIST_FILE);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Load the .d/contents.xml file and its determining schema file 
        /// into m_XmlDoc
        /// </summary>
        private void LoadContentsXml(string contentsFilePath, string contentsSchemaPath)
        {
            try
            {
                //reset schema validation tag
                m_IsSchemaValidateSuccessful = true;
                // The flag was set to true just before this, so only a validation event can leave
                // it false; GetLastSampleMetaData and GetContentsInfo refuse to run while it is
                // false.
                if (!string.IsNullOrEmpty(contentsFilePath))
                {
                    if (m_XmlDoc == null)
                    {
                        m_XmlDoc = new XmlDocument();
                        m_XmlDoc.XmlResolver = null;
                    }
                    m_XmlDoc.Load(contentsFilePath);
                }
                else
                {
                    throw new ArgumentException(Properties.Resources.IDS_CONTENTS_FILE);
                }

                //don't attempt schema validation if schema file is not available
                if ((!string.IsNullOrEmpty(contentsSchemaPath)) && (contentsSchemaPath != null) )
                {
                    // The handler sets the flag false and throws on the first event, so a
                    // contents.xml that does not match the schema ends the load with XmlException.
                    m_XmlDoc.Schemas.ValidationEventHandler += new ValidationEventHandler(Schemas_ValidationEventHandler);
                    // Add a schema file with default namespace
                    m_XmlDoc.Schemas.Add(null, contentsSchemaPath);

                    // validate the contents.xml against a schema
                    m_XmlDoc.Validate(new ValidationEventHandler(Schemas_ValidationEventHandler));
                }
            }
            catch
            {
                throw;
            }
        }

        private void GetLastSampleMetaData(
            out string[] SystemNames,
            out string[] DisplayNames,
            out int[] DataTypes,
            out string[] DataValues)
        {
            // publically Defined SystemNames
            // AcqTime
            // SampleLockedRunMode
            // RunCompletedFlag

            int nMetaDataElements = 0;
            int nIndex = 0;
            try
            {
                // Requires a successful LoadContentsXml: the validation flag must be true and
                // m_XmlDoc must be loaded.
                if (!m_IsSchemaValidateSuccessful || m_XmlDoc == null)
                {
                    throw new System.Xml.XmlException(
                        Properties.Resources.IDS_SCHEMA_VALIDATION_FAILED);
                }

                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;

                nMetaDataElements = m_nInternalSampleMetaData;
                SystemNames = new string[nMetaDataElements];
                DisplayNames = new string[nMetaDataElements];
                DisplayNames.Initialize();
                DataTypes = new int[nMetaDataElements];
                DataValues = new string[nMetaDataElements];

                nIndex = 0;
                SystemNames[nIndex] = "AcqTime";
                DataTypes[nIndex] = (int)VarEnum.VT_BSTR;

                // "//AcquiredTime" takes the first such element anywhere in contents.xml; if there
                // is none, the value stays null while the name and type are still filled.
                XmlNode node = m_XmlDoc.SelectSingleNode("//AcquiredTime");
                if (node != null)
                {
                    DataValues[nIndex] = node.InnerText;
                }
                DisplayNames[nIndex] = Properties.Resources.IDS_ACQTIME;

                // Added for report generation
                nIndex++;
                SystemNames[nIndex] = "SampleLockedRunMode";
                // VT_BOOL (11) marks this and the next entry as Boolean fields.
                DataTypes[nIndex] = (int)VarEnum.VT_BOOL;

                node = null;
                node = m_XmlDoc.SelectSingleNode("//LockedMode");
                if (node != null)
                {
                    DataValues[nIndex] = node.InnerText;
                }
                DisplayNames[nIndex] = Properties.Resources.IDS_SAMPLELOCKED_RUNMODE;
    
                // Added for report generation
                nIndex++;
                SystemNames[nIndex] = "RunCompletedFlag";
                DataTypes[nIndex] = (int)VarEnum.VT_BOOL;
                node = null;
                node = m_XmlDoc.SelectSingleNode("//AcqStatus");
                if (node!= null)
                {
                      // Only AcqStatus text of exactly "2" yields "-1", and any other text yields
                      // "0", matching the VARIANT_BOOL true and false values used with VT_BOOL. A
                      // missing AcqStatus element leaves the value null.
                      if("2"==node.InnerText)
                      {
                           DataValues[nIndex] = "-1";
                      }
                      else
                      {
                          DataValues[nIndex] = "0";
                      }
                }

                DisplayNames[nIndex] = Properties.Resources.IDS_RUNCOMPLETEDFLAG;
                nIndex++;
                return;
            }
            catch
            {
                // On failure the outputs are nulled before rethrowing, so callers never receive
                // partly filled arrays.
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;
                throw;
            }
        }

        /// <summary>
        /// Collects custom columns from the last JobData. Each SampleDataArray entry's AttributeID
        /// is matched to an Attributes entry for system name, header name and data type, and the
        /// entry's DataValue supplies the value.
        /// </summary>
        private void GetCustomColumnData(
            out string[] SystemNames,
            out string[] DisplayNames,
            out int[] DataTypes,
            out string[] DataValues)
        {
            XmlNodeList nlAttributes = null;
            XmlNodeList nlJobData = null;
            XmlNodeList nlSampleData = null;

            int nSampleElements = 0;
            int k = 0;

            try
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;

                nlAttributes = m_XmlDocument.SelectNodes("//AttributeInformation/Attributes");

                nlJobData = m_XmlDocument.SelectNodes("//JobDataList/JobData");

                // Only the last JobData is used; an empty JobDataList makes this lookup fail and
                // the method throw.
                nlSampleData = nlJobData[nlJobData.Count - 1].SelectNodes("SampleInfo/SampleDataArray");

                nSampleElements = nlSampleData.Count;

                int nAttribID = -1;

                // Arrays are sized to all SampleDataArray entries. An entry whose AttributeID
                // matches no attribute does not advance k, so unused slots collect at the end as
                // nulls and zeros.
                SystemNames = new string[nSampleElements];
                DisplayNames = new string[nSampleElements];
                DisplayNames.Initialize();
                DataTypes = new int[nSampleElements];
                DataValues = new string[nSampleElements];

                // One enumerator is shared by all searches, so each search resumes after the
                // previous match. Example: attribute IDs 1,2,3 with entries 2 then 1: entry 2
                // moves to attribute 1 and matches at 2; entry 1 moves to 3, runs off the end,
                // then restarts at 1 and matches.
                IEnumerator iEnum = nlAttributes.GetEnumerator();
                iEnum.Reset();

                foreach (XmlNode node in nlSampleData)
                {
                    //get the AttributeID I am looking for.
                    nAttribID = Convert.ToInt32(node.SelectSingleNode("AttributeID").InnerText);
                    
                    //if iEnum has points to valid memory continue else throw an exception

                    if (iEnum.MoveNext() == true)
                    {
                        if (GetCustomFieldTypes(ref iEnum, ref SystemNames[k], ref DisplayNames[k],
                            ref DataTypes[k], nAttribID) == true)
                        {
                                DataValues[k] = node.SelectSingleNode("DataValue").InnerText;
                                k++;
                        }
                        //this else is added since CustomFields can also move 
                        //and not just in the increasing order.
                        else
                        {
                            //reset and move again to check whether 
                            //AttributeID exist in Attributes node
                            iEnum.Reset();
                            iEnum.MoveNext();
                            if (GetCustomFieldTypes(ref iEnum, ref SystemNames[k], ref DisplayNames[k],
                                ref DataTypes[k], nAttribID) == true)
                            {
                                DataValues[k] = node.SelectSingleNode("DataValue").InnerText;
                                k++;
                            }
                        } // end else
                    }
                    else
                    {
                        // The enumerator ran past the end during an earlier search, so it restarts
                        // at the first attribute.
                        iEnum.Reset();
                        iEnum.MoveNext();
                        if (GetCustomFieldTypes(ref iEnum, ref SystemNames[k], ref DisplayNames[k],
                            ref DataTypes[k], nAttribID) == true)
                        {
                            DataValues[k] = node.SelectSingleNode("DataValue").InnerText;
                            k++;
                        }
                    }
                    // Stops once every slot has been filled.
                    if (k >= nSampleElements)
                    {
                        break;
                    }

                } // end foreach
            }
            catch
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;
                throw;
            }
        }

        private void GetExecutionInfo(
            out string[] SystemNames,
            out string[] DisplayNames,
            out int[] DataTypes,
            out string[] DataValues)
        {
            // publically Defined SystemNames
            // OperatorName

            int nExecElements;
            int nIndex;
            XmlNode node = null;

            try
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;

                nExecElements = m_nExecutionInfo;
                nIndex = 0;
                SystemNames = new string[nExecElements];
                DisplayNames = new string[nExecElements];
                DisplayNames.Initialize();
                DataTypes = new int[nExecElements];
                DataValues = new string[nExecElements];

                // Reads OperatorName from the first Params element. With no Params element the
                // node is null, the next lookup throws, and the outputs are nulled.
                node = m_XmlDocument.SelectSingleNode("//Params");

                SystemNames[nIndex] = "OperatorName";
                DataTypes[nIndex] = (int)VarEnum.VT_BSTR;

                // A Params element without OperatorName leaves the value null while the name, type
                // and display name are still filled.
                XmlNode destNode = node.SelectSingleNode("OperatorName");
                if (destNode != null)
                {
                    DataValues[nIndex] = destNode.InnerText;
                }
                DisplayNames[nIndex] = Properties.Resources.IDS_OPERATORNAME;

                nIndex++;
            }
            catch
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;
                throw;
            }
        }

        /// <summary>
        /// Searches the attributes from the enumerator's current position for the
        /// supplied AttributeID and returns its system name, header name and data type
        /// </summary>
        private bool GetCustomFieldTypes(ref IEnumerator iEnumerator, ref string SysName,
            ref string DispName, ref int DataType, int nAttributeID)
        {
            try
            {
                XmlNode node = null;
                bool isMatch = false;
                // Current is examined before the first MoveNext, so the caller must already have
                // positioned the enumerator on an element. After a match it stays on the matched
                // attribute; after a miss it has run past the end.
                do
                {
                    node = (XmlNode)(iEnumerator.Current);
                    // A missing AttributeID, SystemName, HeaderName or DataType child, or
                    // non-numeric ID or type text, throws and aborts the whole worklist read.
                    if (nAttributeID == Convert.ToInt32(node.SelectSingleNode("AttributeID").InnerText))
                    {
                        SysName = node.SelectSingleNode("SystemName").InnerText;
                        DispName = node.SelectSingleNode("HeaderName").InnerText;
                        DataType = Convert.ToInt32(node.SelectSingleNode("DataType").InnerText);
                        isMatch = true;
                        break;
                    }
                } while (iEnumerator.MoveNext() == true);
                return isMatch;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the worklist result in a fixed order: standard columns, custom columns, operator
        /// name, three acquisition meta-data fields, then instrument name. Each helper returns its
        /// own arrays, which are copied in at a running offset.
        /// </summary>
        private void GetLastSampleData(
            out string[] SystemNames,
            out string[] DisplayNames,
            out int[] DataTypes,
            out string[] DataValues)
        {
            XmlNodeList nlAttributes = null;
            XmlNodeList nlJobData = null;
            XmlNodeList nlSampleData = null;
            XmlNode LastJobNode = null;
            int numCustomColumns = 0;
            int nTotal = 0;

            //attrib arrays
            string[] nSysName = null;
            string[] nDispName = null;
            int[] nDataTypes = null;
            string[] nDataValues = null;

            try
            {
                if (m_XmlDocument == null)
                {
                    throw new System.Xml.XmlException(Properties.Resources.IDS_INVALID_WOKRLIST_FILE);
                }

                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;

                nlAttributes = m_XmlDocument.SelectNodes("//AttributeInformation/Attributes");

                nlJobData = m_XmlDocument.SelectNodes("//JobDataList/JobData");

                //get the last JobData Node, which holds the 
                //last sample data.
                LastJobNode = nlJobData[nlJobData.Count - 1];
                m_XMLLastSampleInfo = LastJobNode.SelectSingleNode("SampleInfo");
                nlSampleData = LastJobNode.SelectNodes("SampleInfo/SampleDataArray");

                // Example: 30 attributes and 12 SampleDataArray entries give numCustomColumns = 30
                // - 12 - 6 = 12 and nTotal = 12 + 12 + 1 + 3 + 1 = 29.
                numCustomColumns = nlAttributes.Count - nlSampleData.Count - m_nReservedAttributes;

                nTotal = numCustomColumns + //user defined columns
                         nlSampleData.Count +// standard fields
                         1 +//executioninfo
                         m_nInternalSampleMetaData +//meta-data
                         1;//contentsinfo

                SystemNames = new string[nTotal];
                DisplayNames = new string[nTotal];
                DisplayNames.Initialize();
                DataTypes = new int[nTotal];
                DataValues = new string[nTotal];

                string columnName = null;

                int nRunningTotal = 0;

                string sysName;
                string dispName;
                // Walks attributes in document order and keeps only names present in
                // m_StandardColumnMap, stopping once numCustomColumns entries are filled. Later
                // sections are copied at nRunningTotal, so fewer matches move them forward and
                // leave unused slots at the end.
                foreach (XmlNode node in nlAttributes)
                {
                    if (m_StandardColumnMap.TryGetValue(node.SelectSingleNode("SystemName").InnerText, out columnName))
                    {
                        sysName = node.SelectSingleNode("SystemName").InnerText;
                        dispName = node.SelectSingleNode("HeaderName").InnerText;
                        // "Acq Method" and "DA Method" are renamed to "Method" and "Override DA
                        // Method" with their localized display names; the other standard columns
                        // keep the worklist's SystemName and HeaderName.
                        if (sysName.Equals("Acq Method", StringComparison.CurrentCultureIgnoreCase) == true)
                        {
                            sysName = "Method";
                            dispName = Properties.Resources.IDS_METHOD;
                        }

                        if (sysName.Equals("DA Method", StringComparison.CurrentCultureIgnoreCase) == true)
                        {
                            sysName = "Override DA Method";
                            dispName = Properties.Resources.IDS_OVERRIDEDAMETHOD;
                        }

                        SystemNames[nRunningTotal] = sysName;
                        DisplayNames[nRunningTotal] = dispName;
                        DataTypes[nRunningTotal] = Convert.ToInt32(node.SelectSingleNode("DataType").InnerText);
                        // The value comes from the element the map names. For example, "Sample
                        // Name" reads the Name element under the last sample's SampleInfo node,
                        // and a missing element throws.
                        DataValues[nRunningTotal] = m_XMLLastSampleInfo.SelectSingleNode(columnName).InnerText;
                        nRunningTotal++;
                    }

                    if (nRunningTotal >= numCustomColumns)
                    {
                        break;
                    }
                }

                // Each helper's actual array length, not the reserved count, advances the offset
                // for the next section.
                GetCustomColumnData(out nSysName, out nDispName, out nDataTypes, out nDataValues);
                nSysName.CopyTo(SystemNames, nRunningTotal);
                nDispName.CopyTo(DisplayNames, nRunningTotal);
                nDataTypes.CopyTo(DataTypes, nRunningTotal);
                nDataValues.CopyTo(DataValues, nRunningTotal);

                nRunningTotal = nRunningTotal + nDataValues.Length;

                GetExecutionInfo(out nSysName, out nDispName, out nDataTypes, out nDataValues);
                nSysName.CopyTo(SystemNames, nRunningTotal);
                nDispName.CopyTo(DisplayNames, nRunningTotal);
                nDataTypes.CopyTo(DataTypes, nRunningTotal);
                nDataValues.CopyTo(DataValues, nRunningTotal);

                nRunningTotal = nRunningTotal + nDataValues.Length;

                //Get Calculted Meta Data
                GetLastSampleMetaData(out nSysName, out nDispName, out nDataTypes, out nDataValues);
                nSysName.CopyTo(SystemNames, nRunningTotal);
                nDispName.CopyTo(DisplayNames, nRunningTotal);
                nDataTypes.CopyTo(DataTypes, nRunningTotal);
                nDataValues.CopyTo(DataValues, nRunningTotal);

                nRunningTotal = nRunningTotal + nDataValues.Length;


                GetContentsInfo(out nSysName, out nDispName, out nDataTypes, out nDataValues);
                nSysName.CopyTo(SystemNames, nRunningTotal);
                nDispName.CopyTo(DisplayNames, nRunningTotal);
                nDataTypes.CopyTo(DataTypes, nRunningTotal);
                nDataValues.CopyTo(DataValues, nRunningTotal);

                nRunningTotal = nRunningTotal + nDataValues.Length;
            }
            catch
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;
                throw;
            }
        }


        private void GetContentsInfo(
           out string[] SystemNames,
           out string[] DisplayNames,
           out int[] DataTypes,
           out string[] DataValues)
        {
            int nContentsElements;
            int nIndex;

            try
            {
                // Same precondition as GetLastSampleMetaData: contents.xml must have loaded and,
                // if a schema was used, validated.
                if (!m_IsSchemaValidateSuccessful || m_XmlDoc == null)
                {
                    throw new System.Xml.XmlException(
                        Properties.Resources.IDS_SCHEMA_VALIDATION_FAILED);
                }


                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;

                nContentsElements = m_nContentsInfo;
                nIndex = 0;
                SystemNames = new string[nContentsElements];
                DisplayNames = new string[nContentsElements];
                DisplayNames.Initialize();
                DataTypes = new int[nContentsElements];
                DataValues = new string[nContentsElements];

                //Instrument Name is the only supported Contents tag supported currently
                SystemNames[nIndex] = m_XmlDoc.SelectSingleNode("//InstrumentName").Name;
                DataTypes[nIndex] = (int)VarEnum.VT_BSTR;
                // The system name above is the element's own name, so it is always
                // "InstrumentName". If contents.xml has no such element, that Name lookup throws
                // before this null check is reached.
                XmlNode node = m_XmlDoc.SelectSingleNode("//InstrumentName");
                if (node != null)
                {
                    DataValues[nIndex] = node.InnerText;
                }
                DisplayNames[nIndex] = Properties.Resources.IDS_INSTRUMENTNAME;

                nIndex++;
            }
            catch
            {
                SystemNames = null;
                DisplayNames = null;
                DataTypes = null;
                DataValues = null;
                throw;
            }
        }

        /// <summary>
        /// Flag the unsuccessful schema validation that has occurred
        /// </summary>
        private void Schemas_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Receives both warnings and errors, as well as schema problems raised while the
            // schema is added. Throwing here ends validation at the first event.
            m_IsSchemaValidateSuccessful = false;
            throw new System.Xml.XmlException(
                  Properties.Resources.IDS_CONTENTS_VALIDATION_FAILED + e.Message);
        }

        private void SmpSchemas_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            // Sets no flag. Callers learn of a failure only through the exception, which
            // IsSampleInfoXmlValid catches and turns into false.
            throw new System.Xml.XmlException(
                  Properties.Resources.IDS_SAMPLE_VALIDATION_FAILED + e.Message);
        }

        /// <summary>
        /// Kept separate from the reader's m_SchemaPath. A null or empty argument keeps the
        /// previous value, and the value may name either a folder or an .xsd file.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.SetSchemaPath(string SchemaPath)
        {
            try
            {
                //return if SchemaPath is null or empty string is assigned
                //SchemaPath ends with '\\'
                if (!string.IsNullOrEmpty(SchemaPath))
                {
                    m_SampeInfoSchemaPath = SchemaPath;
                }
            }
            catch (System.Exception)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SETSCHEMA_FAILED);
            }
        }


        /// <summary>
        /// Caches the document's re-serialized InnerXml rather than the original text, so
        /// formatting may differ from the input. Every failure, including null or malformed input,
        /// is rethrown as a plain Exception whose message is the cache-failed text followed by the
        /// inner message.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.CacheSampleInfoFromXMLString(string SampleInfoXMLString)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                if (SampleInfoXMLString == null)
                {
                    throw new System.Exception(
                          Properties.Resources.IDS_ERR_SAMPLEINFO_NULL);
                }

                xmlDoc.LoadXml(SampleInfoXMLString);

                // Validation uses m_SampeInfoSchemaPath; when no schema file is found, any
                // well-formed XML is accepted.
                if (IsSampleInfoXmlValid(xmlDoc.InnerXml))
                {
                    m_SampleInfoXMLString = xmlDoc.InnerXml;
                }
                else
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_ERR_INVALID_SMPINFO);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                      Properties.Resources.IDS_ERR_SMPINFO_CACHE_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Loads, validates and caches a file's XML and also returns the cached string. A missing
        /// file produces a message beginning with the path, wrapped inside the load-failed message.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.LoadSampleInfoXMLStringIntoCache(string FilePath, out string SampleInfoXMLString)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                if (!File.Exists(FilePath))
                {
                    throw new System.Exception(
                        FilePath + Properties.Resources.IDS_ERR_FIILE_NOT_FOUND);
                }

                xmlDoc.Load(FilePath);
                if (IsSampleInfoXmlValid(xmlDoc.InnerXml))
                {
                    m_SampleInfoXMLString = xmlDoc.InnerXml;
                    SampleInfoXMLString = m_SampleInfoXMLString;
                }
                else
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_ERR_INVALID_SMPINFO);
                }

            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SMPINFO_LOAD_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// After clearing, the add, get, update, save-from-cache and array-reading calls fail until
        /// the cache is reloaded.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.ClearSaveXMLString()
        {
            try
            {
                m_SampleInfoXMLString = null;
            }
            catch (System.Exception)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SMPINFO_CLR_FAILED);
            }
        }

        /// <summary>
        /// Appends a Field with Name, DisplayName, Value, DataType, Units and FieldType children
        /// under the root SampleInfo element of the cached XML, then re-caches the serialized
        /// document. No schema validation runs here.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.AddSampleInfoField(string Name, string DisplayName, string Value, string DataType, string Units, string FieldType)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                if (   (string.IsNullOrEmpty(Name)) 
                    || (string.IsNullOrEmpty(FieldType))
                    )
                {
                    throw new System.Exception(
                         Properties.Resources.IDS_ERR_NULL_FIELD);
                }

                // Name and FieldType are required, and an empty display name becomes the name
                // itself before the duplicate check.
                if (string.IsNullOrEmpty(DisplayName))
                {
                    DisplayName = Name;
                }

                if (m_SampleInfoXMLString == null)
                {
                    throw new System.Exception(
                         Properties.Resources.IDS_ERR_SAMPLEINFO_NULL);
                }

                // Uniqueness is checked on display name only, with a case-sensitive comparison, so
                // two fields may share a Name; the get and update methods then act on the first of
                // them.
                if (IsFieldAlreadyExist(DisplayName))
                {
                    throw new System.Exception(
                       Properties.Resources.IDS_ERR_FIELD_ALRDY_EXIST);
                }

                xmlDoc.LoadXml(m_SampleInfoXMLString);

                // "SampleInfo" is evaluated relative to the document, so it finds only a root
                // element of that name; any other root leaves the node null and the append throws.
                XmlNode nodeSampleInfo = xmlDoc.SelectSingleNode("SampleInfo");

                XmlNode nodeField = xmlDoc.CreateNode(XmlNodeType.Element, "Field", "");

               XmlNode nodeName = xmlDoc.CreateNode(XmlNodeType.Element, "Name", "");
               nodeName.InnerText = Name;
               nodeField.AppendChild(nodeName);

               XmlNode nodeDispName = xmlDoc.CreateNode(XmlNodeType.Element, "DisplayName", "");
               nodeDispName.InnerText = DisplayName;
               nodeField.AppendChild(nodeDispName);

               XmlNode nodeValue = xmlDoc.CreateNode(XmlNodeType.Element, "Value", "");
               nodeValue.InnerText = Value;
               nodeField.AppendChild(nodeValue);

               XmlNode nodeDataType = xmlDoc.CreateNode(XmlNodeType.Element, "DataType", "");
               nodeDataType.InnerText = DataType;
               nodeField.AppendChild(nodeDataType);

               XmlNode nodeUnits = xmlDoc.CreateNode(XmlNodeType.Element, "Units", "");
               nodeUnits.InnerText = Units;
               nodeField.AppendChild(nodeUnits);

               XmlNode nodeFieldType = xmlDoc.CreateNode(XmlNodeType.Element, "FieldType", "");
               nodeFieldType.InnerText = FieldType;
               nodeField.AppendChild(nodeFieldType);

                nodeSampleInfo.AppendChild(nodeField);

                m_SampleInfoXMLString = xmlDoc.InnerXml;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                     Properties.Resources.IDS_ERR_SMPFLD_ADD_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }

        }

        /// <summary>
        /// Finds the first root child whose Name child equals Name exactly (case-sensitive) and
        /// reads that field's other children. Version holds only text, so it never matches. A match
        /// lacking any of DisplayName, Value, DataType, Units or FieldType throws; fields written
        /// by CreateSampleXml have no FieldType.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.GetSampleInfoField(string Name, out string DisplayName, out string Value, out string DataType, out string Units, out string FieldType)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.LoadXml(m_SampleInfoXMLString);

                XmlNode nodeSampleInfo = xmlDoc.SelectSingleNode("SampleInfo");
                XmlNodeList nlOuter = nodeSampleInfo.ChildNodes;
                XmlNode nodeOuter = null;
                bool isMatch = false;
                foreach (XmlNode node in nlOuter)
                {
                    if (node.HasChildNodes != false)
                    {
                        XmlNodeList nlInner = node.ChildNodes;
                        
                        //traverse through all Child Nodes (Name, DisplayName, Value and DataType)
                        //within Field structure

                        foreach (XmlNode chldNode in nlInner)
                        {
                            switch (chldNode.Name)
                            {
                                case "Name":
                                {
                                    if (chldNode.InnerText == Name)
                                    {
                                        nodeOuter = chldNode.ParentNode;
                                        isMatch = true;
                                    }
                                    break;
                                }

                                default:
                                break;
                            }
                            if (isMatch == true)
                            {
                                break;
                            }
                        }
                    }
                    if (isMatch == true)
                    {
                        break;
                    }
                }

                // Outputs are set to empty strings only after the search, because a failed parse
                // or missing root throws first.
                DisplayName = string.Empty;
                Value = string.Empty;
                DataType = string.Empty;
                Units = string.Empty;
                FieldType = string.Empty;

                if (isMatch == true)
                {
                    XmlNode nodeDisplayName = nodeOuter.SelectSingleNode("DisplayName");
                    DisplayName = nodeDisplayName.InnerText;

                    XmlNode nodeValue = nodeOuter.SelectSingleNode("Value");
                    Value = nodeValue.InnerText;

                    XmlNode nodeDataType = nodeOuter.SelectSingleNode("DataType");
                    DataType = nodeDataType.InnerText;

                    XmlNode nodeUnits = nodeOuter.SelectSingleNode("Units");
                    Units = nodeUnits.InnerText;

                    XmlNode nodeFieldType = nodeOuter.SelectSingleNode("FieldType");
                    FieldType = nodeFieldType.InnerText;
                }
                else
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_ERR_FLD_NOT_FND);
                }

            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                     Properties.Resources.IDS_ERR_SMPFLD_GET_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Uses the same first-match lookup as GetSampleInfoField and replaces only that field's
        /// Value text before re-caching. An unmatched name, or a match without a Value child, ends
        /// as an update-failed exception.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.UpdateSampleInfoField(string Name, string Value)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.LoadXml(m_SampleInfoXMLString);

                XmlNode nodeSampleInfo = xmlDoc.SelectSingleNode("SampleInfo");
                XmlNodeList nlOuter = nodeSampleInfo.ChildNodes;
                XmlNode nodeOuter = null;
                bool isMatch = false;

                foreach (XmlNode node in nlOuter)
                {
                    if (node.HasChildNodes != false)
                    {
                        XmlNodeList nlInner = node.ChildNodes;
                        //traverse through all Child Nodes (Name, DisplayName, Value and DataType)
                        //within Field structure
                        foreach (XmlNode chldNode in nlInner)
                        {
                            switch (chldNode.Name)
                            {
                                case "Name":
                                    if (chldNode.InnerText == Name)
                                    {
                                        nodeOuter = chldNode.ParentNode;
                                        isMatch = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            if (isMatch == true)
                            {
                                break;
                            }
                        }
                    }
                    if (isMatch == true)
                    {
                        break;
                    }
                }

                if (isMatch == true)
                {
                    XmlNode nodeValue = nodeOuter.SelectSingleNode("Value");
                    nodeValue.InnerText = Value;
                    m_SampleInfoXMLString = xmlDoc.InnerXml;
                }
                else
                {
                    throw new System.Exception(
                         Properties.Resources.IDS_ERR_FLD_NOT_FND);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                     Properties.Resources.IDS_ERR_SMPFLD_UPDT_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Returns the cache exactly as stored, which is null before any load or after
        /// ClearSaveXMLString.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.CreateSampleInfoXMLString(out string SampleInfoXMLString)
        {
            try
            {
                SampleInfoXMLString = m_SampleInfoXMLString;
            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SMPINFO_RET_FAILED + e.Message);
            }
        }

        /// <summary>
        /// Saves the supplied string, not the cache, and only after validation; the cache is left
        /// unchanged. Unlike CreateSampleXml, this method neither clears nor sets the read-only
        /// attribute.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.SaveSampleInfoXMLString(string SampleInfoXMLString, string FilePath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.LoadXml(SampleInfoXMLString);

                if (IsSampleInfoXmlValid(xmlDoc.InnerXml))
                {
                    xmlDoc.Save(FilePath);
                }
                else
                {
                    throw new System.Exception(
                        Properties.Resources.IDS_ERR_INVALID_SMPINFO);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SMPINFO_SV_FAILED + e.Message);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Writes the cache with no schema validation. The cache was validated when it was loaded,
        /// but AddSampleInfoField and UpdateSampleInfoField changes since then were not.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.SaveSampleInfoFromCache(string FilePath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.LoadXml(m_SampleInfoXMLString);
                xmlDoc.Save(FilePath);

            }
            catch (System.Exception e)
            {
                throw new System.Exception(
                    Properties.Resources.IDS_ERR_SMPINFO_SV_FAILED + e.Message);
            }
            finally
            {
                //release memory
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Same layout as the reader's GetSampleInfo, but read from the cache: DataType is kept as
        /// text and a FieldType array is added. Every Field element counts, in document order, and
        /// absent children leave null slots.
        /// </summary>
        void ITallalorSampleInfoXMLStringMgr.GetSampleInfo(out string[] ArrSystemNames, out string[] ArrDisplayNames, out string[] ArrDataValues, out string[] ArrDataType, out string[] ArrUnits, out string[] ArrFieldType)
        {
            ArrSystemNames = null;
            ArrDisplayNames = null;
            ArrDataValues = null;
            ArrDataType = null;
            ArrUnits = null;
            ArrFieldType = null;
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(m_SampleInfoXMLString);

                XmlNodeList nlSampleInfo = xmlDoc.GetElementsByTagName("Field");
                int count = nlSampleInfo.Count;

                ArrSystemNames = new string[count];
                ArrDisplayNames = new string[count];
                ArrDataValues = new string[count];
                ArrDataType = new string[count];
                ArrUnits = new string[count];
                ArrFieldType = new string[count];

                ArrSystemNames.Initialize();
                ArrDisplayNames.Initialize();
                ArrDataValues.Initialize();
                ArrDataType.Initialize();
                ArrUnits.Initialize();
                ArrFieldType.Initialize();

                int i = 0;

                foreach (XmlNode node in nlSampleInfo)
                {
                    if (node.HasChildNodes != false)
                    {
                        XmlNodeList xnl = node.ChildNodes;

                        foreach (XmlNode chldNode in xnl)
                        {
                            switch (chldNode.Name)
                            {
                                case "Name":
                                    ArrSystemNames[i] = chldNode.InnerText;
                                    break;
                                case "DisplayName":
                                    ArrDisplayNames[i] = chldNode.InnerText;
                                    break;
                                case "Value":
                                    ArrDataValues[i] = chldNode.InnerText;
                                    break;
                                case "DataType":
                                    ArrDataType[i] = chldNode.InnerText;
                                    break;
                                case "Units":
                                    ArrUnits[i] = chldNode.InnerText;
                                    break;
                                case "FieldType":
                                    ArrFieldType[i] = chldNode.InnerText;
                                    break;
                                default:
                                    break;
                            }
                        }  // end Inner foreach: foreach (XmlNode chldNode in xnl)
                    } //end if

                    i++;
                } // end Outer foreach: foreach (XmlNode node in nlSampleInfo)

            }
            catch (Exception e)
            {
                // Unlike the other string-manager methods, the cause is kept as InnerException
                // rather than appended to the message text.
                throw new Exception(Properties.Resources.IDS_GETSAMPLEINFO_FAILED, e);
            }
            finally
            {
                xmlDoc = null;
            }
        }

        /// <summary>
        /// Compares the given name against every Field/DisplayName in the cache, exactly and
        /// case-sensitively.
        /// </summary>
        private bool IsFieldAlreadyExist(string DisplayName)
        {
            bool doesExist = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                // A null or empty cache counts as having no fields, so the method returns false
                // without parsing.
                if (!string.IsNullOrEmpty(m_SampleInfoXMLString))
                {
                    xmlDoc.LoadXml(m_SampleInfoXMLString);
                    XmlNodeList xnlDispNames = xmlDoc.SelectNodes("//Field/DisplayName");
                    foreach(XmlNode dispNameNode in xnlDispNames)
                    {
                        if(dispNameNode.InnerText == DisplayName)
                        {
                            doesExist = true;
                            break;
                        }
                    }  // end foreach: foreach (XmlNode dispNameNode in xnlDispNames)
                }  // end if: if (!string.IsNullOrEmpty(m_SampleInfoXMLString))
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                xmlDoc = null;
            }

            return doesExist;
        }


        /// <summary>
        /// Returns true when no schema file is found, so validation is optional. Any parse or
        /// validation exception lands in the catch and yields false.
        /// </summary>
        private bool IsSampleInfoXmlValid(string SampleInfoXMLString)
        {
            bool bIsValid = false;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.LoadXml(SampleInfoXMLString);
                string smpInfoXsdPath = null;

                if (m_SampeInfoSchemaPath != null)
                {
                    string last5Path = null;
                    string xsd = ".xsd";
                    // Compares the last four characters with ".xsd", ignoring case, to decide
                    // whether the path names a file or a folder. Example: "schemas\SampleInfo.XSD"
                    // is used directly if it exists, while "schemas" becomes
                    // "schemas\SampleInfo.xsd". A path shorter than four characters makes
                    // Substring throw, so the method returns false.
                    last5Path = m_SampeInfoSchemaPath.Substring(m_SampeInfoSchemaPath.Length - 4);
                    if (last5Path.ToUpper() == xsd.ToUpper())
                    {
                        if (!File.Exists(m_SampeInfoSchemaPath))
                            smpInfoXsdPath = null;
                        else
                            smpInfoXsdPath = m_SampeInfoSchemaPath;
                    }
                    else
                    {
                        smpInfoXsdPath = Path.Combine(m_SampeInfoSchemaPath, @"SampleInfo.xsd");
                        if (!File.Exists(smpInfoXsdPath))
                        {
                            smpInfoXsdPath = null;
                        }
                    }
                }
                else
                {
                    // With no schema path set, SampleInfo.xsd is looked for relative to the
                    // process's current directory.
                    if (File.Exists("SampleInfo.xsd"))
                    {
                        smpInfoXsdPath = "SampleInfo.xsd";
                    }
                }

                // If schema files are present under the default folder of the output directory 
                // during runtime, they shall be used for validation. 
                if (string.IsNullOrEmpty(smpInfoXsdPath) == false)
                {
                    xmlDoc.Schemas.ValidationEventHandler += new ValidationEventHandler(SmpSchemas_ValidationEventHandler);
                    xmlDoc.Schemas.Add(null, smpInfoXsdPath);
                    xmlDoc.Validate(new ValidationEventHandler(SmpSchemas_ValidationEventHandler));
                    // Reached only when Validate raised no event, because the handler throws on
                    // the first one.
                    bIsValid = true;
                }
                else
                {
                    bIsValid = true;
                } // end else: no Schema found
            } // end try
            catch (System.Exception)
            {
                bIsValid = false;
            }
            finally
            {
                xmlDoc = null;
            }

            return bIsValid;
        }
    } // end partial class TallalorSampleInfo
    
}
