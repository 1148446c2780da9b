/*
 * Gathers setpoint differences between two methods as modification entries and renders them as an
 * audit-trail XML string grouped by device. Callers build a collection, which rebuilds the static
 * map from option keys to resource display names, and then call Add once per difference. Add
 * translates known option values into display text before storing them. GetModificationXml then
 * walks the entries in order, formats one line per entry from its format string, and nests each
 * line under an element named after its device. As a side effect it fills the device list that
 * DevicesWithDiff exposes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MSAcquisition.MethodComparator
{
    /// <summary>
    /// class to store differences between the MTP Files
    /// This will store the last set value, and return the current value of method
    /// </summary>
    class ModEntryCollection
    {
        /// <summary>
        /// Entries in insertion order; duplicates are kept, so GetCount counts every Add call, and
        /// the XML lists entries for one device in that same order.
        /// </summary>
        List<IModificationEntry> m_modDictionary = new List<IModificationEntry>();
        /// <summary>
        /// Static, so every instance shares one map, and each new collection clears and refills it
        /// from the resource strings current at that moment.
        /// </summary>
        static Dictionary<string, string> m_msOptionsMap = new Dictionary<string, string>();

        // List to hold the devices which has any difference.
        List<string> m_devsWithDiff = new List<string>();

        /// <summary>
        /// Filled only as a side effect of GetModificationXml, so it is empty until that method has
        /// run. The live list is returned, not a copy.
        /// </summary>
        public List<string> DevicesWithDiff
        {
            get
            {
                TraceMe.Entry(TraceMe.TraceLevel.Low, "ModEntryCollection::get_DevicesWithDiff");
                
                return m_devsWithDiff;
            }
        }

        /// <summary>
        /// Building the map here is what lets Add translate values; Add on an instance whose map is
        /// empty would store raw values unchanged.
        /// </summary>
        internal ModEntryCollection()
        {
            InitializeMSOptionsMap();
        }

        /// <summary>
        /// This method will add one modification entry to the Dictionary
        /// </summary>
        /// <param name="deviceName">the name of the device with the setpoint</param>
        /// <param name="nodeName">name of the setpoint</param>
        /// <param name="newValue">the reset value of the entry, if NA use null</param>
        /// <param name="oldValue"> the value of the setpoint in the old method.</param>
        /// <param name="operation">the type of operation addition, deletion, or change</param>
        /// <param name="formatStr">the format of the modification entry, this comes from
        /// resource file</param>
        /// <param name="encloseInQuote">enclose the values in quote, so that they can identified as enum values </param>
        /// <param name="modEntryType">the type of the modification entry - device or table</param>
        /// <param name="tabIDStr">The table ID string.</param>
        internal void Add(string deviceName, string nodeName, string newValue, string oldValue, Operations operation, string formatStr, bool encloseInQuote, ModEntryType modEntryType, string tabIDStr)
        {
            // Every public step traces entry and exit; a failure is traced with its message and
            // rethrown with the original stack.
            try
            {
                TraceMe.Entry(TraceMe.TraceLevel.Low, "ModEntryCollection::Add");
                IModificationEntry modificationEntry = new ModificationEntry();
                modificationEntry.DeviceName = deviceName;
                modificationEntry.Setpoint = nodeName;
                modificationEntry.FormatString = formatStr;
                // Values are mapped to display text once, at add time, so the XML always shows the
                // translated form; for example "ESI" becomes the MS_Option_ESI resource text,
                // while an unmapped value such as "12.5" stays as it is.
                modificationEntry.NewValue = GetDisplayNameOfValue(newValue);
                // Added entries never read OldValue and Deleted entries never read NewValue, so
                // the unused side may be null.
                modificationEntry.OldValue = GetDisplayNameOfValue(oldValue);
                modificationEntry.Operation = operation;
                modificationEntry.EncloseInQuote = encloseInQuote;
                modificationEntry.EntryType = modEntryType;
                modificationEntry.TableIDString = tabIDStr;
                m_modDictionary.Add(modificationEntry);
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Low, "ModEntryCollection::Add", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Low, "ModEntryCollection::Add");
            }
        }


        /// <summary>
        /// This method will pack the modification dictionary in to an xml, and return.
        /// </summary>
        /// <returns>Modification xml</returns>
        internal string GetModificationXml()
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceLevel.Low, "ModEntryCollection::GetModificationXml");
                // The XML declaration node is created first so that InnerXml starts with it, ahead
                // of the root element.
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
                doc.AppendChild(xmldecl);

                XmlElement root = doc.CreateElement("ArrayOfAuditTrailEntryType");
                doc.AppendChild(root);

                // The document is rebuilt from all entries on every call, so calling this twice
                // yields the same XML and adds no duplicate device names.
                foreach (IModificationEntry entry in m_modDictionary)
                {
                    // Devices are recorded in the order of their first entry, which matches the
                    // order of the device elements in the XML.
                    if (!m_devsWithDiff.Contains(entry.DeviceName))
                    {
                        m_devsWithDiff.Add(entry.DeviceName);
                    }

                    // If the operation matches none of the cases below, the empty text is still
                    // written, so every entry produces an XML element.
                    String displayString = String.Empty;

                    switch (entry.Operation)
                    {
                        // The placeholders differ by entry type. For a Parameter entry, {0} is the
                        // setpoint and {1} is the value. For a Table entry, {0} is the setpoint,
                        // {1} is the table ID and {2} is the value. The format string in the
                        // resource file must match this layout.
                        case Operations.Added:
                            {
                                // Only the new value is shown for an addition, with the quote
                                // rule: non-numeric text is wrapped in single quotes only when the
                                // entry asks for it, so "Positive" becomes 'Positive' but "250"
                                // stays 250.
                                string val = entry.NewValue.ToString();
                                bool isNumeric = CheckIfNumeric(val);
                                if (!isNumeric && entry.EncloseInQuote)
                                {
                                    val = "'" + val + "'";
                                }


                                // If the entry type is neither Parameter nor Table, displayString
                                // stays empty.
                                if (entry.EntryType == ModEntryType.Parameter)
                                {
                                    // string.Format throws FormatException if the format string
                                    // uses a placeholder index above the arguments given here, for
                                    // example {2} in a Parameter format for an addition; the catch
                                    // below traces and rethrows it.
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, val);
                                }
                                else if (entry.EntryType == ModEntryType.Table)
                                {
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, entry.TableIDString, val);
                                }
                                break;
                            }

                        // The old value comes before the new one. A Parameter entry uses {1}=old and
                        // {2}=new; a Table entry uses {2}=old and {3}=new.
                        case Operations.Changed:
                            {
                                // The new and old values are quoted independently, so a change
                                // from 250 to "Off" with quoting on reads 250 and 'Off'.
                                string newval = entry.NewValue.ToString();
                                bool isNewNumeric = CheckIfNumeric(newval);
                                if (!isNewNumeric && entry.EncloseInQuote)
                                {
                                    newval = "'" + newval + "'";
                                }

                                string oldVal = entry.OldValue.ToString();
                                bool isOldNumeric = CheckIfNumeric(oldVal);
                                if (!isOldNumeric && entry.EncloseInQuote)
                                {
                                    oldVal = "'" + oldVal + "'";
                                }


                                if (entry.EntryType == ModEntryType.Parameter)
                                {
                                    // A Parameter format for a change must use {1} for the old
                                    // value and {2} for the new one; putting them in the other
                                    // order would show the change the wrong way round.
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, oldVal, newval);
                                }
                                else if (entry.EntryType == ModEntryType.Table)
                                {
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, entry.TableIDString, oldVal, newval);
                                }
                                break;
                            }


                        case Operations.Deleted:
                            {
                                // A deletion shows the old value, because no new value exists.
                                string val = entry.OldValue.ToString();
                                bool isNumeric = CheckIfNumeric(val);
                                if (!isNumeric && entry.EncloseInQuote)
                                {
                                    val = "'" + val + "'";
                                }

                                if (entry.EntryType == ModEntryType.Parameter)
                                {
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, val);
                                }
                                else if (entry.EntryType == ModEntryType.Table)
                                {
                                    displayString = string.Format(entry.FormatString, entry.Setpoint, entry.TableIDString, val);
                                }
                                break;
                            }
                    }


                    // Each entry becomes an AuditTrailEntryType holding the enum name of its
                    // operation, such as Changed, and the formatted line.
                    XmlElement element = doc.CreateElement("AuditTrailEntryType");
                    XmlElement operation = doc.CreateElement("Operation");
                    XmlText operationVal = doc.CreateTextNode(entry.Operation.ToString());
                    operation.AppendChild(operationVal);

                    XmlElement modification = doc.CreateElement("AuditTrailText");
                    XmlText modificationVal = doc.CreateTextNode(displayString);
                    modification.AppendChild(modificationVal);

                    element.AppendChild(operation);
                    element.AppendChild(modification);

                    XmlNode device = null;
                    // create a device under the root element if not there
                    device = doc.SelectSingleNode("//ArrayOfAuditTrailEntryType/" + entry.DeviceName);

                    // The device name is used both as an element name and inside the XPath query,
                    // so it must be a valid XML name; otherwise CreateElement or the query throws.
                    // The first entry for a device creates its element and later entries reuse it.
                    if (device == null)
                    {
                        device = doc.CreateElement(entry.DeviceName);
                        doc.DocumentElement.AppendChild(device);
                    }

                    //append the setpoint modification entry
                    device.AppendChild(element);


                }

                // InnerXml returns the whole document, declaration included, as a single string
                // with no indentation.
                return doc.InnerXml;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Low, "ModEntryCollection::GetModificationXml", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Low, "ModEntryCollection::GetModificationXml");
            }
        }

        /// <summary>
        /// Returns the number of Add calls made so far, not the number of distinct devices or
        /// setpoints.
        /// </summary>
        internal int GetCount()
        {
            TraceMe.Entry(TraceMe.TraceLevel.Low, "ModEntryCollection :: GetCount");
            TraceMe.Exit(TraceMe.TraceLevel.Low, "ModEntryCollection :: GetCount");

            return m_modDictionary.Count;

        }

        /// <summary>
        /// The lookup is case-sensitive, since the dictionary uses the default string comparer, so
        /// "esi" does not match the "ESI" key. A null input is returned unchanged.
        /// </summary>
        internal static string GetDisplayNameOfValue(string value)
        {
            if (value == null)
            {
                return value;
            }

            string displayString = null;
            bool retVal = m_msOptionsMap.TryGetValue(value, out displayString);

            // A key whose resource text is null or empty falls back to the raw value, so a missing
            // translation never blanks out a value.
            if (!retVal || String.IsNullOrEmpty(displayString))
            {
                return value;
            }

            return displayString;
        }

        /// <summary>
        /// Decides whether a value is shown without quotes. Double.TryParse uses the current
        /// culture and returns false rather than throwing on null or unparsable text, so a comma
        /// decimal can count as numeric under one culture and not under another.
        /// </summary>
        static bool CheckIfNumeric(string val)
        {
            try
            {
                TraceMe.Entry(TraceMe.TraceLevel.Low, "ModEntryCollection :: CheckIfNumeric");
                double returnVal;
                // For example "1e3" and "-5" parse and so stay unquoted, while "MRM" does not
                // parse.
                return Double.TryParse(val, out returnVal);

            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceMe.TraceLevel.Low, "ModEntryCollection :: CheckIfNumeric", "Error: " + ex.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceMe.TraceLevel.Low, "ModEntryCollection :: CheckIfNumeric");

            }
        }

        /// <summary>
        /// Clearing first keeps the Add calls below from throwing on duplicate keys when a second
        /// collection is built, because the map is static.
        /// </summary>
        void InitializeMSOptionsMap()
        {
            if (m_msOptionsMap.Count > 0)
                m_msOptionsMap.Clear();

            // Keys are the raw option names as they appear in method values; each maps to a
            // localized resource string read through the current Resource culture.
            m_msOptionsMap.Add("MS2Scan", Properties.Resource.MS_Option_MS2Scan);
            m_msOptionsMap.Add("MS2SIM", Properties.Resource.MS_Option_MS2SIM);
            m_msOptionsMap.Add("MRM", Properties.Resource.MS_Option_MRM);
            m_msOptionsMap.Add("ProductIon", Properties.Resource.MS_Option_ProductIon);
            m_msOptionsMap.Add("PrecursorIon", Properties.Resource.MS_Option_PrecursorIon);
            m_msOptionsMap.Add("NeutralLoss", Properties.Resource.MS_Option_NeutralLoss);
            m_msOptionsMap.Add("NeutralGain", Properties.Resource.MS_Option_NeutralGain);
            m_msOptionsMap.Add("DynamicMRM", Properties.Resource.MS_Option_DynamicMRM);
            m_msOptionsMap.Add("ESI", Properties.Resource.MS_Option_ESI);
            m_msOptionsMap.Add("APCI", Properties.Resource.MS_Option_APCI);
            m_msOptionsMap.Add("APPI", Properties.Resource.MS_Option_APPI);
            m_msOptionsMap.Add("ESIandAPCI", Properties.Resource.MS_Option_ESIandAPCI);
            m_msOptionsMap.Add("NanoESI", Properties.Resource.MS_Option_NanoESI);
            m_msOptionsMap.Add("XESI", Properties.Resource.MS_Option_XESI);
            m_msOptionsMap.Add("Positive", Properties.Resource.MS_Option_Positive);
            m_msOptionsMap.Add("Negative", Properties.Resource.MS_Option_Negative);
            m_msOptionsMap.Add("ToMS", Properties.Resource.MS_Option_ToMS);
            m_msOptionsMap.Add("ToWaste", Properties.Resource.MS_Option_ToWaste);
            m_msOptionsMap.Add("Fixed", Properties.Resource.MS_Option_Fixed);
            m_msOptionsMap.Add("DynRamped", Properties.Resource.MS_Option_DynRamped);
            m_msOptionsMap.Add("Unit", Properties.Resource.MS_Option_Unit);
            m_msOptionsMap.Add("LowRes", Properties.Resource.MS_Option_LowRes);
            m_msOptionsMap.Add("LowerRes", Properties.Resource.MS_Option_LowerRes);
            m_msOptionsMap.Add("DGasHeater", Properties.Resource.MS_Option_DGasHeater);
            m_msOptionsMap.Add("APCIHeater", Properties.Resource.MS_Option_APCIHeater);
            m_msOptionsMap.Add("DGasFlow", Properties.Resource.MS_Option_DGasFlow);
            m_msOptionsMap.Add("NebulizerPressure", Properties.Resource.MS_Option_NebulizerPressure);
            m_msOptionsMap.Add("VCap", Properties.Resource.MS_Option_VCap);
            m_msOptionsMap.Add("APCINeedle", Properties.Resource.MS_Option_APCINeedle);
            m_msOptionsMap.Add("APCINeedlePos", Properties.Resource.MS_Option_APCINeedlePos);
            m_msOptionsMap.Add("APCINeedleNeg", Properties.Resource.MS_Option_APCINeedleNeg);
            m_msOptionsMap.Add("VCharging", Properties.Resource.MS_Option_VCharging);
            m_msOptionsMap.Add("SheathGasHeater", Properties.Resource.MS_Option_SheathGasHeater);
            m_msOptionsMap.Add("SheathGasFlow", Properties.Resource.MS_Option_SheathGasFlow);
            m_msOptionsMap.Add("Profile", Properties.Resource.MS_Option_Profile);
            m_msOptionsMap.Add("PeakDetected", Properties.Resource.MS_Option_PeakDetected);
            m_msOptionsMap.Add("CapillaryCurrent", Properties.Resource.MS_Option_CapillaryCurrent);
            m_msOptionsMap.Add("ChamberCurrent", Properties.Resource.MS_Option_ChamberCurrent);
            m_msOptionsMap.Add("VacuumPressure2", Properties.Resource.MS_Option_VacuumPressure2);
            m_msOptionsMap.Add("MS1Heater", Properties.Resource.MS_Option_MS1Heater);
            m_msOptionsMap.Add("MS2Heater", Properties.Resource.MS_Option_MS2Heater);
            m_msOptionsMap.Add("Pump1Current", Properties.Resource.MS_Option_Pump1Current);
            m_msOptionsMap.Add("VacuumPressure1", Properties.Resource.MS_Option_VacuumPressure1);
            m_msOptionsMap.Add("TurboSpeed1", Properties.Resource.MS_Option_TurboSpeed1);
            m_msOptionsMap.Add("TurboSpeed2", Properties.Resource.MS_Option_TurboSpeed2);
            m_msOptionsMap.Add("Pump2Current", Properties.Resource.MS_Option_Pump2Current);
            m_msOptionsMap.Add("SheathGasTemp", Properties.Resource.MS_Option_SheathGasTemp);
            m_msOptionsMap.Add("Vaporizer", Properties.Resource.MS_Option_Vaporizer);

            //2050 options
            m_msOptionsMap.Add("VCharge", Properties.Resource.MS_Option_VCharge);

        }
    }
}
