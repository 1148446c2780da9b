/*
 * Turns a triple-quad acquisition method into a dynamic MRM (DMRM) method and fills in each
 * compound's scheduled retention time and window from a quantitation result. UpdateDMRMMethod
 * drives the flow. It calls ConvertMRM2DMRM to split every multi-transition scan segment into
 * single-transition segments, renumber them and mark them DynamicMRM. It then loads the report,
 * reads MinCycleTime and passes each target compound and its qualifiers to _processOneCompound,
 * which derives a window and either updates a matching segment (UpdateOneCompound) or appends a
 * new one (AddOneCompound). Options, the CompoundChanges log and the inherited progress fields are
 * shared across these calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

using InfraGrid = Infragistics.Win.UltraWinGrid;

namespace Agilent.MassSpectrometry.QQQ.UI
{
	/// <summary>
	/// This class implements the Convert to DMRM Job to be accessed by the Job Manager
	/// </summary>
	internal class DMRMJobBase : Job
	{
		#region constants
		/// <summary>
		/// Format string passed to XmlHelper.SetNode for scheduled time and window values; read as
		/// a .NET custom numeric format it keeps at most two decimals, so 3.456 becomes 3.46.
		/// </summary>
		private string TimeFormat = "#.##";
		#endregion

        #region xpaths
        /// <summary>xpath to scan type node in a QQQ method</summary>
        public const string xpathScanType = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanType";
        /// <summary>xpath to scheduled setting node in a QQQ method</summary>
        public const string xpathScheduledSetting = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scheduledSetting";
        /// <summary>xpath to scan segments node in a QQQ method</summary>
        public const string xpathScanSegments = "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment";
        #endregion

        #region fields
        private string _methodPathOrXML;
        /// <summary>
        /// Gates the before/after recording done in the DynamicMRM branch of UpdateOneCompound.
        /// </summary>
        private bool _bLogChanges;
        private Data2DMRMOptions _options;
        /// <summary>
        /// Keyed by Compound.HashString of name, precursor, product and new retention time; a
        /// repeated key replaces the earlier entry rather than adding a second one.
        /// </summary>
        private Dictionary<string, CompoundChange> _compoundChanges = new Dictionary<string, CompoundChange>();
        #endregion

        #region Properties
        /// <summary>file path, directory path or xml string of the method</summary>
        public string MethodPathOrXML {
            get { return _methodPathOrXML; }
            set { _methodPathOrXML = value; }
        }

        /// <summary>retention time changes per compound</summary>
        public Dictionary<string, CompoundChange> CompoundChanges {
            get { return _compoundChanges; }
            set { _compoundChanges = value; }
        }

        /// <summary>whether retention time changes are recorded</summary>
        public bool LogChanges {
            get { return _bLogChanges; }
            set { _bLogChanges = value; }
        }

        /// <summary>conversion options</summary>
        public Data2DMRMOptions Options {
            get {
                // Created lazily, so Options never returns null and callers can read CycleTime or
                // thresholds without setting options first.
                if(_options==null) _options = new Data2DMRMOptions();
                return _options;
            }
            set {
                // Stores a new Data2DMRMOptions built from value, not the instance passed in.
                _options = new Data2DMRMOptions(value);
            }
        }
        #endregion

        public DMRMJobBase()
        {
        }

        #region Private/Protected Methods
        /// <summary>
        /// Selects compoundName elements whose text equals cmpName exactly; the name goes through
        /// XPathLiteral so quotes in it cannot break the expression.
        /// </summary>
        protected string xpathCompoundName(string cmpName){
            return "//MSAcqMethod/timeSegments/timeSegment/scanSegments/scanSegment/scanElements/scanElement/compoundName"+"[. ="+XPathLiteral(cmpName)+"]";
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape character, so this uses whichever quote the
        /// value lacks. When the value has both, it splits on single quotes inside concat(): a'b"c
        /// becomes concat('a',"'",'b"c'). A null value is treated as empty.
        /// </summary>
        private static string XPathLiteral(string value){
            if(value==null) value = String.Empty;
            if(value.IndexOf('\'')<0) return "'"+value+"'";
            if(value.IndexOf('"')<0) return "\""+value+"\"";
            return "concat('"+value.Replace("'","',\"'\",'")+"')";
        }

        /// <summary>
        /// An empty polarity matches any node; any exception while reading the node yields false. A
        /// matching p returns true before polarity.Length is touched.
        /// </summary>
        protected bool IsSamePolarity(XmlNode node, string polarity){
            try{
                string p = XmlHelper.GetNodeString(node,null,"ionPolarity");
                return (p==polarity || polarity.Length==0);
            } catch{
                return false;
            }
        }

        /// <summary>
        /// Uses the first scan segment as a template, so every setting not overwritten here
        /// (including its index) is inherited; UpdateDMRMMethod renumbers indices afterwards.
        /// Fragmentor and collision energy come from the quant node only when positive. Returns
        /// false only when the method has no segments; a failed insert is logged and still returns
        /// true.
        /// </summary>
        protected bool AddOneCompound(XmlDocument newMethodXml, XmlNamespaceManager nsmgr, XmlNode quantNode, string compoundName, 
            double ms1, double ms2, double retTime, double retTimeWindow, string polarity)
        {
            XmlNodeList xSegments = newMethodXml.SelectNodes(xpathScanSegments);
            if(xSegments.Count==0) return false;
            // New segments always go after the current last segment, so added compounds keep the
            // order in which they are processed.
            XmlNode xLastNode = xSegments[xSegments.Count-1];
            XmlNode xIntertNode = xSegments[0].Clone();


            Logging("Add Compound: "+compoundName+" "+ms1+" "+ms2);
            XmlHelper.SetNode(xIntertNode, "/*/*/compoundName", compoundName);
            XmlHelper.SetNode(xIntertNode, "/*/*/ms1LowMz", ms1);
            XmlHelper.SetNode(xIntertNode, "/*/*/ms2LowMz", ms2);
            XmlHelper.SetNode(xIntertNode, "scheduledTime", retTime, TimeFormat);
            XmlHelper.SetNode(xIntertNode, "timeWindow", retTimeWindow, TimeFormat);
            XmlHelper.SetNode(xIntertNode, "ionPolarity", polarity);

            if(quantNode!=null) {
                // The Quant prefix resolves through nsmgr, which UpdateDMRMMethod binds to the
                // Quantitation namespace.
                double d = XmlHelper.GetNodeDouble(quantNode,nsmgr,"Quant:FragmentorVoltage");
                if(d>0) XmlHelper.SetNode(xIntertNode, "/*/*/fragmentor", d);
                d = XmlHelper.GetNodeDouble(quantNode,nsmgr,"Quant:CollisionEnergy");
                if(d>0) XmlHelper.SetNode(xIntertNode, "/*/*/collisionEnergy", d);
            }
            try {
                xLastNode.ParentNode.InsertAfter(xIntertNode, xLastNode);
            } catch {
                Logging("Insert Compound Failed: "+compoundName);
            }
            return true;
        }

        /// <summary>
        /// Finds the first compoundName node whose sibling ms1LowMz and ms2LowMz both lie within
        /// MSEnvironment.MASS_RESOLUTION of ms1 and ms2. It then sets polarity on that node's scan
        /// segment and applies changes by scan type. Returns false when no segment matches, the
        /// segment has no scanType or an edit throws; callers then fall back to adding the
        /// compound.
        /// </summary>
        protected bool UpdateOneCompound(XmlDocument newMethodXml, string compoundName, 
            double ms1, double ms2, double retTime, double retTimeWindow, string polarity)
        {
            XmlNode node = null;

            // NOTE: multiple compound segments could exist. The one in table has to match both precursor and product
            XmlNodeList nodes = newMethodXml.SelectNodes(xpathCompoundName(compoundName));
            foreach(XmlNode n in nodes){
                try {
                    // These paths are siblings of compoundName inside the same scanElement; a node
                    // whose values cannot be read is skipped instead of aborting the search.
                    double v = XmlHelper.GetNodeDouble(n,"../ms1LowMz");
                    if(Math.Abs(v-ms1)>=MSEnvironment.MASS_RESOLUTION) continue;
                    v = XmlHelper.GetNodeDouble(n,"../ms2LowMz");
                    if(Math.Abs(v-ms2)>=MSEnvironment.MASS_RESOLUTION) continue;
                } catch{
                    continue;
                }
                node = n;
                break;
            }
            if(node==null) {
                Logging("Current method did not have compound: "+compoundName);
                return false;
            }
            // From compoundName, three levels up (scanElement, scanElements) reaches the
            // scanSegment that owns scanType, timing and polarity.
            XmlNode nodeType = node.SelectSingleNode("../../../scanType");
            if(nodeType==null) {
                Logging("Cannot find scanType: QQQ method is corrupted.");
                return false;
            }
            // Polarity is written before the switch, so it persists even if a later branch fails
            // and returns false.
            XmlHelper.SetNode(node, "../../../ionPolarity", polarity);
            // Scan types other than DynamicMRM and MRM get only the polarity change and still
            // return true.
            switch(nodeType.InnerText) {

            case "DynamicMRM":
                try{
                    // A retention time of zero or less carries no retention information, so the
                    // existing schedule is kept as it is, and no change is logged.
                    if(retTime<Double.Epsilon) break;

                    // Old values are read before any overwrite so the change log holds true
                    // before/after pairs. The two Options flags control the time and the window
                    // independently, while the log always records the incoming values as new.
                    double oldRT = XmlHelper.GetNodeDouble(node, "../../../scheduledTime");
                    if( Options.IsUpdateRetentionTime)
                        XmlHelper.SetNode(node, "../../../scheduledTime", retTime, TimeFormat);
                    double oldRTW = XmlHelper.GetNodeDouble(node, "../../../timeWindow");
                    if( Options.IsUpdateRetentionTimeWindow)
                        XmlHelper.SetNode(node, "../../../timeWindow", retTimeWindow, TimeFormat);

                    if(LogChanges){
                        string key = Compound.HashString(compoundName,ms1,ms2,retTime);
                        CompoundChange change;
                        // An existing entry with the same key is removed and its object reused, so
                        // Add below cannot throw on a duplicate key.
                        if(_compoundChanges.TryGetValue(key, out change)) _compoundChanges.Remove(key);
                        else change = new CompoundChange();
                        change.CompoundName = compoundName;
                        change.OldRetentionTime = oldRT;
                        change.OldRetentionTimeWindow = oldRTW;
                        change.NewRetentionTime = retTime;
                        change.NewRetentionTimeWindow = retTimeWindow;
                        _compoundChanges.Add(key,change);
                    }
                } catch(Exception e) {
                    Logging("QQQ DMRM method is corrupted. Error : "+e.Message);
                    return false;
                }
            break;

            // An MRM segment is converted in place by inserting scheduledTime, timeWindow and
            // scheduledSetting right after scanType, in that order. These use their own number
            // format rather than TimeFormat.
            case "MRM":
                try {
                    nodeType.InnerText = "DynamicMRM";
                    XmlNode segmentNode = nodeType.ParentNode;
                    XmlElement nodeRT = newMethodXml.CreateElement("scheduledTime");
                    nodeRT.AppendChild(newMethodXml.CreateTextNode(retTime.ToString("###0.##0")));
                    segmentNode.InsertAfter(nodeRT, nodeType);
                    XmlElement nodeRTW = newMethodXml.CreateElement("timeWindow");
                    nodeRTW.AppendChild(newMethodXml.CreateTextNode(retTimeWindow.ToString("###0.##0")));
                    segmentNode.InsertAfter(nodeRTW, nodeRT);
                    XmlElement scheduledSetting = newMethodXml.CreateElement("scheduledSetting");
                    // Uses the same MinCycleTime=value form that UpdateDMRMMethod parses back out
                    // of scheduledSetting.
                    scheduledSetting.AppendChild(newMethodXml.CreateTextNode("MinCycleTime="+Options.CycleTime.ToString()));
                    segmentNode.InsertAfter(scheduledSetting, nodeRTW);
                } catch (Exception e) {
                    Logging("Error during MRM -> DMRM: " + e.Message);
                    return false;
                }
            break;
            } // end of switch per scan type
            return true;
        }

        /// <summary>
        /// Converts a quant time to minutes: 90 Seconds gives 1.5, and 10 Percent of 20 gives 2.0.
        /// An unrecognized unit is logged and yields 0.
        /// </summary>
        private double _getQuantTimeInMinute(string value, string unit, double percentOf)
        {
            double iRet = Convert.ToDouble(value);
            switch(unit){
            case "Minutes": return iRet;
            case "Seconds": return iRet/60.0;
            case "Percent": return percentOf * iRet/100.0;
            default: break;
            }
            Logging("Unknown entry in Quant result XML, value = "+value+" unit = "+unit);
            return 0.0;
        }

        /// <summary>
        /// Smart load an XML, accepting 
        /// xml file or directory. THis is a safer way to load XML
        /// </summary>
        /// <param name="pathOrXML">file path or directory path of quantitation result, a closed xml, or complete xml string</param>
        protected XmlDocument _smartLoadXML(string pathOrXML)
        {
            try {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the document.
                xmlDoc.XmlResolver = null;
                // Tried in order: an existing file, then a directory holding one of three fixed
                // file names, then the string itself as XML text. A path that does not exist
                // therefore ends up parsed as XML and fails.
                if(File.Exists(pathOrXML)) {
                    xmlDoc.Load(pathOrXML);
                } else if (File.Exists(pathOrXML+@"\192_1.xml")) {
                    xmlDoc.Load(pathOrXML+@"\192_1.xml");
                } else if (File.Exists(pathOrXML+@"\report.results.xml")) {
                    xmlDoc.Load(pathOrXML+@"\report.results.xml");
                } else if (File.Exists(pathOrXML+@"\updatedmrm.quantmethod.xml")) {
                    xmlDoc.Load(pathOrXML+@"\updatedmrm.quantmethod.xml");
                } else {
                    xmlDoc.LoadXml(pathOrXML);
                }
                return xmlDoc;
            } catch(XmlException ex) {
                Logging("Failed to load XML: "+ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Smart save an XML, accepting 
        /// xml file or directory. This is a safer way to save XML
        /// </summary>
        /// <param name="xmlDoc">XML document</param>
        /// <param name="pathOrXML">file path or directory path</param>
        /// <returns>saved XML string</returns>
        protected string _smartSaveXML(XmlDocument xmlDoc, string pathOrXML)
        {
            try {
                // Writes only to an existing file or a directory's 192_1.xml, after clearing
                // attributes such as read-only; for anything else nothing is written. The XML text
                // is returned in every case.
                if(File.Exists(pathOrXML)) {
                    File.SetAttributes(pathOrXML, FileAttributes.Normal);
                    xmlDoc.Save(pathOrXML);
                } else if (File.Exists(pathOrXML+@"\192_1.xml")) {
                    File.SetAttributes(pathOrXML+@"\192_1.xml", FileAttributes.Normal);
                    xmlDoc.Save(pathOrXML+@"\192_1.xml");
                }
            } catch(XmlException ex) {
                Logging("Failed to save XML: "+ex.Message);
            }
            return xmlDoc.InnerXml;
        }


        /// <summary>
        /// Convert all MRM segment to DMRM
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        protected bool ConvertMRM2DMRM(ref string method)
        {
            XmlDocument methodDoc = _smartLoadXML(method);
            // The document is saved only when conversion succeeds, so a failed or partial
            // conversion leaves the source untouched.
            if(methodDoc!=null && ConvertMRM2DMRM(methodDoc)) {
                // From here on, method holds XML text rather than a path, so later loads of it
                // take the LoadXml branch.
                method = _smartSaveXML(methodDoc, method);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert all MRM segment to DMRM
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        protected bool ConvertMRM2DMRM(XmlDocument method)
        {
            XmlNode node = method.SelectSingleNode(xpathScanType);
            // A document with no scanType is not treated as a QQQ method and is rejected.
            if(node == null) return false;

            XmlNodeList children = method.SelectNodes(xpathScanSegments);
            if(children.Count==0) return true;    // it is OK to have empty segment

            double cur     = JobPercentage;
            // The progress step is spread over the segment count taken before splitting, e.g.
            // range 0 to 50 with 7 segments gives 49/7 = 7 per segment.
            double step    = (double)(jobPercentMax-jobPercentMin-1) / (double)children.Count;

            XmlNode lastNode = children[children.Count-1];
            // Each segment with N scanElements yields N-1 clones, each keeping only element k, and
            // the original keeps only element 0. Every clone is inserted directly after the same
            // lastNode, so clones land in reverse order: A(a0,a1,a2), B(b0) becomes A(a0), B(b0),
            // A(a2), A(a1).
            foreach(XmlNode n in children) {
                XmlNodeList segmentNodes = n.SelectNodes("scanElements/scanElement");
                for(int k=1; k<segmentNodes.Count; k++) {
                    XmlNode newNode = n.Clone();
                    XmlNodeList newSegmentNodes = newNode.SelectNodes("scanElements/scanElement");
                    // newSegmentNodes is captured before removal, so indices stay valid while the
                    // other elements are removed from the clone.
                    for(int i=0;i<newSegmentNodes.Count;i++) {
                        if( i!=k ) newNode["scanElements"].RemoveChild(newSegmentNodes[i]);
                    }
                    lastNode.ParentNode.InsertAfter(newNode, lastNode);
                }
                for(int k=1; k<segmentNodes.Count; k++) {
                    // Removal runs after all clones are made, because clones are copied from n and
                    // must still see every element.
                    n["scanElements"].RemoveChild(segmentNodes[k]);
                }
            }

            int segmentIndex = 1;
            children = method.SelectNodes(xpathScanSegments);
            string polarity = String.Empty;
            // Segments are copied into a list because the loop below may remove segments from the
            // document while iterating.
            List<XmlNode> segments = new List<XmlNode>();
            foreach (XmlNode c in children) segments.Add(c);
            foreach (XmlNode n in segments) {
                // progress entry
                cur += step;
                // The cap keeps JobPercentage below jobPercentMax, since splitting can leave more
                // segments than the step was sized for.
                if(cur<jobPercentMax) JobPercentage = (int)cur;

                try {
                    n.SelectSingleNode("index").InnerXml = segmentIndex.ToString();
                    segmentIndex++;
                    XmlNode typeNode = n.SelectSingleNode("scanType");
                    // The first segment's polarity becomes the reference; any later segment with a
                    // different polarity is dropped.
                    if(polarity.Length==0) polarity = n.SelectSingleNode("ionPolarity").InnerText;
                    // MRM polarity must match for the 2 filters
                    else if(polarity!=n.SelectSingleNode("ionPolarity").InnerText){
                        n.ParentNode.RemoveChild(n);
                        continue;
                    }

                    // Rejecting here leaves the document already split and renumbered; the string
                    // overload then skips saving because false is returned.
                    if(typeNode.InnerText!="MRM" && typeNode.InnerText!="DynamicMRM") {
                        MessageBox.Show(Resource.Error_NotMRMMethod+typeNode.InnerText, Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    // Converted MRM segments start with a zero time and window; UpdateDMRMMethod
                    // later fills real values through UpdateOneCompound.
                    if(typeNode.InnerText!="DynamicMRM") {
                        typeNode.InnerText = "DynamicMRM";
                        XmlElement nodeNew1 = method.CreateElement("scheduledTime");
                        nodeNew1.AppendChild(method.CreateTextNode("0"));
                        n.InsertAfter(nodeNew1, typeNode);
                        XmlElement nodeNew2 = method.CreateElement("timeWindow");
                        nodeNew2.AppendChild(method.CreateTextNode("0"));
                        n.InsertAfter(nodeNew2, nodeNew1);
                        XmlElement setting = method.CreateElement("scheduledSetting");
                        setting.AppendChild(method.CreateTextNode("MinCycleTime="+Options.CycleTime.ToString()));
                        n.InsertAfter(setting, nodeNew2);
                    }
                } catch {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// process one compound. Retutn true if compound was included
        /// </summary>
        /// <param name="QuantNode"></param>
        /// <param name="compoundName"></param>
        /// <param name="ms1"></param>
        /// <param name="ms2"></param>
        /// <param name="retWindow"></param>
        /// <returns></returns>
        private bool _processOneCompound(XmlDocument newMethodXml, XmlNamespaceManager nsmgr, XmlNode QuantNode, XmlNode peakNode, 
            string compoundName, ref double retWindow, string ionPolarity)
        {
            // Returns false when the peak or quant node is missing, either m/z is not positive or
            // the peak is below the abundance threshold. It returns true after an update, and
            // otherwise returns true when adding is disabled or the result of AddOneCompound.
            if(peakNode==null || QuantNode==null) return false;

            // check MS1 and MS2
            double ms1 = XmlHelper.GetNodeDouble(QuantNode, nsmgr, "Quant:SelectedMZ");
            double ms2 = XmlHelper.GetNodeDouble(QuantNode, nsmgr, "Quant:MZ");
            // if either is 0, then it is probably not an MRM value
            if(ms1<=Double.Epsilon || ms2<=Double.Epsilon) {
                Logging("No MS1 or MS2 when processing "+compoundName);
                return false;
            }

            // include small peaks?
            double h = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:Height");
            // A zero or missing height is not filtered; only a measured height below
            // Options.AbundanceThreshold drops the compound.
            if(h>Double.Epsilon && h<Options.AbundanceThreshold) {
                Logging("Abundance below threshold, removed compound"+compoundName);
                return false;
            }

            // update retention time window
            double rt = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:RetentionTime");
            // A negative retWindow means the window is still unknown. It is derived from peak
            // width, e.g. start 2.0, end 2.4, ratio 2 gives 0.8, and since it is passed by ref the
            // result carries over to the qualifiers of the same compound.
            if(retWindow<0) {
                double t0 = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:IntegrationStartTime");
                double t1 = XmlHelper.GetNodeDouble(peakNode, nsmgr, "Quant:IntegrationEndTime");
                retWindow = (t1-t0)*Options.RTWindowToPeakWidthRatio;
            }
            // retention time window should bigger than threshold
            double dMinimumRetentionTimeWindow = Options.GetRetentionTimeThresholdInMinutes(rt);
            // The window is raised to the retention-time-dependent minimum from Options, never
            // lowered.
            if(retWindow < dMinimumRetentionTimeWindow) {
                retWindow = dMinimumRetentionTimeWindow;
            }

            if( UpdateOneCompound(newMethodXml, compoundName, ms1, ms2, rt, retWindow, ionPolarity) ){
                Logging("Compound Updated: "+compoundName);
                return true;
            }

            // With IsAddNewCompound off this short-circuits to true without adding anything.
            return !Options.IsAddNewCompound || AddOneCompound(newMethodXml, nsmgr, QuantNode, compoundName, ms1, ms2, rt, retWindow, ionPolarity);
        }

        /// <summary>
        /// From results.xml, generate method.xml.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="report"></param>
        /// <returns></returns>
        protected string UpdateDMRMMethod(string method, string report)
        {
            // Progress is split in half with integer division: for 0 to 100, conversion reports up
            // to 50, then compound processing runs from the current percentage up to 100.
            int nQuantResultUpdatePercentage = (jobPercentMax-jobPercentMin)/2;
            jobPercentMax = jobPercentMin + nQuantResultUpdatePercentage;

            // generate MRM method from MRM and DMRM
            if(!ConvertMRM2DMRM(ref method)) return String.Empty;
            jobPercentMin = JobPercentage;
            jobPercentMax += nQuantResultUpdatePercentage;

            // get data from xml
            XmlDocument reportDoc = _smartLoadXML(report);
            if(reportDoc==null){
                MessageBox.Show(Resource.Error_NoQuantResult + report, Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return String.Empty;
            }

            // xml is not safe to parse....
            XmlDocument methodDoc = _smartLoadXML(method);
            if(methodDoc==null){
                MessageBox.Show(Resource.Error_NoMethodXml, Resource.Error_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return String.Empty;
            }

            // find out cycle time
            XmlNode scheduledSetting = methodDoc.SelectSingleNode(xpathScheduledSetting);
            if(scheduledSetting != null) {
                // Splitting on '=', ',', '|' and ';' turns "MinCycleTime=500" into MinCycleTime
                // and 500, so CycleTime becomes 500. A key in the final item has no value and is
                // ignored.
                string []items = scheduledSetting.InnerText.Split('=',',','|',';');
                for(int i=0; i<items.Length-1; i++){
                    if(items[i]=="MinCycleTime") {
                        Options.CycleTime = Convert.ToDouble(items[i+1]);
                        break;
                    }
                }
            }

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(reportDoc.NameTable); 
            nsmgr.AddNamespace("Quant", "Quantitation");
            XmlElement rootNode = reportDoc.DocumentElement;

            // select every compound and update or add
            XmlNodeList targetCompoundNodes = rootNode.SelectNodes("/Quant:QuantitationDataSet/Quant:Batch/Quant:TargetCompound", nsmgr);
            double dPercentage = JobPercentage;
            // With no target compounds the step is not finite, but the loop below does not run, so
            // it is never used.
            double dStep = (double)(jobPercentMax-jobPercentMin-1)/(double)targetCompoundNodes.Count;
            foreach (XmlNode targetCompoundNode in targetCompoundNodes){
                dPercentage += dStep;
                if( dPercentage < jobPercentMax ) JobPercentage = (int)dPercentage;
                try {
                    string compoundName = XmlHelper.GetNodeString(targetCompoundNode, nsmgr, "Quant:CompoundName");
                    if(XmlHelper.HasNode(targetCompoundNode, nsmgr, "Quant:QuantitationMessage")){
                        string s = XmlHelper.GetNodeString(targetCompoundNode, nsmgr, "Quant:QuantitationMessage");
                        Logging("For compound: "+compoundName+", Quant error: "+s);
                    }
                    string ionPolarity = XmlHelper.GetNodeString(targetCompoundNode, nsmgr, "Quant:IonPolarity");
                    // The window is reset for each target compound and then shared by its
                    // quantifier and qualifiers through the ref parameter.
                    double retWindow = -1.0;
                    // Only the peak with PeakID 0 is used for the quantifier.
                    XmlNode peakNode = targetCompoundNode.SelectSingleNode("Quant:Peak[Quant:PeakID ='0']",nsmgr);
                    _processOneCompound(methodDoc, nsmgr, targetCompoundNode, peakNode, compoundName, ref retWindow, ionPolarity);

                    XmlNodeList qualNodes = targetCompoundNode.SelectNodes("Quant:TargetQualifier",nsmgr);
                    foreach (XmlNode qualNode in qualNodes){
                        XmlNode qpeakNode = qualNode.SelectSingleNode("Quant:PeakQualifier",nsmgr);
                        _processOneCompound(methodDoc, nsmgr, qualNode, qpeakNode, compoundName, ref retWindow, ionPolarity );
                    }
                } catch (Exception x) {
                    Logging("Quant Result -> DMRM error: "+x.Message); 
                }
            } // end of for each compound

            // fix scanTypeSegment index
            int segmentIndex = 1;
            // Added segments copy the first segment's index, so all indices are reassigned 1, 2,
            // 3… in document order.
            XmlNodeList children = methodDoc.SelectNodes(xpathScanSegments);
            foreach (XmlNode n in children) {
                n["index"].InnerText = segmentIndex.ToString();
                segmentIndex++;
            }

            // method is XML text at this point, so the updated method comes back as a string.
            return _smartSaveXML(methodDoc, method);
        }


	
        #endregion


	}
}
