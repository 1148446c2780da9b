using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using Agilent.MSAcquisition.MethodExporter;
using Agilent.MSAcquisition.MethodComparator.Properties;
using FensaVanLib = Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using RCLibraryAuditTrailExport = Agilent.RapidControl.ProcessInterfaces;

namespace Agilent.MSAcquisition.MethodComparator
{
    /// <summary>
    /// This class deals with the acquistion parameters comparison
    /// </summary>
    public class AcqMethodComparator : IAcqMethodComparator, IDisposable
    {
        #region Private data members

        //object to export the acquisition methods
        private IAgtExportAcqMethod m_IfcMethExport = new AgtExportAcqMethod();

        /// <summary>
        /// Set once by the constructor from the utility object. ExportAndCompare and
        /// ExportAndCompareRC build their Temp folder under this path, and CompareXmlFiles builds
        /// the master-table path under it, so every comparison depends on the constructor having
        /// succeeded.
        /// </summary>
        private string m_CustomerHome = null;
        /// <summary>
        /// Kept as a field only so that Dispose can release the COM reference created in the
        /// constructor.
        /// </summary>
        private AGTPICSYSSERVICESLib.IUtility m_sysUtility = null;

        /// <summary>
        /// Devices named in both exported methods. CompareXmlFiles compares parameters only for the
        /// devices in this list. CompareDeviceList fills it, and CompareXmlFiles clears it before
        /// each comparison.
        /// </summary>
        private List<string> m_commonDevList = new List<string>();
        /// <summary>
        /// Devices named only in the old export. Any entry here makes CompareXmlFiles return true,
        /// and the entries are joined into the OnlyInFirstMethod text of the result.
        /// </summary>
        private List<string> m_onlyInOldDevList = new List<string>();
        /// <summary>
        /// Devices named only in the new export. Any entry here makes CompareXmlFiles return true,
        /// and the entries are joined into the OnlyInSecondMethod text of the result.
        /// </summary>
        private List<string> m_onlyInNewDevList = new List<string>();
        /// <summary>
        /// Collects every parameter difference of one comparison. Its count, with the device
        /// lists, decides the SCIC result.
        /// </summary>
        private ModEntryCollection m_ModEntries = new ModEntryCollection();
        /// <summary>
        /// Maps the text of a DeviceList entry in an exported method to the local name of the
        /// matching DeviceNameMap child in the master table. That name is then used in the XPaths
        /// "//MethodXmlInfo/" + name and "//AcqMethod/" + name, so each mapped name must exist as
        /// an element in both places.
        /// </summary>
        private Dictionary<string, string> m_deviceNameMap = new Dictionary<string, string>();

        /// <summary>
        /// Holds the old export. It is reloaded by CompareXmlFiles and read by
        /// ExtractAndCompareDeviceList.
        /// </summary>
        private XmlDocument m_oldDocument = new XmlDocument();
        /// <summary>
        /// Holds the new export. It is reloaded by CompareXmlFiles at the same time as the old one.
        /// </summary>
        private XmlDocument m_newDocument = new XmlDocument();
        /// <summary>
        /// Holds the master table. CompareNestedNode and GetValueFromNestedNode read it directly,
        /// so they only work after CompareXmlFiles has loaded it during the same comparison.
        /// </summary>
        private XmlDocument m_configDocument = new XmlDocument();
        #endregion Private data members

        #region Construction and Destruction

        /// <summary>
        /// This function initializes the class members.
        /// </summary>
        public AcqMethodComparator()
        {
            try
            {
                // Sets the trace module name before the first Entry trace of this object.
                TraceMe.TR_SET_MODULE("MethodComparator");
                TraceMe.Entry(1, "AcqMethodComparator::AcqMethodComparator");

                // Any failure here, such as the COM class not being registered, is traced and
                // rethrown by the catch below, so no instance exists without a customer home path.
                m_sysUtility = new AGTPICSYSSERVICESLib.UtilityClass();
                m_CustomerHome = m_sysUtility.GetPicardCustomerHome();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AcqMethodComparator::AcqMethodComparator", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "AcqMethodComparator::AcqMethodComparator");
            }
        }


        /// <summary>
        /// This is the destructor function of the class.
        /// </summary>
        ~AcqMethodComparator()
        {
            TraceMe.Entry(1, "AcqMethodComparator::~AcqMethodComparator");
            // An explicit Dispose call includes GC.SuppressFinalize, so this finalizer runs only
            // for instances that were never disposed.
            Dispose();
            TraceMe.Exit(1, "AcqMethodComparator::~AcqMethodComparator");
        }
        #endregion Construction and Destruction

        #region Public Methods

