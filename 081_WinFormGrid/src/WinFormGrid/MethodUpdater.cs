/*
 * Rewrites parameter values in the XML method file held in a given method folder.
 * UpdateSourceParameter and UpdateFunnelParameter both load that file into the shared xmlDoc, copy
 * the first entry under timeSegments, edit the copy and put it back as the only entry before
 * saving. Source edits are keyed by the ParamInfo name and write its values into the matching
 * segment's posPolarityValue and negPolarityValue. Some names first pull a related parameter into
 * an allowed band through GetParameterValue and SetParameterValue, which search the node kept in
 * sourceSegmentsNode, so those helpers depend on UpdateSourceParameter having set it. Funnel edits
 * write two voltage elements under scanElements.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System;

namespace WinFormGrid
{
    /// <summary>
    /// This class is used to update MassHunter MethodFiles.
    /// </summary>
    public class MethodUpdater
    {
        /// <summary>
        /// File path and parameter of the current edit; both are overwritten by every public call,
        /// so an instance only carries the last call's values.
        /// </summary>
        private string sMethodFullName = String.Empty;
        private ParamInfo methodNewParm;

        /// <summary>
        /// One XmlDocument is reused for every call; Load replaces its whole content, so nothing
        /// from an earlier file carries into the next edit.
        /// </summary>
        private XmlDocument xmlDoc = new XmlDocument();
        private List<ParamInfo> parmList = new List<ParamInfo>();
        /// <summary>
        /// Set by UpdateSourceParameter to the node its source edits work on and read by
        /// GetParameterValue and SetParameterValue; it stays null until the first source update and
        /// the funnel path never changes it.
        /// </summary>
        private XmlNode sourceSegmentsNode = null;

        /// <summary>
        /// When true, every matched source parameter first has DGasFlow and DGasHeater pulled into
        /// their limits by UpdateBaseMethodDryGasTempLimits.
        /// </summary>
        private bool isFunnel;

        /// <summary>
        /// Construction
        /// </summary>
        public MethodUpdater( bool bIsiFunnel )
        {
            isFunnel = bIsiFunnel;
        }

        /// <summary>
        /// Applies one ParamInfo, passed as object, to the file in the folder methodFile. A missing
        /// folder or file makes the call return without doing anything. Any exception from parsing,
        /// a missing ionSource or timeSegments node, or the helpers reaches the caller before Save,
        /// so the file on disk stays as it was.
        /// </summary>
        public void UpdateSourceParameter( string methodFile,object objItem )
        {
            try
            {
                if (System.IO.Directory.Exists(methodFile))
                {
                    sMethodFullName = System.IO.Path.Combine(methodFile, "192_1.xml");

                    if (System.IO.File.Exists(sMethodFullName))
                    {

                        // as yields null when objItem is not a ParamInfo; the null only fails
                        // later, when a helper reads pams.sName.
                        methodNewParm = objItem as ParamInfo;

                        xmlDoc.Load(sMethodFullName);

                        // SelectSingleNode returns null when the document element has no ionSource
                        // child, and reading InnerText from that null then throws.
                        XmlNode xmlIoinSourceName = xmlDoc.SelectSingleNode("*/ionSource");
                        var sIonSourceName = xmlIoinSourceName.InnerText.ToString();

                        XmlNode xmlNodeTimeLines = xmlDoc.SelectSingleNode("*/timeSegments");
                        // The first time segment is cloned before RemoveAll clears timeSegments,
                        // because RemoveAll also drops its attributes and every other child; after
                        // the save, timeSegments holds only this edited copy.
                        XmlNode xmlTimeLineFirstChildNode = xmlNodeTimeLines.FirstChild.Clone();
                        xmlNodeTimeLines.RemoveAll();

                        // The node found here is handed to the ESI or XESI helper and also kept in
                        // sourceSegmentsNode for the limit helpers; when it is null, no parameter
                        // is changed but the file is still rewritten.
                        var firstChildSelectSingleNode = xmlTimeLineFirstChildNode.SelectSingleNode("/sourceParameters");
                        sourceSegmentsNode = firstChildSelectSingleNode;
                        // The ion source text must be ESI or XESI exactly, letter case included;
                        // any other value leaves the parameters alone, but the timeSegments
                        // rewrite and the Save below still happen.
                        switch (sIonSourceName)
                        {
                            case "ESI":
                                UpdateMethodESI(firstChildSelectSingleNode, methodNewParm);
                                break;
                            case "XESI":
                                UpdateMethodXESI(firstChildSelectSingleNode, methodNewParm);
                                break;
                        }
                        xmlNodeTimeLines.AppendChild(xmlTimeLineFirstChildNode);
                        xmlDoc.Save(sMethodFullName);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Follows the same load, clone, clear, append and save sequence as UpdateSourceParameter
        /// but edits the scanSegments node of the copied segment. It ignores the ion source and
        /// never sets sourceSegmentsNode, so the source limit helpers play no part.
        /// </summary>
        public void UpdateFunnelParameter(string methodFile, object objItem)
        {
            try
            {
                if (System.IO.Directory.Exists(methodFile))
                {
                    sMethodFullName = System.IO.Path.Combine(methodFile, "192_1.xml");

                    if (System.IO.File.Exists(sMethodFullName))
                    {

                        methodNewParm = objItem as ParamInfo;

                        xmlDoc.Load(sMethodFullName);

                        XmlNode xmlIoinSourceName = xmlDoc.SelectSingleNode("*/ionSource");
                        var sIonSourceName = xmlIoinSourceName.InnerText.ToString();

                        XmlNode xmlNodeTimeLines = xmlDoc.SelectSingleNode("*/timeSegments");
                        XmlNode xmlTimeLineFirstChildNode = xmlNodeTimeLines.FirstChild.Clone();
                        xmlNodeTimeLines.RemoveAll();

                        var firstChildSelectSingleNode = xmlTimeLineFirstChildNode.SelectSingleNode("/scanSegments");

                        UpdateFunnelMethod(firstChildSelectSingleNode, methodNewParm);

                        xmlNodeTimeLines.AppendChild(xmlTimeLineFirstChildNode);
                        xmlDoc.Save(sMethodFullName);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes a non-null scan segments node on to UpdateMethodFunnelNode; null leaves nothing
        /// to edit.
        /// </summary>
        private void UpdateFunnelMethod(XmlNode pScanSegmentsNode, ParamInfo pams)
        {
            XmlNode xmlScanSegments = pScanSegmentsNode as XmlNode;
            string id = String.Empty;
            if (xmlScanSegments != null)
            {
                id = xmlScanSegments.InnerText.ToString();
                UpdateMethodFunnelNode(xmlScanSegments, pams);
            }
        }

        /// <summary>
        /// ESI and XESI share one path: both hand a non-null node to UpdateMethodResourceNode and
        /// do nothing for null.
        /// </summary>
        private void UpdateMethodESI(XmlNode pSourceSegmentsNode, ParamInfo pams)
        {
            XmlNode xmlSourceSegments = pSourceSegmentsNode as XmlNode;
            string id = String.Empty;
            if (xmlSourceSegments != null)
            {
                id = xmlSourceSegments.InnerText.ToString();
                UpdateMethodResourceNode(xmlSourceSegments, pams);
            }
        }

        private void UpdateMethodXESI(XmlNode pSourceSegmentsNode, ParamInfo pams)
        {
            XmlNode xmlSourceSegments = pSourceSegmentsNode as XmlNode;
            string id = String.Empty;
            if (xmlSourceSegments != null)
            {
                id = xmlSourceSegments.InnerText.ToString();
                UpdateMethodResourceNode(xmlSourceSegments, pams);
            }
        }

        /// <summary>
        /// Walks two levels below the node: each child is treated as a segment, and each of the
        /// segment's children is compared with the parameter name. A match means that child's text
        /// equals the name, so its parent is the segment holding the posPolarityValue and
        /// negPolarityValue that the update helpers write. Every match is processed, so a name
        /// found in several segments updates all of them.
        /// </summary>
        private void UpdateMethodResourceNode(XmlNode pSourceSegmentsNode, ParamInfo pams)
        {
            XmlNode xmlTimeSegments = pSourceSegmentsNode;
            foreach (XmlNode xmlTimeSegment in xmlTimeSegments)
            {
                foreach (XmlNode node in xmlTimeSegment)
                {
                    var nodeInnerText = node.InnerText.ToString();

                    // String.Compare with ignoreCase true returns 0 for equal text in any letter
                    // case; for example, a node holding vcap matches the name VCap.
                    var strCompareInfo = String.Compare(nodeInnerText, pams.sName, true);
                    if (strCompareInfo == 0)
                    {
                        // The limit clamp runs before the named update, so when the name is
                        // DGasFlow or DGasHeater the new values written next replace the clamped
                        // ones.
                        if (isFunnel)
                        {
                            //Update source parameters from base method
                            UpdateBaseMethodDryGasTempLimits();
                        }

                        // Unlike the comparison above, this switch is case-sensitive: a name that
                        // matched only by ignoring case, or a name not listed, changes nothing
                        // here even though the clamp has already run.
                        switch (pams.sName)
                        {
                            case "DGasHeater":
                                UpdateDGasHeater(node, pams);
                                break;
                            case "DGasFlow":
                                UpdateDGasFlow(node, pams);
                                break;
                            case "NebulizerPressure":
                                UpdateNebulizerPressure(node, pams);
                                break;
                            case "VCap":
                                UpdateVCap(node, pams);
                                break;
                            case "SheathGasHeater":
                                UpdateSheathGasHeater(node, pams);
                                break;
                            case "SheathGasFlow":
                                UpdateSheathGasFlow(node, pams);
                                break;
                            case "VCharging":
                                UpdateVCharging(node, pams);
                                break;
                        }
                    }
                }
                XmlNode idNode = xmlTimeSegment.SelectSingleNode("id");
                XmlNode posPolarityValue = xmlTimeSegment.SelectSingleNode("sposPolarityValue");
                XmlNode negPolarityValue = xmlTimeSegment.SelectSingleNode("negPolarityValue");
            }
        }

        /// <summary>
        /// Walks the scan segments, their scanElements children, each child of those and each
        /// grandchild. Only elements named exactly funnelRFVoltageHP or funnelRFVoltageLP are
        /// written, taking PosValue and Pos1Value respectively, and every occurrence in the copied
        /// segment is updated. NegValue and Neg1Value are not used on this path.
        /// </summary>
        private void UpdateMethodFunnelNode(XmlNode pScanSegsNode, ParamInfo pamsInfo)
        {
            XmlNode xmlScanSegments = pScanSegsNode;
            foreach (XmlNode xmlScanSegment in xmlScanSegments)
            {
                XmlNodeList xmlScanElementsList = xmlScanSegment.SelectNodes("scanElements");
                foreach (XmlNode xmlScanElements in xmlScanElementsList)
                {
                    foreach (XmlNode xmlValuesNode in xmlScanElements)
                    {
                        foreach (XmlNode xmlInnerNode in xmlValuesNode)
                        {
                            if (xmlInnerNode.Name.Equals("funnelRFVoltageHP"))
                            {
                                xmlInnerNode.InnerText = pamsInfo.PosValue.ToString();
                            }
                            else if (xmlInnerNode.Name.Equals("funnelRFVoltageLP"))
                            {
                                xmlInnerNode.InnerText = pamsInfo.Pos1Value.ToString();
                            }
                        }
                    }
                    var name = xmlScanElements.Name;
                    if (name.Equals("scanElements"))
                    {
                        var childNodes = xmlScanElements.ChildNodes;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the matched node's sibling posPolarityValue and negPolarityValue elements
        /// according to updateParity. POSITIVE writes PosValue only, NEGATIVE writes NegValue only,
        /// and any other value, including BOTH and the unset default 0, writes both. A missing
        /// sibling makes SelectSingleNode return null and the assignment throw.
        /// </summary>
        private void UpdateItem(XmlNode sourNode, ParamInfo pamsInfo)
        {
            if (pamsInfo.updateParity == ParamInfo.EParity.POSITIVE)
            {
                XmlNode posPolarityValue = sourNode.ParentNode.SelectSingleNode("posPolarityValue");
                posPolarityValue.InnerText = pamsInfo.PosValue.ToString();
            }
            else if (pamsInfo.updateParity == ParamInfo.EParity.NEGATIVE)
            {
                XmlNode negPolarityValue = sourNode.ParentNode.SelectSingleNode("negPolarityValue");
                negPolarityValue.InnerText = pamsInfo.NegValue.ToString();
            }
            else
            {
                XmlNode posPolarityValue = sourNode.ParentNode.SelectSingleNode("posPolarityValue");
                posPolarityValue.InnerText = pamsInfo.PosValue.ToString();

                XmlNode negPolarityValue = sourNode.ParentNode.SelectSingleNode("negPolarityValue");
                negPolarityValue.InnerText = pamsInfo.NegValue.ToString();
            }
        }

        /// <summary>
        /// DGasHeater and DGasFlow ignore updateParity and always write both polarity values.
        /// </summary>
        private void UpdateDGasHeater(XmlNode sourNode, ParamInfo pamsInfo)
        {
            XmlNode posPolarityValue = sourNode.ParentNode.SelectSingleNode("posPolarityValue");
            posPolarityValue.InnerText = pamsInfo.PosValue.ToString();

            XmlNode negPolarityValue = sourNode.ParentNode.SelectSingleNode("negPolarityValue");
            negPolarityValue.InnerText = pamsInfo.NegValue.ToString();
        }

        private void UpdateDGasFlow(XmlNode sourNode, ParamInfo pamsInfo)
        {
            XmlNode posPolarityValue = sourNode.ParentNode.SelectSingleNode("posPolarityValue");
            posPolarityValue.InnerText = pamsInfo.PosValue.ToString();

            XmlNode negPolarityValue = sourNode.ParentNode.SelectSingleNode("negPolarityValue");
            negPolarityValue.InnerText = pamsInfo.NegValue.ToString();
        }

        private void UpdateNebulizerPressure(XmlNode sourNode, ParamInfo pamsInfo)
        {
            UpdateItem(sourNode, pamsInfo);
        }

        private void UpdateVCap(XmlNode sourNode, ParamInfo pamsInfo)
        {
            UpdateItem(sourNode, pamsInfo);
        }

        /// <summary>
        /// Before the heater value is written, SheathGasFlow in the same section is raised to the
        /// minimum that the new temperature requires.
        /// </summary>
        private void UpdateSheathGasHeater(XmlNode sourNode, ParamInfo pamsInfo)
        {
            SetSheathGasFlowForGasTemperature(pamsInfo);
            UpdateItem(sourNode, pamsInfo);
        }

        /// <summary>
        /// Mirrors the heater case: the stored SheathGasHeater is capped for the new flow before
        /// the flow itself is written.
        /// </summary>
        private void UpdateSheathGasFlow(XmlNode sourNode, ParamInfo pamsInfo)
        {
            SetSheathGasTemperatureForGasFlow(pamsInfo);
            UpdateItem(sourNode, pamsInfo);
        }

        private void UpdateVCharging(XmlNode sourNode, ParamInfo pamsInfo)
        {
            UpdateItem(sourNode, pamsInfo);
        }

        /// <summary>
        /// Returns the posPolarityValue of the first child of sourceSegmentsNode that has an id
        /// element whose text equals sType, ignoring case; the outer loop stops as soon as bFind is
        /// set. The negative value is not read.
        /// </summary>
        private double GetParameterValue(string sType)
        {
            string sValue = string.Empty;
            double dValue = 0.0;
            bool bFind = false;
            try
            {
                foreach (XmlNode xmlTimeSegment in sourceSegmentsNode)
                {
                    if (bFind)
                    {
                        break;
                    }

                    foreach (XmlNode node in xmlTimeSegment.ChildNodes)
                    {
                        if ((String.Compare("id", node.Name, true) == 0) && (String.Compare(sType, node.InnerText, true) == 0))
                        {
                            XmlNode posPolarityValue = node.ParentNode.SelectSingleNode("posPolarityValue");
                            sValue = posPolarityValue.InnerText.ToString();
                            bFind = true;
                            break;
                        }
                    }
                }
                // When no id matches, sValue is still empty and Double.Parse throws; that
                // exception, like any other here, is rethrown as a plain Exception carrying only
                // the message, so callers cannot catch it by its specific type.
                dValue = Double.Parse(sValue);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return dValue;
        }

        /// <summary>
        /// Finds the first id match the same way GetParameterValue does and writes sValue to both
        /// posPolarityValue and negPolarityValue; when nothing matches, the document is left
        /// unchanged and no error is raised.
        /// </summary>
        private void SetParameterValue(string sType,string sValue)
        {
            bool bFind = false;
            try
            {
                foreach (XmlNode xmlTimeSegment in sourceSegmentsNode)
                {
                    if (bFind)
                    {
                        break;
                    }

                    foreach (XmlNode node in xmlTimeSegment.ChildNodes)
                    {
                        if ((String.Compare("id", node.Name, true) == 0) && (String.Compare(sType, node.InnerText, true) == 0))
                        { 
                            XmlNode posPolarityValue = node.ParentNode.SelectSingleNode("posPolarityValue");
                            XmlNode negPolarityValue = node.ParentNode.SelectSingleNode("negPolarityValue");
                            posPolarityValue.InnerText = sValue;
                            negPolarityValue.InnerText = sValue;
                            bFind = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Caps the stored SheathGasHeater by bands of the new flow in PosValue. For example, a
        /// flow of 4.0 lies in 3.5 to 4.49, so a stored heater of 260 becomes 200 while 180 stays.
        /// A flow in no band, such as 3.495, a negative value or anything over 12, leaves the
        /// heater as read. The result is always written back to both polarities.
        /// </summary>
        private void SetSheathGasTemperatureForGasFlow(ParamInfo pamsInfo)
        {
            Double dSheathGasFlow = pamsInfo.PosValue;
            Double dSheathGasHeater = GetParameterValue("SheathGasHeater");
           
            if ((dSheathGasFlow >= 0) && (dSheathGasFlow <= 2))
            {
                if (dSheathGasHeater > 125) dSheathGasHeater = 125;
            }
            else if ((dSheathGasFlow > 2) && (dSheathGasFlow <= 3.49))
            {
                if (dSheathGasHeater > 150) dSheathGasHeater = 150;
            }
            else if ((dSheathGasFlow >= 3.5) && (dSheathGasFlow <= 4.49))
            {
                if (dSheathGasHeater > 200) dSheathGasHeater = 200;
            }
            else if ((dSheathGasFlow >= 4.5) && (dSheathGasFlow <= 5.49))
            {
                if (dSheathGasHeater > 250) dSheathGasHeater = 250;
            }
            else if ((dSheathGasFlow >= 5.5) && (dSheathGasFlow <= 6.49))
            {
                if (dSheathGasHeater > 300) dSheathGasHeater = 300;
            }
            else if ((dSheathGasFlow >= 6.5) && (dSheathGasFlow <= 7.49))
            {
                if (dSheathGasHeater > 350) dSheathGasHeater = 350;
            }
            else if ((dSheathGasFlow >= 7.5) && (dSheathGasFlow <= 12))
            {
                if (dSheathGasHeater > 400) dSheathGasHeater = 400;
            }
            SetParameterValue("SheathGasHeater", dSheathGasHeater.ToString());
        }

        /// <summary>
        /// Raises the stored SheathGasFlow to a floor set by bands of the new heater value in
        /// PosValue. For example, a heater of 180 lies above 150 and at most 200, so a stored flow
        /// of 2.8 becomes 3.5 while 5.0 stays. A heater above 400 or below 0 applies no floor, and
        /// the value is always written back to both polarities.
        /// </summary>
        private void SetSheathGasFlowForGasTemperature(ParamInfo pamsInfo)
        {
            Double dSheathGasHeater = pamsInfo.PosValue;
            Double dSheathGasFlow = GetParameterValue("SheathGasFlow");

            if ((dSheathGasHeater >= 0.0) && (dSheathGasHeater <= 125))
            {
                if (dSheathGasFlow<2.0 ) dSheathGasFlow=2.0;
            }
            else if ((dSheathGasHeater > 125) && (dSheathGasHeater <= 150))
            {
                if (dSheathGasFlow < 2.1) dSheathGasFlow = 2.1;
            }
            else if ((dSheathGasHeater > 150) && (dSheathGasHeater <= 200))
            {
                if (dSheathGasFlow < 3.5) dSheathGasFlow = 3.5;
            }
            else if ((dSheathGasHeater > 200) && (dSheathGasHeater <= 250))
            {
                if (dSheathGasFlow < 4.5) dSheathGasFlow = 4.5;
            }
            else if ((dSheathGasHeater > 250) && (dSheathGasHeater <= 300))
            {
                if (dSheathGasFlow < 5.5) dSheathGasFlow = 5.5;
            }
            else if ((dSheathGasHeater > 300) && (dSheathGasHeater <= 350))
            {
                if (dSheathGasFlow < 6.5) dSheathGasFlow = 6.5;
            }
            else if ((dSheathGasHeater > 350) && (dSheathGasHeater <= 400))
            {
                if (dSheathGasFlow < 7.5) dSheathGasFlow = 7.5;
            }

            SetParameterValue("SheathGasFlow", dSheathGasFlow.ToString());
        }

        private void SetGasFlowForGasTemperature(ParamInfo pamsInfo)
        {
            double dDryGasHeater = pamsInfo.PosValue;
            double dDryGasFlow = GetParameterValue("DGasFlow");
            double flowLimit = 3879.3/(dDryGasHeater - 29.4);
            if (flowLimit > 20.0)
                flowLimit = 20.0;

            if(dDryGasFlow < 11.0)
            {
                SetParameterValue("DGasFlow", "11");
                return;
            }

            //  Check applicability.
            if (dDryGasFlow > flowLimit)
            {
                SetParameterValue("DGasFlow", flowLimit.ToString());
            }
        }

        /// <summary>
        /// Clamps the stored DGasFlow to 11 through 20 and DGasHeater to 100 through 250, each read
        /// from its positive value and written back to both polarities. For example, a flow of 8
        /// becomes 11 and a heater of 300 becomes 250; values already in range are rewritten
        /// unchanged. If either id is absent, GetParameterValue throws and the whole update ends.
        /// </summary>
        private void UpdateBaseMethodDryGasTempLimits()
        {
            double dDryGasFlow    = GetParameterValue("DGasFlow");
            double dDryGasHeater  = GetParameterValue("DGasHeater");
            
            if (dDryGasFlow < 11.0)
            {
                dDryGasFlow = 11.0;
            }
            else if (dDryGasFlow > 20.0)
            {
                dDryGasFlow = 20.0;
            }
            SetParameterValue("DGasFlow", dDryGasFlow.ToString());


            if (dDryGasHeater < 100.0)
            {
                dDryGasHeater = 100;
            }
            else if (dDryGasHeater > 250.0)
            {
                dDryGasHeater = 250;
            }
            SetParameterValue("DGasHeater", dDryGasHeater.ToString());
        }
    }
}
