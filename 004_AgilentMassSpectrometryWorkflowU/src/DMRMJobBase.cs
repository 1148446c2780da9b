/*
 * Rewrites an instrument acquisition method, held as XML, into dynamic MRM form and then updates
 * its compounds from a quantitation result report. UpdateDMRMMethod drives the run:
 * ConvertMRM2DMRM first splits every scan segment down to one scan element and marks it
 * DynamicMRM, then each target compound and its qualifiers in the report go through
 * _processOneCompound. That method derives retention time, window, trigger threshold and peak
 * width from the peak data, tries UpdateOneCompound on a matching transition, and falls back to
 * AddOneCompound when adding is enabled. Both paths share the Options settings and the trigger
 * helpers AddTMRMInfo and UpdateTMRMInfo, while _smartLoadXML and _smartSaveXML decide whether a
 * string is a file, a folder or raw XML.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data.SqlClient;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    /// <summary>
    /// Progress reporting uses JobPercentage, jobPercentMin and jobPercentMax, and messages go
    /// through Logging, all taken from Job; the methods here move JobPercentage between those
    /// bounds as work advances.
    /// </summary>
    public class DMRMJobBase : Job
    {
        /// <summary>
        /// Absolute XPath to every scanType element; ConvertMRM2DMRM only checks that at least one
        /// exists before converting.
        /// </summary>
        public const string xpathScanType = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanType";
        /// <summary>
        /// UpdateDMRMMethod reads the first scheduledSetting found here to take the MinCycleTime
        /// value out of an existing method.
        /// </summary>
        public const string xpathScheduledSetting = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scheduledSetting";
        /// <summary>
        /// Selects every scan segment of every time segment; used to count segments, clone them,
        /// insert after the last one and renumber them.
        /// </summary>
        public const string xpathScanSegments = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment";
        /// <summary>
        /// Format for scheduledTime and timeWindow values: at most two decimals, so 4.567 is
        /// written as 4.57.
        /// </summary>
        private string TimeFormat = "#.##";
        /// <summary>
        /// Format for triggerWindow values, keeping up to three decimals, so 0.61234 is written as
        /// .612.
        /// </summary>
        private string TimeFormat_TW = "#.###";

        #region members
        private string _methodPathOrXML;
        /// <summary>
        /// Change records keyed by Compound.HashString of name, transitions and retention time;
        /// filled by UpdateOneCompound only when LogChanges is set.
        /// </summary>
        private Dictionary<string, CompoundChange> _compoundChanges = new Dictionary<string, CompoundChange>();
        private bool _bLogChanges = false;
        private Data2DMRMOptions _options;
        public string MethodPathOrXML
        {
            get { return _methodPathOrXML; }
            set { _methodPathOrXML = value; }
        }

        public Dictionary<string, CompoundChange> CompoundChanges
        {
            get { return _compoundChanges; }
            set { _compoundChanges = value; }
        }

        public bool LogChanges
        {
            get { return _bLogChanges; }
            set { _bLogChanges = value; }
        }

        /// <summary>
        /// Created on first read when none was set, so callers never get null here; the setter
        /// stores a new Data2DMRMOptions constructed from the given value rather than the value
        /// itself.
        /// </summary>
        public Data2DMRMOptions Options
        {
            get 
            {
                if (_options == null)
                {
                    _options = new Data2DMRMOptions();
                }

                return _options; 
            }
            set { _options = new Data2DMRMOptions(value); }
        }
        #endregion

        /// <summary>
        /// Builds an XPath matching compoundName elements equal to the given name in any scan
        /// element; the result is the compoundName node itself, which is why UpdateOneCompound
        /// reaches sibling and ancestor nodes through .. steps.
        /// </summary>
        protected string xpathCompoundName(string cmpName)
        {
            return "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanElements/scanElement/compoundName[. =" + XPathLiteral(cmpName) + "]";
        }

        /// <summary>
        /// Turns a string into an XPath string literal. Without an apostrophe it is simply quoted,
        /// so abc gives 'abc'; with one, XPath offers no escape, so the text is split at each
        /// apostrophe and rejoined with concat, so it's gives concat('it', "'", 's').
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null || !value.Contains("'"))
            {
                return "'" + value + "'";
            }

            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// True when the node's ionPolarity text equals the given polarity, or when the given
        /// polarity is empty, which acts as a match-all; any exception while reading gives false.
        /// </summary>
        protected bool IsSamePolarity(XmlNode node,string polarity)
        {
            try
            {
                string nodePolarity = XmlHelper.GetNodeString(node, null, "ionPolarity");
                return (nodePolarity == polarity ||
                    (polarity.Length == 0));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Add a compound to a new method. Will add one compound only.
        /// </summary>
        /// <param name="newMethodXml">Source method</param>
        /// <param name="nsmgr">Namespace for xpath query</param>
        /// <param name="quantNode">Quant result node</param>
        /// <param name="compoundName">Compound name</param>
        /// <param name="ms1">ms1</param>
        /// <param name="ms2">ms2</param>
        /// <param name="retTime">Final retention time</param>
        /// <param name="retTimeWindow">Final retention time window</param>
        /// <param name="polarity">Ion polarity of this compound</param>
        /// <param name="threshold">Absolute threshold value for triggering</param>
        /// <param name="fwhm">Peak full width at half maximum</param>
        protected bool AddOneCompound(
            XmlDocument newMethodXml, 
            XmlNamespaceManager nsmgr, 
            XmlNode quantNode,
            string compoundName, 
            double ms1, 
            double ms2, 
            double retTime, 
            double retTimeWindow,
            string polarity,
            long threshold,
            double fwhm)
        {
            // get all scan segment elements
            XmlNodeList scanSegments = newMethodXml.SelectNodes(xpathScanSegments);
            // With no scan segment there is neither a template to clone nor a place to insert, so
            // nothing is added.
            if (scanSegments.Count == 0)
            {
                return false;
            }

            // The new segment goes after the last segment, while the first segment serves as the
            // template whose values are overwritten below; the clone is not part of the document
            // until the insert further down.
            XmlNode lastScanSegment = scanSegments[scanSegments.Count - 1];

            // now, we clone another compound element
            XmlNode newCompund = scanSegments[0].Clone();
            XmlHelper.SetNode(newCompund, "/*/*/compoundName", compoundName);
            XmlHelper.SetNode(newCompund, "/*/*/ms1LowMz", ms1);
            XmlHelper.SetNode(newCompund, "/*/*/ms2LowMz", ms2);
            XmlHelper.SetNode(newCompund, "scheduledTime", retTime, TimeFormat);
            XmlHelper.SetNode(newCompund, "timeWindow", retTimeWindow, TimeFormat);
            XmlHelper.SetNode(newCompund, "ionPolarity", polarity);

            double value;
            // Fragmentor voltage and collision energy come from the quant node only when positive,
            // so a missing or zero value keeps the template's setting.
            if (quantNode != null)
            {
                value = XmlHelper.GetNodeDouble(quantNode, nsmgr, "Quant:FragmentorVoltage");
                if (value > 0)
                {
                    XmlHelper.SetNode(newCompund, "/*/*/fragmentor", value);
                }

                value = XmlHelper.GetNodeDouble(quantNode, nsmgr, "Quant:CollisionEnergy");
                if (value > 0)
                {
                    XmlHelper.SetNode(newCompund, "/*/*/collisionEnergy", value);
                }
            }

            // Trigger info belongs under the clone's scanElement; without one the compound cannot
            // get trigger settings and is not added.
            XmlNode tmpNode = newCompund.SelectSingleNode("/*/scanElement");
            if (tmpNode == null)
            {
                Logging("ERROR - scanelementnode is null");
                return false;
            }

            double windowValue = 0.0;
            // Trigger window = absolute value + percent of either retention time or peak FWHM,
            // times the scale factor. For example absolute 0.1, percent 5, retTime 4 and scale 2
            // give (0.1 + 0.05 × 4) × 2 = 0.6. With the option off the window stays 0.
            if (Options.IsUpdateTriggerWindowRT)
            {
                if (Options.TriggerWindowOption == Data2DMRMOptions.TRIGGERWINDOWOPTIONS.RetentionTime)
                {
                    windowValue = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * retTime;
                }
                else
                {
                    windowValue = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * fwhm;
                }

                windowValue *= Options.TriggerWindowScaleFactor;
            }

            // A template that already carries triggerMRMInfo has it updated in place; otherwise a
            // fresh block is added. UpdateTMRMInfo may replace threshold and windowValue with the
            // stored values, which the log line below then reports.
            bool bAddTMRM = false;
            XmlNode tmpNode2 = tmpNode.SelectSingleNode("triggerMRMInfo");
            if (tmpNode2 == null)
            {
                bAddTMRM = AddTMRMInfo(newMethodXml, tmpNode, threshold, windowValue);
            }
            else
            {
                bAddTMRM = UpdateTMRMInfo(tmpNode, ref threshold, ref windowValue);
            }

            if (!bAddTMRM)
            {
                return false;
            }

            // A failed insertion is only logged; the method still goes on and returns true.
            try
            {
                lastScanSegment.ParentNode.InsertAfter(newCompund, lastScanSegment);
            }
            catch
            {
                Logging("ERROR - Insert Compound Failed: " + compoundName);
            }
            XmlHelper.SetNode(tmpNode, "isTriggerMRM", "false");
            Logging("Compound Added: " + compoundName + " , " + ms1.ToString() + " , " + ms2.ToString() + " , " + retTime.ToString() + " , " + retTimeWindow.ToString() + " , " + threshold.ToString() + " , " + windowValue.ToString());

            return true;
        }

        /// <summary>
        /// Finds an existing transition by compound name and updates it. The first compoundName
        /// match whose sibling ms1LowMz and ms2LowMz both lie within 0.05 of ms1 and ms2 is taken,
        /// so 100.02 matches a stored 100.00 but 100.05 does not; a read error skips that
        /// candidate. Returns false when nothing matches, which lets _processOneCompound fall back
        /// to adding.
        /// </summary>
        protected bool UpdateOneCompound(XmlDocument newMethodXml, string compoundName, double ms1, double ms2, double retTime, double retTimeWindow,string polarity, long threshold, double fwhm)
        {
            double nTriggerWindow = 0;
            XmlNode scanElementNode = null;
            XmlNodeList scanElementNodes = newMethodXml.SelectNodes(xpathCompoundName(compoundName));
            double value;
            foreach(XmlNode element in scanElementNodes)
            {
                try
                {
                    value = XmlHelper.GetNodeDouble(element, "../ms1LowMz");
                    if (Math.Abs(value - ms1) >= 0.05)
                    {
                        continue;
                    }

                    value = XmlHelper.GetNodeDouble(element, "../ms2LowMz");
                    if (Math.Abs(value - ms2) >= 0.05)
                    {
                        continue;
                    }
                }
                catch
                {
                    continue;
                }
                scanElementNode = element;
                break;
            }

            if (scanElementNode == null)
            {
                // compound does not exist in this method
                Logging("WARNING - Current method did not have compound: " + compoundName);
                return false;
            }

            // now, we found it
            XmlNode scanTypeNode = scanElementNode.SelectSingleNode("../../../scanType");
            if (scanTypeNode == null)
            {
                Logging("ERROR - Cannot find scanType: QQQ method is corrupted.");
                return false;
            }

            // Polarity is written before the scan type is checked, so it changes even for a scan
            // type that neither case below handles.
            XmlHelper.SetNode(scanElementNode, "../../../ionPolarity", polarity);
            // Only DynamicMRM and MRM segments are changed further; any other scan type goes
            // straight to the success log.
            switch (scanTypeNode.InnerText)
            {
                case "DynamicMRM":
                    try
                    {
                        // A retention time of zero or less carries no retention information, so
                        // the stored scheduling values are left as they are.
                        if (retTime < double.Epsilon)
                        {
                            // no update in retention time information
                            break;
                        }
                        // The stored time is read before any write so it can be logged as the old
                        // value; when updating is off the stored time replaces retTime, so the
                        // trigger window and the change log use the value that stays in the
                        // method.
                        double retentionTime = XmlHelper.GetNodeDouble(scanElementNode, "../../../scheduledTime");
                        if (Options.IsUpdateRetentionTime)
                        {
                            XmlHelper.SetNode(scanElementNode, "../../../scheduledTime", retTime, TimeFormat);
                        }
                        else
                        {
                            retTime = retentionTime;
                        }

                        // Same pattern for the window: the old value is kept for the log and
                        // adopted when window updates are disabled.
                        double windowTime = XmlHelper.GetNodeDouble(scanElementNode, "../../../timeWindow");
                        if (Options.IsUpdateRetentionTimeWindow)
                        {
                            XmlHelper.SetNode(scanElementNode, "../../../timeWindow", retTimeWindow, TimeFormat);
                        }
                        else
                        {
                            retTimeWindow = windowTime;
                        }

                        // isTriggeredMRM decides whether existing trigger info is expected; when
                        // it is not set, a triggerMRMInfo block is still reused if present and
                        // added otherwise.
                        bool bTriggeredMRM = XmlHelper.GetNodeBool(scanElementNode, "../../../isTriggeredMRM");
                        if (Options.IsUpdateTriggerWindowRT)
                        {
                            if (Options.TriggerWindowOption == Data2DMRMOptions.TRIGGERWINDOWOPTIONS.RetentionTime)
                            {
                                nTriggerWindow = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * retTime;
                            }
                            else
                            {
                                nTriggerWindow = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * fwhm;
                            }

                            nTriggerWindow *= Options.TriggerWindowScaleFactor;
                        }

                        bool updatedTrigger = false;
                        if (bTriggeredMRM)
                        {
                            updatedTrigger = UpdateTMRMInfo(scanElementNode.ParentNode, ref threshold, ref nTriggerWindow);
                        }
                        else
                        {
                            XmlNode triggerInfoNode = scanElementNode.SelectSingleNode("../triggerMRMInfo");
                            if (triggerInfoNode == null)
                            {
                                updatedTrigger = AddTMRMInfo(newMethodXml, scanElementNode.ParentNode, threshold, nTriggerWindow);
                            }
                            else
                            {
                                updatedTrigger = UpdateTMRMInfo(scanElementNode.ParentNode, ref threshold, ref nTriggerWindow);
                            }
                        }

                        if (!updatedTrigger)
                        {
                            return false;
                        }

                        // An earlier entry with the same id is removed and added again with the
                        // new values, so each key appears once and any fields not set here keep
                        // their earlier values.
                        if (LogChanges)
                        {
                            string id = Compound.HashString(compoundName, ms1, ms2, retTime);
                            CompoundChange entry;
                            if (_compoundChanges.TryGetValue(id, out entry))
                            {
                                _compoundChanges.Remove(id);
                            }
                            else
                            {
                                entry = new CompoundChange();
                            }

                            entry.CompoundName = compoundName;
                            entry.OldRetentionTime = retentionTime;
                            entry.OldRetentionTimeWindow = windowTime;
                            entry.NewRetentionTime = retTime;
                            entry.NewRetentionTimeWindow = retTimeWindow;
                            _compoundChanges.Add(id, entry);
                        }
                    }
                    catch(Exception ex)
                    {
                        Logging("ERROR - QQQ DMRM method is corrupted. Error : " + ex.Message);
                        return false;
                    }
                    break;

                case "MRM":
                    try
                    {
                        // A plain MRM segment is switched to DynamicMRM and given scheduledTime,
                        // timeWindow and scheduledSetting right after scanType, in that order,
                        // because each InsertAfter chains onto the element inserted before it.
                        scanTypeNode.InnerText = "DynamicMRM";

                        XmlNode insertRefNode = scanTypeNode.ParentNode;
                        XmlElement scheduledTime = newMethodXml.CreateElement("scheduledTime");
                        scheduledTime.AppendChild(newMethodXml.CreateTextNode(retTime.ToString("###0.##0")));
                        insertRefNode.InsertAfter(scheduledTime, scanTypeNode);

                        XmlElement timeWindow = newMethodXml.CreateElement("timeWindow");
                        timeWindow.AppendChild(newMethodXml.CreateTextNode(retTimeWindow.ToString("###0.##0")));
                        insertRefNode.InsertAfter(timeWindow, scheduledTime);

                        XmlElement scheduledSetting = newMethodXml.CreateElement("scheduledSetting");
                        // MinCycleTime comes from Options.CycleTime, which UpdateDMRMMethod may
                        // have read from the method itself.
                        scheduledSetting.AppendChild(newMethodXml.CreateTextNode("MinCycleTime=" + Options.CycleTime.ToString()));
                        insertRefNode.InsertAfter(scheduledSetting, timeWindow);

                        if (Options.IsUpdateTriggerWindowRT)
                        {
                            if (Options.TriggerWindowOption == Data2DMRMOptions.TRIGGERWINDOWOPTIONS.RetentionTime)
                            {
                                nTriggerWindow = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * retTime;
                            }
                            else
                            {
                                nTriggerWindow = Options.TriggerWindowAbsoluteValue + Options.TriggerWindowPercentValue / 100.0 * fwhm;
                            }

                            nTriggerWindow *= Options.TriggerWindowScaleFactor;
                        }
                        // A segment just converted from MRM gets a new trigger block here rather
                        // than an update of an existing one.
                        bool bAddTrigger = AddTMRMInfo(newMethodXml, scanElementNode.ParentNode, threshold, nTriggerWindow);
                        if (!bAddTrigger)
                        {
                            return false;
                        }
                    }
                    catch(Exception ex)
                    {
                        Logging("Error during MRM -> DMRM: " + ex.Message);
                        return false;
                    }
                    break;


            }

            Logging("Compound Updated: " + compoundName + " , " + ms1.ToString() + " , " + ms2.ToString() + " , " + retTime.ToString() + " , " + retTimeWindow.ToString() + " , " + threshold.ToString() + " , " + nTriggerWindow.ToString());

            return true;
        }

        /// <summary>
        /// Writes the new threshold and trigger window into the existing triggerMRMInfo under the
        /// given scanElement, each only when its option is on. When an option is off, the stored
        /// value is read back into the ref argument instead, so the caller logs what the method
        /// really holds. Returns false only when triggerMRMInfo is missing.
        /// </summary>
        private bool UpdateTMRMInfo(XmlNode scanElementNode, ref long threshold, ref double triggerWindow)
        {
            XmlNode triggerInfoNode = scanElementNode.SelectSingleNode("triggerMRMInfo");
            if (triggerInfoNode == null)
            {
                Logging("ERROR - Cannot find triggerMRMInfo node: QQQ method is corrupted.");
                return false;
            }

            int nTriggerThreshold = XmlHelper.GetNodeInt(triggerInfoNode, "triggerMRMThreshold");
            if (Options.IsUpdateTriggerThreshold)
            {
                XmlHelper.SetNode(triggerInfoNode, "triggerMRMThreshold", threshold);
            }
            else
            {
                threshold = nTriggerThreshold;
            }

            int nWindow = XmlHelper.GetNodeInt(triggerInfoNode, "triggerWindow");
            if (Options.IsUpdateTriggerWindowRT)
            {
                XmlHelper.SetNode(triggerInfoNode, "triggerWindow", triggerWindow, TimeFormat_TW);
            }
            else
            {
                triggerWindow = nWindow;
            }

            return true;
        }

        /// <summary>
        /// Builds a triggerMRMInfo block with zero delays, trigger logic disabled with flag AND,
        /// and the given window and threshold, then attaches it to the scanElement. It ends up
        /// before funnelRFVoltageHP when that child exists and as the last child otherwise; the
        /// method always returns true.
        /// </summary>
        private bool AddTMRMInfo(XmlDocument newMethodXml, XmlNode node2AppendScanElement, long threshold, double triggerWindow)
        {
            // create a new node
            XmlElement triggerInfo = newMethodXml.CreateElement("triggerMRMInfo");

            //---------------------------------------------------------------
            // Go build node triggerMRMInfo, copy from test.xml
            //---------------------------------------------------------------
            XmlElement newChildNode = newMethodXml.CreateElement("triggerEntranceDelayTime");
            newChildNode.AppendChild(newMethodXml.CreateTextNode("0"));
            triggerInfo.AppendChild(newChildNode);

            newChildNode = newMethodXml.CreateElement("triggerDelayTime");
            newChildNode.AppendChild(newMethodXml.CreateTextNode("0"));
            triggerInfo.AppendChild(newChildNode);

            newChildNode = newMethodXml.CreateElement("triggerWindow");
            string textWindow = triggerWindow.ToString(TimeFormat_TW);
            newChildNode.AppendChild(newMethodXml.CreateTextNode(textWindow));
            triggerInfo.AppendChild(newChildNode);

            newChildNode = newMethodXml.CreateElement("isTriggerLogicFlagEnabled");
            newChildNode.AppendChild(newMethodXml.CreateTextNode("false"));
            triggerInfo.AppendChild(newChildNode);

            newChildNode = newMethodXml.CreateElement("triggerLogicFlag");
            newChildNode.AppendChild(newMethodXml.CreateTextNode("AND"));
            triggerInfo.AppendChild(newChildNode);

            newChildNode = newMethodXml.CreateElement("triggerMRMThreshold");
            newChildNode.AppendChild(newMethodXml.CreateTextNode(threshold.ToString()));
            triggerInfo.AppendChild(newChildNode);

            XmlNode inserBefore = node2AppendScanElement.SelectSingleNode("funnelRFVoltageHP");
            if (inserBefore == null)
            {
                node2AppendScanElement.AppendChild(triggerInfo);
            }

            node2AppendScanElement.InsertBefore(triggerInfo, inserBefore);
            return true;
        }

        double _getQuantTimeInMinute(string value, string unit, double percentOf)
        {
            double val = Convert.ToDouble(value);

            switch (unit)
            {
                case "Minutes": return val;
                case "Seconds": return val / 60;
                case "Percent": return (percentOf * val/ 100);
            }

            Logging("ERROR - Unknown entry in Quant result XML, value = " + value + " unit = " + unit);
            return 0;
        }

        /// <summary>
        /// Loads XML from a file path, from a known file inside a folder, or from the string
        /// itself. An existing file is loaded directly; otherwise 192_1.xml, report.results.xml and
        /// updatedmrm.quantmethod.xml are tried in the folder in that order, and only when none
        /// exists is the string parsed as XML. Only XmlException is caught and turned into null;
        /// file errors still propagate.
        /// </summary>
        protected XmlDocument _smartLoadXML(string pathOrXML)
        {
            try
            {
                XmlDocument resultDoc = new XmlDocument();
                if (System.IO.File.Exists(pathOrXML))
                {
                    resultDoc.Load(pathOrXML);
                }
                else
                {
                    // if the file is a directory
                    if (System.IO.File.Exists(pathOrXML + @"\192_1.xml"))
                    {
                        resultDoc.Load(pathOrXML + @"\192_1.xml");
                    }
                    else
                    {
                        if (System.IO.File.Exists(pathOrXML + @"\report.results.xml"))
                        {
                            resultDoc.Load(pathOrXML + @"\report.results.xml");
                        }
                        else
                        {
                            if (System.IO.File.Exists(pathOrXML + @"\updatedmrm.quantmethod.xml"))
                            {
                                resultDoc.Load(pathOrXML + @"\updatedmrm.quantmethod.xml");
                            }
                            else
                            {
                                resultDoc.LoadXml(pathOrXML);
                            }
                        }

                    }
                }

                return resultDoc;
            }
            catch (XmlException ex)
            {
                Logging("ERROR - Failed to load XML: " + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Saves back to where the method came from: the file itself, or 192_1.xml inside the
        /// folder, after resetting the file attributes to Normal so a read-only flag does not block
        /// the save. Any other input, such as raw XML text, is not written anywhere. The document's
        /// XML text is returned in every case, and callers keep that text as the method from then
        /// on.
        /// </summary>
        protected string _smartSaveXML(XmlDocument xmlDoc, string pathOrXML)
        {
            try
            {
                if (System.IO.File.Exists(pathOrXML))
                {
                    System.IO.File.SetAttributes(pathOrXML, System.IO.FileAttributes.Normal);
                    xmlDoc.Save(pathOrXML);
                }
                else if (System.IO.File.Exists(pathOrXML + @"\192_1.xml"))
                {
                    System.IO.File.SetAttributes(pathOrXML + @"\192_1.xml", System.IO.FileAttributes.Normal);
                    xmlDoc.Save(pathOrXML + @"\192_1.xml");
                }
            }
            catch(XmlException ex)
            {
                Logging("ERROR - Failed to save XML: " + ex.Message);
            }

            return xmlDoc.InnerXml;
        }

        /// <summary>
        /// Converts the method and replaces the caller's string with the resulting XML text, so
        /// later loads of that string parse the text rather than reading a file.
        /// </summary>
        protected bool ConvertMRM2DMRM(ref string method)
        {
            // load method
            // check if it is a DMRM method
            XmlDocument methodXml = _smartLoadXML(method);

            // If loading fails, the null document is reported as a failed conversion.
            if (methodXml != null && ConvertMRM2DMRM(methodXml))
            {
                method = _smartSaveXML(methodXml,method);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rewrites every scan segment into dynamic MRM form in two passes: first segments are
        /// split so each holds one scan element, then segments are renumbered and those still
        /// marked MRM get scheduling elements. Returns false when the method has no scanType, when
        /// a segment has a scan type other than MRM or DynamicMRM, or when a segment lacks index,
        /// scanType or ionPolarity.
        /// </summary>
        protected bool ConvertMRM2DMRM(XmlDocument method)
        {
            // load method
            // check if it is a DMRM method
            XmlNode scanTypeNode = method.SelectSingleNode(xpathScanType);
            if (scanTypeNode == null)
            {
                return false;
            }

            // get all scan segment elements
            XmlNodeList scanSegments = method.SelectNodes(xpathScanSegments);
            if (scanSegments.Count == 0)
            {
                return true;
            }

            /******************************************************* 
             * check if one scan segment has only one scan element
             * only one scan element is allowed in DMRM method. so
             * if there is multiple scan element per scan segment
             * we need to create a new scan segment
             */
            double jobPercentTemp = this.JobPercentage;
            // Splits the range between jobPercentMin and jobPercentMax over the segments, one step
            // per segment in the second pass; for example 0 to 50 over 7 segments gives (50 − 0 −
            // 1) / 7 = 7 per segment.
            double jobpercentPerSegment = (double)(jobPercentMax - jobPercentMin - 1) / (double)scanSegments.Count;

            // Every split-off segment is inserted right after this original last segment, so each
            // new one lands in front of those inserted before it.
            XmlNode refScanSegment = scanSegments[scanSegments.Count - 1];  // insert new node after the last node

            foreach (XmlNode scanSegment in scanSegments)
            {
                XmlNodeList scanElements = scanSegment.SelectNodes("scanElements/scanElement");
                // For a segment with elements A, B and C the loop runs for B and C: each time the
                // segment is cloned and every element but the one at index ii is removed from the
                // clone, giving one-element copies holding B and C.
                for (int ii = 1; ii < scanElements.Count; ii++)
                {
                    // we need to create a new scan element
                    XmlNode newScanSegment = scanSegment.Clone();

                    // remove those odd scan elements. should keep only the ii scan element
                    XmlNodeList deleteScaneElements = newScanSegment.SelectNodes("scanElements/scanElement");
                    for (int jj = 0; jj < deleteScaneElements.Count; jj++)
                    {
                        if (jj != ii)
                        {
                            // remmove the other scan elements expect the ii one
                            newScanSegment["scanElements"].RemoveChild(deleteScaneElements[jj]);
                        }
                    }

                    // now we have the new scan segment
                    refScanSegment.ParentNode.InsertAfter(newScanSegment, refScanSegment);
                }

                // Extra elements are removed from the original only after all clones are made,
                // leaving it with A; removing them earlier would strip them from the clones'
                // source.
                for (int ii = 1; ii < scanElements.Count; ii++)
                {
                    // delete the un-necessary scan elements
                    scanSegment["scanElements"].RemoveChild(scanElements[ii]);
                }
            }

            /**********************************************************
             * Finally, we have the right scan segment we want.
             * go process it!
             */

            int nSegmentIndex = 1;
            string polarity = string.Empty;
            // Selected again so the split-off segments are included in the second pass.
            scanSegments = method.SelectNodes(xpathScanSegments);
            foreach (XmlNode scanSegment in scanSegments)
            {
                // Progress advances per segment but is only published while below jobPercentMax.
                jobPercentTemp += jobpercentPerSegment;
                if (jobPercentTemp < jobPercentMax)
                {
                    this.JobPercentage = (int)jobPercentTemp;
                }

                // Segments are numbered from 1 in document order, which covers the clones added
                // above.
                try
                {
                    // update index
                    scanSegment.SelectSingleNode("index").InnerXml = (nSegmentIndex++).ToString();

                    // update scantype to DynamicMRM
                    XmlNode scanType = scanSegment.SelectSingleNode("scanType");
                    if (polarity.Length == 0)
                    {
                        polarity = scanSegment.SelectSingleNode("ionPolarity").InnerText;
                    }
                    else if (polarity != scanSegment.SelectSingleNode("ionPolarity").InnerText)
                    {
                    }

                    // Any scan type besides MRM and DynamicMRM stops the whole conversion with a
                    // warning box, leaving segments processed before it already modified in the
                    // document.
                    if ((scanType.InnerText != @"MRM") &&
                        (scanType.InnerText != @"DynamicMRM"))
                    {
                        MessageBox.Show(Resource.Error_NotMRMMethod + scanType.InnerText,Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }

                    if (scanType.InnerText != @"DynamicMRM")
                    {
                        scanType.InnerText = @"DynamicMRM";

                        // create scheduledTime and timeWindow 
                        XmlNode refNode = scanType;
                        // Scheduling elements are placed after the first of fragmentorRamp,
                        // fragmentorMode, threshold, dataStorage, averages, samples and scanTime
                        // that the segment has, falling back to scanType when none exist.
                        refNode = scanSegment.SelectSingleNode("fragmentorRamp");
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("fragmentorMode");
                        }
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("threshold");
                        }
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("dataStorage");
                        }
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("averages");
                        }
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("samples");
                        }
                        if (refNode == null)
                        {
                            refNode = scanSegment.SelectSingleNode("scanTime");
                        }
                        if (refNode == null)
                        {
                            refNode = scanType;
                        }

                        // Scheduled time and window start at 0 and can be set later by
                        // UpdateOneCompound; the scheduled setting carries the current cycle time.
                        XmlElement scheduledTime = method.CreateElement("scheduledTime");
                        scheduledTime.AppendChild(method.CreateTextNode("0"));
                        scanSegment.InsertAfter(scheduledTime, refNode);

                        XmlElement timeWindow = method.CreateElement("timeWindow");
                        timeWindow.AppendChild(method.CreateTextNode("0"));
                        scanSegment.InsertAfter(timeWindow, scheduledTime);

                        XmlElement scheduledSetting = method.CreateElement("scheduledSetting");
                        scheduledSetting.AppendChild(method.CreateTextNode("MinCycleTime=" + Options.CycleTime.ToString()));
                        scanSegment.InsertAfter(scheduledSetting, timeWindow);
                    }
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Processes one target or qualifier transition. A negative retTime marks the target call:
        /// retention time and window then come from the peak and are passed back by ref, so
        /// qualifiers processed after it reuse the target's values instead of their own peaks'
        /// times. Returns false when the quant node, either m/z value or enough abundance is
        /// missing; otherwise the result of the update or add.
        /// </summary>
        bool _processOneCompound(
            XmlDocument newMethodXml, 
            XmlNamespaceManager nsmgr, 
            XmlNode QuantNode, 
            XmlNode peakNode, 
            string compoundName, 
            string ionPolarity,
            ref double retTime,
            ref double retWindow)
        {
            if (QuantNode == null)
            {
                Logging("ERROR - No Quantnode processing " + compoundName);
                return false;
            }

            double ms1 = XmlHelper.GetNodeDouble(QuantNode, nsmgr, "Quant:SelectedMZ");
            double ms2 = XmlHelper.GetNodeDouble(QuantNode, nsmgr, "Quant:MZ");
            // Both SelectedMZ and MZ must be positive, since they are matched against ms1LowMz and
            // ms2LowMz in the method.
            if ((ms1 <= double.Epsilon) || (ms2 <= double.Epsilon))
            {
                Logging("ERROR - No MS1 or MS2 when processing " + compoundName);
                return false;
            }

            // get retetion time
            Logging(" ");
            if (retTime < 0)
            {
                Logging("Processing Target compound " + compoundName + " " + ms1.ToString() + "->" + ms2.ToString());
            }
            else
            {
                Logging("Processing compound " + compoundName + " " + ms1.ToString() + "->" + ms2.ToString());
            }

            double height = 0;
            long threshold = 0;
            double fwhm = 0;
            if (peakNode != null)
            {
                height = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:Height");
                // A measured height below AbundanceThreshold skips the compound; a height of zero
                // or a missing height passes this check.
                if ((height > double.Epsilon) && (height < Options.AbundanceThreshold))
                {
                    Logging("WARNING - Abundance is below threshold. Compound is not added/updated");
                    return false;
                }

                if (retTime < 0)
                {
                    retTime = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:RetentionTime");
                    double dtStart = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:IntegrationStartTime");
                    double dtEnd = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:IntegrationEndTime");
                    // Window = integration width times RTWindowToPeakWidthRatio; a peak integrated
                    // from 4.9 to 5.1 with ratio 3 gives 0.2 × 3 = 0.6.
                    retWindow = (dtEnd - dtStart) * Options.RTWindowToPeakWidthRatio;
                }

                double dBaselineStart = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:BaselineStart");
                double dBaselineEnd = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:BaselineEnd");
                // Threshold = (baseline + percent of height) × scale. With baseline ends 100 and
                // 300, height 50000, 10 percent and scale 1.5: baseline 200, level 5000 + 200 =
                // 5200, threshold 7800, cut to a whole number by the cast.
                double baseline = (dBaselineStart + dBaselineEnd) / 2;

                double trigLevel = Options.TriggerThresholdPercentOfHeight / 100 * height;
                trigLevel = baseline + trigLevel;

                threshold = (long)(trigLevel * Options.TriggerThresholdScaleFactor);
            
                fwhm = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:FullWidthHalfMaximum");
            }
            else
            {
                // Without a peak, threshold and FWHM stay 0; a target call gets retention time and
                // window 0, while a qualifier keeps the target's values.
                Logging("WARNING - Peak information not found. So using Target peak retention time information");
                if (retTime < 0)
                {
                    retTime = 0;
                    retWindow = 0;
                }
            }

           
            double cutoffRetWindow;
            // The window is raised to at least the minimum that Options returns for this retention
            // time.
            cutoffRetWindow = Options.GetRetentionTimeThresholdInMinutes(retTime);
            if (retWindow < cutoffRetWindow)
            {
                retWindow = cutoffRetWindow;
            }


            // Updating is tried first; adding is considered only when no matching transition
            // exists or its update fails. With adding disabled, the compound is skipped yet
            // reported as handled.
            if (UpdateOneCompound(newMethodXml, compoundName, ms1, ms2, retTime, retWindow, ionPolarity, threshold, fwhm))
            {
                return true;  // update is done
            }

            if (!Options.IsAddNewCompound)
            {
                return true;
            }

            // compound not found. need to create one
            return AddOneCompound(
                newMethodXml, 
                nsmgr, 
                QuantNode,
                compoundName, 
                ms1, 
                ms2, 
                retTime, 
                retWindow,
                ionPolarity,
                threshold,
                fwhm);
        }

        /// <summary>
        /// Runs the full workflow and returns the final method XML, or an empty string when
        /// conversion or loading fails. The progress range is halved: with min 0 and max 100,
        /// conversion runs up to 50, then min becomes the current percentage and max goes back to
        /// 100 for the compounds.
        /// </summary>
        protected string UpdateDMRMMethod(string method, string report)
        {
            Logging();
            Logging("--------------------------------------------------------------------------");
            Logging("Processing with Quant Results...");
            Logging("--------------------------------------------------------------------------");

            // update our progress bar
            int jobpersentDuration = (jobPercentMax - jobPercentMin) / 2;
            jobPercentMax = jobPercentMin + jobpersentDuration;

            // convert original method to D-MRM method first
            if (!ConvertMRM2DMRM(ref method))
            {
                return string.Empty;
            }

            jobPercentMin = JobPercentage;
            jobPercentMax += jobpersentDuration;

            // load Quant result
            XmlDocument quantResultsXml = _smartLoadXML(report);
            if (quantResultsXml == null)
            {
                MessageBox.Show(Resource.Error_NoQuantResult + report, Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return string.Empty;
            }

            // load updated method
            XmlDocument updatedMethodXml = _smartLoadXML(method);
            // Here method holds the XML text returned by ConvertMRM2DMRM, so _smartLoadXML parses
            // it as XML rather than opening a file.
            if (updatedMethodXml == null)
            {
                MessageBox.Show(Resource.Error_NoMethodXml, Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return string.Empty;
            }

            XmlNode MinCycleTimeNode = updatedMethodXml.SelectSingleNode(xpathScheduledSetting);
            if (MinCycleTimeNode != null)
            {
                // The setting text is split on '=', ',', ';' and '|' and the token after
                // MinCycleTime is used, so MinCycleTime=500 sets CycleTime to 500; segments
                // converted or added later then carry the same cycle time.
                string[] content = MinCycleTimeNode.InnerText.Split(new char[] {'=', ',', ';', '|'});
                for (int ii = 0; ii < content.Length-1; ii++)
                {
                    if (content[ii] == "MinCycleTime")
                    {
                        Options.CycleTime = Convert.ToDouble(content[ii + 1]);
                        break;
                    }
                }
            }

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(quantResultsXml.NameTable);
            // Report elements are queried with the Quant prefix bound to the Quantitation
            // namespace URI.
            nsmgr.AddNamespace("Quant", "Quantitation");

            XmlElement quantResultXmlElement = quantResultsXml.DocumentElement;

            XmlNodeList QuantNodes = quantResultXmlElement.SelectNodes(@"/Quant:QuantitationDataSet/Quant:Batch/Quant:TargetCompound", nsmgr);

            double jobPercentTemp = JobPercentage;
            // Same per-item progress split as in ConvertMRM2DMRM, here over target compounds.
            double jobpercentPerSegment = (double)(jobPercentMax - jobPercentMin - 1) / (double)QuantNodes.Count;

            foreach (XmlNode QuantNode in QuantNodes)
            {
                jobPercentTemp += jobpercentPerSegment;
                if (jobPercentTemp < jobPercentMax)
                {
                    JobPercentage = (int)jobPercentTemp;
                }

                // An exception for one compound is logged and processing continues with the next.
                try
                {

                    string compoundName = XmlHelper.GetNodeString(QuantNode, nsmgr, "Quant:CompoundName");
                    if (XmlHelper.HasNode(QuantNode, nsmgr, "Quant:QuantitationMessage"))
                    {
                        string error = XmlHelper.GetNodeString(QuantNode, nsmgr, "Quant:QuantitationMessage");
                        Logging("WARNING - For compound: " + compoundName + ", Quant error: " + error);
                    }

                    string ionPolarity = XmlHelper.GetNodeString(QuantNode, nsmgr, "Quant:IonPolarity");
   
                    // -1 marks the first call as the target; _processOneCompound fills these from
                    // the target peak and the qualifiers below reuse them.
                    double rtime = -1;
                    double rtimeWindow = -1;
                    // Only the peak with PeakID 0 is used for the target.
                    XmlNode peakNode = QuantNode.SelectSingleNode("Quant:Peak[Quant:PeakID ='0']", nsmgr);

                    _processOneCompound(updatedMethodXml, nsmgr, QuantNode, peakNode, compoundName, ionPolarity, ref rtime, ref rtimeWindow);

                    // process "TargetQualifier"
                    XmlNodeList QuantNodes2 = QuantNode.SelectNodes("Quant:TargetQualifier", nsmgr);
                    // Each qualifier is processed under the target's compound name and polarity,
                    // with its own PeakQualifier as peak.
                    foreach (XmlNode QuantTarget in QuantNodes2)
                    {
                        XmlNode peakNode2 = QuantTarget.SelectSingleNode("Quant:PeakQualifier", nsmgr);

                        _processOneCompound(updatedMethodXml, nsmgr, QuantTarget, peakNode2, compoundName, ionPolarity, ref rtime, ref rtimeWindow);
                    }
                }
                catch(Exception ex)
                {
                    Logging("ERROR - Quant Result -> DMRM error: " + ex.Message);
                }
            }

            // Segments are renumbered from 1 because AddOneCompound appends clones of the first
            // segment that still carry its index.
            int nSegmentIndex = 1;
            XmlNodeList  scanSegments = updatedMethodXml.SelectNodes(xpathScanSegments);
            foreach (XmlNode scanSegment in scanSegments)
            {
                scanSegment["index"].InnerText = (nSegmentIndex++).ToString();
            }
            Logging();
            Logging("--------------------------------------------------------------------------");
            Logging("Finished ");
            Logging("--------------------------------------------------------------------------");
            // With method holding XML text, this save writes no file and simply returns the
            // updated XML.
            return _smartSaveXML(updatedMethodXml, method);
        }
    }

}