        /// <summary>
        /// This function compares the supplied acquisiton parameters. The acquisiton paremeters can be extracted
        /// from the Current method or from an Audit Trail. The acqusition commands are first exported to an XML file
        /// and the two XML files are then compared to find out differences. A master table is used to detail out 
        /// how the comparision logic should work.
        /// </summary>
        /// <param name="online">Flags whether to compare from online or offline sources</param>
        /// <param name="oldMethodPath">physical path of the old method</param>
        /// <param name="newMethodPath">physical path of the new method</param>
        /// <param name="diffXml">[OUT] Returns the Xml string with details of the differences if any</param>
        /// <returns>returns true if there are differences between the two files</returns>
        public bool CompareMethods(bool online, string oldMethodPath, string newMethodPath, out string diffXml)
        {
            try
            {
                TraceMe.Entry(1, "AcqMethodComparator::CompareMethods");
                // Online, one id set taken from the instrument configuration is used for both
                // methods. Offline, each folder is scanned on its own, so the two id sets can
                // differ.
                if (online)
                {
                    #region Online - exporting methods from instrument

                    // SCIC and RC modules(type & id's) both needs diffrentr approaches. For SCIC we export the method via API whereas in RC
                    // based modules we use a different approach using XML exports
                    string[] rcTypeIDs = null;
                    // Returns the SCIC setpoint type ids and gives the RC device ids through the
                    // out parameter. Either array is null when the configuration has no modules of
                    // that kind. The call throws when the default instrument configuration file
                    // does not exist.
                    string[] scicTypeIDs = GetTypeIDsFromInstrConfig(out rcTypeIDs);

                    // These defaults stand when there are no RC devices, so the RC side then adds
                    // nothing to the merge below.
                    bool rcMethodDiff = false;
                    string rcDiffXml = string.Empty;

                    //getting difference for RC based modules
                    if (rcTypeIDs != null &&
                        rcTypeIDs.Length != 0)
                        rcMethodDiff = ExportAndCompareRC(rcTypeIDs, rcTypeIDs, oldMethodPath, newMethodPath, out rcDiffXml);

                    //All SCIC based modukes
                    string diffXmlString = string.Empty;
                    // Stays false when there are no SCIC type ids, which leaves only the RC result
                    // to decide the branch below.
                    bool retVal = false;

                    //Compare and export for SCIC modules
                    if (scicTypeIDs != null &&
                        scicTypeIDs.Length != 0)
                        retVal = ExportAndCompare(scicTypeIDs, scicTypeIDs, oldMethodPath, newMethodPath, out diffXmlString);

                    // ExportAndCompareRC reports true for any non-empty XML, including a report
                    // whose DeviceList lists are all empty. This flag therefore only decides
                    // whether to build the merged document, and the DeviceList check further down
                    // gives the final answer.
                    if (rcMethodDiff || retVal)
                    {
                        //combining the RC based and SCIC modules commands
                        diffXml = string.Empty;
                        // A new document with a bare ArrayOfAuditTrailEntryType root receives the
                        // RC content first and the SCIC content after it.
                        XmlDocument xdoc = new XmlDocument();
                        xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        XmlNode rootNode = xdoc.CreateElement("ArrayOfAuditTrailEntryType");
                        xdoc.AppendChild(rootNode);

                        // Assigning InnerXml replaces the root's empty content with every RC
                        // child, including the RC DeviceList that the SCIC lists are later merged
                        // into.
                        if (!string.IsNullOrEmpty(rcDiffXml))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(rcDiffXml);
                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                    rootNode.InnerXml = rootModNode.InnerXml;
                            }
                        }

                        // The SCIC string comes from CompareXmlFiles, whose document always ends
                        // with a DeviceList element holding all three list children.
                        if (!string.IsNullOrEmpty(diffXmlString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(diffXmlString);

                            string firstMethodList = string.Empty;
                            string secondMethodList = string.Empty;
                            string diffList = string.Empty;

                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                {
                                    // The three SelectSingleNode(...).InnerText calls rely on
                                    // those children existing. CompareXmlFiles always creates all
                                    // three, even when they are empty.
                                    XmlNode rootModNode1 = rootModNode.SelectSingleNode("DeviceList");
                                    if (rootModNode1 != null)
                                    {
                                        firstMethodList = rootModNode1.SelectSingleNode("OnlyInFirstMethod").InnerText;
                                        secondMethodList = rootModNode1.SelectSingleNode("OnlyInSecondMethod").InnerText;
                                        diffList = rootModNode1.SelectSingleNode("DevicesWithDiff").InnerText;

                                        // Present only when RC content was copied in above.
                                        // makeRCMethodXML ends every non-empty result with a
                                        // DeviceList.
                                        XmlNode rootNode1 = rootNode.SelectSingleNode("DeviceList");

                                        if (rootNode1 != null)
                                        {
                                            // The SCIC DeviceList is detached before its siblings
                                            // are appended, so that the merged document keeps only
                                            // the RC DeviceList, now holding both sets of names.
                                            rootModNode.RemoveChild(rootModNode1);
                                            XmlNode root1 = rootNode1.SelectSingleNode("OnlyInFirstMethod");
                                            if (root1 != null)
                                            {
                                                // The two lists use different separators. For
                                                // example, RC text "Sampler" and SCIC text "Pump,
                                                // Column" become "Sampler,Pump, Column". An empty RC
                                                // list simply takes the SCIC text.
                                                if (string.IsNullOrEmpty(root1.InnerText))
                                                    root1.InnerText = firstMethodList;
                                                else
                                                    root1.InnerText += "," + firstMethodList;

                                            }

                                            XmlNode root2 = rootNode1.SelectSingleNode("OnlyInSecondMethod");
                                            if (root2 != null)
                                            {
                                                if (string.IsNullOrEmpty(root2.InnerText))
                                                    root2.InnerText = secondMethodList;
                                                else
                                                    root2.InnerText += "," + secondMethodList;

                                            }

                                            XmlNode root3 = rootNode1.SelectSingleNode("DevicesWithDiff");
                                            if (root3 != null)
                                            {
                                                if (string.IsNullOrEmpty(root3.InnerText))
                                                    root3.InnerText = diffList;
                                                else
                                                    root3.InnerText += "," + diffList;

                                            }

                                            // Appends the remaining SCIC entries after the RC
                                            // entries. Concatenating InnerXml reparses the whole
                                            // root content.
                                            rootNode.InnerXml += rootModNode.InnerXml;
                                        }
                                        else
                                            rootNode.InnerXml = rootModNode.InnerXml;
                                    }
                                }
                            }
                        }


                        // The descendant axis returns the first DeviceList under the root, which
                        // after the merge is the single combined list.
                        XmlNode chkNode = xdoc.SelectSingleNode("ArrayOfAuditTrailEntryType//DeviceList");
                        if (chkNode != null)
                        {
                            string firstMethodList = chkNode.SelectSingleNode("OnlyInFirstMethod").InnerText;
                            string secondMethodList = chkNode.SelectSingleNode("OnlyInSecondMethod").InnerText;
                            string diffList = chkNode.SelectSingleNode("DevicesWithDiff").InnerText;

                            // All three lists empty means neither the RC nor the SCIC side found
                            // anything, so false is returned with an empty string even if
                            // rcMethodDiff or retVal was true.
                            if (string.IsNullOrEmpty(firstMethodList) && string.IsNullOrEmpty(secondMethodList) && string.IsNullOrEmpty(diffList))
                            {
                                diffXml = string.Empty;
                                retVal = false;
                            }
                            else
                            {
                                // The whole merged document is returned, with no XML declaration
                                // node attached.
                                diffXml = xdoc.InnerXml;
                                retVal = true;
                            }
                        }
                        else
                        {
                            diffXml = string.Empty;
                            retVal = false;
                        }
                    }
                    else
                    {
                        diffXml = string.Empty;
                        retVal = false;
                    }
                    return retVal;

                    #endregion Online - exporting methods from instrument

                }
                else
                {
                    #region Offline - getting info directly from method folder

                    bool retVal1 = false;

                    //Get type ids from method folder
                    List<string> oldTypeIDList = GetTypeIDsFromMethodFolder(oldMethodPath);
                    // GetTypeIDsFromMethodFolder takes the part before the first underscore of
                    // each .stg file name, so the old and new lists can differ when the folders
                    // hold different devices.
                    List<string> newTypeIDList = GetTypeIDsFromMethodFolder(newMethodPath);

                    // RC ids are the names of the .xml files in each folder, without the
                    // extension. Pretreatment files and names containing "192_" are left out.
                    List<string> oldRCDevList = GetRCDeviceIDsFromMethodFolder(oldMethodPath);
                    List<string> newRCDevList = GetRCDeviceIDsFromMethodFolder(newMethodPath);

                    string rcDiffString = string.Empty;
                    bool rcRetVal = false;

                    // Both folders must list at least one RC device. Otherwise the RC comparison
                    // is not run and rcDiffString stays empty.
                    if (oldRCDevList != null && oldRCDevList.Count != 0 &&
                        newRCDevList != null && newRCDevList.Count != 0)
                    {
                        // ExportAndCompareRC joins both arrays with a set union. A device whose
                        // file exists in only one folder is therefore still checked, and is
                        // reported as present in just one method.
                        rcRetVal = ExportAndCompareRC(oldRCDevList.ToArray(),
                                                      newRCDevList.ToArray(),
                                                      oldMethodPath,
                                                      newMethodPath, out rcDiffString);
                    }

                    string diffXmlString = string.Empty;
                    //call compareXMLFile function to compare and get diffXml string        
                    if (oldTypeIDList != null && oldTypeIDList.Count != 0 &&
                        newTypeIDList != null && newTypeIDList.Count != 0)
                    {
                        // Each method is exported with its own type id list. The two exports can
                        // then name different devices, which CompareDeviceList reports.
                        retVal1 = ExportAndCompare(oldTypeIDList.ToArray(),
                                                 newTypeIDList.ToArray(),
                                                 oldMethodPath,
                                                 newMethodPath, out diffXmlString);
                    }

                    // Same merge as in the online branch: RC content first, SCIC entries appended,
                    // one combined DeviceList, and the final result taken from that list's three
                    // texts.
                    if (rcRetVal || retVal1)
                    {
                        //need to combine the RC and SCIC diffecne string into one diffXml as 
                        //we want to report from offline and online in one report

                        diffXml = string.Empty;

                        XmlDocument xdoc = new XmlDocument();
                        xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        XmlNode rootNode = xdoc.CreateElement("ArrayOfAuditTrailEntryType");
                        xdoc.AppendChild(rootNode);

                        if (!string.IsNullOrEmpty(rcDiffString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(rcDiffString);
                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                    rootNode.InnerXml = rootModNode.InnerXml;
                            }
                        }

                        if (!string.IsNullOrEmpty(diffXmlString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(diffXmlString);

                            string firstMethodList = string.Empty;
                            string secondMethodList = string.Empty;
                            string diffList = string.Empty;

                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                {
                                    XmlNode rootModNode1 = rootModNode.SelectSingleNode("DeviceList");
                                    if (rootModNode1 != null)
                                    {
                                        firstMethodList = rootModNode1.SelectSingleNode("OnlyInFirstMethod").InnerText;
                                        secondMethodList = rootModNode1.SelectSingleNode("OnlyInSecondMethod").InnerText;
                                        diffList = rootModNode1.SelectSingleNode("DevicesWithDiff").InnerText;

                                        XmlNode rootNode1 = rootNode.SelectSingleNode("DeviceList");

                                        if (rootNode1 != null)
                                        {
                                            // Detaches the SCIC DeviceList so that only the RC
                                            // one, extended with the SCIC names, stays in the
                                            // merged document.
                                            rootModNode.RemoveChild(rootModNode1);
                                            XmlNode root1 = rootNode1.SelectSingleNode("OnlyInFirstMethod");
                                            if (root1 != null)
                                            {
                                                if (string.IsNullOrEmpty(root1.InnerText))
                                                    root1.InnerText = firstMethodList;
                                                else
                                                    root1.InnerText += "," + firstMethodList;

                                            }

                                            XmlNode root2 = rootNode1.SelectSingleNode("OnlyInSecondMethod");
                                            if (root2 != null)
                                            {
                                                if (string.IsNullOrEmpty(root2.InnerText))
                                                    root2.InnerText = secondMethodList;
                                                else
                                                    root2.InnerText += "," + secondMethodList;

                                            }

                                            XmlNode root3 = rootNode1.SelectSingleNode("DevicesWithDiff");
                                            if (root3 != null)
                                            {
                                                if (string.IsNullOrEmpty(root3.InnerText))
                                                    root3.InnerText = diffList;
                                                else
                                                    root3.InnerText += "," + diffList;

                                            }

                                            rootNode.InnerXml += rootModNode.InnerXml;
                                        }
                                        else
                                            rootNode.InnerXml = rootModNode.InnerXml;
                                    }
                                }
                            }
                        }


                        // As online, the result is true only when at least one of the three
                        // combined lists is non-empty.
                        XmlNode chkNode = xdoc.SelectSingleNode("ArrayOfAuditTrailEntryType//DeviceList");
                        if (chkNode != null)
                        {
                            string firstMethodList = chkNode.SelectSingleNode("OnlyInFirstMethod").InnerText;
                            string secondMethodList = chkNode.SelectSingleNode("OnlyInSecondMethod").InnerText;
                            string diffList = chkNode.SelectSingleNode("DevicesWithDiff").InnerText;

                            if (string.IsNullOrEmpty(firstMethodList) && string.IsNullOrEmpty(secondMethodList) && string.IsNullOrEmpty(diffList))
                            {
                                diffXml = string.Empty;
                                retVal1 = false;
                            }
                            else
                            {
                                diffXml = xdoc.InnerXml;
                                retVal1 = true;
                            }
                        }
                        else
                        {
                            diffXml = string.Empty;
                            retVal1 = false;
                        }
                    }
                    else
                    {
                        diffXml = string.Empty;
                        retVal1 = false;
                    }
                    return retVal1;

                    #endregion Offline - getting info directly from method folder
                }

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AcqMethodComparator::CompareMethods", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "AcqMethodComparator::CompareMethods");
            }
        }

        /// <summary>
        /// Resolves each version name to a folder, then runs the same online or offline comparison
        /// as CompareMethods on those two folders. The name "Current", in any letter case, means
        /// the method folder itself, and any other name means a subfolder of Versions. For example,
        /// methodPath "X\A.m" with versions "Current" and "3" compares "X\A.m" with
        /// "X\A.m\Versions\3".
        /// </summary>
        public bool CompareMethodVersions(bool online, string methodPath, string version1, string version2, out string diffXml)
        {
            try
            {
                TraceMe.Entry(1, "AcqMethodComparator::CompareMethodVersions");
                // Path.Combine only joins strings. Whether the version folder exists is checked
                // later, when the folder is read or exported.
                string versionParentFolder = Path.Combine(methodPath, "Versions");

                string path1 = null, path2 = null;

                //adding the specific directory for each version.
                if (version1.Equals("Current", StringComparison.OrdinalIgnoreCase))
                    path1 = methodPath;
                else
                    path1 = Path.Combine(versionParentFolder, version1);


                // Both names go through the same test, so comparing "Current" with "current"
                // compares the method folder with itself.
                if (version2.Equals("Current", StringComparison.OrdinalIgnoreCase))
                    path2 = methodPath;
                else
                    path2 = Path.Combine(versionParentFolder, version2);

                if (online)
                {
                    #region Online code
                    // SCIC and RC modules(type & id's) both needs diffrentr approaches. For SCIC we export the method via API whereas in RC
                    // based modules we use a different approach using XML exports
                    string[] rcTypeIDs = null;
                    // Online, both versions are exported with the same ids from the instrument
                    // configuration, just as in CompareMethods.
                    string[] scicTypeIDs = GetTypeIDsFromInstrConfig(out rcTypeIDs);

                    bool rcMethodDiff = false;
                    string rcDiffXml = string.Empty;

                    //getting difference for RC based modules
                    if (rcTypeIDs != null &&
                        rcTypeIDs.Length != 0)
                        rcMethodDiff = ExportAndCompareRC(rcTypeIDs, rcTypeIDs, path1, path2, out rcDiffXml);

                    //All SCIC based modukes
                    string diffXmlString = string.Empty;
                    bool retVal = false;

                    //Compare and export for SCIC modules
                    if (scicTypeIDs != null &&
                        scicTypeIDs.Length != 0)
                        retVal = ExportAndCompare(scicTypeIDs, scicTypeIDs, path1, path2, out diffXmlString);

                    // As in CompareMethods, this only decides whether to build the merged
                    // document. The DeviceList check below gives the result.
                    if (rcMethodDiff || retVal)
                    {
                        //combining the RC based and SCIC modules commands
                        diffXml = string.Empty;
                        XmlDocument xdoc = new XmlDocument();
                        xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        XmlNode rootNode = xdoc.CreateElement("ArrayOfAuditTrailEntryType");
                        xdoc.AppendChild(rootNode);

                        if (!string.IsNullOrEmpty(rcDiffXml))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(rcDiffXml);
                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                    rootNode.InnerXml = rootModNode.InnerXml;
                            }
                        }

                        if (!string.IsNullOrEmpty(diffXmlString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(diffXmlString);

                            string firstMethodList = string.Empty;
                            string secondMethodList = string.Empty;
                            string diffList = string.Empty;

                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                {
                                    XmlNode rootModNode1 = rootModNode.SelectSingleNode("DeviceList");
                                    if (rootModNode1 != null)
                                    {
                                        firstMethodList = rootModNode1.SelectSingleNode("OnlyInFirstMethod").InnerText;
                                        secondMethodList = rootModNode1.SelectSingleNode("OnlyInSecondMethod").InnerText;
                                        diffList = rootModNode1.SelectSingleNode("DevicesWithDiff").InnerText;

                                        XmlNode rootNode1 = rootNode.SelectSingleNode("DeviceList");

                                        if (rootNode1 != null)
                                        {
                                            // The SCIC DeviceList is removed so that the merged
                                            // root keeps a single DeviceList containing both sets
                                            // of names.
                                            rootModNode.RemoveChild(rootModNode1);
                                            XmlNode root1 = rootNode1.SelectSingleNode("OnlyInFirstMethod");
                                            if (root1 != null)
                                            {
                                                if (string.IsNullOrEmpty(root1.InnerText))
                                                    root1.InnerText = firstMethodList;
                                                else
                                                    root1.InnerText += "," + firstMethodList;

                                            }

                                            XmlNode root2 = rootNode1.SelectSingleNode("OnlyInSecondMethod");
                                            if (root2 != null)
                                            {
                                                if (string.IsNullOrEmpty(root2.InnerText))
                                                    root2.InnerText = secondMethodList;
                                                else
                                                    root2.InnerText += "," + secondMethodList;

                                            }

                                            XmlNode root3 = rootNode1.SelectSingleNode("DevicesWithDiff");
                                            if (root3 != null)
                                            {
                                                if (string.IsNullOrEmpty(root3.InnerText))
                                                    root3.InnerText = diffList;
                                                else
                                                    root3.InnerText += "," + diffList;

                                            }

                                            rootNode.InnerXml += rootModNode.InnerXml;
                                        }
                                        else
                                            rootNode.InnerXml = rootModNode.InnerXml;
                                    }
                                }
                            }
                        }


                        // Takes the first DeviceList below the root, which is the combined one
                        // after the merge.
                        XmlNode chkNode = xdoc.SelectSingleNode("ArrayOfAuditTrailEntryType//DeviceList");
                        if (chkNode != null)
                        {
                            string firstMethodList = chkNode.SelectSingleNode("OnlyInFirstMethod").InnerText;
                            string secondMethodList = chkNode.SelectSingleNode("OnlyInSecondMethod").InnerText;
                            string diffList = chkNode.SelectSingleNode("DevicesWithDiff").InnerText;

                            if (string.IsNullOrEmpty(firstMethodList) && string.IsNullOrEmpty(secondMethodList) && string.IsNullOrEmpty(diffList))
                            {
                                diffXml = string.Empty;
                                retVal = false;
                            }
                            else
                            {
                                diffXml = xdoc.InnerXml;
                                retVal = true;
                            }
                        }
                        else
                        {
                            diffXml = string.Empty;
                            retVal = false;
                        }
                    }
                    else
                    {
                        diffXml = string.Empty;
                        retVal = false;
                    }
                    return retVal;
                    #endregion

                }
                else
                {
                    bool retVal1 = false;

                    //Get type ids from method folder
                    List<string> oldTypeIDList = GetTypeIDsFromMethodFolder(path1);
                    List<string> newTypeIDList = GetTypeIDsFromMethodFolder(path2);

                    List<string> oldRCDevList = GetRCDeviceIDsFromMethodFolder(path1);
                    List<string> newRCDevList = GetRCDeviceIDsFromMethodFolder(path2);

                    string rcDiffString = string.Empty;
                    bool rcRetVal = false;

                    // Both resolved folders need RC files for the RC comparison to run.
                    if (oldRCDevList != null && oldRCDevList.Count != 0 &&
                        newRCDevList != null && newRCDevList.Count != 0)
                    {
                        rcRetVal = ExportAndCompareRC(oldRCDevList.ToArray(),
                                                      newRCDevList.ToArray(),
                                                      path1,
                                                      path2,
                                                      out rcDiffString);
                    }

                    string diffXmlString = string.Empty;
                    //call compareXMLFile function to compare and get diffXml string        
                    if (oldTypeIDList != null && oldTypeIDList.Count != 0 &&
                        newTypeIDList != null && newTypeIDList.Count != 0)
                    {
                        retVal1 = ExportAndCompare(oldTypeIDList.ToArray(),
                                                 newTypeIDList.ToArray(),
                                                 path1,
                                                 path2,
                                                 out diffXmlString);
                    }

                    // The merge and the final DeviceList check below work as in the offline branch
                    // of CompareMethods.
                    if (rcRetVal || retVal1)
                    {
                        //need to combine the RC and SCIC diffecne string into one diffXml as 
                        //we want to report from offline and online in one report

                        diffXml = string.Empty;

                        XmlDocument xdoc = new XmlDocument();
                        xdoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                        XmlNode rootNode = xdoc.CreateElement("ArrayOfAuditTrailEntryType");
                        xdoc.AppendChild(rootNode);

                        if (!string.IsNullOrEmpty(rcDiffString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(rcDiffString);
                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                    rootNode.InnerXml = rootModNode.InnerXml;
                            }
                        }

                        if (!string.IsNullOrEmpty(diffXmlString))
                        {
                            XmlDocument modDocument = new XmlDocument();
                            modDocument.LoadXml(diffXmlString);

                            string firstMethodList = string.Empty;
                            string secondMethodList = string.Empty;
                            string diffList = string.Empty;

                            if (modDocument.HasChildNodes)
                            {
                                XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                if ((rootModNode != null) && (!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                {
                                    XmlNode rootModNode1 = rootModNode.SelectSingleNode("DeviceList");
                                    if (rootModNode1 != null)
                                    {
                                        firstMethodList = rootModNode1.SelectSingleNode("OnlyInFirstMethod").InnerText;
                                        secondMethodList = rootModNode1.SelectSingleNode("OnlyInSecondMethod").InnerText;
                                        diffList = rootModNode1.SelectSingleNode("DevicesWithDiff").InnerText;

                                        XmlNode rootNode1 = rootNode.SelectSingleNode("DeviceList");

                                        if (rootNode1 != null)
                                        {
                                            // Detaches the SCIC DeviceList so its names live only
                                            // in the RC list they are appended to.
                                            rootModNode.RemoveChild(rootModNode1);
                                            XmlNode root1 = rootNode1.SelectSingleNode("OnlyInFirstMethod");
                                            if (root1 != null)
                                            {
                                                if (string.IsNullOrEmpty(root1.InnerText))
                                                    root1.InnerText = firstMethodList;
                                                else
                                                    root1.InnerText += "," + firstMethodList;

                                            }

                                            XmlNode root2 = rootNode1.SelectSingleNode("OnlyInSecondMethod");
                                            if (root2 != null)
                                            {
                                                if (string.IsNullOrEmpty(root2.InnerText))
                                                    root2.InnerText = secondMethodList;
                                                else
                                                    root2.InnerText += "," + secondMethodList;

                                            }

                                            XmlNode root3 = rootNode1.SelectSingleNode("DevicesWithDiff");
                                            if (root3 != null)
                                            {
                                                if (string.IsNullOrEmpty(root3.InnerText))
                                                    root3.InnerText = diffList;
                                                else
                                                    root3.InnerText += "," + diffList;

                                            }

                                            rootNode.InnerXml += rootModNode.InnerXml;
                                        }
                                        else
                                            rootNode.InnerXml = rootModNode.InnerXml;
                                    }
                                }
                            }
                        }


                        // The combined DeviceList found here decides the returned flag and whether
                        // diffXml is filled.
                        XmlNode chkNode = xdoc.SelectSingleNode("ArrayOfAuditTrailEntryType//DeviceList");
                        if (chkNode != null)
                        {
                            string firstMethodList = chkNode.SelectSingleNode("OnlyInFirstMethod").InnerText;
                            string secondMethodList = chkNode.SelectSingleNode("OnlyInSecondMethod").InnerText;
                            string diffList = chkNode.SelectSingleNode("DevicesWithDiff").InnerText;

                            if (string.IsNullOrEmpty(firstMethodList) && string.IsNullOrEmpty(secondMethodList) && string.IsNullOrEmpty(diffList))
                            {
                                diffXml = string.Empty;
                                retVal1 = false;
                            }
                            else
                            {
                                diffXml = xdoc.InnerXml;
                                retVal1 = true;
                            }
                        }
                        else
                        {
                            diffXml = string.Empty;
                            retVal1 = false;
                        }
                    }
                    else
                    {
                        diffXml = string.Empty;
                        retVal1 = false;
                    }
                    return retVal1;


                }


            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "AcqMethodComparator::CompareMethodVersions", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "AcqMethodComparator::CompareMethodVersions");
            }
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// This functions export the acquisition parameters to a file.
        /// </summary>
        /// <param name="oldtypeIDs">array of type ids, that are required to be exported</param>
        /// <param name="newTypeIDs">array of type ids, that are required to be exported</param>
        /// <param name="oldMethodPath">physical path of the old method</param>
        /// <param name="newMethodPath">physical path of the old method</param>
        /// <param name="diffXml">[OUT] Returns the difference</param>
        /// <returns>Returns True if there are ny differences between the two methods</returns>
        private bool ExportAndCompare(string[] oldtypeIDs, string[] newTypeIDs, string oldMethodPath, string newMethodPath, out string diffXml)
        {
            try
            {
                TraceMe.Entry(3, "AcqMethodComparator::ExportAndCompare");

                // The out parameter is set first, so the compiler's definite-assignment rule is
                // met on every return path.
                diffXml = null;

                // Exports go to the Temp folder under the customer home. Two methods with the same
                // folder name get a distinct temporary name for the new method.
                string directory_path = Path.Combine(m_CustomerHome, "Temp");

                // For a customer home H and an old path "...\Alpha.m", this gives the folder
                // H\Temp\Alpha and the file H\Temp\Alpha.xml.
                string oldMethodName = GetMethodName(oldMethodPath);
                string oldTempFolderPath = Path.Combine(directory_path, oldMethodName);
                string oldXmlFilePath = Path.Combine(directory_path, oldMethodName + ".xml");
                string newMethodName = GetMethodName(newMethodPath);
                // Versions of different methods can share a folder name. For example,
                // "A.m\Versions\2" and "B.m\Versions\2" both give "2", so the new one becomes
                // "2_New" and its export does not overwrite the old export.
                if (string.Equals(newMethodName, oldMethodName, StringComparison.OrdinalIgnoreCase))
                    newMethodName += "_New";
                string newTempFolderPath = Path.Combine(directory_path, newMethodName);
                string newXmlFilePath = Path.Combine(directory_path, newMethodName + ".xml");

                // The per-method folders under Temp are created if missing. The exported XML files
                // sit beside them, not inside them.
                if (!Directory.Exists(oldTempFolderPath))
                    Directory.CreateDirectory(oldTempFolderPath);
                if (!Directory.Exists(newTempFolderPath))
                    Directory.CreateDirectory(newTempFolderPath);

                // Removes any earlier export with the same name before exporting again, so
                // CompareXmlFiles reads only files written by this call.
                if (File.Exists(oldXmlFilePath))
                    File.Delete(oldXmlFilePath);
                if (File.Exists(newXmlFilePath))
                    File.Delete(newXmlFilePath);

                // oldTempFolderPath + ".xml" is the same path as oldXmlFilePath, so
                // CompareXmlFiles loads exactly the file written here. The same holds for the new
                // method on the next line.
                m_IfcMethExport.ExportAcqMethodEx(oldtypeIDs, oldMethodPath, oldTempFolderPath + ".xml", true);
                m_IfcMethExport.ExportAcqMethodEx(newTypeIDs, newMethodPath, newTempFolderPath + ".xml", true);

                // This fills the instance-level device lists and entries, which are reset for
                // each comparison.
                bool retVal = CompareXmlFiles(oldXmlFilePath, newXmlFilePath, out diffXml);

                if (File.Exists(oldTempFolderPath))
                    File.Delete(oldTempFolderPath);
                if (File.Exists(newTempFolderPath))
                    File.Delete(newTempFolderPath);

                return retVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AcqMethodComparator::ExportAndCompare", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "AcqMethodComparator::ExportAndCompare");
            }
        }

        /// <summary>
        /// This functions export the rc type acquisition methods 
        /// to a file.
        /// </summary>
        /// <param name="oldRCDevIDs">array of RC device ids, those need to be exported</param>
        /// <param name="newRCDevIDs">array of RC device ids, those need to be exported</param>
        /// <param name="oldMethodPath">physical path of the old method</param>
        /// <param name="newMethodPath">physical path of the new method</param>
        /// <param name="diffXml">[OUT] Returns the difference</param>
        /// <returns>Returns True if there are differences between the two methods</returns>
        private bool ExportAndCompareRC(string[] oldRCDevIDs, string[] newRCDevIDs, string oldMethodPath, string newMethodPath, out string diffXml)
        {
            try
            {
                TraceMe.Entry(3, "AcqMethodComparator::ExportAndCompareRC");

                diffXml = null;

                // RC exports use the same Temp folder under the customer home as the SCIC exports.
                string directory_path = Path.Combine(m_CustomerHome, "Temp");

                string oldMethodName = GetMethodName(oldMethodPath);
                string oldTempFolderPath = Path.Combine(directory_path, oldMethodName);
                string oldXmlFilePath = Path.Combine(directory_path, oldMethodName + ".xml");
                // The new method name here gets no "_New" suffix. Only the old temp folder is
                // passed on as makeRCMethodXML's temp path.
                string newMethodName = GetMethodName(newMethodPath);
                string newTempFolderPath = Path.Combine(directory_path, newMethodName);
                string newXmlFilePath = Path.Combine(directory_path, newMethodName + ".xml");


                if (!Directory.Exists(oldTempFolderPath))
                    Directory.CreateDirectory(oldTempFolderPath);
                if (!Directory.Exists(newTempFolderPath))
                    Directory.CreateDirectory(newTempFolderPath);

                if (File.Exists(oldXmlFilePath))
                    File.Delete(oldXmlFilePath);
                if (File.Exists(newXmlFilePath))
                    File.Delete(newXmlFilePath);

                // Enumerable.Union removes duplicates and keeps the order of first appearance. For
                // example, old {A_1, B_2} and new {B_2, C_3} give {A_1, B_2, C_3}. Online, the
                // same array is passed twice, so the union is just its distinct ids.
                diffXml = makeRCMethodXML(oldRCDevIDs.Union(newRCDevIDs).ToArray(), oldMethodName, newMethodName,
                                          oldMethodPath, newMethodPath, oldTempFolderPath);


                bool retVal = false;
                // Any non-empty string counts as a difference, including a report with only an
                // empty DeviceList, because makeRCMethodXML always appends that list. The callers
                // recheck the list texts.
                if (string.IsNullOrEmpty(diffXml))
                    retVal = false;
                else
                    retVal = true;


                if (File.Exists(oldTempFolderPath))
                    File.Delete(oldTempFolderPath);
                if (File.Exists(newTempFolderPath))
                    File.Delete(newTempFolderPath);

                return retVal;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AcqMethodComparator::ExportAndCompareRC", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "AcqMethodComparator::ExportAndCompareRC");
            }
        }

        /// <summary>
        /// This functions retrieves the method name from the method path
        /// The method path will be in the form <path>\<method_name>.M
        /// and the returned method name does not have .M extension
        /// </summary>
        /// <param name="methodPath">complete path of the method</param>
        /// <returns>method name</returns>
        private string GetMethodName(string methodPath)
        {
            try
            {
                TraceMe.Entry(5, "AcqMethodComparator::GetMethodName");

                //Neight method path nor the method name should be NULL or empty
                if (string.IsNullOrEmpty(methodPath))
                    throw new Exception(Resource.NullorEmpty_MethodPath);

                //else extract the method name from the method path
                string methodName = methodPath.Substring(methodPath.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar }) + 1);

                // Only the last dot is cut, so "a.b.M" gives "a.b" and a name without a dot is
                // kept whole. A path ending in a separator gives an empty name.
                int endindex = methodName.LastIndexOf(".");
                if (endindex == -1)
                    endindex = methodName.Length;

                methodName = methodName.Substring(0, endindex);
                return methodName;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::GetMethodName", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::GetMethodName");
            }
        }

        /// <summary>
        /// This function received the paths of two generated acquistion parameter
        /// xml files and the compares the contents of the two xml files. For the
        /// comparision the information is taken from the masater table xml file.
        /// The master table xml file defines how a given command should be compared
        /// </summary>
        /// <param name="oldXmlFile">complete path of the old xml file</param>
        /// <param name="newXmlFile">complete path of the new xml file</param>
        /// <param name="diffXml">returns the XML string that contains difference information</param>
        /// <returns>Returns true if there are differnces between the old and new xml files</returns>
        private bool CompareXmlFiles(string oldXmlFile, string newXmlFile, out string diffXml)
        {
            diffXml = null;
            try
            {
                TraceMe.Entry(5, "AcqMethodComparator::CompareXmlFiles");

                //compute the configuration file path
                string configFilePath = Path.Combine(m_CustomerHome, "Configuration\\system\\default");
                configFilePath = Path.Combine(configFilePath, "MethodXmlConfig.xml");

                //Parse the config xml file and get the root node
                m_configDocument.Load(configFilePath);

                // All per-comparison state is reset before anything is read. A new
                // ModEntryCollection is created rather than cleared, so an earlier collection is
                // not reused.
                m_deviceNameMap.Clear();
                m_commonDevList.Clear();
                m_onlyInOldDevList.Clear();
                m_onlyInNewDevList.Clear();
                m_ModEntries = new ModEntryCollection();

                //read the device name map contents
                XmlNode deviceNameMapNode = m_configDocument.SelectSingleNode("//MethodXmlInfo/DeviceNameMap");
                // Each child maps its text to its element name. For example, a child
                // <Pump>xyz</Pump> maps "xyz" to "Pump", and "Pump" is then the name looked up in
                // both the master table and the exports.
                foreach (XmlNode node in deviceNameMapNode.ChildNodes)
                {
                    // Dictionary.Add throws on a duplicate key. Every DeviceNameMap child
                    // therefore needs distinct text. This map and the device lists are cleared at
                    // the start of each comparison.
                    m_deviceNameMap.Add(node.InnerText, node.LocalName);
                }

                //Parse the generated xml files and initialize the 
                //old and new xmldocument objects
                m_oldDocument.Load(oldXmlFile);
                // Both exports must be loaded before ExtractAndCompareDeviceList runs, because it
                // reads their DeviceList elements.
                m_newDocument.Load(newXmlFile);

                // Fills the common, old-only and new-only device lists that the loop below and the
                // DeviceList output both use.
                ExtractAndCompareDeviceList();

                //compare commodities that are in old and new methods
                foreach (string deviceName in m_commonDevList)
                {
                    // A common device must have an element of the same name under MethodXmlInfo
                    // and under AcqMethod in both exports. A null config node throws at
                    // ChildNodes, and a null export node throws inside CompareNodes.
                    XmlNode deviceInfoNode = m_configDocument.SelectSingleNode("//MethodXmlInfo/" + deviceName);
                    XmlNode oldDeviceNode = m_oldDocument.SelectSingleNode("//AcqMethod/" + deviceName);
                    XmlNode newDeviceNode = m_newDocument.SelectSingleNode("//AcqMethod/" + deviceName);
                    //if there is no child node in the config file, then device should be skipped
                    if (deviceInfoNode.ChildNodes.Count == 0)
                        continue;
                    // Each NodeInfo describes one comparable item: a nested reference node, a
                    // table, or a plain value. CompareNodes picks the branch from which children
                    // the NodeInfo has.
                    XmlNodeList deviceConfigNodeList = deviceInfoNode.SelectNodes("NodeInfo");
                    foreach (XmlNode deviceConfigNode in deviceConfigNodeList)
                    {
                        //compare only the displayable nodes
                        CompareNodes(deviceName, deviceConfigNode, oldDeviceNode, newDeviceNode, deviceInfoNode);
                    }
                }

                //generate the difference string
                string diffModEntryString = m_ModEntries.GetModificationXml();
                XmlDocument modifyDocument = new XmlDocument();
                modifyDocument.LoadXml(diffModEntryString);

                //construct the device list xml nodes
                XmlElement deviceListRootNode = modifyDocument.CreateElement("DeviceList");
                XmlElement firstMethodNode = modifyDocument.CreateElement("OnlyInFirstMethod");

                string firstMethodList = string.Empty;
                // Names are joined with ", ". For example, ["Pump", "Column"] gives "Pump,
                // Column". An empty list gives an empty text node, which CompareMethods treats as
                // no devices.
                foreach (string deviceName in m_onlyInOldDevList)
                {
                    if (!string.IsNullOrEmpty(firstMethodList))
                        firstMethodList += ", " + deviceName;
                    else
                        firstMethodList += deviceName;
                }
                XmlText firstMethodText = modifyDocument.CreateTextNode(firstMethodList);
                firstMethodNode.AppendChild(firstMethodText);

                XmlElement secondMethodNode = modifyDocument.CreateElement("OnlyInSecondMethod");

                string secondMethodList = string.Empty;

                foreach (string deviceName in m_onlyInNewDevList)
                {
                    if (!string.IsNullOrEmpty(secondMethodList))
                        secondMethodList += ", " + deviceName;
                    else
                        secondMethodList += deviceName;
                }

                XmlText secondMethodText = modifyDocument.CreateTextNode(secondMethodList);
                secondMethodNode.AppendChild(secondMethodText);


                XmlElement commonDeviceNode = modifyDocument.CreateElement("DevicesWithDiff");

                string commonMethodDiff = string.Empty;

                // The collection's DevicesWithDiff gives the devices that received at least one
                // entry during the node comparisons above.
                foreach (string deviceName in m_ModEntries.DevicesWithDiff)
                {
                    if (!string.IsNullOrEmpty(commonMethodDiff))
                        commonMethodDiff += ", " + deviceName;
                    else
                        commonMethodDiff += deviceName;
                }

                XmlText commonDeviceText = modifyDocument.CreateTextNode(commonMethodDiff);
                commonDeviceNode.AppendChild(commonDeviceText);

                deviceListRootNode.AppendChild(firstMethodNode);
                deviceListRootNode.AppendChild(secondMethodNode);
                deviceListRootNode.AppendChild(commonDeviceNode);

                // The DeviceList is appended as the last child of the root, after the entries.
                // CompareMethods and CompareMethodVersions read it back from there.
                modifyDocument.DocumentElement.AppendChild(deviceListRootNode);


                diffXml = modifyDocument.InnerXml;

                // Parameter differences, or devices present in just one method, make this true.
                return (m_ModEntries.GetCount() > 0 || m_onlyInOldDevList.Count > 0 || m_onlyInNewDevList.Count > 0) ? true : false;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::CompareXmlFiles", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::CompareXmlFiles");
            }
        }

        /// <summary>
        /// This function compares the two nodes of the xml files and generated 
        /// difference XmlDocument.
        /// </summary>
        /// <param name="deviceName">device name associated with the XML nodes</param>
        /// <param name="nodeInfoNode">XML node contents extracted from the master table</param>
        /// <param name="oldDeviceNode">XML node corresponing to the device that exists in the old methods</param>
        /// <param name="newDeviceNode">XML node corresponing to the device that exists in the new method</param>
        /// <param name="deviceNode">XML node corresponing the device name, this is required to compare the table nodes</param>
        private void CompareNodes(string deviceName, XmlNode nodeInfoNode, XmlNode oldDeviceNode, XmlNode newDeviceNode, XmlNode deviceNode)
        {
            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::CompareNodes");

                XmlNode nameNode = nodeInfoNode.SelectSingleNode("NodeName");
                string nodeName = string.Empty;

                // A NodeInfo without a NodeName child is ignored and adds no entry.
                if (nameNode != null)
                    nodeName = nameNode.InnerText;
                else
                    return;

                XmlNode displayNameNode = nodeInfoNode.SelectSingleNode("DisplayName");
                string displayName = string.Empty;

                // DisplayName is optional for plain and nested items, and defaults to the empty
                // string.
                if (displayNameNode != null)
                    displayName = displayNameNode.InnerText;

                XmlNode refNode = nodeInfoNode.SelectSingleNode("RefNode");

                // Nested items are compared as a whole. CompareNestedNode returns one operation
                // for all matching nodes, and at most one entry is added per NodeInfo, carrying
                // the full text of each side.
                if (refNode != null)
                {
                    XmlNodeList oldNodes = oldDeviceNode.SelectNodes(nodeName);
                    XmlNodeList newNodes = newDeviceNode.SelectNodes(nodeName);
                    string refNodeName = refNode.InnerText;
                    Operations op = CompareNestedNode(refNodeName, oldNodes, newNodes);
                    switch (op)
                    {
                        case Operations.Added:
                            AddNestedNodeAddEntry(deviceName, displayName, newNodes, refNodeName);
                            break;
                        case Operations.Changed:
                            AddNestedNodeChangeEntry(deviceName, displayName, oldNodes, newNodes, refNodeName);
                            break;
                        case Operations.Deleted:
                            AddNestedNodeDeleteEntry(deviceName, displayName, oldNodes, refNodeName);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Only the presence of NodeType matters. Its value is not read, and any
                    // NodeInfo that has it is handled as a table.
                    XmlNode tableTypeNode = nodeInfoNode.SelectSingleNode("NodeType");
                    if (tableTypeNode != null)
                    {
                        // The table branch requires TableID. The matching Table element is
                        // searched among the device's config children, and if none matches,
                        // tableNode stays null and reading its XPath below throws.
                        string tableID = nodeInfoNode.SelectSingleNode("TableID").InnerText;
                        XmlNode tableNode = null;
                        XmlNodeList tableNodeList = deviceNode.SelectNodes("Table");
                        foreach (XmlNode node in tableNodeList)
                        {
                            XmlNode tableIDNode = node.SelectSingleNode("TableID");
                            if (string.Equals(tableIDNode.InnerText, tableID))
                            {
                                tableNode = node;
                                break;
                            }
                        }

                        // Unlike the plain branch, a table NodeInfo must have DisplayName, because
                        // InnerText is read without a null check.
                        string tableName = nodeInfoNode.SelectSingleNode("DisplayName").InnerText;

                        XmlNodeList oldRowNodes = null;
                        XmlNodeList newRowNodes = null;

                        //This checks whether the table to be processed is a table node or a table that 
                        //has single value set point as in case of baseline offset , dielectricconstant nodes
                        if (!string.IsNullOrEmpty(nodeName))
                        {
                            XmlNode oldNode = oldDeviceNode.SelectSingleNode(nodeName);
                            XmlNode newNode = newDeviceNode.SelectSingleNode(nodeName);

                            //dont add entry if both of them are null
                            if (oldNode == null && newNode == null)
                            {
                                return;
                            }
                            else if (oldNode == null && newNode != null)
                            {
                                // When the wrapper exists on only one side, a single entry names
                                // the table as added or deleted, and its rows are not listed.
                                string commandStr = string.Format(Resource.Add_Single_Setpoint, tableName);
                                m_ModEntries.Add(deviceName, tableName, string.Empty, string.Empty, Operations.Added,
                                                 commandStr, false, ModEntryType.Parameter, string.Empty);
                                return;
                            }
                            else if (oldNode != null && newNode == null)
                            {
                                string commandStr = string.Format(Resource.Delete_Single_Setpoint, tableName);
                                m_ModEntries.Add(deviceName, tableName, string.Empty, string.Empty, Operations.Deleted,
                                                 commandStr, false, ModEntryType.Parameter, string.Empty);
                                return;
                            }
                            else
                            {
                                string tableXPathStr = tableNode.SelectSingleNode("XPath").InnerText;
                                oldRowNodes = oldNode.SelectNodes(tableXPathStr);
                                newRowNodes = newNode.SelectNodes(tableXPathStr);
                                // The label starts empty. CompareTableNodes replaces it with the
                                // table's display name when the table's ParentID is "-1".
                                CompareTableNodes(deviceName, oldRowNodes, newRowNodes, tableNode, deviceNode, string.Empty);
                            }
                        }
                        else
                        {
                            string tableXPathStr = tableNode.SelectSingleNode("XPath").InnerText;
                            oldRowNodes = oldDeviceNode.SelectNodes(tableXPathStr);
                            newRowNodes = newDeviceNode.SelectNodes(tableXPathStr);
                            CompareTableNodes(deviceName, oldRowNodes, newRowNodes, tableNode, deviceNode, string.Empty);
                        }
                    }
                    else
                    {
                        // Plain values are compared by their InnerText with ordinal,
                        // case-sensitive equality, so "1.0" against "1" or "On" against "on" is
                        // reported as a change.
                        XmlNode oldNode = oldDeviceNode.SelectSingleNode(nodeName);
                        XmlNode newNode = newDeviceNode.SelectSingleNode(nodeName);

                        //dont add entry if both of them are null
                        if (oldNode == null && newNode == null)
                        {
                            return;
                        }
                        else if (oldNode == null && newNode != null)
                        {
                            // Entries take the new value before the old one, as the Changed call
                            // below shows. An added value therefore has an empty old text, and a
                            // deleted value has an empty new text.
                            m_ModEntries.Add(deviceName, displayName, newNode.InnerText, string.Empty, Operations.Added,
                                             Resource.Add_Format_String, true, ModEntryType.Parameter, null);
                            return;
                        }
                        else if (oldNode != null && newNode == null)
                        {
                            m_ModEntries.Add(deviceName, displayName, string.Empty, oldNode.InnerText, Operations.Deleted,
                                            Resource.Delete_Format_String, true, ModEntryType.Parameter, null);
                            return;
                        }
                        else
                        {
                            if (!string.Equals(oldNode.InnerText, newNode.InnerText))
                            {
                                m_ModEntries.Add(deviceName, displayName, newNode.InnerText, oldNode.InnerText, Operations.Changed,
                                            Resource.Change_Format_String, true, ModEntryType.Parameter, null);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::CompareNodes", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::CompareNodes");
            }
        }

        /// <summary>
        /// This function compares the rows (actually they are node list)
        /// inside the table node
        /// </summary>
        /// <param name="deviceName">device name associated with the table</param>
        /// <param name="oldRowNodes">old table rows</param>
        /// <param name="newRowNodes">new table rows</param>
        /// <param name="refTableNode">master table node</param>
        /// <param name="deviceNode">device node</param>
        /// <param name="tabIDString">display name of the parent</param>
        private void CompareTableNodes(string deviceName,
                                       XmlNodeList oldRowNodes,
                                       XmlNodeList newRowNodes,
                                       XmlNode refTableNode,
                                       XmlNode deviceNode,
                                       string tabIDString)
        {
            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::CompareTableNodes");

                // Every Table element used here must have both DisplayName and ParentID children.
                string tableDisplayName = refTableNode.SelectSingleNode("DisplayName").InnerText;

                string parentIDValue = refTableNode.SelectSingleNode("ParentID").InnerText;

                // A ParentID of "-1" makes the table's own display name the label. For any other
                // ParentID, the label passed in by the parent row is kept.
                if (string.Equals(parentIDValue, "-1"))
                    tabIDString = tableDisplayName;

                // The same Columns/Column list is used for comparing paired rows, for listing
                // deleted rows and for listing added rows.
                XmlNodeList refColumnNodeList = refTableNode.SelectNodes("Columns/Column");
                int oldRowCount = oldRowNodes.Count;
                int newRowCount = newRowNodes.Count;

                // oldcase2 means the new table has extra rows, which are reported after the loop.
                // newcase3 means the old table has extra rows, which are reported inside the loop.
                bool oldcase2 = false;
                bool newcase3 = false;
                if (oldRowCount < newRowCount)
                    oldcase2 = true;

                if (oldRowCount > newRowCount)
                    newcase3 = true;

                int index = 0;

                // Saved so the label can be restored after each row, because CompareTableRows and
                // the child-table step both prefix it with a row key.
                string tDisplayNname = tabIDString;

                foreach (XmlNode oldRowNode in oldRowNodes)
                {
                    XmlNode newRowNode = null;
                    bool flagSet = false;
                    // Rows are paired by position, not by key. With 3 old and 2 new rows, rows 0
                    // and 1 are compared and old row 2 is reported as deleted. With 2 old and 4
                    // new rows, rows 0 and 1 are compared and new rows 2 and 3 are reported as
                    // added after the loop.
                    if (index < newRowCount)
                    {
                        newRowNode = newRowNodes[index];

                        //if it is case 2 or case 3 then there is no use in comparing them
                        flagSet = CompareTableRows(deviceName, oldRowNode, newRowNode, refColumnNodeList, ref tabIDString);
                    }
                    else if (newcase3)//case 3  -- check if txt part is added for new case only
                    {
                        string tabRowIDString = string.Empty;
                        // The deleted row is described by all its present column values. The label
                        // uses the identity column text if the row has one, and the table's
                        // display name if not.
                        string commandStr = GetValueFromTableRow(oldRowNode, refColumnNodeList, out tabRowIDString);
                        if (!string.IsNullOrEmpty(tabRowIDString))
                            tabRowIDString = string.Format(Resource.Of_String, tabRowIDString, tabIDString);
                        else
                            tabRowIDString = string.Format(Resource.Of_String, tableDisplayName, tabIDString);

                        m_ModEntries.Add(deviceName,
                                         tabRowIDString,
                                         string.Empty,
                                         commandStr,
                                         Operations.Deleted,
                                         Resource.Delete_Format_String_For_Nested_Node,
                                         false,
                                         ModEntryType.Parameter,
                                         string.Empty);
                        // The unpaired row skips child-table processing. index is not needed
                        // again, because this path is reached only once index has passed the last
                        // new row and oldcase2 is false.
                        continue;
                    }

                    // Child tables are handled only for paired rows, so newRowNode is never null
                    // when ProcessChildTables is called.
                    XmlNodeList childTableNodeList = refTableNode.SelectNodes("ChildTables/ChildTable");
                    if (childTableNodeList != null && childTableNodeList.Count > 0)
                    {
                        // If CompareTableRows found no difference, it did not prefix the label.
                        // The row's identity text is added here instead, so entries from child
                        // tables still name their parent row.
                        if (!flagSet)
                        {
                            string rowIDStr = GetTableIDString(oldRowNode, refColumnNodeList);
                            tabIDString = string.Format(Resource.Of_String, rowIDStr, tabIDString);
                        }

                        ProcessChildTables(deviceName, tableDisplayName, childTableNodeList,
                                           oldRowNode, newRowNode,
                                           deviceNode, tabIDString);
                        flagSet = false;
                    }
                    index++;
                    // Restores the table-level label so the next row starts from the same parent
                    // text.
                    tabIDString = tDisplayNname;
                }

                tabIDString = tDisplayNname;

                //case 2 - further processing is needed even if tablerowcounts does not match
                if (oldcase2)
                {
                    // When oldcase2 is true, every old row was paired, so index equals the old row
                    // count here and the loop covers exactly the extra new rows.
                    for (int i = index; i < newRowCount; i++)
                    {
                        XmlNode rowNode = newRowNodes[i];
                        string rowIDStr = string.Empty;
                        string commandStr = GetValueFromTableRow(rowNode, refColumnNodeList, out rowIDStr);


                        if (string.IsNullOrEmpty(rowIDStr))
                            rowIDStr = string.Format(Resource.Of_String, tableDisplayName, tabIDString);
                        else
                            rowIDStr = string.Format(Resource.Of_String, rowIDStr, tabIDString);

                        m_ModEntries.Add(deviceName,
                                         rowIDStr,
                                         commandStr,
                                         string.Empty,
                                         Operations.Added,
                                         Resource.Add_Format_String_For_Nested_Node,
                                         false,
                                         ModEntryType.Parameter,
                                         string.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::CompareTableNodes", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::CompareTableNodes");
            }
        }

        /// <summary>
        /// This function retrieves the display ID string from a table row node
        /// </summary>
        /// <param name="oldRowNode">table row node</param>
        /// <param name="columnNodeList">column node list</param>
        /// <returns>ID string</returns>
        private string GetTableIDString(XmlNode oldRowNode, XmlNodeList columnNodeList)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::GetTableIDString");

                string rowIDStr = string.Empty;

                foreach (XmlNode columnNode in columnNodeList)
                {
                    // A column with any attribute must carry Identity, because the indexer returns
                    // null for a missing attribute and reading InnerText on that null throws. Only
                    // the first column marked "-1" is used.
                    if (columnNode.Attributes.Count > 0 &&
                        string.Equals(columnNode.Attributes["Identity"].InnerText, "-1"))
                    {
                        string xpathStr = columnNode.SelectSingleNode("XPath").InnerText;

                        string displayName = columnNode.SelectSingleNode("DisplayName").InnerText;

                        // The identity column must be present in the row. A null node throws here.
                        XmlNode node = oldRowNode.SelectSingleNode(xpathStr);

                        string actualValue = ModEntryCollection.GetDisplayNameOfValue(node.InnerText);

                        // Numeric values are left unquoted and other values are quoted. For
                        // example, this gives "Time 2.5" or "Name 'Fast'". An empty string is
                        // returned when no column is marked as identity.
                        rowIDStr = displayName + " " + (CheckIfNumeric(actualValue) ?
                                                          actualValue : "'" + actualValue + "'");
                        break;
                    }
                }

                return rowIDStr;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::GetTableIDString", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::GetTableIDString");
            }
        }

        /// <summary>
        /// This function retrive column node values from a table row node
        /// </summary>
        /// <param name="oldRowNode">table row node</param>
        /// <param name="columnNodeList">column node list</param>
        /// <param name="rowIDStr">[OUT] this extracts the node value of the column that has the idenitity node</param>
        /// <returns>node values as a concatenated string</returns>
        private string GetValueFromTableRow(XmlNode oldRowNode,
                                       XmlNodeList columnNodeList,
                                       out string rowIDStr)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::GetValueFromTableRow");

                rowIDStr = string.Empty;
                string actualStringValue = string.Empty;
                string rowKeyStr = string.Empty;

                bool isIdentity = false;

                // Builds the row text from every column present in the row. For example, columns
                // Time 2.5 and Mode Fast give "Time = 2.5\tMode = 'Fast'". Missing columns are
                // skipped without a placeholder.
                foreach (XmlNode columnNode in columnNodeList)
                {
                    isIdentity = false;
                    if (columnNode.Attributes.Count > 0 &&
                        string.Equals(columnNode.Attributes["Identity"].InnerText, "-1"))
                        isIdentity = true;

                    string xpathStr = columnNode.SelectSingleNode("XPath").InnerText;

                    string displayName = columnNode.SelectSingleNode("DisplayName").InnerText;

                    XmlNode node = oldRowNode.SelectSingleNode(xpathStr);

                    if (node != null)
                    {
                        // The identity key is built only when the identity column exists in the
                        // row. If it is absent, the returned key is empty and callers fall back to
                        // the table's display name.
                        if (isIdentity)
                        {
                            string actualValue = ModEntryCollection.GetDisplayNameOfValue(node.InnerText);

                            rowKeyStr = displayName + " " + (CheckIfNumeric(actualValue) ?
                                                              actualValue : "'" + actualValue + "'");
                        }

                        if (!string.IsNullOrEmpty(actualStringValue))
                            actualStringValue += "\t";

                        // Every value, identity or not, goes through GetDisplayNameOfValue before
                        // the numeric test, so the text shown and the quoting both use the display
                        // form.
                        string actualValue1 = ModEntryCollection.GetDisplayNameOfValue(node.InnerText);

                        actualStringValue += displayName + " = " + (CheckIfNumeric(actualValue1) ?
                                                                      actualValue1 : "'" + actualValue1 + "'");
                    }
                }

                rowIDStr = rowKeyStr;

                return actualStringValue;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::GetValueFromTableRow", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::GetValueFromTableRow");
            }
        }


        /// <summary>
        /// This function processes the child tables
        /// </summary>
        /// <param name="deviceName">device name associated with the table node</param>
        /// <param name="tDisplayName">display name of the table</param>
        /// <param name="childTableNodes">master child tables node</param>
        /// <param name="oldRowNode">old table row node</param>
        /// <param name="newRowNode">new table row node</param>
        /// <param name="deviceNode">device node</param>
        /// <param name="tabIDStr">display name of the parent</param>
        private void ProcessChildTables(string deviceName,
                                        string tDisplayName,
                                        XmlNodeList childTableNodes,
                                        XmlNode oldRowNode,
                                        XmlNode newRowNode,
                                        XmlNode deviceNode,
                                        string tabIDStr)
        {
            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::ProcessChildTables");

                string tDisplayNname = tabIDStr;

                foreach (XmlNode childTableNode in childTableNodes)
                {
                    //get table id
                    string tableIDStr = childTableNode.SelectSingleNode("TableID").InnerText;
                    XmlNode tableNode = null;
                    XmlNodeList tableNodeList = deviceNode.SelectNodes("Table");
                    foreach (XmlNode node in tableNodeList)
                    {
                        XmlNode tableIDNode = node.SelectSingleNode("TableID");
                        if (string.Equals(tableIDNode.InnerText, tableIDStr))
                        {
                            tableNode = node;
                            break;
                        }
                    }

                    string xpathStr = tableNode.SelectSingleNode("XPath").InnerText;

                    // The child XPath is evaluated relative to each side's parent row, so child
                    // rows are compared only inside the parent rows already paired by position.
                    XmlNodeList oldChildRowNodeList = oldRowNode.SelectNodes(xpathStr);
                    XmlNodeList newChildRowNodeList = newRowNode.SelectNodes(xpathStr);

                    // Recursion continues for as many levels as the master table nests
                    // ChildTables, each level passing its prefixed row label down.
                    CompareTableNodes(deviceName, oldChildRowNodeList, newChildRowNodeList,
                                      tableNode, deviceNode, tabIDStr);
                    tabIDStr = tDisplayNname;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::ProcessChildTables", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::ProcessChildTables");
            }
        }


        /// <summary>
        /// This function compares the table rows
        /// </summary>
        /// <param name="deviceName">device name associated with the row</param>
        /// <param name="oldRowNode">old table row node</param>
        /// <param name="newRowNode">new  table row node</param>
        /// <param name="columnNodeList">column nodes</param>
        /// <param name="tabIDString">display name of the parent</param>
        /// <returns>true if there are differences between the two table rows</returns>
        private bool CompareTableRows(string deviceName, XmlNode oldRowNode,
                                      XmlNode newRowNode,
                                      XmlNodeList columnNodeList,
                                      ref string tabIDString)
        {
            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::CompareTableRows");

                // Set once any column of the row is added, deleted or changed. The caller uses it
                // to know whether the label was already prefixed.
                bool flagString = false;
                string rowKeyStr = string.Empty;
                bool isIdentity = false;
                // Stays true unless the row's id column reads VCap or VCharging. While true, the
                // negPolarityValue column of a sourceParameter row is skipped. The id column must
                // come before negPolarityValue in the column list for this to apply.
                bool checkANDpolar = true;


                bool isSourceParameter = false;
                // The special handling applies only to rows whose element name is sourceParameter,
                // compared without regard to letter case.
                if (string.Equals(oldRowNode.Name, "sourceParameter", StringComparison.OrdinalIgnoreCase))
                    isSourceParameter = true;

                foreach (XmlNode columnNode in columnNodeList)
                {
                    isIdentity = false;
                    if (columnNode.Attributes.Count > 0 &&
                        string.Equals(columnNode.Attributes["Identity"].InnerText, "-1"))
                        isIdentity = true;

                    string xpathStr = columnNode.SelectSingleNode("XPath").InnerText;

                    string displayName = columnNode.SelectSingleNode("DisplayName").InnerText;

                    XmlNode oldnode = oldRowNode.SelectSingleNode(xpathStr);

                    XmlNode newnode = newRowNode.SelectSingleNode(xpathStr);

                    //logic for corona specfic comparision is added
                    //logic
                    //if the xpath is sourceParameter and column name is id then
                    //1. convert the id to displayname and then compare
                    //2. check if the displayname is VCharging or VCap, if yes then do compariosn only in the case of the id row which has value VChargin or VCap in it.
                    //3. Also check if negative polarityvalue should be skipped or not.

                    if (isSourceParameter)
                    {
                        if (string.Equals(xpathStr, "id", StringComparison.OrdinalIgnoreCase))
                        {
                            //find out checkANDpolar
                            if (oldnode != null)
                            {
                                if (string.Equals(oldnode.InnerText, "VCap", StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(oldnode.InnerText, "VCharging", StringComparison.OrdinalIgnoreCase))
                                    checkANDpolar = false;
                            }
                            else if (newnode != null)
                            {
                                if (string.Equals(newnode.InnerText, "VCap", StringComparison.OrdinalIgnoreCase) ||
                                    string.Equals(newnode.InnerText, "VCharging", StringComparison.OrdinalIgnoreCase))
                                    checkANDpolar = false;
                            }
                        }

                        // For example, an id of "VFrag" leaves the flag true and negPolarityValue
                        // is not compared, while "VCap" sets it false and that column is compared
                        // like any other.
                        if (checkANDpolar && string.Equals(xpathStr, "negPolarityValue", StringComparison.OrdinalIgnoreCase))
                            continue;
                    }

                    if (isIdentity)
                    {
                        // The identity column must exist in the old row, because oldnode.InnerText
                        // is read without a null check. Columns before the identity column see an
                        // empty row key.
                        string actualValue = ModEntryCollection.GetDisplayNameOfValue(oldnode.InnerText);

                        rowKeyStr = displayName + " " + (CheckIfNumeric(actualValue) ?
                                                          actualValue : "'" + actualValue + "'");
                    }


                    // A column missing from both rows adds nothing. Otherwise exactly one of
                    // added, deleted or changed is recorded, using ordinal case-sensitive
                    // comparison of the text.
                    if (oldnode != null || newnode != null)
                    {
                        if (oldnode == null && newnode != null)
                        {
                            // Added and deleted entries use the row key even when it is empty.
                            // Only the changed case below falls back to the column's display name.
                            string msg = string.Format(Resource.Of_String, rowKeyStr, tabIDString);
                            m_ModEntries.Add(deviceName,
                                          displayName,
                                          newnode.InnerText,
                                          string.Empty,
                                          Operations.Added,
                                          Resource.Add_Column_Format_String,
                                          true,
                                          ModEntryType.Table,
                                          msg);

                            flagString = true;
                        }
                        else if (oldnode != null && newnode == null)
                        {
                            string msg = string.Format(Resource.Of_String, rowKeyStr, tabIDString);
                            m_ModEntries.Add(deviceName,
                                          displayName,
                                          string.Empty,
                                          oldnode.InnerText,
                                          Operations.Deleted,
                                          Resource.Delete_Column_Format_String,
                                          true,
                                          ModEntryType.Table,
                                          msg);
                            flagString = true;
                        }
                        else if (!string.Equals(oldnode.InnerText, newnode.InnerText))
                        {
                            // For example, with row key "Time 2.5" the label combines it with the
                            // parent label through Resource.Of_String. Without a key, the column's
                            // display name takes its place.
                            string rowIDString = null;
                            if (!string.IsNullOrEmpty(rowKeyStr))
                                rowIDString = string.Format(Resource.Of_String, rowKeyStr, tabIDString);
                            else
                                rowIDString = string.Format(Resource.Of_String, displayName, tabIDString);

                            m_ModEntries.Add(deviceName,
                                          displayName,
                                          newnode.InnerText,
                                          oldnode.InnerText,
                                          Operations.Changed,
                                          Resource.Change_Column_Format_String,
                                          true,
                                          ModEntryType.Table,
                                          rowIDString);
                            flagString = true;
                        }
                    }
                }

                //in case of parentIDValue is -1 set the identityDisplayName as prefix to the tabIDString

                if (flagString && !string.IsNullOrEmpty(rowKeyStr))
                    tabIDString = string.Format(Resource.Of_String, rowKeyStr, tabIDString);

                // When a difference was found and the row has a key, the by-ref label has already
                // been prefixed with it. CompareTableNodes then passes that prefixed label to the
                // child tables without prefixing it again.
                return flagString;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::CompareTableRows", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::CompareTableRows");
            }
        }

        /// <summary>
        /// This function compares the nested nodes (like ColumnInfo, MRMIT, Robotic sampler)
        /// </summary>
        /// <param name="refNodeName">reference name of the nested node</param>
        /// <param name="oldNodes">old nested nodes</param>
        /// <param name="newNodes">new nested nodes</param>
        /// <returns>Operations like Add, Delete and Change</returns>
        private Operations CompareNestedNode(string refNodeName, XmlNodeList oldNodes, XmlNodeList newNodes)
        {
            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::CompareNestedNode");

                int index = 0;
                Operations op = Operations.UnChanged;

                // Null and empty lists are treated alike. Both empty gives UnChanged, only the old
                // side empty gives Added, and only the new side empty gives Deleted.
                if ((oldNodes == null) || (oldNodes.Count == 0))
                {
                    if ((newNodes == null) || (newNodes.Count == 0))
                        return Operations.UnChanged;
                    else
                        return Operations.Added;
                }
                else
                {
                    if ((newNodes == null) || (newNodes.Count == 0))
                        return Operations.Deleted;
                    else
                    {
                        //check if the node counts differ
                        if ((oldNodes.Count > newNodes.Count) || (oldNodes.Count < newNodes.Count))
                            return Operations.Changed;

                        foreach (XmlNode oldNode in oldNodes)
                        {
                            // Nodes are paired by position. The counts are equal here, so every
                            // old node has a partner.
                            XmlNode newNode = newNodes[index++];

                            // The master table must contain an element named refNodeName under
                            // MethodXmlInfo, or reading SelectNodes from the null result throws.
                            XmlNode configNode = m_configDocument.SelectSingleNode("//MethodXmlInfo/" + refNodeName);

                            XmlNodeList childConfigList = configNode.SelectNodes("NodeInfo");
                            foreach (XmlNode childConfigNode in childConfigList)
                            {
                                XmlNode refNode = childConfigNode.SelectSingleNode("RefNode");
                                if (refNode != null)
                                {
                                    string refNodeName1 = refNode.InnerText;

                                    XmlNodeList oldNodes1 = oldNode.SelectNodes(refNodeName1);
                                    XmlNodeList newNodes1 = newNode.SelectNodes(refNodeName1);
                                    // Nested references are compared recursively. The result is
                                    // stored in op, which the check after this NodeInfo loop uses
                                    // to stop at the first pair that is not UnChanged.
                                    op = CompareNestedNode(refNodeName1, oldNodes1, newNodes1);
                                }
                                else
                                {
                                    XmlNode nameNode = childConfigNode.SelectSingleNode("NodeName");

                                    XmlNodeList oldTempNodes = oldNode.SelectNodes(nameNode.InnerText);
                                    XmlNodeList newTempNodes = newNode.SelectNodes(nameNode.InnerText);


                                    if ((oldTempNodes == null) && (newTempNodes != null))
                                        return Operations.Added;
                                    else if ((oldTempNodes != null) && (newTempNodes == null))
                                        return Operations.Deleted;
                                    else if ((oldTempNodes.Count > 1) && (newTempNodes.Count > 1))
                                    {
                                        if (oldTempNodes.Count != newTempNodes.Count)
                                            return Operations.Changed;
                                        else
                                        {
                                            bool matchFlag = true;

                                            foreach (XmlNode oldtmpNode in oldTempNodes)
                                            {
                                                string oldString = oldtmpNode.InnerText;
                                                foreach (XmlNode newtmpNode in newTempNodes)
                                                {
                                                    string newString = newtmpNode.InnerText;
                                                    if (string.Equals(oldString, newString, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        matchFlag = true;
                                                        break;
                                                    }
                                                    else
                                                        matchFlag = false;
                                                }

                                                if (!matchFlag)
                                                    return Operations.Changed;
                                            }

                                            // The multi-value item matched, so comparison moves on
                                            // to the next NodeInfo of the same pair.
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // A side counts only if it has exactly one node. For
                                        // example, two old nodes against one new node leaves
                                        // oldTmpNode null and gives Added, and no node on either
                                        // side moves on to the next NodeInfo.
                                        XmlNode oldTmpNode = null;
                                        XmlNode newTmpNode = null;

                                        if ((oldTempNodes != null) && (oldTempNodes.Count == 1))
                                            oldTmpNode = oldTempNodes[0];

                                        if ((newTempNodes != null) && (newTempNodes.Count == 1))
                                            newTmpNode = newTempNodes[0];

                                        if ((oldTmpNode == null) && (newTmpNode != null))
                                            return Operations.Added;
                                        else if ((oldTmpNode != null) && (newTmpNode == null))
                                            return Operations.Deleted;
                                        else if (oldTmpNode == null)
                                            continue;
                                        else
                                        {
                                            // Single values are compared with case-sensitive
                                            // equality. A difference sets Changed and leaves the
                                            // NodeInfo loop, and the outer loop then stops too.
                                            if (!string.Equals(oldTmpNode.InnerText, newTmpNode.InnerText))
                                            {
                                                op = Operations.Changed;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (Operations.UnChanged != op)
                                break;
                        }

                        return op;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::CompareNestedNode", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::CompareNestedNode");
            }
        }

        /// <summary>
        /// This function adds the differences a nested node that will be placed in the AuditTrailEntry table
        /// </summary>
        /// <param name="deviceName">device name</param>
        /// <param name="displayName">display name of the table</param>
        /// <param name="oldNodes">old node list</param>
        /// <param name="newNodes">new node list</param>
        /// <param name="refNodeName">configured node name</param>
        private void AddNestedNodeChangeEntry(string deviceName, string displayName, XmlNodeList oldNodes, XmlNodeList newNodes, string refNodeName)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::AddNestedNodeChangeEntry");

                // Both sides are rendered in full by GetValueFromNestedNode, so the entry holds
                // the whole old and new text rather than the single changed field.
                string oldString = GetValueFromNestedNode(oldNodes, refNodeName);
                string newString = GetValueFromNestedNode(newNodes, refNodeName);

                m_ModEntries.Add(deviceName, displayName, newString, oldString, Operations.Changed,
                                 Resource.Change_Format_String_For_Nested_Node, false, ModEntryType.Parameter, null);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::AddNestedNodeChangeEntry", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::AddNestedNodeChangeEntry");
            }
        }

        /// <summary>
        /// This function adds the nested nodes added in the method
        /// </summary>
        /// <param name="deviceName">device name</param>
        /// <param name="displayName">display name of the added table</param>
        /// <param name="newNodes">new node list</param>
        /// <param name="refNodeName">configured node name</param>
        private void AddNestedNodeAddEntry(string deviceName, string displayName, XmlNodeList newNodes, string refNodeName)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::AddNestedNodeAddEntry");

                // The added entry carries the full rendered text of all new nodes and an empty old
                // text.
                string actualDifString = GetValueFromNestedNode(newNodes, refNodeName);

                m_ModEntries.Add(deviceName, displayName, actualDifString, string.Empty, Operations.Added,
                                Resource.Add_Format_String_For_Nested_Node, false, ModEntryType.Parameter, null);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::AddNestedNodeAddEntry", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::AddNestedNodeAddEntry");
            }
        }

        /// <summary>
        /// This function adds the nested nodes deleted from the method
        /// </summary>
        /// <param name="deviceName">devicename</param>
        /// <param name="displayName">display name of the deleted table</param>
        /// <param name="oldNodes">old node list</param>
        /// <param name="refNodeName">configured node name</param>
        private void AddNestedNodeDeleteEntry(string deviceName, string displayName, XmlNodeList oldNodes, string refNodeName)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::AddNestedNodeDeleteEntry");
                // The deleted entry carries the full rendered text of all old nodes and an empty
                // new text.
                string actualDifString = GetValueFromNestedNode(oldNodes, refNodeName);

                m_ModEntries.Add(deviceName, displayName, string.Empty, actualDifString, Operations.Deleted,
                                 Resource.Delete_Format_String_For_Nested_Node, false, ModEntryType.Parameter, null);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::AddNestedNodeDeleteEntry", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::AddNestedNodeDeleteEntry");
            }
        }

        /// <summary>
        /// This function return the concatenated string of nested nodes
        /// </summary>
        /// <param name="nodes">nested node list</param>
        /// <param name="refNodeName">configured nodename</param>
        /// <returns>concatenated string of nested nodes</returns>
        private string GetValueFromNestedNode(XmlNodeList nodes, string refNodeName)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::GetValueFromNestedNode");

                System.Text.StringBuilder nestStr = new System.Text.StringBuilder();

                foreach (XmlNode node in nodes)
                {
                    // The same config element is looked up once per node. It must exist under
                    // MethodXmlInfo.
                    XmlNode refConfigNode = m_configDocument.SelectSingleNode("//MethodXmlInfo/" + refNodeName);

                    XmlNodeList childConfigList = refConfigNode.SelectNodes("NodeInfo");
                    foreach (XmlNode childConfigNode in childConfigList)
                    {
                        XmlNode refNode = childConfigNode.SelectSingleNode("RefNode");
                        if (refNode != null)
                        {
                            // A nested reference contributes its display name on a line of its
                            // own, followed by the recursively rendered text of its child nodes
                            // and a newline.
                            XmlNode displayNameNode = childConfigNode.SelectSingleNode("DisplayName");
                            nestStr.Append(displayNameNode.InnerText + Environment.NewLine);
                            XmlNodeList nestedNodes = node.SelectNodes(refNode.InnerText);
                            string nestedRefNodeName = refNode.InnerText;
                            string nestedStr = GetValueFromNestedNode(nestedNodes, nestedRefNodeName);
                            nestStr.Append(nestedStr + Environment.NewLine);
                        }
                        else
                        {
                            XmlNode nameNode = childConfigNode.SelectSingleNode("NodeName");
                            XmlNode displayNameNode = childConfigNode.SelectSingleNode("DisplayName");

                            XmlNodeList oldNodes = node.SelectNodes(nameNode.InnerText);

                            if ((oldNodes != null) && (oldNodes.Count > 0))
                            {
                                string displayString = displayNameNode.InnerText;

                                // Plain items are written as a tab, the display name, " = " and
                                // the comma-joined values. For example, values 5 and On give
                                // "\tFlow = 5, 'On'". Consecutive plain items follow each other
                                // with no newline in between.
                                nestStr.Append("\t");
                                nestStr.Append(displayString);
                                nestStr.Append(" = ");

                                int counter = 1;
                                foreach (XmlNode oldChildNode in oldNodes)
                                {
                                    string innerString = oldChildNode.InnerText;
                                    innerString = ModEntryCollection.GetDisplayNameOfValue(innerString);
                                    bool isStr = CheckIfNumeric(innerString);
                                    if (!isStr)
                                        innerString = "'" + innerString + "'";

                                    nestStr.Append(innerString);

                                    if (counter < oldNodes.Count)
                                        nestStr.Append(", ");

                                    counter++;
                                }
                            }
                        }
                    }

                    // After each node, a literal backslash followed by n (two characters, not a
                    // newline) is appended, but only once the builder already holds text.
                    if (!string.IsNullOrEmpty(nestStr.ToString()))
                        nestStr.Append("\\n");
                }

                return nestStr.ToString();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::GetValueFromNestedNode", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::GetValueFromNestedNode");
            }
        }

        /// <summary>
        /// This function checks whether the given string is valid and numeric
        /// </summary>
        /// <param name="val">Value to examine whether it is a valid and numeric</param>
        /// <returns>returns true if the string is valid and numeric</returns>
        private static bool CheckIfNumeric(string val)
        {
            try
            {
                TraceMe.Entry(9, "AcqMethodComparator::CheckIfNumeric");

                double dNum;

                // double.TryParse uses the current culture with thousands separators allowed, so
                // whether a value such as "1,000" counts as numeric and is left unquoted depends
                // on that culture. Null gives false.
                return double.TryParse(val, out dNum);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(9, "AcqMethodComparator::CheckIfNumeric", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(9, "AcqMethodComparator::CheckIfNumeric");
            }
        }

        /// <summary>
        /// This function extracts the device list from the offline xml method we use
        /// to export the acquisition paramets. It then adds the device names to two different
        /// lists. One list is filled with the devicenames contained in the old method XML and
        /// the other one is for the new method xml. This list is then compared to find out
        /// which device type is not present in the instrument
        /// </summary>
        private void ExtractAndCompareDeviceList()
        {
            try
            {
                TraceMe.Entry(3, "AcqMethodComparator::ExtractAndCompareDeviceList");

                List<string> oldDeviceList = new List<string>();
                List<string> newDeviceList = new List<string>();


                // Every DeviceList element under AcqMethod is read. Texts missing from the name
                // map are dropped, because TryGetValue leaves displayname null and the empty check
                // skips it.
                XmlNodeList devicelistNode = m_oldDocument.SelectNodes("//AcqMethod/DeviceList");
                string displayname;
                foreach (XmlNode node in devicelistNode)
                {
                    m_deviceNameMap.TryGetValue(node.InnerText, out displayname);
                    // A name that appears twice in one export is added twice, so it can reach the
                    // common list twice and have its parameters compared twice.
                    if (!string.IsNullOrEmpty(displayname))
                        oldDeviceList.Add(displayname);
                }

                devicelistNode = m_newDocument.SelectNodes("//AcqMethod/DeviceList");
                foreach (XmlNode node in devicelistNode)
                {
                    m_deviceNameMap.TryGetValue(node.InnerText, out displayname);
                    if (!string.IsNullOrEmpty(displayname))
                        newDeviceList.Add(displayname);
                }

                CompareDeviceList(oldDeviceList, newDeviceList);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(3, "AcqMethodComparator::ExtractAndCompareDeviceList", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(3, "AcqMethodComparator::ExtractAndCompareDeviceList");
            }
        }

        /// <summary>
        /// This function compares the two list and then finds out common 
        /// device list and different device list. These group lists are 
        /// used later to compare the parameters of the commodities.
        /// </summary>
        /// <param name="oldDeviceList">list of device names extracted from the old setpoint file</param>
        /// <param name="newDeviceList">list of device names extracted from the new setpoint file</param>
        private void CompareDeviceList(List<string> oldDeviceList, List<string> newDeviceList)
        {
            try
            {
                TraceMe.Entry(5, "AcqMethodComparator::CompareDeviceList");

                // List.Contains uses ordinal, case-sensitive string equality. For example, old
                // {Pump, Column} and new {Column, Sampler} give common {Column}, old only {Pump}
                // and new only {Sampler}.
                foreach (string oldDevice in oldDeviceList)
                {
                    if (newDeviceList.Contains(oldDevice))
                        m_commonDevList.Add(oldDevice);
                    else
                        m_onlyInOldDevList.Add(oldDevice);
                }

                foreach (string newDevice in newDeviceList)
                {
                    if (!oldDeviceList.Contains(newDevice))
                        m_onlyInNewDevList.Add(newDevice);
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::CompareDeviceList", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::CompareDeviceList");
            }
        }

        /// <summary>
        /// This function extracts all the type ids from the method folder
        /// </summary>
        /// <param name="methodPath"></param>
        /// <returns></returns>
        private List<string> GetTypeIDsFromMethodFolder(string methodPath)
        {
            try
            {
                List<string> rcDevList = new List<string>();
                TraceMe.Entry(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder");

                DirectoryInfo curDirinfo = new DirectoryInfo(methodPath);
                // Each .stg file name must contain an underscore, because IndexOf returns -1
                // otherwise and Substring throws. For example, "1234_Pump.stg" gives "1234".
                // Duplicate prefixes are kept.
                foreach (FileInfo fileInfo in curDirinfo.GetFiles("*.stg"))
                {
                    string fileName = fileInfo.Name;
                    rcDevList.Add(fileName.Substring(0, fileName.IndexOf('_')));
                }

                return rcDevList;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder");
            }
        }

        /// <summary>
        /// Lists the RC device ids of a method folder as the names of its .xml files without the
        /// extension. A name must contain an underscore, and names with "_Pretreatment" or "192_"
        /// are left out. makeRCMethodXML later rebuilds each file name as id + ".xml", so the
        /// extension must be the lowercase ".xml" that IndexOf searches for.
        /// </summary>
        private List<string> GetRCDeviceIDsFromMethodFolder(string methodPath)
        {
            try
            {
                List<string> devList = new List<string>();
                TraceMe.Entry(5, "AcqMethodComparator::GetRCDeviceIDsFromMethodFolder");

                DirectoryInfo curDirinfo = new DirectoryInfo(methodPath);
                foreach (FileInfo fileInfo in curDirinfo.GetFiles("*.xml"))
                {
                    string fileName = fileInfo.Name;

                    if (fileName.Contains('_') && 
                        !fileName.Contains("_Pretreatment") && 
                        !fileName.Contains("192_"))
                        devList.Add(fileName.Substring(0, fileName.IndexOf(".xml")));
                }

                return devList;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::GetRCDeviceIDsFromMethodFolder", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::GetRCDeviceIDsFromMethodFolder");
            }
        }

        /// <summary>
        /// This function extracts the list of type IDs from the Instrument Configuration File.
        /// SCIC module type ids are returned and the RC device ids are given back separately.
        /// </summary>
        /// <param name="rcDiviceList">[OUT] device ids of the configured RC modules</param>
        /// <returns>type ids of the configured SCIC modules</returns>
        private string[] GetTypeIDsFromInstrConfig(out string[] rcDiviceList)
        {
            try
            {
                FensaVanLib.IVoyModule[] moduleList = null;
                string[] TypeIDList = null;

                string[] moduleInfo = null;

                ArrayList SCICDevList = new ArrayList();
                ArrayList RCDevList = new ArrayList();

                TraceMe.Entry(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder");

                // The default instrument configuration file must exist. If it does not, the else
                // branch traces and throws, and both online comparisons stop with that exception.
                string configFilePath = FensaVanLib.ConfigHelper.GetDefaultInstrConfigXml();

                if (File.Exists(configFilePath))
                {
                    FensaVanLib.IFensaVanRW configRW = new FensaVanLib.FensaVanRW(configFilePath);

                    moduleList = configRW.GetConfiguredModule();

                    configRW.GetOrderedConfigDeviceIDs(out moduleInfo);

                    int countRC = 0;
                    int countSCIC = 0;

                    // RC modules contribute their device id. Other modules contribute the setpoint
                    // type id only when their module type casts to the SCIC interface, and modules
                    // of neither kind are skipped.
                    foreach (FensaVanLib.IVoyModule insModule in moduleList)
                    {
                        if (insModule.isRCDevice)
                        {
                            RCDevList.Add(insModule.DevID);
                            countRC++;
                        }
                        else
                        {
                            FensaVanLib.IVoySCICModuleType tmpObj = configRW.GetModuleType(insModule.DevID) as FensaVanLib.IVoySCICModuleType;
                            if (tmpObj != null)
                            {
                                SCICDevList.Add(tmpObj.SetpointIMOTypeID);
                                countSCIC++;
                            }
                        }
                    }

                }
                else
                {
                    TraceMe.TracePrint(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder", "#information : Instrumnet is not configured.");
                    throw new Exception("Instrumnet is not configured.");
                }

                // Empty lists become null rather than empty arrays. Both callers check for null
                // and for zero length before comparing.
                if (RCDevList.Count > 0)
                    rcDiviceList = RCDevList.ToArray(typeof(string)) as string[];
                else
                    rcDiviceList = null;

                if (SCICDevList.Count > 0)
                    TypeIDList = SCICDevList.ToArray(typeof(string)) as string[];

                return TypeIDList;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::GetTypeIDsFromMethodFolder");
            }
        }

        /// <summary>
        /// This function will use AgtVoyEngLauncherObject to export the configXML.
        /// Engine configures, operates and communicates with devices connected to the pc.
        /// </summary>
        /// <returns>InstrumentManager which provides interface of the Engine</returns>
        private object GetInstrManager()
        {
            object m_Config = null;

            AgtVoyEngLauncherLib.IAgtVoyEngLauncher m_Launcher = null;

            try
            {
                TraceMe.Entry(7, "AcqMethodComparator::GetInstrManager");
                
                m_Launcher = new AgtVoyEngLauncherLib.AgtVoyEngLauncherClass();
                
                try
                {
                    // If the first GetEngine call throws, the engines are started and GetEngine is
                    // tried once more. An exception from the second attempt reaches the outer
                    // catch and is rethrown.
                    m_Launcher.GetEngine("AcqEng", ref m_Config);
                }
                catch
                {
                    m_Launcher.StartupEngines();
                    m_Launcher.GetEngine("AcqEng", ref m_Config);
                }
                return null;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(7, "AcqMethodComparator::GetInstrManager", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "AcqMethodComparator::GetInstrManager");
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Launcher);
                m_Launcher = null;

                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_Config);
                m_Config = null;

            }
        }

        /// <summary>
        /// Builds the RC difference report for a set of device ids. For each id, the two method
        /// folders are checked for id + ".xml" and sorted into only-in-first, only-in-second, or
        /// compared. A compared device that gives a non-empty audit trail is wrapped in an element
        /// named after the module type and added to the differences list. Any per-device failure is
        /// traced and rethrown, which ends the whole comparison. The report always ends with a
        /// DeviceList of comma-separated names.
        /// </summary>
        public string makeRCMethodXML(string[] rcDeviceIDs, string firstMethodName, string secondMethodName,
                                         string firstMethodPath, string secondMethodPath, string tempMethodPath)
        { 
            TraceMe.Entry(5, "AcqMethodComparator::makeRCMethodXML");
            try
            {
                // No ids gives an empty string, which ExportAndCompareRC reads as no difference.
                if (rcDeviceIDs == null || rcDeviceIDs.Length == 0)
                    return string.Empty;

                string comparedDifference = string.Empty;

                FensaVanLib.ConfigHelper.GetAllRCDeviceXML();
                FensaVanLib.IFensaVanRW configRW = new FensaVanLib.FensaVanRW();
                string configFilePath = FensaVanLib.ConfigHelper.GetDefaultInstrConfigXml();
                // Without the default instrument configuration file, RC devices cannot be
                // resolved, so an empty report is returned rather than an exception.
                if (File.Exists(configFilePath))
                {
                    configRW = new FensaVanLib.FensaVanRW(configFilePath);
                    configRW.GetConfiguredModule();
                }
                else
                {
                    return string.Empty;
                }

                XmlDocument doc = new XmlDocument();
                doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                XmlNode rootNode = doc.CreateElement("ArrayOfAuditTrailEntryType");
                doc.AppendChild(rootNode);

                string firstList = string.Empty;
                string secondList = string.Empty;
                string difList = string.Empty;

                string deviceConfig = null;

                foreach (string deviceID in rcDeviceIDs)
                {
                    comparedDifference = null;

                    string deviceIDFileName = deviceID + ".xml";
                    bool firstMethodFile = false;
                    bool secondMethodFile = false;
                    // The flag names are inverted in meaning: true means the device file is
                    // missing from that folder. Both missing means the device is ignored.
                    if (!File.Exists(firstMethodPath + "\\" + deviceIDFileName))
                        firstMethodFile = true;

                    if (!File.Exists(secondMethodPath + "\\" + deviceIDFileName))
                        secondMethodFile = true;

                    // Every id must resolve to an RC module type in the configuration, even when
                    // both files are missing, or an exception naming the device is thrown.
                    FensaVanLib.IVoyRCModuleType moduleType = configRW.GetModuleType(deviceID) as FensaVanLib.IVoyRCModuleType;
                    if (moduleType == null)
                    {
                        TraceMe.TracePrint(2, "AcqMethodComparator.makeRCMethodXML", "#ERROR: Failed to get IVoyRCModuleType from ConfigHelper(InstrConfigRW) for DeviceID- '" + deviceID + "'.");
                        throw new Exception("Failed to get IVoyRCModuleType from ConfigHelper(InstrConfigRW) for DeviceID- '" + deviceID + "'.");
                    }

                    if (firstMethodFile || secondMethodFile)
                    {
                        if (firstMethodFile)
                        {
                            if (secondMethodFile)
                            {
                                // neither method file has this device. So ignore it.
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(secondList))
                                    secondList += ",";

                                // A device missing from the first folder is listed under
                                // OnlyInSecondMethod by its module type name, not by its id.
                                secondList += moduleType.Name;
                            }
                        }

                        if (!firstMethodFile && secondMethodFile)
                        {
                            if (!string.IsNullOrEmpty(firstList))
                                firstList += ",";

                            firstList += moduleType.Name;

                        }
                    }
                    else
                    {
                        string tempFileName = Path.Combine(tempMethodPath, deviceID);
                        try
                        {
                            // The process object is created from the assembly path and type name
                            // stored on the module type. If it does not implement the audit trail
                            // interface, the as cast yields null and the device is neither
                            // compared nor listed.
                            RCLibraryAuditTrailExport.IRCProcessIFMethodSettingsAuditTrailXML process = System.Activator.CreateInstanceFrom(moduleType.ProcessIFAsm, moduleType.ProcessIFObj).Unwrap() as RCLibraryAuditTrailExport.IRCProcessIFMethodSettingsAuditTrailXML;

                            //set config.
                            configRW.GetRCConfigXML(deviceID, out deviceConfig);
                            if (process != null)
                                process.SetConfigSettings(deviceConfig);

                            string fileName = Path.Combine(firstMethodPath, deviceIDFileName);
                            TextReader tr = File.OpenText(fileName);
                            string firstSetup = tr.ReadToEnd();
                            tr.Close();

                            fileName = Path.Combine(secondMethodPath, deviceIDFileName);
                            tr = File.OpenText(fileName);
                            string secondSetup = tr.ReadToEnd();
                            tr.Close();


                            if (process != null)
                            {
                                // The returned string must be XML whose root is
                                // ArrayOfAuditTrailEntryType. LoadXml throws on other text, and a
                                // different root makes rootModNode null, which throws at InnerXml.
                                comparedDifference = process.GetMethodSettingsAuditTrailXML(firstSetup, secondSetup);

                                XmlDocument modDocument = new XmlDocument();
                                modDocument.LoadXml(comparedDifference);

                                if (modDocument.HasChildNodes)
                                {
                                    XmlNode rootModNode = modDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                    if ((!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                    {
                                        // The module type name becomes an element name, so it must
                                        // be a valid XML name or CreateElement throws.
                                        XmlNode newNode = doc.CreateElement(moduleType.Name);
                                        rootNode.AppendChild(newNode);
                                        newNode.InnerXml = rootModNode.InnerXml;
                                        if (!string.IsNullOrEmpty(difList))
                                            difList += ",";

                                        difList += moduleType.Name;
                                    }
                                }
                            }


                            //pretreatment setting compare

                            if (Convert.ToBoolean(moduleType.isSampler))
                            {
                                string pretreatdevID = deviceID + "_Pretreatment";
                                string pretreatFileName = pretreatdevID + ".xml";

                                // Both flags are false on entry here, because this branch runs
                                // only when both device files exist, so from here on they describe
                                // the pretreatment files alone.
                                if (!File.Exists(firstMethodPath + "\\" + pretreatFileName))
                                    firstMethodFile = true;

                                if (!File.Exists(secondMethodPath + "\\" + pretreatFileName))
                                    secondMethodFile = true;

                                if (firstMethodFile || secondMethodFile)
                                {
                                    if (firstMethodFile)
                                    {
                                        if (secondMethodFile)
                                        {
                                            // neither method file has this device. So ignore it.
                                        }
                                        else
                                        {
                                            if (!string.IsNullOrEmpty(secondList))
                                                secondList += ",";

                                            // Pretreatment files present on one side only are
                                            // listed by their id plus "_Pretreatment", not by a
                                            // module name.
                                            secondList += pretreatdevID;
                                        }
                                    }

                                    if (!firstMethodFile && secondMethodFile)
                                    {
                                        if (!string.IsNullOrEmpty(firstList))
                                            firstList += ",";

                                        firstList += pretreatdevID;
                                    }

                                    // Ends the work for this device. Pretreatment is compared only
                                    // when both pretreatment files exist.
                                    continue;
                                }

                                // A second instance of the same configured type is created and
                                // cast to the pretreatment interface. When that cast fails,
                                // pretreatment is silently not compared.
                                RCLibraryAuditTrailExport.IRCProcessIFPretreatSettingsAuditTrailXML pretreat = System.Activator.CreateInstanceFrom(moduleType.ProcessIFAsm, moduleType.ProcessIFObj).Unwrap() as RCLibraryAuditTrailExport.IRCProcessIFPretreatSettingsAuditTrailXML;

                                if (pretreat != null)
                                {
                                    pretreat.SetConfigSettings(deviceConfig);

                                    fileName = Path.Combine(firstMethodPath, pretreatFileName);
                                    TextReader tr1 = File.OpenText(fileName);
                                    string firstSetupPretreat = tr1.ReadToEnd();
                                    tr1.Close();

                                    fileName = Path.Combine(secondMethodPath, pretreatFileName);
                                    TextReader tr2 = File.OpenText(fileName);
                                    string secondSetupPretreat = tr2.ReadToEnd();
                                    tr2.Close();

                                    string comparePretreatString = pretreat.GetPretreatSettingsAuditTrailXML(firstSetupPretreat, secondSetupPretreat);

                                    XmlDocument tModDocument = new XmlDocument();
                                    tModDocument.LoadXml(comparePretreatString);

                                    if (tModDocument.HasChildNodes)
                                    {
                                        XmlNode rootModNode = tModDocument.SelectSingleNode("ArrayOfAuditTrailEntryType");
                                        if ((!string.IsNullOrEmpty(rootModNode.InnerXml)))
                                        {
                                            XmlNode newNode = doc.CreateElement(pretreatdevID);
                                            rootNode.AppendChild(newNode);
                                            newNode.InnerXml = rootModNode.InnerXml;
                                            if (!string.IsNullOrEmpty(difList))
                                                difList += ",";

                                            difList += pretreatdevID;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceMe.TracePrint(5, "AcqMethodComparator::makeRCMethodXML", "#Waring: Error for Device Id = " + deviceID + ", " + ex.Message);
                            throw;
                        }
                    }
                }

                // The DeviceList is always appended, even with three empty texts. Any run that
                // gets this far therefore returns a non-empty string, and the callers decide from
                // the list texts.
                XmlNode trailDevNode = doc.CreateElement("DeviceList");

                XmlNode trailOnlyInFirstMethodNode = doc.CreateElement("OnlyInFirstMethod");
                trailOnlyInFirstMethodNode.InnerText = firstList;
                trailDevNode.AppendChild(trailOnlyInFirstMethodNode);

                XmlNode trailOnlyInSecondMethodNode = doc.CreateElement("OnlyInSecondMethod");
                trailOnlyInSecondMethodNode.InnerText = secondList;
                trailDevNode.AppendChild(trailOnlyInSecondMethodNode);

                XmlNode trailDevDifNode = doc.CreateElement("DevicesWithDiff");
                trailDevDifNode.InnerText = difList;
                trailDevNode.AppendChild(trailDevDifNode);

                rootNode.AppendChild(trailDevNode);

                return doc.InnerXml;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(5, "AcqMethodComparator::makeRCMethodXML", "#Exception: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "AcqMethodComparator::makeRCMethodXML");
            }
        }

        #endregion Private Methods

        #region IDisposable Members

        /// <summary>
        /// Releases the utility COM reference created by the constructor, then suppresses
        /// finalization so the finalizer does not call Dispose a second time.
        /// </summary>
        public void Dispose()
        {
            TraceMe.Entry(1, "AcqMethodComparator::Dispose");

            if (System.Runtime.InteropServices.Marshal.IsComObject(m_sysUtility))
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_sysUtility);

            GC.SuppressFinalize(this);
            TraceMe.Exit(1, "AcqMethodComparator::Dispose");
        }

        #endregion
    }
}
