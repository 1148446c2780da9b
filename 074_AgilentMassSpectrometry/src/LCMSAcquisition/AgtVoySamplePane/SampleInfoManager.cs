/*
 * Keeps the sample pane's column model: a dictionary of ColumnInfo entries keyed by name, backed
 * by three XML files in the customer home's appstore folder (sample fields, run-execution fields
 * and column visibility), plus a worklist document parsed from a string. Initialize seeds built-in
 * and device columns, then loads each file or creates it from those seeds. It reads custom column
 * definitions from configuration, then clears the dictionary and rebuilds it from the loaded XML,
 * so persisted files override the seeds. Callers then read and change columns through the
 * dictionary, and the Save methods copy its values into the XML documents before writing them.
 * Call Initialize before the other members, since most of them need the loaded documents or the
 * custom column list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.DravoVia;
using Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Text.RegularExpressions;
using System.Globalization;
using AgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.PelriBex;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
    /// Members share m_columnCollection and the XML caches directly. Dictionary lookups use the
    /// default ordinal, case-sensitive comparer, while every scan of the XML documents compares
    /// names ignoring case, so the two can disagree about whether a name exists.
    /// </summary>
    public class SampleInfoManager
    {
        /// <summary>
        /// Supplies the customer home, the schemas folder and the acquisition home paths used
        /// below.
        /// </summary>
        private AgtVoySystemHelper m_systemHelper;
        /// <summary>
        /// Built by FillCustomColumnInfoFromConfiguration and replaced on each call; it is null
        /// until Initialize reaches that step, and every CUSTOM code path reads it without a null
        /// check.
        /// </summary>
        private AgtVoyCustomColumnList m_customColList;

        #region private members

        /// <summary>
        /// SampleInfo.xml in memory: a SampleInfo root with one Field per column holding Name,
        /// DisplayName, Value, DataType, Units and FieldType. XmlResolver is null on all four
        /// documents, so external references in loaded XML are not resolved.
        /// </summary>
        private XmlDocument m_SampleCache = new XmlDocument() { XmlResolver = null };
        /// <summary>
        /// RunExecInfo.xml in memory: an ExecutionInfo root with one Name/Value Field per RUNEXEC
        /// column.
        /// </summary>
        private XmlDocument m_RunCache = new XmlDocument() { XmlResolver = null };
        /// <summary>
        /// ShowHideInfo.xml in memory: an ExecutionInfo root with one Name/Value Field per column,
        /// the Value being a bool string for visibility.
        /// </summary>
        private XmlDocument m_ShowHideCache = new XmlDocument() { XmlResolver = null };
        /// <summary>
        /// Filled only by LoadWorklistInfo and read only by GetColumnValue for
        /// InfoType.WorklistInfo.
        /// </summary>
        private XmlDocument m_WorklistDataCache = new XmlDocument() { XmlResolver = null };

        /// <summary>
        /// Keyed by the column's name in cache, which for CUSTOM and USER columns carries a random
        /// suffix. With the default comparer, 'Comment' and 'comment' would be two different keys.
        /// </summary>
        private Dictionary<string, ColumnInfo> m_columnCollection = new Dictionary<string, ColumnInfo>();
        /// <summary>
        /// Maps a custom column's name in cache back to the configured custom column name it was
        /// derived from.
        /// </summary>
        private Dictionary<string, string> m_customColumnMap = new Dictionary<string, string>();
        /// <summary>
        /// Names that GetHiddenColumns never reports, whatever their visibility.
        /// </summary>
        private List<string> m_commonColumnList = new List<string>();
        /// <summary>
        /// Matches CE_, one to six digits and a colon anywhere in a name, ignoring case:
        /// 'ce_42:Flow' matches, while 'CE_1234567:' does not, because seven digits come before the
        /// colon.
        /// </summary>
        private Regex m_CEColumnRegex = new Regex(@"CE_\d{1,6}:", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Base for the appstore files, the Data folder prefix of Data File and the [CustomerHome]
        /// token in custom column locations.
        /// </summary>
        private string m_customerHome;

        /// <summary>
        /// The three file paths are fixed by the constructor and never change afterwards.
        /// </summary>
        private string m_sampleInfoXmlPath;
        private string m_runExecInfoXmlPath;
        private string m_showHideInfoXmlPath;
        /// <summary>
        /// Set at the start of Initialize; used as the OperatorName default in
        /// InitializeColumnCollection and written by CreateAndLoadAppstoreRunExecInfoXML.
        /// </summary>
        private string m_loggedInUser;
        /// <summary>
        /// Tells which names are device-configured columns; Initialize() is called on it inside
        /// InitializeColumnCollection before its columns are read.
        /// </summary>
        private IDeviceColumnManager m_deviceColumnMgr;
        #endregion private members

        #region public interface

        /// <summary>
        /// Serializes the document as it stands; dictionary value changes reach it only through
        /// SaveSampleInfo, AddOrUpdateSampleInfoField or the rebuild in Initialize.
        /// </summary>
        public string SampleInfoXml { get { return m_SampleCache.InnerXml; } }
        /// <summary>
        /// Likewise, run values change in this document only when SaveRunExecInfo copies them from
        /// the dictionary.
        /// </summary>
        public string RunExecInfo { get { return m_RunCache.InnerXml; } }

        internal IDeviceColumnManager DeviceColumnMgr { get { return m_deviceColumnMgr ; } }

        /// <summary>
        /// Only computes paths and creates the device column manager; no file is read until
        /// Initialize. The nested Path.Combine places each file under appstore, e.g. &lt;customer
        /// home&gt;\appstore\SampleInfo.xml. Any exception is traced and rethrown.
        /// </summary>
        public SampleInfoManager(AgtVoySystemHelper systemHelper)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATACONSTRUCTOREVENT, "SampleInfoManager::SampleInfoManager");
                m_systemHelper = systemHelper;
                m_customerHome = m_systemHelper.GetCustomerHome();
                m_sampleInfoXmlPath = Path.Combine(m_customerHome, Path.Combine("appstore\\", "SampleInfo.xml"));
                m_runExecInfoXmlPath = Path.Combine(m_customerHome, Path.Combine("appstore\\", "RunExecInfo.xml"));
                m_showHideInfoXmlPath = Path.Combine(m_customerHome, Path.Combine("appstore\\", "ShowHideInfo.xml"));
                m_deviceColumnMgr = new DeviceColumnManager();
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATACONSTRUCTOREVENT, "SampleInfoManager::SampleInfoManager", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATACONSTRUCTOREVENT, "SampleInfoManager::SampleInfoManager");
            }
        }

        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        public void Initialize()
        {
            TraceMe.Entry(TraceData.TRACEDATAINITEVENT, "SampleInfoManager.Initialize");
            try
            {
                // Must be set before InitializeColumnCollection, which uses it as the OperatorName
                // default value.
                m_loggedInUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
                string appStoreFolder = Path.Combine(m_customerHome, "appstore\\");
                // The folder has to exist before any CreateAndLoad method opens its file there for
                // writing.
                AgtVoyUtilities.CreateDirectoryIfNotExist(appStoreFolder);

                // Seeds the defaults and device columns first, because each CreateAndLoad method
                // below writes its new file from this collection when the file is missing.
                InitializeColumnCollection();

                // Fills the list that GetHiddenColumns filters out.
                InitCommonColumnList();

                // Each file is loaded or created in its own try, and any exception is swallowed,
                // so Initialize goes on with whatever that cache holds; a cache with no root
                // element makes later steps that select it throw.
                try
                {
                    if (File.Exists(m_sampleInfoXmlPath))
                    {
                        m_SampleCache.Load(m_sampleInfoXmlPath);
                    }
                    else
                    {
                        CreateAndLoadAppstoreSampleInfoXML();
                    }
                }
                catch { }

                try
                {
                    if (File.Exists(m_runExecInfoXmlPath))
                    {
                        m_RunCache.Load(m_runExecInfoXmlPath);
                    }
                    else
                    {
                        CreateAndLoadAppstoreRunExecInfoXML();
                    }
                }
                catch { }

                // The show/hide document is loaded before AddStudyColumnsIfNotPresent, because any
                // field it adds gets its visibility entry cloned from this document's first Field.
                try
                {
                    if (File.Exists(m_showHideInfoXmlPath))
                    {
                        m_ShowHideCache.Load(m_showHideInfoXmlPath);
                    }
                    else
                    {
                        CreateAndLoadShowHideInfoXML();
                    }
                }
                catch { }

                // Runs before the clear and before custom columns are read. It passes only SYSTEM
                // columns, so m_customColList is never touched, and it ensures the sample document
                // has a Field for each study column.
                AddStudyColumnsIfNotPresent();

                // Discards the seeded entries so the dictionary is rebuilt from the files just
                // loaded; a saved visibility, value or type thus overrides the seeds in
                // InitializeColumnCollection.
                m_columnCollection.Clear();
                // Must come before FillSampleInfoInDataStore, which reads m_customColList to map
                // CUSTOM fields.
                FillCustomColumnInfoFromConfiguration();
                FillSampleInfoInDataStore();
                // Runs last and only adds names that the sample document did not already supply.
                FillRunExecInfoInDataStore();
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINITEXCEPTION, "SampleInfoManager.Initialize", ee);
                throw ;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINITEVENT, "SampleInfoManager.Initialize");
            }
        }

        /// <summary>
        /// Replaces the worklist document with the parsed string. Malformed XML throws from
        /// LoadXml, and that exception is traced and rethrown to the caller.
        /// </summary>
        public void LoadWorklistInfo(string worklistInfo)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAWORKLISTPARSEEVENT, "SampleInfoManager::LoadWorklistInfo");
                m_WorklistDataCache.LoadXml(worklistInfo);
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATAWORKLISTPARSEEVENT, "SampleInfoManager::LoadWorklistInfo", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAWORKLISTPARSEEVENT, "SampleInfoManager::LoadWorklistInfo");
            }
        }

        /// <summary>
        /// Two sources: for WorklistInfo, the worklist document is scanned, and for every other
        /// InfoType the dictionary is read by exact key. Nothing found gives the empty string, and
        /// so does any exception, which is traced instead of rethrown.
        /// </summary>
        public string GetColumnValue(InfoType typeInfo, string colName)
        {
            string retVal = string.Empty;
            XmlNodeList columnNodeList;
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAPASTEVENT, "SampleInfoManager::GetColumnValue");
                retVal = string.Empty;
                if (typeInfo == InfoType.WorklistInfo)
                {
                    // Selects Field elements at any depth and returns the Value of the first one
                    // whose Name matches ignoring case. A Field without a Name or Value child
                    // throws here, so the catch returns empty.
                    columnNodeList = m_WorklistDataCache.SelectNodes("//Field");
                    foreach (XmlNode node in columnNodeList)
                    {
                        XmlNode colName_node = node.SelectSingleNode("Name");
                        XmlNode colValue_node = node.SelectSingleNode("Value");
                        if (string.Equals(colName_node.InnerText, colName, StringComparison.OrdinalIgnoreCase))
                        {
                            retVal = colValue_node.InnerText;
                            break;
                        }
                    }
                }
                else
                {
                    // Every non-worklist InfoType reads the same dictionary; this lookup is
                    // case-sensitive, unlike the worklist scan above.
                    if (m_columnCollection.ContainsKey(colName))
                    {
                        retVal = m_columnCollection[colName].Value;
                    }
                }
                return retVal;
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEEXCEPTION, "SampleInfoManager::GetColumnValue", "Exception:-" + ee.ToString());
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAPASTEVENT, "SampleInfoManager::GetColumnValue");
            }
        }

        /// <summary>
        /// Serves both new and known columns. A column counts as present when any Name element
        /// anywhere in the sample document matches colName ignoring case. A present column only
        /// gets its value replaced. An absent one gets a complete Field, a show/hide entry and a
        /// dictionary entry, whose key can differ from colName for CUSTOM and USER types.
        /// </summary>
        public void AddOrUpdateSampleInfoField(string colName, string colValue, string colType, string colDataType, bool visible)
        {
            TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager.AddOrUpdateSampleInfoField");
            try
            {
                bool columnAlreadyPresent = false;
                XmlNodeList sampleInfoFieldNodeList = m_SampleCache.SelectNodes("//Name");
                foreach (XmlNode sampleFieldNameNode in sampleInfoFieldNodeList)
                {
                    if (string.Equals(sampleFieldNameNode.InnerText, colName, StringComparison.OrdinalIgnoreCase))
                    {
                        columnAlreadyPresent = true;
                        break;
                    }
                }

                // Always overwrite device column values set by the operator. If this is RunOnce (still a sequence column) then the
                // value should be "ignored" too. The incoming value for these columns is "AsMethod".
                bool isDeviceColumn = m_deviceColumnMgr.IsConfiguredColumn(colName); // Fast! No need to trap exception
                // For device columns, an empty value may be replaced by the As Method default
                // through GetSampleExtensionsColumnValue; every other column keeps colValue
                // exactly as given.
                string colValueInCache = colValue;
                if (isDeviceColumn)
                {
                    colValueInCache = GetSampleExtensionsColumnValue(colName, colValueInCache);
                }

                // GUI changes - Self-Documenting. Show All In 1
                XmlNode sampleInfonode = m_SampleCache.SelectSingleNode("SampleInfo");

                if (columnAlreadyPresent)
                {
                    // Only direct Field children of the root are matched, and stored names are
                    // trimmed before comparing, so a stored ' Comment ' matches 'Comment'.
                    XmlNodeList fieldNodeList = sampleInfonode.SelectNodes("Field");   //GUI changes - Self-Documenting. Show All In 1
                    foreach (XmlNode fieldNode in fieldNodeList)
                    {
                        XmlNode fieldNameNode = fieldNode.SelectSingleNode("Name");
                        string columnName = fieldNameNode.InnerText.Trim();
                        if (string.Equals(colName, columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            XmlNode fieldValueNode = fieldNode.SelectSingleNode("Value");
                            fieldValueNode.InnerText = colValueInCache;
                            break;
                        }
                    }
                    // The dictionary key is colName with the caller's casing, even though the XML
                    // match above ignored case.
                    if (m_columnCollection.ContainsKey(colName))
                    {
                        m_columnCollection[colName].Value = colValueInCache;
                    }
                    else
                    {
                        m_columnCollection.Add(colName, new ColumnInfo(colName, visible, colValueInCache, colType, colDataType));
                    }

                }
                else
                {
                    // Attached to the root before its children are built. The child order written
                    // below is the layout that FillSampleInfoInDataStore and UpdateSampleInfoCache
                    // read back by element name.
                    XmlNode fieldNode = m_SampleCache.CreateElement("Field");
                    sampleInfonode.AppendChild(fieldNode);
                    XmlNode fieldNameNode = m_SampleCache.CreateNode(XmlNodeType.Element, "Name", null);
                    string nameInCache = colName;
                    string displayName = colName;

                    // Stays null except for the Column type, where it links the new ColumnInfo to
                    // the configured device column.
                    IWorklistColumn deviceColumn = null;

                    switch (colType)
                    {
                        case TypeDeviceColumn.SYSTEM:
                            nameInCache = colName;
                            break;
                        case TypeDeviceColumn.Column:
                            nameInCache = colName;
                            // An unknown device column keeps colName as its display name.
                            deviceColumn = m_deviceColumnMgr.GetColumn(nameInCache); // Fast! No need to trap exception
                            displayName = deviceColumn != null ? deviceColumn.DisplayName : colName;
                            break;
                        case TypeDeviceColumn.CUSTOM:
                            // Becomes the first configured custom column whose name prefixes
                            // colName, plus a random suffix; when none matches, the name in cache
                            // is the empty string.
                            nameInCache = GetCustomColumName(colName);
                            break;
                        case TypeDeviceColumn.USER:
                            // Also suffixed, so the presence check above, which compares stored
                            // names against colName, does not find an earlier field added under
                            // the same colName.
                            nameInCache = colName + AgtVoyUtilities.GetRandom();
                            break;
                        default:
                            // Fallback to SYSTEM on error
                            // This should never happen
                            nameInCache = colName;
                            break;
                    }
                    fieldNameNode.InnerText = nameInCache;
                    fieldNode.AppendChild(fieldNameNode);

                    XmlNode displayNameNode = m_SampleCache.CreateNode(XmlNodeType.Element, "DisplayName", null);
                    displayNameNode.InnerText = displayName;
                    fieldNode.AppendChild(displayNameNode);

                    XmlNode valueNode = m_SampleCache.CreateNode(XmlNodeType.Element, "Value", null);
                    valueNode.InnerText = colValue;
                    fieldNode.AppendChild(valueNode);

                    XmlNode dataTypeNode = m_SampleCache.CreateNode(XmlNodeType.Element, "DataType", null);
                    dataTypeNode.InnerText = colDataType;
                    fieldNode.AppendChild(dataTypeNode);

                    XmlNode unitsNode = m_SampleCache.CreateNode(XmlNodeType.Element, "Units", null);
                    unitsNode.InnerText = string.Empty;
                    fieldNode.AppendChild(unitsNode);

                    XmlNode fieldTypeNode = m_SampleCache.CreateNode(XmlNodeType.Element, "FieldType", null);
                    fieldTypeNode.InnerText = colType;
                    fieldNode.AppendChild(fieldTypeNode);

                    // Adds a visibility entry only when the show/hide document already has a Field
                    // to clone.
                    AddColumnInShowHideXml(nameInCache, visible);

                    // The key here is nameInCache, so later lookups of CUSTOM or USER columns must
                    // use the suffixed name, not colName.
                    if (m_columnCollection.ContainsKey(nameInCache))
                    {
                        m_columnCollection[nameInCache].Value = colValueInCache;
                    }
                    else
                    {
                        var columnInfo = new ColumnInfo(nameInCache, visible, colValueInCache, colType, colDataType);
                        columnInfo.WorklistColumn = deviceColumn;
                        columnInfo .SetDisplayName( displayName);
                        m_columnCollection.Add(nameInCache, columnInfo);
                    }
                    // Only CUSTOM columns are mapped. A prefix search like the one in
                    // GetCustomColumName runs again on nameInCache, stopping at the first
                    // configured column in list order.
                    if (!String.IsNullOrEmpty(colType) && colType.Equals(TypeDeviceColumn.CUSTOM, StringComparison.OrdinalIgnoreCase))
                    {

                        int colCount = m_customColList.CustomColumnCount;
                        for (int j = 0; j < colCount; j++)
                        {
                            AgtVoyCustomColumn cCol = m_customColList.GetCustomColumn(null, j);
                            if (nameInCache.StartsWith(cCol.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                // The map is keyed by the name in cache, the column's key that
                                // the grid and GetHiddenColumns hand to GetCustomColumnName, as in
                                // FillSampleInfoInDataStore.
                                m_customColumnMap[nameInCache] = cCol.Name;
                                break;
                            }
                        }
                    }

                }
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.AddOrUpdateSampleInfoField", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager::AddOrUpdateSampleInfoField");
            }
        }

        /// <summary>
        /// Changes only the dictionary; the file reflects this after SaveShowHideInfo. Names not in
        /// the dictionary, including differently cased ones, are ignored.
        /// </summary>
        public void AddUpdateShowHideStatus(string columnName, bool showHideStatus)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAUPDATEEVENT, "SampleInfoManager::AddUpdateShowHideStatus");
                if (m_columnCollection.ContainsKey(columnName))
                {
                    m_columnCollection[columnName].Visible = showHideStatus;
                }
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATAUPDATEEVENT, "SampleInfoManager::AddUpdateShowHideStatus", "Exception:-" + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAUPDATEEVENT, "SampleInfoManager::AddUpdateShowHideStatus");
            }
        }

        /// <summary>
        /// Copies dictionary values into the run fields the document already has, then writes the
        /// file; no fields are added or removed. A write failure is traced and rethrown.
        /// </summary>
        public void SaveRunExecInfo()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveRunExecInfo");
                UpdateRunExecInfoCache();
                m_RunCache.Save(m_runExecInfoXmlPath);
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveRunExecInfo", "Exception:-" + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveRunExecInfo");
            }
        }

        /// <summary>
        /// Unlike the other saves, this first rebuilds the whole show/hide document from the
        /// dictionary, so each current column gets an entry and deleted columns vanish from the
        /// file.
        /// </summary>
        public void SaveShowHideInfo()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveShowHideInfo");
                UpdateShowHideInfoCache();
                m_ShowHideCache.Save(m_showHideInfoXmlPath);
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveShowHideInfo", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager::SaveShowHideInfo");
            }
        }

        /// <summary>
        /// Refreshes only the values of fields already in the document. The set of fields changes
        /// only through AddOrUpdateSampleInfoField, DeleteSampleInfoColumn and
        /// FillSampleInfoInDataStore.
        /// </summary>
        public void SaveSampleInfo()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager.SaveSampleInfo");
                UpdateSampleInfoCache();
                m_SampleCache.Save(m_sampleInfoXmlPath);
            }
            catch (Exception ee )
            {
                TraceMe.TraceException(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager.SaveSampleInfo", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATASAVEEVENT, "SampleInfoManager.SaveSampleInfo");
            }
        }

        /// <summary>
        /// Names are matched case-sensitively and unknown ones are ignored without error. For
        /// non-device columns colValue is stored unchanged, null included.
        /// </summary>
        public void UpdateColumnValue(string colName, string colValue)
        {
            TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager.UpdateColumnValue");
            try
            {
                if (m_columnCollection.ContainsKey(colName))
                {
                    // Sometimes we get incoming column value as empty and sometimes "As Method".
                    // Store those all as empty string in cache
                    if( m_deviceColumnMgr.IsConfiguredColumn(colName))
                    {
                        // Trimming first means padded input and null both reach the comparison
                        // normalized, so a padded As Method value, in any letter case, is stored
                        // as the empty string.
                        string safeColValue = (colValue ?? string.Empty).Trim();
                        m_columnCollection[colName].Value = string.Equals(safeColValue, Resources.DefaultValue_AsMethod, StringComparison.OrdinalIgnoreCase) ? string.Empty : safeColValue;
                    }
                    else
                    {
                        m_columnCollection[colName].Value = colValue;
                    }
                }
            }
            catch( Exception ee )
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.UpdateColumnValue", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.UpdateColumnValue");
            }
        }

        /// <summary>
        /// SYSTEM, device (Column) and RUNEXEC columns are only hidden and stay in both files.
        /// Every other type is removed from the dictionary, the sample document and the show/hide
        /// document.
        /// </summary>
        public void DeleteSampleInfoColumn(string columnName)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager.DeleteSampleInfoColumn");
                // A name missing from the dictionary has an empty field type, falls into the
                // removal branch and throws KeyNotFoundException there, which is traced and
                // rethrown.
                if (string.Equals(GetColumnFieldType(columnName), TypeDeviceColumn.SYSTEM, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(GetColumnFieldType(columnName), TypeDeviceColumn.Column, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(GetColumnFieldType(columnName), TypeDeviceColumn.RUNEXEC, StringComparison.OrdinalIgnoreCase))
                {
                    m_columnCollection[columnName].Visible = false;
                }
                else
                {
                    m_columnCollection[columnName].Visible = false;
                    m_columnCollection.Remove(columnName);
                    // Only the first Field whose Name matches ignoring case is removed, along with
                    // its show/hide entry.
                    XmlNodeList fieldNodeList = m_SampleCache.SelectNodes("//Field");
                    foreach (XmlNode fieldNode in fieldNodeList)
                    {
                        XmlNode fieldNameNode = fieldNode.SelectSingleNode("Name");
                        if (string.Equals(fieldNameNode.InnerText, columnName, StringComparison.OrdinalIgnoreCase))
                        {
                            fieldNode.ParentNode.RemoveChild(fieldNode);
                            RemoveColumnFromShowHideXml(columnName);
                            break;
                        }
                    }
                }
            }
            catch( Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.DeleteSampleInfoColumn", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager.DeleteSampleInfoColumn");
            }
        }

        /// <summary>
        /// Returns the empty string for a name the dictionary does not hold, rather than throwing.
        /// </summary>
        public string GetColumnFieldType(string columnName)
        {
            TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetColumnFieldType");
            try
            {
                string retVal = string.Empty;
                if (m_columnCollection.ContainsKey(columnName))
                {
                    retVal = m_columnCollection[columnName].FieldType;
                }
                return retVal;
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetColumnFieldType", "Exception:-" + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetColumnFieldType");
            }
        }

        /// <summary>
        /// Also empty for an unknown name; the values set by this class are '8' unless a caller or
        /// a loaded file supplies another.
        /// </summary>
        public string GetColumnDataType(string columnName)
        {
            TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetColumnDataType");
            try
            {
                string retVal = string.Empty;
                if (m_columnCollection.ContainsKey(columnName))
                {
                    retVal = m_columnCollection[columnName].DataType;
                }
                return retVal;
            }
            catch(Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAGETINFOEXCEPTION, "SampleInfoManager.GetColumnDataType", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetColumnDataType");
            }
        }

        /// <summary>
        /// Checks only the dictionary, with exact case; AddOrUpdateSampleInfoField decides presence
        /// from the sample document instead, ignoring case.
        /// </summary>
        public bool IsColumnAlreadyPresent(string colName)
        {
            TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager::IsColumnAlreadyPresent");
            TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager::IsColumnAlreadyPresent");
            return m_columnCollection.ContainsKey (colName);
        }

        /// <summary>
        /// Returns a snapshot array of keys, unaffected by later changes to the dictionary.
        /// </summary>
        public string[] GetColumnCollection()
        {
            TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetColumnCollection");
            TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetColumnCollection"); 
            return m_columnCollection.Keys.ToArray();
        }

        /// <summary>
        /// Despite the local's name, this gathers hidden columns: keys outside the common list
        /// whose Visible is false. For example, 'Sample Name' is never returned even when its
        /// Visible is false.
        /// </summary>
        public string[] GetHiddenColumns()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetHiddenColumns");
                List<string> visibleList = new List<string>();
                foreach (string key in m_columnCollection.Keys)
                {
                    if (!m_commonColumnList.Contains(key))
                    {
                        if (!m_columnCollection[key].Visible)
                        {
                            visibleList.Add(key);
                        }
                    }
                }
                return visibleList.ToArray();
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAGETINFOEXCEPTION, "SampleInfoManager.GetHiddenColumns", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetHiddenColumns");
            }
        }

        /// <summary>
        /// Maps a name in cache back to its configured custom column name.
        /// </summary>
        public string GetCustomColumnName(string displayName)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetCustomColumnName");
                string retVal = string.Empty;
                // TryGetValue always overwrites the out variable, so an unknown name returns null,
                // not the empty string it started with.
                m_customColumnMap.TryGetValue(displayName, out retVal);
                return retVal;
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAGETINFOEXCEPTION, "SampleInfoManager.GetCustomColumnName", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetCustomColumnName");
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the list through it.
        /// </summary>
        public string[] GetCommonColumns()
        {
            TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetCommonColumns");
            TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetCommonColumns");
            return m_commonColumnList.ToArray();
        }

        /// <summary>
        /// Returns the live list, not a copy; it is null before Initialize has read the
        /// configuration.
        /// </summary>
        public AgtVoyCustomColumnList GetCustomColumnList()
        {
            TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetCustomColumnList");
            TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager::GetCustomColumnList");
            return m_customColList;
        }

        /// <summary>
        /// Returns the column's Visible flag, and false for a name the dictionary does not hold.
        /// </summary>
        public bool GetShowHideStatus(string columnName)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetShowHideStatus");
                bool isHidden = false;
                if (m_columnCollection.ContainsKey(columnName))
                {
                    isHidden = m_columnCollection[columnName].Visible;
                }
                return isHidden;
            }
            catch( Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAGETINFOEXCEPTION, "SampleInfoManager.GetShowHideStatus", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAGETINFOEVENT, "SampleInfoManager.GetShowHideStatus");
            }
        }

        /// <summary>
        /// Gets the internal representation of a sample column.
        /// </summary>
        /// <param name="columnName">The exact name in cache of the column</param>
        /// <returns>A <see cref="ColumnInfo"/> instance with information about the column, or <c>null</c> if the column is not found.</returns>
        public ColumnInfo GetColumn(string columnName)
        {
            ColumnInfo columnInfo;
            // A miss is only traced as a warning, not thrown.
            if (!m_columnCollection.TryGetValue(columnName, out columnInfo))
            {
                TraceMe.TraceWarning(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.GetColumn", "Column '{0}' not found.", columnName);
            }
            return columnInfo;
        }

        /// <summary>
        /// Re-applies persisted state to existing dictionary entries without adding or removing
        /// any: visibility from the show/hide document and, for non-device columns, display names
        /// from the sample document. Names match ignoring case, so differently cased keys can all
        /// pick up the same field's state.
        /// </summary>
        internal void SyncColumnInfoFromXml()
        {
            // Empty fallback elements take the place of missing Name or Value children, so
            // InnerText is never read from null; entries whose name comes out empty are then
            // dropped.
            var defaultNameNode = m_ShowHideCache.CreateElement("Name");
            var defaultValueNode = m_ShowHideCache.CreateElement("Value");
            var allExceptNullNodes = (from XmlNode node in m_ShowHideCache.DocumentElement.ChildNodes
                                      select new
                                      {
                                          displayNode = node,
                                          ColVisiblilityState =
                                          new
                                          {
                                              ColumnName = (node.SelectSingleNode("Name") ?? defaultNameNode).InnerText,
                                              Value = (node.SelectSingleNode("Value") ?? defaultValueNode).InnerText
                                          }
                                      }
                ).Where(p => !string.IsNullOrEmpty(p.ColVisiblilityState.ColumnName)).Select(p => p.ColVisiblilityState).ToArray();
            // Entries with a null ColumnInfo are skipped. A missing match, or a value that
            // bool.TryParse rejects, leaves Visible as it was; 'true' and 'False' both parse, in
            // any case.
            foreach (var col in m_columnCollection)
            {
                if (col.Value != null)
                {
                    var matchFound = allExceptNullNodes.FirstOrDefault(p => string.Equals(p.ColumnName, col.Key, StringComparison.OrdinalIgnoreCase));
                    bool result;
                    if (matchFound != null && bool.TryParse(matchFound.Value, out result))

                        col.Value.Visible = result;
                }
            }

            // Enumerating the root element walks its child nodes; a missing DisplayName or Value
            // also falls back to an empty element, so its text reads as empty.
            var fields = (from XmlNode n in m_SampleCache.DocumentElement
                          select
                               new
                               {
                                   displayNode = n,
                                   ColInfoPersisted = new
                                   {
                                       Name = (n.SelectSingleNode("Name") ?? defaultNameNode).InnerText,
                                       DisplayName = (n.SelectSingleNode("DisplayName") ?? defaultNameNode).InnerText,
                                       Value = (n.SelectSingleNode("Value") ?? defaultNameNode).InnerText
                                   }
                               }).Where(p => !string.IsNullOrEmpty(p.ColInfoPersisted.Name)).Select(p => p.ColInfoPersisted).ToArray();
            // Pairs each dictionary entry with every sample field of the same name, ignoring case,
            // by a nested scan, so the cost grows with columns times fields.
            var result1 = (from ci in m_columnCollection
                           from f in fields
                           where string.Equals(ci.Key, f.Name, StringComparison.OrdinalIgnoreCase)
                           select new { ColumnInfo = ci, FieldInfo = f }).ToArray();

            //GUI changes - Self-Documenting. Show All In 1
            foreach (var combo in result1)
            {
                // Self-Documenting - In case of Device Columns DisplayName should always be in sync with name in Acquisition method
                // Hence no need of assigning what all is saved in SampleInfo xml file if its a device column.
                if (!m_deviceColumnMgr.IsConfiguredColumn(combo.ColumnInfo.Key))
                {
                    combo.ColumnInfo.Value.SetDisplayName(combo.FieldInfo.DisplayName);
                }
            }
        }

        /// <summary>
        /// Used for device columns before caching. An empty value for a CE column that is not a
        /// user column becomes Resources.DefaultValue_AsMethod. Every other value comes back
        /// trimmed, and null comes back as the empty string.
        /// </summary>
        public string GetSampleExtensionsColumnValue(string columnName, string columnValue)
        {
            var traceToken = "SampleInfoManager.GetSampleExtensionsColumnValue";
            TraceMe.Entry(TraceData.TRACEDATAPASTEEVENT, traceToken);
            try
            {
                bool isUserColumn;

                string colValueInCache = (columnValue ?? string.Empty).Trim();
                // The && chain calls IsCEDeviceColumn only for empty values, so non-empty values
                // never reach the regex.
                if (string.IsNullOrEmpty(colValueInCache) && IsCEDeviceColumn(columnName, out isUserColumn) && !isUserColumn)
                {
                    colValueInCache = Resources.DefaultValue_AsMethod;
                }
                return colValueInCache;
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAPASTEEXCEPTION, traceToken , ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAPASTEEVENT , traceToken);
            }
        }

        /// <summary>
        /// isUserColumn is true when the upper-invariant name contains TypeDeviceColumn.USER, and
        /// it is set whether or not the CE pattern matches. A null columnName makes IsMatch throw.
        /// </summary>
        internal bool IsCEDeviceColumn(string columnName, out bool isUserColumn)
        {
            bool isCE = m_CEColumnRegex.IsMatch(columnName); // Fast regex match. Internally  Regex caches patterns
            isUserColumn = columnName.ToUpper(CultureInfo.InvariantCulture).Contains(TypeDeviceColumn.USER);
            return isCE;
        }

        #endregion public interface

        #region private methods

        /// <summary>
        /// Passes the three study columns through AddOrUpdateSampleInfoField as hidden SYSTEM text
        /// columns. A sample document that lacks any of them gets a Field and a show/hide entry for
        /// it; for one that has them, their value is set to the empty string passed here.
        /// </summary>
        private void AddStudyColumnsIfNotPresent()
        {
            var traceToken = "SampleInfoManager.AddStudyColumnsIfNotPresent";
            TraceMe.Entry(TraceDataLevel.TRACEDATA_L3, traceToken);
            try
            {
                //Study Fields
                AddOrUpdateSampleInfoField("Level Name", string.Empty, TypeDeviceColumn.SYSTEM, "8", false);
                AddOrUpdateSampleInfoField("Info.", string.Empty, TypeDeviceColumn.SYSTEM, "8", false);
                AddOrUpdateSampleInfoField("Sample Group", string.Empty, TypeDeviceColumn.SYSTEM, "8", false);
            }
            catch( Exception ee )
            {
                TraceMe.TraceException(TraceDataLevel.TRACEDATA_L3, traceToken, ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceDataLevel.TRACEDATA_L3, traceToken);
            }
        }

        /// <summary>
        /// Writes a new show/hide file with one Field per dictionary entry, then loads it into the
        /// cache. No XML declaration is written, and the writer replaces any file at that path.
        /// </summary>
        private void CreateAndLoadShowHideInfoXML()
        {

            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.CreateAndLoadShowHideInfoXML");
                // The writer is closed before the Load below, which reads the same file back into
                // the cache.
                XmlTextWriter xWriter = new XmlTextWriter(m_showHideInfoXmlPath, System.Text.Encoding.UTF8);
                xWriter.WriteStartElement("ExecutionInfo");

                foreach (string colName in m_columnCollection.Keys)
                {
                    xWriter.WriteStartElement("Field");
                    xWriter.WriteElementString("Name",m_columnCollection[colName].Key);
                    xWriter.WriteElementString("Value",m_columnCollection[colName].Visible.ToString());
                    xWriter.WriteEndElement();
                }

                xWriter.WriteEndElement();
                xWriter.Flush();
                xWriter.Close();

                m_ShowHideCache.Load(m_showHideInfoXmlPath);
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATA_L1EXCEPTION, "SampleInfoManager.CreateAndLoadShowHideInfoXML", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.CreateAndLoadShowHideInfoXML");
            }

        }

        /// <summary>
        /// Writes a new run file with only the RUNEXEC entries, then loads it; OperatorName takes
        /// the logged-in user and the other entries take their seeded values.
        /// </summary>
        private void CreateAndLoadAppstoreRunExecInfoXML()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreRunExecInfoXML");
                XmlTextWriter xWriter = new XmlTextWriter(m_runExecInfoXmlPath, System.Text.Encoding.UTF8);
                xWriter.WriteStartElement("ExecutionInfo");

                foreach (string colName in m_columnCollection.Keys)
                {
                    if (string.Equals(m_columnCollection[colName].FieldType, "RUNEXEC", StringComparison.OrdinalIgnoreCase))
                    {
                        xWriter.WriteStartElement("Field");
                        xWriter.WriteElementString("Name", m_columnCollection[colName].Key);

                        // Exact, case-sensitive comparison with the key.
                        if (m_columnCollection[colName].Key == "OperatorName")
                        {
                            xWriter.WriteElementString("Value", m_loggedInUser);
                        }
                        else
                        {
                            xWriter.WriteElementString("Value", m_columnCollection[colName].Value);
                        }
                        xWriter.WriteEndElement();
                    }
                }

                xWriter.WriteEndElement();
                xWriter.Flush();
                xWriter.Close();

                m_RunCache.Load(m_runExecInfoXmlPath);
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreRunExecInfoXML", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreRunExecInfoXML");
            }
        }

        /// <summary>
        /// Writes a new sample file with SYSTEM and device (Column) entries only, since RUNEXEC
        /// ones go to the run file, then loads it into the cache.
        /// </summary>
        private void CreateAndLoadAppstoreSampleInfoXML()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreSampleInfoXML");
                XmlTextWriter xWriter = new XmlTextWriter(m_sampleInfoXmlPath, System.Text.Encoding.UTF8);
                xWriter.WriteStartElement("SampleInfo");

                foreach (KeyValuePair<string, ColumnInfo> sampleColumn in m_columnCollection)
                {
                    if (string.Equals(sampleColumn.Value.FieldType, TypeDeviceColumn.SYSTEM, StringComparison.OrdinalIgnoreCase) || string.Equals(sampleColumn.Value.FieldType, TypeDeviceColumn.Column, StringComparison.OrdinalIgnoreCase))
                    {
                        xWriter.WriteStartElement("Field");
                        xWriter.WriteElementString("Name", sampleColumn.Key);
                        xWriter.WriteElementString("DisplayName", sampleColumn.Value.DisplayName);
                        string columnValue = sampleColumn.Value.Value;

                        // Data File is stored as a full path: the seeded 'Sample.d' becomes
                        // <customer home>\Data\Sample.d.
                        if (sampleColumn.Key == "Data File")
                        {
                            columnValue = Path.Combine(Path.Combine(m_customerHome, "Data\\"), sampleColumn.Value.Value);
                        }
                        xWriter.WriteElementString("Value", columnValue);
                        // DataType is '8' for every field written here, and Units is empty.
                        xWriter.WriteElementString("DataType", "8");
                        xWriter.WriteElementString("Units", string.Empty);
                        xWriter.WriteElementString("FieldType", sampleColumn.Value.FieldType);
                        xWriter.WriteEndElement();
                    }
                }

                xWriter.WriteEndElement();
                xWriter.Flush();
                xWriter.Close();

                m_SampleCache.Load(m_sampleInfoXmlPath);
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreSampleInfoXML", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::CreateAndLoadAppstoreSampleInfoXML");
            }
        }

        /// <summary>
        /// Seeds the built-in sample and run-execution columns and every configured device column.
        /// The OperatorName entry reads m_loggedInUser, so Initialize sets that first.
        /// Dictionary.Add throws on a duplicate key, so the collection must be empty on entry, and
        /// no device column name may repeat a built-in name; such an exception is traced and
        /// rethrown.
        /// </summary>
        private void InitializeColumnCollection()
        {
            TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitializeColumnCollection");
            try
            {
                // Arguments are name, visibility, default value, field type and data type. Only
                // Sample ID, Override DA Method, Method Type and Equilib Time (min) start with
                // visibility true.
                m_columnCollection.Add("Sample ID", new ColumnInfo("Sample ID", true, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Sample Name", new ColumnInfo("Sample Name", false, "Sample1", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Rack Code", new ColumnInfo("Rack Code", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Rack Position", new ColumnInfo("Rack Position", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Plate Code", new ColumnInfo("Plate Code", false, "PlateOrVial", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Plate Position", new ColumnInfo("Plate Position", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Sample Position", new ColumnInfo("Sample Position", false, "Vial1", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Method", new ColumnInfo("Method", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Override DA Method", new ColumnInfo("Override DA Method", true, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Data File", new ColumnInfo("Data File", false, "Sample.d", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Sample Type", new ColumnInfo("Sample Type", false, "Sample", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Method Type", new ColumnInfo("Method Type", true, "Acquisition Only", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Balance Override", new ColumnInfo("Balance Override", false, "No Override", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Inj Vol (µl)", new ColumnInfo("Inj Vol (µl)", false, "-1", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Equilib Time (min)", new ColumnInfo("Equilib Time (min)", true, "0", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Dilution", new ColumnInfo("Dilution", false, "1", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Wt/Vol", new ColumnInfo("Wt/Vol", false, "0", TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Comment", new ColumnInfo("Comment", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Barcode", new ColumnInfo("Barcode", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Level Name", new ColumnInfo("Level Name", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Sample Group", new ColumnInfo("Sample Group", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));
                m_columnCollection.Add("Info.", new ColumnInfo("Info.", false, string.Empty, TypeDeviceColumn.SYSTEM, "8"));

                //RunExec Fields
                m_columnCollection.Add("OperatorName", new ColumnInfo("OperatorName", false, m_loggedInUser, TypeDeviceColumn.RUNEXEC, "8"));
                // Run-execution entries carry the RUNEXEC field type, which routes them to the run
                // file rather than the sample file.
                m_columnCollection.Add("RunType", new ColumnInfo("RunType", false, "0", TypeDeviceColumn.RUNEXEC, "8"));
                m_columnCollection.Add("ReadyTimeOut", new ColumnInfo("ReadyTimeOut", false, "2", TypeDeviceColumn.RUNEXEC, "8"));
                m_columnCollection.Add("AutoIncr", new ColumnInfo("AutoIncr", false, "true", TypeDeviceColumn.RUNEXEC, "8"));
                m_columnCollection.Add("OverWriteDataFile", new ColumnInfo("OverWriteDataFile", false, "true", TypeDeviceColumn.RUNEXEC, "8"));

                // Self-Documenting. Now all columns that can be part of method will be persisted as a part of sampleInfo.xml
                // They will not be just colName, colValue pairs , but also will have display Name, datatype, visbible.

                m_deviceColumnMgr.Initialize();
                // Each reported device column becomes a hidden Column-type entry seeded with the
                // column's default value, and its WorklistColumn links back to the device column.
                var deviceColumns = m_deviceColumnMgr.GetColumns();
                if (deviceColumns != null && deviceColumns.Length > 0)
                {
                    foreach (var col in deviceColumns)
                    {
                        m_columnCollection.Add(col.Name, new ColumnInfo(col.Name, false, col.DefaultDataValue, TypeDeviceColumn.Column, "8") { WorklistColumn = col });
                    }
                }

            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitializeColumnCollection", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitializeColumnCollection");
            }
        }

        
        /// <summary>
        /// Rebuilds the show/hide document in place from the dictionary, in dictionary enumeration
        /// order.
        /// </summary>
        private void UpdateShowHideInfoCache()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager.UpdateShowHideInfoCache");
                XmlNodeList fieldNodeList = m_ShowHideCache.SelectNodes("//Field");
                // RemoveAll clears the root's children and attributes, then one Field per entry is
                // written. Visible is formatted invariantly as 'True' or 'False', which
                // bool.TryParse and Convert.ToBoolean both read back.
                m_ShowHideCache.DocumentElement.RemoveAll();
                foreach (KeyValuePair<string, ColumnInfo> sampleColumn in m_columnCollection)
                {
                    XmlNode showHideNode = m_ShowHideCache.CreateElement("Field");
                    XmlNode showHideNameNode = m_ShowHideCache.CreateElement("Name");
                    XmlNode showHideValueNode = m_ShowHideCache.CreateElement("Value");
                    m_ShowHideCache.DocumentElement.AppendChild(showHideNode);
                    showHideNode.AppendChild(showHideNameNode);
                    showHideNode.AppendChild(showHideValueNode);
                    showHideNameNode.InnerText = sampleColumn.Key;
                    showHideValueNode.InnerText = sampleColumn.Value.Visible.ToString(CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.UpdateShowHideInfoCache", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.UpdateShowHideInfoCache");
            }
        }

        /// <summary>
        /// Writes the dictionary value into each Field whose trimmed Name is an exact key; fields
        /// with other names keep their stored value. Exceptions propagate to SaveSampleInfo.
        /// </summary>
        private void UpdateSampleInfoCache()
        {
            XmlNodeList fieldNodeList = m_SampleCache.SelectNodes("//Field");
            foreach (XmlNode fieldNode in fieldNodeList)
            {
                XmlNode fieldNameNode = fieldNode.SelectSingleNode("Name");
                XmlNode fieldValueNode = fieldNode.SelectSingleNode("Value");
                string colName = fieldNameNode.InnerText.Trim();
                if (m_columnCollection.ContainsKey(colName))
                {
                    fieldValueNode.InnerText = m_columnCollection[colName].Value;
                }
            }
        }

        /// <summary>
        /// Same value copy for the run document: names are trimmed and matched exactly, and
        /// unmatched fields are left alone.
        /// </summary>
        private void UpdateRunExecInfoCache()
        {
            XmlNodeList fieldNodeList = m_RunCache.SelectNodes("//Field");
            foreach (XmlNode fieldNode in fieldNodeList)
            {
                XmlNode fieldNameNode = fieldNode.SelectSingleNode("Name");
                XmlNode fieldValueNode = fieldNode.SelectSingleNode("Value");
                if (m_columnCollection.ContainsKey(fieldNameNode.InnerText.Trim()))
                {
                    fieldValueNode.InnerText = m_columnCollection[fieldNameNode.InnerText.Trim()].Value;
                }
            }
        }

        /// <summary>
        /// Removes the first matching entry only. A failure is traced and not rethrown, so
        /// DeleteSampleInfoColumn still completes when this step fails.
        /// </summary>
        private void RemoveColumnFromShowHideXml(string columnName)
        {
            TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.RemoveColumnFromShowHideXml");
            try
            {
                XmlNodeList showHideNodeList = m_ShowHideCache.SelectNodes("//Field");
                foreach (XmlNode showHideNode in showHideNodeList)
                {
                    XmlNode showHideNameNode = showHideNode.SelectSingleNode("Name");
                    if (string.Equals(showHideNameNode.InnerText, columnName, StringComparison.OrdinalIgnoreCase))
                    {
                        showHideNode.ParentNode.RemoveChild(showHideNode);
                        break;
                    }
                }
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.RemoveColumnFromShowHideXml", ee);
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.RemoveColumnFromShowHideXml");
            }
        }

        /// <summary>
        /// Adds a Name/Value visibility entry by copying an existing one; any failure is only
        /// traced, not rethrown.
        /// </summary>
        private void AddColumnInShowHideXml(string columnName, bool showHideStatus)
        {
            TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.AddColumnInShowHideXml");
            try
            {
                // The first Field serves as the template, so the clone copies its child structure;
                // with no Field in the document, nothing is added.
                XmlNode sampleShowHideNode = m_ShowHideCache.SelectSingleNode("//Field");
                if (sampleShowHideNode != null)
                {
                    XmlNode clonedSampleShowHideNode = sampleShowHideNode.Clone();
                    XmlNode sampleShowHideNameNode = clonedSampleShowHideNode.SelectSingleNode("Name");
                    XmlNode sampleShowHideValueNode = clonedSampleShowHideNode.SelectSingleNode("Value");
                    sampleShowHideNameNode.InnerText = columnName;
                    sampleShowHideValueNode.InnerText = showHideStatus.ToString();
                    // The root must be named ExecutionInfo, as the CreateAndLoad methods write it;
                    // otherwise this is null and the append fails inside the try.
                    XmlNode showHideRootNode = m_ShowHideCache.SelectSingleNode("ExecutionInfo");
                    showHideRootNode.AppendChild(clonedSampleShowHideNode);
                }
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager.AddColumnInShowHideXml", ee);
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.AddColumnInShowHideXml");
            }
        }

        /// <summary>
        /// Clears the list before filling it, so repeated calls do not add the names twice.
        /// </summary>
        private void InitCommonColumnList()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitCommonColumnList");
                if (m_commonColumnList != null)
                {
                    m_commonColumnList.Clear();
                }
                m_commonColumnList.Add("Sample Name");
                m_commonColumnList.Add("Inj Vol (µl)");
                m_commonColumnList.Add("Comment");
                m_commonColumnList.Add("Sample Position");
                m_commonColumnList.Add("Data File");
                m_commonColumnList.Add("AutoIncr");
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitCommonColumnList", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.InitCommonColumnList");
            }
        }

        /// <summary>
        /// Rebuilds dictionary entries from the sample document. Each child of the SampleInfo root
        /// must have Name, DisplayName, Value, DataType and FieldType, or reading InnerText throws
        /// and Initialize fails.
        /// </summary>
        private void FillSampleInfoInDataStore()
        {
            TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.FillSampleInfoInDataStore");
            try
            {
                //GUI changes - Self-Documenting. Show All In 1
                XmlNode sampleInfoNode = m_SampleCache.SelectSingleNode("SampleInfo");
                List<XmlNode> nodeListForColumnsNoLongerConfigured = new List<XmlNode>();


                foreach (XmlNode sampleFieldNode in sampleInfoNode)
                {
                    XmlNode displayNameNode = sampleFieldNode.SelectSingleNode("DisplayName");
                    XmlNode valueNode = sampleFieldNode.SelectSingleNode("Value");
                    XmlNode dataTypeNode = sampleFieldNode.SelectSingleNode("DataType");
                    XmlNode fieldTypeNode = sampleFieldNode.SelectSingleNode("FieldType");
                    XmlNode nameNode = sampleFieldNode.SelectSingleNode("Name");
                    string displayName = displayNameNode.InnerText;
                    string columnValue = valueNode.InnerText;
                    string colName = nameNode.InnerText;
                    string fieldType = fieldTypeNode.InnerText;
                    string dataType = dataTypeNode.InnerText;
                    // Visibility comes from the show/hide document; a name missing there gives the
                    // empty string, TryParse fails, and the column is hidden.
                    string showHideValue = GetShowHideValues(colName);
                    bool visible = false;
                    var result = bool.TryParse(showHideValue, out visible);
                    if (!result)
                    {
                        visible = false;
                    }

                    // Trimmed before the As Method check, so padding cannot defeat it.
                    string valueClean = (columnValue ?? string.Empty).Trim();

                    // DeviceColumn is the only remaining column that can get an As Method value, so don't need
                    // to lookup object model to find if the column was an As Method column when writing this out.
                    IWorklistColumn deviceColumn = m_deviceColumnMgr.GetColumn(colName);
                    // Only device columns have As Method turned into the empty string; other types
                    // keep the stored text.
                    if (deviceColumn != null)
                    {
                        if (string.Equals(Resources.DefaultValue_AsMethod, valueClean, StringComparison.OrdinalIgnoreCase))
                        {
                            valueClean = string.Empty;
                        }
                    }

                    // Self-Documenting : Old columns are not deleted from sample Info.xml
                    // This code is to delete those columns
                    if (deviceColumn == null && string.Equals(fieldType, TypeDeviceColumn.Column, StringComparison.OrdinalIgnoreCase))
                    {
                        // A device field whose column the manager no longer reports is queued, not
                        // removed now, because the loop is still enumerating the same child list.
                        // It is never added to the dictionary.
                        nodeListForColumnsNoLongerConfigured.Add(sampleFieldNode);
                        continue;
                    }
                    // A new name gets a full entry. An existing one, which after the clear in
                    // Initialize occurs only when a name repeats in the file, has its type,
                    // visibility, device link and value overwritten, so the last such field wins.
                    if (!m_columnCollection.ContainsKey(colName))
                    {
                        m_columnCollection.Add(colName, new ColumnInfo(colName, visible, valueClean, fieldType, dataType) { WorklistColumn = deviceColumn });
                    }
                    else
                    {
                        var info = m_columnCollection[colName];
                        info.FieldType = fieldType;
                        info.DataType = dataType;
                        info.Visible = visible;
                        info.WorklistColumn = deviceColumn;

                        // Device columns are the final source of truth. Values can be set by the operator .
                        // Except for the AsMethod/RunOnce flow. In those cases, we ignore the column value found in the
                        // incoming worklist. The value for a RunOnce device column is an new value resolved fromt he Method.
                        info.Value = valueClean;

                    }

                    // Custom fields are linked to the first configured custom column, in list
                    // order, whose name prefixes theirs ignoring case.
                    if (string.Equals(fieldType , TypeDeviceColumn.CUSTOM ,StringComparison .OrdinalIgnoreCase))
                    {
                        int colCount = m_customColList.CustomColumnCount;
                        for (int j = 0; j < colCount; j++)
                        {
                            AgtVoyCustomColumn cCol = m_customColList.GetCustomColumn(null, j);
                            if (colName.StartsWith(cCol.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                // This key is the name in cache, the column's key. A second
                                // field with the same name throws.
                                m_customColumnMap.Add(colName, cCol.Name);
                                break;
                            }
                        }
                    }
                }

                TraceMe.TraceInfo(TraceDataLevel.TRACEDATA_L3, "SampleInfoManager.FillSampleInfoInDataStore", "There are total '{0}' device specific columns that are no longer configured.", nodeListForColumnsNoLongerConfigured.Count.ToString(CultureInfo.InvariantCulture));

                // Queued nodes are removed from the document only; the next SaveSampleInfo writes
                // the file without them.
                foreach (XmlNode nodeToDelete in nodeListForColumnsNoLongerConfigured)
                {
                    sampleInfoNode.RemoveChild(nodeToDelete);
                }

                // Device columns reported by the manager but absent from the file get a hidden
                // dictionary entry and a new Field, so the next save persists them; no show/hide
                // entry is written for them here.
                var devicesColumns = m_deviceColumnMgr.GetColumns();
                if (devicesColumns != null && devicesColumns.Length > 0)
                {
                    // Add device columns that are newly configured since app startup
                    foreach( var deviceColumn in devicesColumns.Where( c => (! m_columnCollection.ContainsKey(c.Name))))
                    {
                        // Same shape as the seeding in InitializeColumnCollection, so a column
                        // that first appears now looks like one seeded at startup.
                        m_columnCollection.Add(deviceColumn.Name, new ColumnInfo(deviceColumn.Name, false, deviceColumn.DefaultDataValue, TypeDeviceColumn.Column, "8") { WorklistColumn = deviceColumn });
                        // Add Device column info to cache for persistence
                        XmlElement field = m_SampleCache.CreateElement("Field");
                        XmlElement colNameField = m_SampleCache.CreateElement("Name");
                        XmlElement colDisplayNameField = m_SampleCache.CreateElement("DisplayName");
                        XmlElement colValueField = m_SampleCache.CreateElement("Value");
                        XmlElement colDataType = m_SampleCache.CreateElement("DataType");
                        XmlElement colUnits = m_SampleCache.CreateElement("Units");
                        XmlElement colFieldType = m_SampleCache.CreateElement("FieldType");

                        colNameField.InnerText = deviceColumn.Name;
                        colDisplayNameField.InnerText = deviceColumn.DisplayName;
                        colValueField.InnerText = deviceColumn.DefaultDataValue; 
                        colDataType.InnerText = "8";
                        colFieldType.InnerText = TypeDeviceColumn.Column;
                        

                        // The Field is attached before its children, in the same child order
                        // AddOrUpdateSampleInfoField uses; Units stays empty.
                        m_SampleCache.DocumentElement.AppendChild(field);
                        field.AppendChild(colNameField);
                        field.AppendChild(colDisplayNameField);
                        field.AppendChild(colValueField);
                        field.AppendChild(colDataType);
                        field.AppendChild(colUnits);
                        field.AppendChild(colFieldType);
                    }
                }
            }
            catch (Exception ee)
            {
                TraceMe.TraceException(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.FillSampleInfoInDataStore", ee);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager.FillSampleInfoInDataStore");
            }
        }

        /// <summary>
        /// Adds RUNEXEC entries for run fields whose names are not yet in the dictionary; existing
        /// names keep their current entry and value.
        /// </summary>
        private void FillRunExecInfoInDataStore()
        {
            TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillRunExecInfoInDataStore");
            try
            {
                XmlNodeList fieldNodeList = m_RunCache.SelectNodes("//Field");
                foreach (XmlNode fieldNode in fieldNodeList)
                {
                    XmlNode fieldNameNode = fieldNode.SelectSingleNode("Name");
                    XmlNode fieldValueNode = fieldNode.SelectSingleNode("Value");
                    string colName = fieldNameNode.InnerText;
                    string columnValue = fieldValueNode.InnerText;
                    string showHideValue = GetShowHideValues(colName);
                    if (!m_columnCollection.ContainsKey(colName))
                    {
                        // Convert.ToBoolean throws FormatException for the empty string that
                        // GetShowHideValues returns when the name has no show/hide entry; the
                        // exception is traced and rethrown out of Initialize.
                        m_columnCollection.Add(colName, new ColumnInfo(colName, Convert.ToBoolean(showHideValue, CultureInfo.InvariantCulture), columnValue, TypeDeviceColumn.RUNEXEC, "8"));
                    }
                }
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillRunExecInfoInDataStore", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillRunExecInfoInDataStore");
            }
        }

        /// <summary>
        /// Replaces the custom column list and fills it from each *.xml file in &lt;customer
        /// home&gt;\configuration\wklst_column\. A missing folder leaves the list empty. A file
        /// that fails to load is skipped, but an exception from PopulateCustomColumnData stops the
        /// scan and is rethrown.
        /// </summary>
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        private void FillCustomColumnInfoFromConfiguration()
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillCustomColumnInfoFromConfiguration");

                m_customColList = new AgtVoyCustomColumnList();
                // A fresh list on each call, so definitions from an earlier Initialize do not
                // accumulate.
                m_customColList.Init();

                string schemapath = m_systemHelper.GetSchemasDefaultFolder();

                schemapath = Path.Combine(schemapath, "wklst_column.xsd");

                // One document is reused for every file; each Load replaces the previous file's
                // content.
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                System.Xml.Schema.XmlSchemaSet schemaSet = new System.Xml.Schema.XmlSchemaSet();
                // Adding the schema reads the .xsd from the schemas folder, so a missing or
                // malformed schema file throws before any configuration file is read.
                schemaSet.Add(null, schemapath);
                xDoc.Schemas = schemaSet;

                string xmlConfigFilePath = m_systemHelper.GetCustomerHome();
                xmlConfigFilePath = Path.Combine(xmlConfigFilePath, "configuration\\wklst_column\\");
                if (Directory.Exists(xmlConfigFilePath))
                {
                    // Definitions are added in the order Directory.GetFiles returns, which is not
                    // guaranteed to be sorted.
                    string[] fileNameList = Directory.GetFiles(xmlConfigFilePath, "*.xml");
                    foreach (string xmlFileName in fileNameList)
                    {
                        try
                        {
                            // A file that cannot be read or parsed moves the loop on to the next
                            // file without tracing.
                            xDoc.Load(xmlFileName);
                        }
                        catch
                        {
                            continue;
                        }

                        PopulateCustomColumnData(xDoc);
                    }
                }
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillCustomColumnInfoFromConfiguration", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::FillCustomColumnInfoFromConfiguration");
            }

        }

        /// <summary>
        /// Turns one loaded configuration document into AddCustomColumn calls, one for each child
        /// node of the first WklstColumns element. The settings are reset for each column, so no
        /// value carries over from the previous column. A document without WklstColumns makes node
        /// null and the loop throws.
        /// </summary>
        [System.Security.Permissions.EnvironmentPermission(System.Security.Permissions.SecurityAction.LinkDemand, Unrestricted = true)]
        private void PopulateCustomColumnData(XmlDocument xDoc)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L4EVENT, "SampleInfoManager::PopulateCustomColumnData");

                string colName = string.Empty;
                string dispName = string.Empty;
                string desc = string.Empty;
                string validationProgID = string.Empty;
                string inputProgID = string.Empty;
                string inputMenuName = string.Empty;

                string fileSelection = "File";
                string fileSelectionLocation = string.Empty;

                CustomColumnSubtype subtype = CustomColumnSubtype.CustomColumnNormal;

                string controlText = string.Empty;

                string passAllCellsValue = string.Empty;

                bool passAllCellColumn = false;

                // Only the first WklstColumns element, at any depth, is read; others in the same
                // file are ignored.
                XmlNode node = xDoc.SelectSingleNode("//WklstColumns");

                string[] descriptionArray = null;
                string[] filerArray = null;

                // Every child node counts, including one with no recognized elements, which is
                // added with empty strings and default settings.
                foreach (XmlNode wklscolumnNode in node.ChildNodes)
                {
                    colName = string.Empty;
                    dispName = string.Empty;
                    desc = string.Empty;
                    validationProgID = string.Empty;
                    inputProgID = string.Empty;
                    inputMenuName = string.Empty;

                    fileSelection = "File";
                    fileSelectionLocation = string.Empty;

                    subtype = CustomColumnSubtype.CustomColumnNormal;

                    controlText = string.Empty;

                    passAllCellsValue = string.Empty;

                    passAllCellColumn = false;

                    descriptionArray = null;
                    filerArray = null;

                    foreach (XmlNode colnode in wklscolumnNode)
                    {
                        switch (colnode.Name)
                        {
                            case "Name":
                                colName = colnode.InnerText;
                                // The column element's own name decides the subtype; this Equals
                                // is ordinal and case-sensitive.
                                if (wklscolumnNode.Name.Equals("WklstFileFolderBrowserColumn"))
                                {
                                    subtype = CustomColumnSubtype.CustomColumnFileFolderBrowser;
                                }
                                break;
                            case "DisplayName":
                                dispName = colnode.InnerText;
                                break;
                            case "Description":
                                desc = colnode.InnerText;
                                break;
                            case "ValidationProgID":
                                validationProgID = colnode.InnerText;
                                break;
                            case "InputProgId":
                                inputProgID = colnode.InnerText;
                                break;
                            case "InputMenuName":
                                inputMenuName = colnode.InnerText;
                                break;
                            case "FileSelection":
                                // When the element has any attributes, 'type' must be among them,
                                // or reading InnerText from the null lookup throws.
                                XmlAttributeCollection attribCol = colnode.Attributes;
                                if (attribCol != null && attribCol.Count > 0)
                                {
                                    XmlAttribute typeAttrib = attribCol["type"];
                                    fileSelection = typeAttrib.InnerText;
                                }

                                //Get customer home path, picard home path

                                fileSelectionLocation = "[CustomerHome]";
                                // The location defaults to [CustomerHome] unless a BaseFolder
                                // child overrides it. description is not reset between Extension
                                // elements, so one without a desc attribute reuses the previous
                                // description.
                                string description = string.Empty;
                                string filter = string.Empty;
                                List<string> temFilters = new List<string>();
                                List<string> temDescription = new List<string>();

                                foreach (XmlNode subnode in colnode.ChildNodes)
                                {
                                    switch (subnode.Name)
                                    {
                                        case "BaseFolder":
                                            fileSelectionLocation = subnode.InnerText;
                                            break;
                                        case "Extension":
                                            filter = subnode.InnerText;
                                            XmlAttributeCollection subAttribCol = subnode.Attributes;
                                            if (subAttribCol != null && subAttribCol.Count > 0)
                                            {
                                                XmlAttribute typeAttrib = subAttribCol["desc"];
                                                description = typeAttrib.InnerText;
                                            }
                                            // Each Extension adds one formatted filter, and its
                                            // text is split on ';' into distinct patterns, e.g.
                                            // '*.txt;*.csv' adds '*.txt' and '*.csv' unless
                                            // already listed.
                                            string formattedFilter = AgtVoyUtilities .GetFilterInFormat (description, filter);
                                            temFilters.Add(formattedFilter);
                                            descriptionArray = null;
                                            descriptionArray = filter.Split(new char[] { ';' });
                                            foreach (string desc1 in descriptionArray)
                                            {
                                                if (!temDescription.Contains(desc1))
                                                {
                                                    temDescription.Add(desc1);
                                                }
                                            }
                                            break;
                                    }
                                }
                                // With at least one pattern, filerArray holds the distinct
                                // patterns and descriptionArray the formatted filters; with none,
                                // both fall back to match-all defaults. A column without
                                // FileSelection passes null for both.
                                if (temDescription.Count > 0)
                                {
                                    filerArray = temDescription.ToArray();
                                    descriptionArray = temFilters.ToArray();
                                }
                                else
                                {
                                    filerArray = new string[1];
                                    filerArray[0] = "*";
                                    descriptionArray = new string[1];
                                    descriptionArray[0] = "All Files(*.*)|*.*";
                                }

                                // An exact token, ignoring case, is swapped for the whole path;
                                // otherwise Replace substitutes it inside the text,
                                // case-sensitively, so '[CustomerHome]\Methods' becomes <customer
                                // home>\Methods, while '[customerhome]\Methods' stays as written.
                                if (fileSelectionLocation.Equals("[CustomerHome]", StringComparison.OrdinalIgnoreCase))
                                {
                                    fileSelectionLocation = m_customerHome;
                                }
                                else
                                {
                                    fileSelectionLocation = fileSelectionLocation.Replace("[CustomerHome]", m_customerHome);
                                }

                                // The second token resolves the same way to GetAcqHome(), after
                                // the customer home step.
                                if (fileSelectionLocation.Equals("[PicardHome]", StringComparison.OrdinalIgnoreCase))
                                {
                                    fileSelectionLocation = m_systemHelper.GetAcqHome();
                                }
                                else
                                {
                                    fileSelectionLocation = fileSelectionLocation.Replace("[PicardHome]", m_systemHelper.GetAcqHome());
                                }
                                break;
                            case "PassAllCellsInColumn":
                                passAllCellsValue = colnode.InnerText;
                                // Only the exact text '1' enables it; '0', 'true' or ' 1' leave it
                                // false.
                                if (passAllCellsValue.Equals("1"))
                                {
                                    passAllCellColumn = true;
                                }
                                break;
                            case "ControlText":
                                controlText = colnode.InnerText;
                                break;
                        }
                    }

                    // Empty strings and defaults are passed for any element the column did not
                    // provide.
                    m_customColList.AddCustomColumn(colName, dispName, desc, validationProgID, inputProgID, inputMenuName, fileSelection, fileSelectionLocation, descriptionArray, filerArray, subtype, controlText, passAllCellColumn);
                }
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L4EVENT, "SampleInfoManager::PopulateCustomColumnData", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L4EVENT, "SampleInfoManager::PopulateCustomColumnData");
            }
        }

        /// <summary>
        /// Returns the first configured custom column, in list order, whose name prefixes colName
        /// ignoring case, followed by a random suffix; e.g. a configured 'Batch' turns 'Batch
        /// Notes' into 'Batch' plus suffix. With no match it returns the empty string. A null list
        /// throws, which is traced and rethrown.
        /// </summary>
        private string GetCustomColumName(string colName)
        {
            try
            {
                TraceMe.Entry(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::GetCustomColumName");
                string retStr = string.Empty;
                for (int i = 0; i < m_customColList.CustomColumnCount; i++)
                {
                    AgtVoyCustomColumn cCol = m_customColList.GetCustomColumn(null, i);
                    if (colName.StartsWith(cCol.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        retStr = cCol.Name + AgtVoyUtilities.GetRandom();
                        break;
                    }
                }
                return retStr;
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::GetCustomColumName", "Exception:- " + ee.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATA_L3EVENT, "SampleInfoManager::GetCustomColumName");
            }
        }

        /// <summary>
        /// A linear scan of the show/hide document that returns the first Value whose Name matches
        /// ignoring case. A missing name gives the empty string, and so does any exception, such as
        /// a Field lacking a Name or Value child.
        /// </summary>
        private string GetShowHideValues(string colName)
        {
            string retString;
            try
            {
                TraceMe.Entry(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager::GetShowHideValues");
                string retVal = string.Empty;
                XmlNodeList columnNodeList = m_ShowHideCache.SelectNodes("//Field");
                foreach (XmlNode node in columnNodeList)
                {
                    XmlNode colName_node = node.SelectSingleNode("Name");
                    XmlNode colValue_node = node.SelectSingleNode("Value");
                    if (string.Equals(colName_node.InnerText, colName, StringComparison.OrdinalIgnoreCase))
                    {
                        retVal = colValue_node.InnerText;
                        break;
                    }
                }
                retString = retVal;
                return retString;
            }
            catch (Exception ee)
            {
                TraceMe.TracePrint(TraceData.TRACEDATAINTERACTIONEXCEPTION, "SampleInfoManager::GetShowHideValues", "Exception:-" + ee.ToString());
                return string.Empty;
            }
            finally
            {
                TraceMe.Exit(TraceData.TRACEDATAINTERACTIONEVENT, "SampleInfoManager::GetShowHideValues");
            }
        }

        #endregion private methods
    }
}
