/*
 * Flattens a device method XML document into rows of the Section table of a new AcqMethodReport
 * dataset, with one row per section, per parameter and per parameter inside a table row, and a
 * SectionType recording where each row came from. ProcessXmlCore stores the document in fields and
 * reads the module name and type from the root. TransformXml then walks the root's child elements
 * and sends each one to ProcessParentSection, ProcessTable or ProcessSectionParameter, which call
 * each other for nested content and share the dataset and device fields. A missing Name or ID is
 * replaced by a generated string built from a per-root-child counter and local counters, so these
 * strings depend on the order in which elements are visited. All working state lives in instance
 * fields, so one call must finish before another starts on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.MethodReportPlugin;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.RdlReports
{
    /// <summary>
    /// This class implements handling of the default xml format.
    /// Eg:
    /// <Loader>
    ///     <Section>
    ///        <Name>DIA Window Table</Name>
    ///        <ID>2552556678</ID>
    ///        <Table>
    ///           <Name>DIA Windows</Name>
    ///           <ID>161413403</ID>
    ///           <Row>
    ///              <RowIndex>0</RowIndex>
    ///              <Parameter>
    ///                 <Name>DIA Start (m/z)</Name>
    ///                 <ID>1869508940</ID>
    ///                 <Value>40</Value>
    ///              </Parameter>
    ///           </Row>
    ///        </Table>
    ///     </Section>
    ///     <Parameter>
    ///        <Name>LoaderTemperature</Name>
    ///        <ID>458521785</ID>
    ///        <Unit>°C</Unit>
    ///        <Value>16.5</Value>
    ///     </Parameter>
    /// </Loader>
    /// The table isn't expanded beyond one level and all the tables are added in one table with default ordinal as 1.
    /// This handling is expected for devices like LC which uses default acquisition method xmls.
    /// </summary>
    internal class RCDeviceXmlTransformer : DeviceXmlTransformer
    {
        #region Constants

        /// <summary>
        /// Element names are matched against these case-insensitively and without regard to
        /// namespace. Section, Parameter and Table also serve as the SectionType of rows that have
        /// no parent section.
        /// </summary>
        private const string c_Name = "Name";
        private const string c_ID = "ID";
        private const string c_Unit = "Unit";
        private const string c_Value = "Value";
        private const string c_Section = "Section";
        private const string c_Parameter = "Parameter";
        private const string c_Table = "Table";
        private const string c_Row = "Row";
        private const string c_RowIndex = "RowIndex";
        private const string c_SectionTypeHierarchical = "Hierarchical";
        #endregion

        #region Fields

        /// <summary>
        /// Working state for one ProcessXmlCore call, read by the methods below instead of being
        /// passed as arguments.
        /// </summary>
        private XmlDocument _documentToProcess;
        private string _deviceName;
        private string _deviceType;
        private long _ordinal;
        /// <summary>
        /// The dataset being filled; it only exists between the start of ProcessXmlCore and its
        /// return.
        /// </summary>
        private AcqMethodReport _reportDS;
        /// <summary>
        /// 1-based position of the root child element currently being transformed. Every element
        /// child is counted, including ones that produce no rows, and the value is embedded in
        /// every generated fallback name.
        /// </summary>
        private long _currentSectionCount;

        #endregion

        #region DeviceXmlTransformer overrides

        /// <summary>
        /// Device details must be read before TransformXml because every row copies _deviceName and
        /// _deviceType. The field is cleared before returning so the instance keeps no reference to
        /// the returned dataset, and each call starts a fresh one.
        /// </summary>
        protected override DataSet ProcessXmlCore(XmlDocument documentToProcess)
        {
            _documentToProcess = documentToProcess;
            _reportDS = new AcqMethodReport();

            SetDeviceDetails();
            TransformXml();

            var ds = _reportDS;
            _reportDS = null;
            return ds;
        }

        #endregion

        #region Private methods

        private void SetDeviceDetails()
        {
            // Only direct children of the root are searched. A present but empty element yields an
            // empty string rather than the default, because InnerText is not null for an existing
            // element.
            var moduleDisplayName = GetChild(_documentToProcess.DocumentElement, "ModuleDisplayName");
            var moduleType = GetChild(_documentToProcess.DocumentElement, "ModuleType");
            _deviceName = GetValueOrDefault(moduleDisplayName, () => "Unknown Device");
            _deviceType = GetValueOrDefault(moduleType, () => "#Error");
            _ordinal = 1;  //This is fixed to 1 for now...
        }

        private void TransformXml()
        {
            // Each root child is classified by its content first and by its own name second, so
            // any element containing a Section, Table or Parameter child is handled as a section,
            // even one named Table. Elements matching no branch, such as ModuleDisplayName, add no
            // rows but still advance the counter. Example: with children ModuleDisplayName,
            // ModuleType and Section, the Section is processed with _currentSectionCount 3.
            var nodes = _documentToProcess.DocumentElement.ChildNodes.OfType<XmlElement>().Select(s => s);
            _currentSectionCount = 0;
            foreach (var node in nodes)
            {
                _currentSectionCount++;
                var childSection = node.ChildNodes.OfType<XmlElement>()
                    .FirstOrDefault(c => String.Equals(c.LocalName, c_Section, StringComparison.OrdinalIgnoreCase) ||
                                   String.Equals(c.LocalName, c_Table, StringComparison.OrdinalIgnoreCase) ||
                                   String.Equals(c.LocalName, c_Parameter, StringComparison.OrdinalIgnoreCase));
                if (childSection != null)
                {
                    ProcessParentSection(node);
                }
                else if (String.Equals(node.LocalName, c_Table, StringComparison.OrdinalIgnoreCase))
                {
                    // A Table whose children are only Name, ID and Row reaches this branch and its
                    // rows get SectionType Table with no parent columns.
                    ProcessTable(node, null);
                }
                else if (String.Equals(node.LocalName, c_Parameter, StringComparison.OrdinalIgnoreCase))
                {
                    // A top-level Parameter missing its Name or ID gets Invalid_Parameter_ plus
                    // the counter, e.g. Invalid_Parameter_4 when it is the fourth root child.
                    ProcessSectionParameter(node, null, () => "Invalid_Parameter_" + _currentSectionCount.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Stamps a row with the values cached by the parameterless overload. DeviceType receives
        /// the display name, not the module type, and the ordinal comes from DeviceInfo when it is
        /// set, otherwise 1.
        /// </summary>
        private void SetDeviceDetails(AcqMethodReport.SectionRow rowSection)
        {
            rowSection.ModuleDisplayName = _deviceName;
            rowSection.ModuleType = _deviceType;
            rowSection.DeviceType = _deviceName;
            rowSection.Ordinal = DeviceInfo != null ? DeviceInfo.Ordinal : 1;
        }

        /// <summary>
        /// Fills the four parameter columns from the node's direct Name, ID, Unit and Value
        /// children. The supplier is called once for each missing field, so a counter-based
        /// supplier gives Name and ID the same text. A missing Value becomes an empty string and a
        /// missing Unit becomes null.
        /// </summary>
        private void SetParameterDetails(AcqMethodReport.SectionRow rowSection, XmlElement parameterOrSectionNode, Func<string> valueSupplier)
        {
            var name = GetChild(parameterOrSectionNode, c_Name);
            var id = GetChild(parameterOrSectionNode, c_ID);
            var unit = GetChild(parameterOrSectionNode, c_Unit);
            var value = GetChild(parameterOrSectionNode, c_Value);

            rowSection.ParameterName = GetValueOrDefault(name, valueSupplier);
            rowSection.ParameterID = GetValueOrDefault(id, valueSupplier);
            rowSection.ParameterValue = GetValueOrDefault(value, () => string.Empty);
            rowSection.ParameterUnit = GetValueOrDefault(unit, () => null);
        }

        private void SetParentSectionDetails(AcqMethodReport.SectionRow rowSection, XmlElement parentSection)
        {
            // Name and ID fall back to the same literal, so two parents that both lack Name and ID
            // cannot be told apart.
            var parentSectionName = GetValueOrDefault(GetChild(parentSection, c_Name), () => "Invalid_parent_section");
            var parentSectionID = GetValueOrDefault(GetChild(parentSection, c_ID), () => "Invalid_parent_section");

            rowSection.ParentSectionName = parentSectionName;
            rowSection.ParentSectionID = parentSectionID;
        }

        /// <summary>
        /// Emits a row for a nested section, then one row per direct Parameter child, then hands
        /// Table children to ProcessTable and Section children to ProcessParentSection, in that
        /// order. Its one caller passes the node that contained this section, so the section row
        /// gets SectionType SectionSection.
        /// </summary>
        private void ProcessSection(XmlElement section, XmlElement parentSection)
        {
            var sectionName = GetChild(section, c_Name);
            var sectionID = GetChild(section, c_ID);
            var count = 0;
            // The lambda reads count when it is invoked. The section's own fallback Name and ID
            // therefore use 0 (e.g. Auto_3_0), while the first parameter without a Name gets
            // Auto_3_1, because count is incremented before that parameter is processed.
            Func<string> valueSupplier = () => "Auto_" + _currentSectionCount.ToString(CultureInfo.InvariantCulture) + "_" + count.ToString(CultureInfo.InvariantCulture);
            var sName = GetValueOrDefault(sectionName, valueSupplier);
            var sId = GetValueOrDefault(sectionID, valueSupplier);
            // Parameter rows below are linked to this section's parent, not to this section; the
            // section's own identity is held in SectionName and SectionID. Without a parent these
            // are empty strings.
            var parentSectionName = parentSection != null ? GetValueOrDefault(GetChild(parentSection, c_Name), () => "Invalid_parent_section") : string.Empty;
            var parentSectionId = parentSection != null ? GetValueOrDefault(GetChild(parentSection, c_ID), () => "Invalid_parent_section") : string.Empty;

            //add section elem
            var rowSection = _reportDS.Section.NewSectionRow();
            if (parentSection != null)
            {
                SetParentSectionDetails(rowSection, parentSection);
            }
            rowSection.SectionName = sName;
            rowSection.SectionID = sId;
            // The section's own Name, ID, Value and Unit also fill the parameter columns. A
            // missing Name or ID gives an empty string here rather than an Auto_ name.
            SetParameterDetails(rowSection, section, () => string.Empty);
            rowSection.SectionType = parentSection == null ? c_Section : "SectionSection";
            SetDeviceDetails(rowSection);
            _reportDS.Section.AddSectionRow(rowSection);

            //process section parameters
            var parameters = section.ChildNodes.OfType<XmlElement>().Where(p => string.Equals(p.LocalName, c_Parameter, StringComparison.OrdinalIgnoreCase));
            foreach (var parameter in parameters)
            {
                count++;
                var rowParameter = _reportDS.Section.NewSectionRow();
                rowParameter.ParentSectionID = parentSectionId;
                rowParameter.ParentSectionName = parentSectionName;
                rowParameter.SectionName = sName;
                rowParameter.SectionID = sId;
                SetParameterDetails(rowParameter, parameter, valueSupplier);
                rowParameter.SectionType = "SectionParameter";
                SetDeviceDetails(rowParameter);
                _reportDS.Section.AddSectionRow(rowParameter);
            }

            var tables = section.ChildNodes.OfType<XmlElement>().Where(p => string.Equals(p.LocalName, c_Table, StringComparison.OrdinalIgnoreCase));
            foreach (var tableElem in tables)
            {
                // Rows of these tables get this section as their parent.
                ProcessTable(tableElem, section);
            }

            var childSections = section.ChildNodes.OfType<XmlElement>().Where(p => string.Equals(p.LocalName, c_Section, StringComparison.OrdinalIgnoreCase));
            foreach (var childSection in childSections)
            {
                // A grandchild section starts a new breadth-first walk, and its first row is typed
                // Section with no parent columns, so its link to this section is not recorded on
                // that row.
                ProcessParentSection(childSection);
            }
        }

        /// <summary>
        /// Writes one Section row for the element, then walks it breadth-first with a queue.
        /// Section children go to ProcessSection, Parameter children become SectionParameter rows,
        /// and Table children go to ProcessTable with the current node as parent. Table elements
        /// nested directly inside such a table are queued and later treated as section nodes: their
        /// Section, Parameter and Table children are emitted with the nested table as parent, while
        /// their Row children match no branch and add nothing.
        /// </summary>
        private void ProcessParentSection(XmlElement section)
        {
            var sectionQueue = new Queue<XmlElement>();
            sectionQueue.Enqueue(section);
            var count = 0;
            // count is the number of queue nodes dequeued so far. A parameter without a Name
            // directly under the starting element becomes e.g. Auto_ParentSection_2_1, and one
            // under the first queued sub-table ends in _2.
            Func<string> valueSupplier = () => "Auto_ParentSection_" + _currentSectionCount.ToString(CultureInfo.InvariantCulture) + "_" + count.ToString(CultureInfo.InvariantCulture);

            var rowSection = _reportDS.Section.NewSectionRow();
            // Unlike in ProcessSection, a missing Name or ID becomes an empty string here, and no
            // parent columns are set.
            rowSection.SectionName = GetValueOrDefault(GetChild(section, c_Name), () => string.Empty);
            rowSection.SectionID = GetValueOrDefault(GetChild(section, c_ID), () => string.Empty);
            SetParameterDetails(rowSection, section, () => string.Empty);
            rowSection.SectionType = c_Section;
            SetDeviceDetails(rowSection);
            _reportDS.Section.AddSectionRow(rowSection);

            while (sectionQueue.Count > 0)
            {
                count++;
                var sectionNode = sectionQueue.Dequeue();
                foreach (var childNode in sectionNode.ChildNodes.OfType<XmlElement>())
                {
                    if (String.Equals(childNode.LocalName, c_Section, StringComparison.OrdinalIgnoreCase))
                    {
                        ProcessSection(childNode, sectionNode);
                    }
                    else if (String.Equals(childNode.LocalName, c_Parameter, StringComparison.OrdinalIgnoreCase))
                    {
                        ProcessSectionParameter(childNode, sectionNode, valueSupplier);
                    }
                    else if (String.Equals(childNode.LocalName, c_Table, StringComparison.OrdinalIgnoreCase))
                    {
                        ProcessTable(childNode, sectionNode);

                        foreach (var subTable in childNode.ChildNodes.OfType<XmlElement>().Where(c => String.Equals(c.LocalName, c_Table, StringComparison.OrdinalIgnoreCase)))
                        {
                            sectionQueue.Enqueue(subTable);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// SectionName and SectionID are not set on these rows; the containing node is recorded
        /// only through the parent columns. Without a parent, the row is typed Parameter.
        /// </summary>
        private void ProcessSectionParameter(XmlElement parameter, XmlElement parentSection, Func<string> valueSupplier)
        {
            var param = _reportDS.Section.NewSectionRow();
            SetDeviceDetails(param);
            SetParameterDetails(param, parameter, valueSupplier);
            if (parentSection != null)
            {
                SetParentSectionDetails(param, parentSection);
            }
            param.SectionType = parentSection == null ? c_Parameter : "SectionParameter";
            _reportDS.Section.AddSectionRow(param);
        }

        /// <summary>
        /// Emits one row per Parameter inside each Row child of the table, not one per Row, so a
        /// Row without Parameter children adds nothing. Rows with a parent get SectionType
        /// SectionTable, otherwise Table.
        /// </summary>
        private void ProcessTable(XmlElement table, XmlElement parentSection)
        {
            var count = 0;
            // count is the number of parameter pairs handled so far. The table's own fallback Name
            // and ID are evaluated with 0, e.g. InvalidTable_SecId_2_RowId_0.
            Func<string> valueSupplier = () => "InvalidTable_SecId_" + _currentSectionCount.ToString(CultureInfo.InvariantCulture) +
                               "_RowId_" + count.ToString(CultureInfo.InvariantCulture);

            var name = GetChild(table, c_Name);
            var id = GetChild(table, c_ID);
            var sName = GetValueOrDefault(name, valueSupplier);
            var sId = GetValueOrDefault(id, valueSupplier);

            // Pairs every Parameter with its Row in document order, so a Row's RowIndex is looked
            // up again for each of its parameters.
            var tableRows = table.ChildNodes.OfType<XmlElement>().Where(r => String.Equals(r.LocalName, c_Row, StringComparison.OrdinalIgnoreCase))
                            .SelectMany(r => r.ChildNodes.OfType<XmlElement>(), (r, param) => new { r, param })
                            .Where(c => String.Equals(c.param.LocalName, c_Parameter, StringComparison.OrdinalIgnoreCase))
                            .Select(c => new { c.r, c.param });

            foreach (var s in tableRows)
            {
                var rowIndex = GetChild(s.r, c_RowIndex);
                // Without a RowIndex, the index is the pair counter, so two such rows of three
                // parameters each get indexes 0 to 5 rather than 0 and 1. A RowIndex that is empty
                // or does not parse as a long, such as 1.5, also falls back to the counter.
                var stringIndex = GetValueOrDefault(rowIndex, () => count.ToString(CultureInfo.InvariantCulture));
                long rowIndexLong;
                if (!long.TryParse(stringIndex, out rowIndexLong))
                {
                    rowIndexLong = count;
                }
                // Incremented before SetParameterDetails, so the first parameter missing a Name
                // gets RowId_1, not RowId_0.
                count++;

                var rowSection = _reportDS.Section.NewSectionRow();
                SetDeviceDetails(rowSection);
                SetParameterDetails(rowSection, s.param, valueSupplier);
                if (parentSection != null)
                {
                    SetParentSectionDetails(rowSection, parentSection);
                }
                rowSection.TableName = sName;
                rowSection.TableID = sId;
                rowSection.RowIndex = rowIndexLong;
                rowSection.SectionType = parentSection == null ? c_Table : "SectionTable";
                _reportDS.Section.AddSectionRow(rowSection);
            }
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Returns the first direct element child whose local name matches case-insensitively, or
        /// null. Deeper descendants, text nodes and comment nodes are ignored.
        /// </summary>
        private static XmlNode GetChild(XmlNode parent, string localName)
        {
            return parent.ChildNodes.OfType<XmlElement>().FirstOrDefault(c => String.Equals(c.LocalName, localName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The supplier is invoked only when the node is absent, so counter-based suppliers read
        /// their counter at that moment. An existing empty element returns an empty string.
        /// </summary>
        private static string GetValueOrDefault(XmlNode node, Func<string> valueSupplier)
        {
            var value = node != null ? node.InnerText : null;
            return value ?? valueSupplier();
        }

        #endregion
    }
}
