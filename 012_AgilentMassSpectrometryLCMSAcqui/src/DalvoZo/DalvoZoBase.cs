/*
 * Holds groups of name-value items in memory and converts them to and from an XML string. The
 * string is shaped as a root element, then group elements, then Field elements with Name,
 * DisplayName, Value and ValueType children. SetNameValueXMLString first checks the string against
 * an optional XSD found through SetSchemaPath, then replaces the groups with the parsed ones.
 * AddNameValueItem appends to a group, the getters and enumerators read groups, and
 * GetNameValueXMLString writes them back under a root named by TitleKeyWord. All of these share
 * one SortedList, so groups come out in sorted key order while items keep insertion order. Most
 * public methods trace entry and exit, and trace and then rethrow any exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Collections;
using DalvoZo.DalvoZo.Properties;
using System.Runtime.InteropServices;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DalvoZo
{
    /// <summary>
    /// Base for the plate info and actual info helpers, which only set the root element name; all
    /// parsing, lookup, schema checking and serialization live here.
    /// </summary>
    [Guid("73C0CB43-0B20-45f1-8273-D14B94F38E8B")]
    [ComVisible(true)]
    public class DalvoZoBase : IDalvoZo
    {
        #region Defines
        /// <summary>
        /// Child element names of a Field. Parsing matches them case-sensitively, and generation
        /// writes them in the order Name, DisplayName, Value, ValueType.
        /// </summary>
        private const string NameKeyWord = "Name";
        private const string DisplayNameKeyWord = "DisplayName";
        private const string ValueKeyWord = "Value";
        private const string ValueTypeKeyWord = "ValueType";
        /// <summary>
        /// Element name written for each item on output; parsing never checks it, so any element at
        /// that depth is read as an item.
        /// </summary>
        private const string FieldKeyWord = "Field";
        #endregion

        /// <summary>
        /// Write-only; it names the root element that GetNameValueXMLString creates. Parsing
        /// ignores the root's name, so a string read under one title is written back under the
        /// current one.
        /// </summary>
        public string TitleKeyWord
        {
            set
            {
                m_titleKeyWord = value;
            }
        }

        /// <summary>
        /// Maps each group name to an ArrayList of items. SortedList rejects a null or duplicate
        /// key with an exception and keeps keys sorted, which fixes the group order in
        /// GroupEnumerator and in the generated XML.
        /// </summary>
        protected SortedList m_InfoItemArr = new SortedList();

        private string m_titleKeyWord = "";
        /// <summary>
        /// Either an .xsd file or a folder holding PlateInfo_schema.xsd; when empty, that file is
        /// looked for in the current directory. Only VerifySchema reads it.
        /// </summary>
        private string m_schemaPath = string.Empty;

        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        public DalvoZoBase()
        {
            TraceMe.TR_SET_MODULE("NameValueRW");
            
        }

        /// <summary>
        /// Removes all name value items that are stored
        /// in Dictionary
        /// </summary>
        public void ClearNameValueItem()
        {
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::ClearNameValueItem");
                // Removes every group, not just their items. Until groups are added again,
                // GetNameValueItems and GetNameValueItem throw because the store is empty.
                m_InfoItemArr.Clear();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::ClearNameValueItem", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::ClearNameValueItem");
            }
        }
		
		/// <summary>
        /// Parsing name value in XML string and save them in the nameValueDictionary;
        /// </summary>
        /// <param name="nameValueXMLString">XML string containing name-value</param>
        public void SetNameValueXMLString(string nameValueXMLString)
        {
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::SetNameValueXMLString");
                // VerifySchema returns true whenever it returns and signals every failure by
                // throwing, so a string that fails the check leaves the stored groups untouched.
                if (!VerifySchema(nameValueXMLString))
                {                    
                    throw new Exception(Resources.FAIL_SCHEMA_CHECKING);
                }                
                else
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external resources named in the string are not fetched
                    // while loading.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(nameValueXMLString);

                    // Set the name-value nameValueDictionary
                    this.m_InfoItemArr.Clear();
                    // Groups are cleared only after the string has loaded, but an exception
                    // partway through these loops leaves the groups added before it in place.
                    // Top-level nodes without children, such as the declaration, add nothing; each
                    // child of the root becomes a group named after its element.
                    foreach (XmlNode pNode in xmlDoc.ChildNodes)
                    {
                        foreach (XmlNode node in pNode.ChildNodes)
                        {
                            string groupName = node.Name;
                            // Each group gets a fresh list, so items stay in document order. Two
                            // sibling group elements with the same name make the Add below throw.
                            ArrayList infoItemArray = new ArrayList();
                            foreach (XmlNode fieldsNode in node.ChildNodes)
                            {
                                // One item is made per child of the group, whatever that child is
                                // named. A property whose element is missing keeps what the new
                                // item starts with.
                                TallalorVoyInfoItemBase infoItem = new TallalorVoyInfoItemBase();
                                foreach (XmlNode item in fieldsNode.ChildNodes)
                                {
                                    // A repeated element overwrites the earlier value. Any other
                                    // child, including a comment or bare text inside a Field,
                                    // throws INVALID_ACTUALINFO_NODE and aborts the rest of the
                                    // parse.
                                    switch (item.Name)
                                    {
                                        case NameKeyWord:
                                            infoItem.Name = item.InnerText;
                                            break;
                                        case ValueKeyWord:
                                            infoItem.Value = item.InnerText;
                                            break;
                                        case DisplayNameKeyWord:
                                            infoItem.DisplayName = item.InnerText;
                                            break;
                                        case ValueTypeKeyWord:
                                            infoItem.ValueType = item.InnerText;
                                            break;
                                        default:
                                            throw new Exception(Resources.INVALID_ACTUALINFO_NODE);                                            
                                    }
                                }
                                infoItemArray.Add(infoItem);
                            }

                            // Example:
                            // <PlateInfoList><Plate1><Field><Name>Id</Name><Value>7</Value></Field></Plate1></PlateInfoList>
                            // stores key Plate1 mapped to a one-item list with Name Id and Value
                            // 7. An empty group element stores an empty list.
                            this.m_InfoItemArr.Add(groupName, infoItemArray);
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::SetNameValueXMLString", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::SetNameValueXMLString");
            }
        }

		/// <summary>
        /// Generate XML string with name-value paire
        /// </summary>
        /// <param name="nameValueXMLString">XML string</param>
        public void GetNameValueXMLString(out string nameValueXMLString)
        {
            nameValueXMLString = string.Empty;
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::GetNameValueXMLString");
                XmlDocument xmlDoc = new XmlDocument();
                // The root is named after TitleKeyWord, which the subclasses set in their
                // constructors. No XML declaration is added, so the output starts with this
                // element.
                XmlElement pRootElement = xmlDoc.CreateElement(this.m_titleKeyWord);

                // Groups are visited in SortedList key order, not the order they were parsed or
                // added. A round trip can therefore reorder groups, while items within a group
                // keep their order.
                foreach(string groupName in this.m_InfoItemArr.Keys)
                {
                    XmlElement fieldElement = xmlDoc.CreateElement(groupName);
                    ArrayList infoItemArray = this.m_InfoItemArr[groupName] as ArrayList;
                    for (int i=0;i<infoItemArray.Count;i++)
                    {
                        XmlElement fieldsElement = xmlDoc.CreateElement(FieldKeyWord);
                        TallalorVoyInfoItemBase infoItem = infoItemArray[i] as TallalorVoyInfoItemBase;
                        // An entry that is not a TallalorVoyInfoItemBase is written as an empty
                        // Field element. Such an entry later fails the parse, because a Field with
                        // no children is treated as an item with every property at its default.
                        if (infoItem != null)
                        {
                            XmlElement nameElement = xmlDoc.CreateElement(NameKeyWord);
                            // InnerText escapes markup characters, so values containing < or & are
                            // written as text and read back unchanged by the parser.
                            nameElement.InnerText = infoItem.Name;
                            fieldsElement.AppendChild(nameElement);

                            XmlElement displayNameElement = xmlDoc.CreateElement(DisplayNameKeyWord);
                            displayNameElement.InnerText = infoItem.DisplayName;
                            fieldsElement.AppendChild(displayNameElement);

                            XmlElement valueElement = xmlDoc.CreateElement(ValueKeyWord);
                            valueElement.InnerText = infoItem.Value;
                            fieldsElement.AppendChild(valueElement);

                            XmlElement valueTypeElement = xmlDoc.CreateElement(ValueTypeKeyWord);
                            valueTypeElement.InnerText = infoItem.ValueType;
                            fieldsElement.AppendChild(valueTypeElement);
                        }

                        fieldElement.AppendChild(fieldsElement);
                        
                    }
                    
                    pRootElement.AppendChild(fieldElement);
                }

                xmlDoc.AppendChild(pRootElement);
                // The document holds only the root element, so InnerXml is that element
                // serialized.
                nameValueXMLString = xmlDoc.InnerXml;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::GetNameValueXMLString", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::GetNameValueXMLString");
            }
        }

		/// <summary>
        /// Add name-value pair
        /// </summary>
        /// <param name="groupName">Group name is the key of the nameValueDictionary.</param>
        /// <param name="nameValueItem">The object stored in the nameValueDictionary is the
        /// properties of the name-value paire</param>
        public void AddNameValueItem(string groupName, ITallalorVoyNameValueItem nameValueItem)
        {
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::AddNameValueItem");
                // A null groupName throws here from ContainsKey. An existing group's list is
                // reused; otherwise a new one is created and stored below.
                bool nameValueExist = this.m_InfoItemArr.ContainsKey(groupName);

                ArrayList ValueList = null;
                if (nameValueExist)
                {
                    ValueList = this.m_InfoItemArr[groupName] as ArrayList;
                }
                else
                {
                    ValueList = new ArrayList();
                }

                // A null item still stores the new, empty list when the group did not exist, so
                // this can create an empty group. Names are not checked for duplicates, and
                // lookups by name return the first match.
                if (nameValueItem != null)
                {
                    // The item object itself is stored, so later changes to it show in lookups and
                    // in generated XML.
                    ValueList.Add(nameValueItem);
                }
               

                if (!nameValueExist)
                {
                    this.m_InfoItemArr.Add(groupName, ValueList);
                }
                else
                {
                    this.m_InfoItemArr[groupName] = ValueList;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::AddNameValueItem", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::AddNameValueItem");
            }
        }
		
		/// <summary>
        /// Get multiple name-value pairs
        /// </summary>
        /// <param name="groupName">Group name is the key of the nameValueDictionary.</param>
        /// <param name="names">An array of the name in name-value pairs</param>
        /// <param name="nameValueItems">An array of items in ArrayList</param>
        public void GetNameValueItems(string groupName, string[] names, out ITallalorVoyNameValueItem[] nameValueItems)
        {
            // names is read before the try, so a null array throws without the entry trace or the
            // error trace.
            int nameNums = names.Length; 
            ArrayList items = new ArrayList();
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItems");
                // An empty store throws even when names is empty. An unknown group throws with a
                // fixed message rather than the resource string GetNameValueItem uses.
                if (this.m_InfoItemArr.Count == 0)
                {
                    throw new Exception(Resources.NO_INFO_ITEM_IN_XML);                    
                }
                else
                {
                    if (!this.m_InfoItemArr.ContainsKey(groupName))
                    {
                        string errorString = string.Format("Internal Error: Invalid group name: {0}", groupName);                        
                        throw new Exception(errorString);
                    }
                    else
                    {
                        ArrayList valueList = this.m_InfoItemArr[groupName] as ArrayList;

                        // Results follow the order of names, each taking the first stored item
                        // with that name. Names with no match are skipped, so the result can be
                        // shorter than names. Example: stored Id, Lot, Id and names {Lot, X, Id,
                        // Id} give {Lot, first Id, first Id}.
                        for (int i = 0; i < names.Length; i++)
                        {
                            for (int j = 0; j < valueList.Count; j++)
                            {
                                // Entries that are not ITallalorVoyNameValueItem are skipped.
                                // string.Equals compares ordinally and case-sensitively, so id
                                // does not match Id.
                                var item = valueList[j] as ITallalorVoyNameValueItem;
                                if (item != null && item.Name.Equals(names[i])) 
                                {
                                    items.Add(item);
                                    break;
                                }
                            }
                        }

                        // Copies into a typed array for the out parameter, casting each element.
                        object[] items_array = items.ToArray();
                        nameValueItems = new ITallalorVoyNameValueItem[items_array.Length];
                        for (int i = 0; i < items_array.Length; i++)
                            nameValueItems[i] = (ITallalorVoyNameValueItem)items_array[i];
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItems", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItems");
            }
        }
		
		/// <summary>
        /// Get one name-value pair
        /// </summary>
        /// <param name="groupName">Group name is the key of the nameValueDictionary.</param>
        /// <param name="name">The name in the name-value pair</param>
        /// <param name="nameValueItem">The object of the properties of the name-value paire.
        ///                             if there is no name-value pair found, it would be null.</param>
        public void GetNameValueItem(string groupName,string name, out ITallalorVoyNameValueItem nameValueItem)
        {
            // Stays null unless a match is found, so an unknown name in a known group returns null
            // instead of throwing.
            nameValueItem = null;
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItem");
                // Unlike an unknown name, an empty store or an unknown group throws.
                if (this.m_InfoItemArr.Count == 0)
                {
                    throw new Exception(Resources.NO_PLATE_INFO_ITEM_IN_XML);                    
                }
                else
                {
                    if (!this.m_InfoItemArr.ContainsKey(groupName))
                    {
                        string errorString = string.Format(Resources.INVALID_GROUP_NAME, groupName);                        
                        throw new Exception(errorString);
                    }
                    else
                    {
                        ArrayList valueList = this.m_InfoItemArr[groupName] as ArrayList;
                        if (valueList != null)
                        {
                            // When a group holds duplicate names, the first one in insertion order
                            // wins.
                            for (int i = 0; i < valueList.Count; i++)
                            {
                                ITallalorVoyNameValueItem item = valueList[i] as ITallalorVoyNameValueItem;
                                // An item that is not an ITallalorVoyNameValueItem, or one whose
                                // Name is null, causes a NullReferenceException here.
                                if (item.Name.Equals(name))
                                {
                                    nameValueItem = item;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItem", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::GetNameValueItem");
            }
        }
		
		/// <summary>
        /// Get all group names
        ///  
        /// </summary>
        /// <param name="groups">An arry of group names</param> 
        public void GroupEnumerator(out string[] groups)
        {
            ArrayList groupName = new ArrayList();
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::GroupEnumerator");
                // Keys come out in the SortedList's sorted order. With no groups, the result is an
                // empty array, not null.
                foreach(string name in m_InfoItemArr.Keys)
                {
                    groupName.Add(name);
                }
                object[] objs = groupName.ToArray();
                groups = new string[groupName.Count];
                for (int i = 0; i < groups.Length; i++)
                {
                    groups[i] = (string)objs[i];
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::GroupEnumerator", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::GroupEnumerator");
            }
        }
		
		/// <summary>
        /// Get all names in a specified group
        /// </summary>
        /// <param name="groupName">group name as the key of the nameValueDictionary.</param>
        /// <param name="names">An arry of names in name-value pairs</param>
        public void NameEnumerator(string groupName, out string[] names)
        {
            ArrayList nameArr = new ArrayList();
            names = null;
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::NameEnumerator");
                // An unknown group throws. names stays null only if the stored value is not an
                // ArrayList.
                if (!m_InfoItemArr.ContainsKey(groupName))
                {
                    string errorString = string.Format(Resources.INVALID_GROUP_NAME, groupName);
                    throw new Exception(errorString);
                }
                ArrayList arr = this.m_InfoItemArr[groupName] as ArrayList;
                if (arr != null)
                {
                    // Names come out in insertion order, duplicates included, one per stored item.
                    // A group created by AddNameValueItem with a null item yields an empty array.
                    for (int i = 0; i < arr.Count; i++)
                    {
                        ITallalorVoyNameValueItem item = arr[i] as ITallalorVoyNameValueItem;
                        nameArr.Add(item.Name);
                    }
                    object[] objs = nameArr.ToArray();
                    names = new string[nameArr.Count];
                    if (names != null)
                    {
                        for (int i = 0; i < names.Length; i++)
                        {
                            names[i] = (string)objs[i];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::NameEnumerator", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::NameEnumerator");
            }
        }

		/// <summary>
        /// Set schema path
        /// </summary>
        /// <param name="schemaPath">path of schema file</param>
        public void SetSchemaPath(string schemaPath)
        {
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::SetSchemaPath");
                // Stored without any checks. VerifySchema reads it during each
                // SetNameValueXMLString, so it must be set before parsing to take effect.
                m_schemaPath = schemaPath;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.VSHELL, "DalvoZoBase::SetSchemaPath", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.VSHELL, "DalvoZoBase::SetSchemaPath");
            }
        }

        /// <summary>
        /// Returns true whenever it returns. Malformed XML, an unreadable schema, and any
        /// validation error or warning all surface as exceptions, which are traced here and
        /// rethrown. When no schema file is found, the string is only checked for being
        /// well-formed.
        /// </summary>
        private bool VerifySchema(string nameValueXMLString)
        {
            XmlDocument pXmlDom = new XmlDocument();
            pXmlDom.XmlResolver = null;
            bool result = true;
            try
            {
                TraceMe.Entry(TraceItem.VSHELL, "DalvoZoBase::VerifySchema");
                string schema_file_path = string.Empty;
                // Loading first means malformed XML fails even when no schema file exists.
                pXmlDom.LoadXml(nameValueXMLString);

                // Schema lookup: a path ending in .xsd in any case is used as the file itself, and
                // any other non-empty path is treated as a folder. Example: a path of Schemas is
                // combined with PlateInfo_schema.xsd.
                if (!string.IsNullOrEmpty(m_schemaPath))
                {
                    string targetFileName = null;
                    string suffix = ".xsd";

                    // Compares the last four characters with .xsd ignoring case, so Plate.XSD
                    // counts as a file path.
                    targetFileName = m_schemaPath.Substring(m_schemaPath.Length - 4);
                    if (targetFileName.ToUpper() == suffix.ToUpper())
                    {
                        // A missing schema file is not an error; schema validation is simply
                        // skipped.
                        if (!File.Exists(m_schemaPath))
                        {
                            schema_file_path = null;
                        }
                        else
                        {
                            schema_file_path = m_schemaPath;
                        }
                    }
                    else
                    {
                        schema_file_path = Path.Combine(m_schemaPath, "PlateInfo_schema.xsd");
                        if (!File.Exists(schema_file_path))
                        {
                            schema_file_path = null;
                        }
                    }
                }
                else
                {
                    if (File.Exists("PlateInfo_schema.xsd"))
                    {
                        schema_file_path = "PlateInfo_schema.xsd";
                    }
                }

                if(!string.IsNullOrEmpty(schema_file_path))
                {
                    // This handler receives messages from compiling the schema when it is added on
                    // the next line. The handler passed to Validate receives the document's
                    // validation messages. Both throw, so the first message of either kind stops
                    // the check.
                    pXmlDom.Schemas.ValidationEventHandler += new ValidationEventHandler(Schema_ValidationEventHandler);
                    // A null target namespace takes the namespace declared in the schema file.
                    pXmlDom.Schemas.Add(null, schema_file_path);

                    pXmlDom.Validate(new ValidationEventHandler(Schema_ValidationEventHandler));
                    result = true;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceItem.SCHEMA, "DalvoZoBase::VerifySchema", "Exception :- " + ex.Message.ToString());
                result = false;
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceItem.SCHEMA, "DalvoZoBase::VerifySchema");
            }
            return result;
        }

        /// <summary>
        /// Schema validation event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static void Schema_ValidationEventHandler(object sender
            , ValidationEventArgs e)
        {
            string pMsg = string.Empty;

            // Warnings are treated as failures too: both severities throw, each with its own
            // resource message. The exception propagates out of Validate, through VerifySchema's
            // trace and rethrow, to the caller of SetNameValueXMLString.
            switch (e.Severity)
            {
                case XmlSeverityType.Error:
                    pMsg = string.Format(Resources.FAIL_SCHEMA_VALIDATION, e.Message);
                    throw new Exception(pMsg);
                case XmlSeverityType.Warning:
                    pMsg = string.Format(Resources.WARNING_SCHEMA_VALIDATION, e.Message);
                    throw new Exception(pMsg);
                default:
                    break;
            }
        }
        #endregion
    }
}
