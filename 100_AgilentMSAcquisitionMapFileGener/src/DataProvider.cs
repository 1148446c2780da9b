/*
 * Supplies the lists that drive map-file choices. Category tabs, field types, compound fields and
 * study columns come from arrays fixed in code and selected by MapApplication. System, custom and
 * mass-parameter column names are read from the worklist columns XML. Each XML reader first gets
 * the install root from a value under HKEY_LOCAL_MACHINE through GetValueFromRegistry, joins it
 * with a relative path from Globals, and loads the file again on every call. Every method wraps
 * its work in TraceMe entry and exit calls, traces any exception and rethrows it unchanged, so
 * callers receive the original error.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Agilent.MSAcquisition.MapFileGenerator.Properties;
using TraceMe = Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace.TraceMe;

namespace Agilent.MSAcquisition.MapFileGenerator
{
    internal static class DataProvider
    {
        /// <summary>
        /// Returns the tab names for a map application: DDS gets the sample-list and compound tabs
        /// in that order, Worklist only the sample list, and OptimizerAutomation only the compound
        /// tab. Any other enum value throws InvalidProgramException, which the catch traces before
        /// rethrowing.
        /// </summary>
        internal static string[] GetMapCategories(MapApplication mapApp)
        {
            TraceMe.Entry(1, "DataProvider::GetMapCategories()");
            try
            {
                string[] categories = null;
                switch (mapApp)
                {
                    case MapApplication.DDS:
                        categories = new string[] { Globals.SAMPLELIST_TAB, Globals.COMPOUND_TAB };
                        break;
                    case MapApplication.Worklist:
                        categories = new string[] { Globals.SAMPLELIST_TAB };
                        break;
                    case MapApplication.OptimizerAutomation:
                        categories = new string[] { Globals.COMPOUND_TAB };
                        break;
                    default:
                        throw new InvalidProgramException("Invalid Map File Generator.");
                }
                return categories;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetMapCategories()");
            }
        }
        /// <summary>
        /// DDS receives the four Worklist field types followed by partial sample information and
        /// study. OptimizerAutomation, accepted by GetMapCategories, falls to the default here and
        /// throws with the resource message.
        /// </summary>
        internal static string[] GetFieldTypes(MapApplication mapApp)
        {
            TraceMe.Entry(1, "DataProvider::GetFieldTypes()");
            try
            {
                string[] fieldType = null;
                switch (mapApp)
                {
                    case MapApplication.DDS:
                        fieldType = new string[] { Globals.SYSTEM_TYPE, Globals.USER_DEFINED_TYPE, Globals.CUSTOM_PARAMETER_TYPE, Globals.MS_PARAMETER_TYPE, Globals.PARTIAL_SAMPLE_INFO_TYPE, Globals.STUDY_TYPE };
                        break;
                    case MapApplication.Worklist:
                        fieldType = new string[] { Globals.SYSTEM_TYPE, Globals.USER_DEFINED_TYPE, Globals.CUSTOM_PARAMETER_TYPE, Globals.MS_PARAMETER_TYPE };
                        break;
                    default:
                        throw new System.InvalidProgramException(Resources.IDS_INVALID_MAP_APP_MODE);
                }
                return fieldType;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "GetFieldTypes", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetFieldTypes()");
            }
        }

        /// <summary>
        /// Collects the DisplayName text of every StaticColumn in document order; the XPath literal
        /// is the same as Globals.STATIC_COLUMN_DISPLAYNAME_XPATH. A file with no such nodes yields
        /// an empty array.
        /// </summary>
        internal static string[] GetSystemColumns()
        {
            TraceMe.Entry(1, "DataProvider::GetSystemColumns()");
            try
            {
                XmlDocument columnsXmlDoc = new XmlDocument();
                // GetValueFromRegistry returns null when the registry key is absent, and
                // Path.Combine then throws ArgumentNullException on the next line, so a missing
                // install root surfaces as an exception rather than an empty list.
                string customerHome = GetValueFromRegistry(Globals.CUSTOMERHOMEKEY, Globals.CUSTOMERHOME);
                string filepath = Path.Combine(customerHome, Globals.WKLSCOLUMNSXML);
                TraceMe.TracePrint(1, "", "Worklist column xml file: " + filepath);
                columnsXmlDoc.Load(filepath);
                XmlNodeList columnNodeList = columnsXmlDoc.SelectNodes("//StaticColumn/DisplayName");
                List<string> headerNames = new List<string>();
                foreach (XmlNode columnNode in columnNodeList)
                {
                    headerNames.Add(columnNode.InnerText);
                }
                return headerNames.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "GetSystemColumns", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetSystemColumns()");
            }
        }

        /// <summary>
        /// Translates between a static column's Name and its DisplayName. With isDisplayName true,
        /// the argument is compared with DisplayName elements and the sibling Name text is
        /// returned; with false, the lookup runs the other way. For example, if a StaticColumn
        /// holds Name "SmplName" and DisplayName "Sample Name", passing "sample name" with true
        /// returns "SmplName".
        /// </summary>
        internal static string GetHeaderNameOfSystemColumn(string columnName, bool isDisplayName)
        {
            TraceMe.Entry(1, "DataProvider::GetHeaderNameOfSystemColumn()");
            try
            {
                XmlDocument columnsXmlDoc = new XmlDocument();
                string customerHome = GetValueFromRegistry(Globals.CUSTOMERHOMEKEY, Globals.CUSTOMERHOME);
                string filepath = Path.Combine(customerHome, Globals.WKLSCOLUMNSXML);
                TraceMe.TraceInfo(1, "DataProvider::GetHeaderNameOfSystemColumn()", "Worklist column xml file: " + filepath);
                columnsXmlDoc.Load(filepath);
                XmlNodeList staticColumns = null;
                if (isDisplayName)
                {
                    staticColumns = columnsXmlDoc.SelectNodes(Globals.STATIC_COLUMN_DISPLAYNAME_XPATH);
                }
                else
                {
                    staticColumns = columnsXmlDoc.SelectNodes(Globals.STATIC_COLUMN_NAME_XPATH);
                }
                // A null node list returns an empty string here instead of reaching the not-found
                // exception further down.
                if (staticColumns == null)
                {
                    TraceMe.TraceError(1, "DataProvider::GetHeaderNameOfSystemColumn()", "Static column node not found.");
                    return string.Empty;
                }
                string headerName = string.Empty;
                bool bNodeFound = false;
                // Matching ignores case, and the loop does not stop at a hit, so with duplicate
                // entries the last match supplies the result. A match whose parent lacks the
                // sibling element clears the found flag and ends the scan, which leads to the
                // exception below.
                foreach (XmlNode staticColumn in staticColumns)
                {
                    if ((string.Equals(staticColumn.InnerText, columnName, StringComparison.OrdinalIgnoreCase)))
                    {
                        bNodeFound = true;

                        // The matched node is a child of StaticColumn, so the sibling element is
                        // looked up from that parent.
                        XmlNode colNode = staticColumn.ParentNode;
                        XmlNode headerNameNode = null;
                        if (isDisplayName)
                        {
                            headerNameNode = colNode.SelectSingleNode(Globals.NAME_NODE);
                        }
                        else
                        {
                            headerNameNode = colNode.SelectSingleNode(Globals.DISPLAYNAME_NODE);
                        }
                        if (headerNameNode == null)
                        {
                            TraceMe.TraceError(1, "DataProvider::GetHeaderNameOfSystemColumn()", "Name/Display name node not found");
                            bNodeFound = false;
                            break;
                        }
                        headerName = headerNameNode.InnerText;
                        
                    }
                }
                // No match, or a match without its sibling, throws ApplicationException naming the
                // column. The outer catch traces the full exception text, not just its message.
                if (!bNodeFound)
                {
                    throw new ApplicationException(string.Format(CultureInfo.InvariantCulture,Resources.IDS_NODE_NOT_FOUND, columnName));
                }
                return headerName;
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(1, "DataProvider::GetHeaderNameOfSystemColumn()", ex.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetHeaderNameOfSystemColumn()");
            }
        }

        /// <summary>
        /// Returns the InnerText of every CustomColumn element at any depth, in document order.
        /// InnerText concatenates the text of all descendants, so a CustomColumn with child
        /// elements yields their joined text.
        /// </summary>
        internal static string[] GetCustomColumns()
        {
            TraceMe.Entry(1, "DataProvider::GetCustomColumns()");
            try
            {
                XmlDocument columnsXmlDoc = new XmlDocument();
                string customerHome = GetValueFromRegistry(Globals.CUSTOMERHOMEKEY, Globals.CUSTOMERHOME);
                string filepath = Path.Combine(customerHome, Globals.WKLSCOLUMNSXML);
                TraceMe.TracePrint(1, "", "Worklist column xml file: " + filepath);
                columnsXmlDoc.Load(filepath);
                XmlNodeList columnNodeList = columnsXmlDoc.SelectNodes(Globals.CUSTOM_COLUMN_XPATH);
                List<string> headerNames = new List<string>();
                foreach (XmlNode columnNode in columnNodeList)
                {
                    headerNames.Add(columnNode.InnerText);
                }
                return headerNames.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "GetCustomColumns", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetCustomColumns()");
            }
        }

        /// <summary>
        /// Follows the same load, select and collect steps as GetCustomColumns, but over MassParam
        /// elements.
        /// </summary>
        internal static string[] GetMassColumns()
        {
            TraceMe.Entry(1, "DataProvider::GetMassColumns()");
            try
            {
                XmlDocument columnsXmlDoc = new XmlDocument();
                string customerHome = GetValueFromRegistry(Globals.CUSTOMERHOMEKEY, Globals.CUSTOMERHOME);
                string filepath = Path.Combine(customerHome, Globals.WKLSCOLUMNSXML);
                TraceMe.TracePrint(1, "", "Worklist column xml file: " + filepath);
                columnsXmlDoc.Load(filepath);
                XmlNodeList columnNodeList = columnsXmlDoc.SelectNodes(Globals.MASS_PARAM_XPATH);
                List<string> columnNames = new List<string>();
                foreach (XmlNode columnNode in columnNodeList)
                {
                    columnNames.Add(columnNode.InnerText);
                }
                return columnNames.ToArray();
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "GetMassColumns", ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetMassColumns()");
            }
        }

        /// <summary>
        /// Returns display labels for compound fields; OptimizerAutomation gets the DDS list
        /// without the trailing ISTD flag. The switch has no default, so Worklist or any other
        /// value returns null instead of throwing, and callers have to allow for that.
        /// </summary>
        internal static string[] GetCompoundMapValues(MapApplication mapApp)
        {
            try
            {
                TraceMe.Entry(1, "DataProvider::GetCompoundMapValues");
                string[] compoundFieldArray = null;
                switch (mapApp)
                {
                    case MapApplication.DDS:
                        compoundFieldArray = new string[] { Globals.SAMPLE_POSITION, Globals.COMPOUND_NAME, Globals.COMPOUND_GROUP, 
                            Globals.COMPOUND_FORMULA, Globals.COMPOUND_MASS, Globals.ISTDFLAG };
                        break;
                    case MapApplication.OptimizerAutomation:
                        compoundFieldArray = new string[] { Globals.SAMPLE_POSITION, Globals.COMPOUND_NAME, Globals.COMPOUND_GROUP,
                            Globals.COMPOUND_FORMULA, Globals.COMPOUND_MASS };
                        break;
                }
                return compoundFieldArray;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "DataProvider::GetCompoundMapValues", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetCompoundMapValues");
            }
        }

        /// <summary>
        /// Get value from registry
        /// </summary>
        /// <param name="registryKey"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        internal static string GetValueFromRegistry(string registryKey, string name)
        {
            TraceMe.Entry(1, "DataProvider::GetValueFromRegistry()");
            Microsoft.Win32.RegistryKey localMachineKey = null;
            try
            {
                string value = null;
                // Reads from the HKEY_LOCAL_MACHINE hive. When the subkey does not exist, value
                // stays null and null is returned to the caller.
                localMachineKey = Microsoft.Win32.Registry.LocalMachine;
                Microsoft.Win32.RegistryKey registryKeyObj;
                registryKeyObj = localMachineKey.OpenSubKey(registryKey);
                if (registryKeyObj != null)
                {
                    value = registryKeyObj.GetValue(name).ToString();
                    registryKeyObj.Close();
                }
                return value;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "GetValueFromRegistry", ex.Message);
                throw;
            }
            finally
            {
                // The hive handle is closed and the exit is traced whether or not the read
                // succeeded.
                if (localMachineKey != null)
                {
                    localMachineKey.Close();
                }
                TraceMe.Exit(1, "DataProvider::GetValueFromRegistry()");
            }

        }

        /// <summary>
        /// Returns the two study column labels, quant reference flag then concentration, whatever
        /// the application mode. A new array is built on each call, so a caller that changes it
        /// does not affect later results.
        /// </summary>
        internal static string[] GetStudyColumns()
        {
            try
            {
                TraceMe.Entry(1, "DataProvider::GetStudyColumns");
                string[] studyCols = new string[] { Globals.QUANT_REFERENCE_FLAG, Globals.CONCENTRATION };
                return studyCols;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(1, "DataProvider::GetStudyColumns", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(1, "DataProvider::GetStudyColumns");
            }
        }
    }
}
