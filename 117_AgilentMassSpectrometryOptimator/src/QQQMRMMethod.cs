/*
 * Builds an MRM acquisition method on disk from a template method and a table of transitions. The
 * base constructor first loads the template's 192_1.xml into m_qqqMethodDoc. This constructor then
 * has SetSegments rewrite that document's scanSegments, one scanSegment per transition row.
 * Finally SaveTo copies the template folder to the output location and writes the edited XML
 * there. SetSegments must run before SaveTo, because SaveTo writes whatever the shared document
 * holds at that moment. Ion mode, dwell and delta EMV defaults come from the template itself, with
 * fixed fallbacks when it lacks them.
 */
namespace Agilent.MassSpectrometry.Optimator
{
    using Agilent.MassSpectrometry.LCMSAcquisition;
    using Agilent.MassSpectrometry.Optimator.Optimizer;
    
    using System.Data;
    using System.Xml;

    /// <summary>
    /// QQQMethodFactory.CreateQQQMethod creates this class for QQQMethodType.MRM. All the work
    /// happens during construction, so a constructed instance has already saved its method.
    /// </summary>
    class QQQMRMMethod 
        : QQQMethod
    {
        private const string TraceKey_QQQMRMMethod = "QQQMRMMethod";

        #region Constructor
        /// <summary>
        /// If SaveTo gets a null or empty methodLocation it returns false and writes nothing, yet
        /// construction still succeeds with QQQMethodPath left null.
        /// </summary>
        public QQQMRMMethod(string templateMethod, string methodLocation, DataTable dtTransitions ) : base(templateMethod)
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE(TraceKey_QQQMRMMethod);
            // Set the new Segments
            SetSegments(dtTransitions );


            // Save the method now 
            SaveTo(methodLocation);

        }

        #endregion

        #region Private functions
        // FUNCTION: SetSegments
        private void SetSegments(DataTable dtTransitions)
        {
            const string traceKey = "QQQMRMMethod.SetSegments";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);

            try
            {
                // With no rows, the template's scanSegments stay as loaded, so the saved method
                // keeps the template's own segments.
                if (dtTransitions == null || dtTransitions.Rows.Count <= 0)
                {
                    // return if there are no transitions 
                    return;
                }


                // Iterate through row, create node from clone template, 

                XmlNode newSegments = null;
                XmlNode scanSegment = null;
                int index = 0;
                string ionSource = string.Empty;
                string defaultIonMode = string.Empty;
                // Ion mode comes from the first scanSegment's ionMode in the template. Only when
                // that node is missing is it derived from the top-level ionSource; an absent
                // ionSource passes an empty string, which maps to ESI.
                XmlNode ionModeNode = m_qqqMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/ionMode");
                if (ionModeNode != null)
                {
                    defaultIonMode = ionModeNode.InnerText;
                }
                else
                {
                    XmlNode ionSourceNode = m_qqqMethodDoc.SelectSingleNode("*/ionSource");
                    if (ionSourceNode != null)
                    {
                        ionSource = ionSourceNode.InnerText;
                    }
                    // This call binds to the private GetDefaultIonMode below, which hides the base
                    // class's protected one. It has no XESI case, so an XESI source becomes ESI
                    // here.
                    defaultIonMode = GetDefaultIonMode(ionSource);
                }

                //Get Dwell time
                int dwell = 0;
                // DwellTime and ISTDFlag are optional and read per row only when present.
                // CompoundName, PrecursorIon, ProductIon, Fragmentor, CollisionEnergy and Polarity
                // are read unconditionally, and a missing one makes the DataRow indexer throw
                // ArgumentException.
                bool hasDwellTime = dtTransitions.Columns.Contains("DwellTime");
                bool hasISTDFlag = dtTransitions.Columns.Contains("ISTDFlag");

                XmlNode dwellNode = m_qqqMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/scanElements/scanElement/dwell");
                // The template's first dwell is the fallback for rows without a usable DwellTime.
                // It must parse as an integer, so a missing node or text such as "200.5" falls
                // back to Globals.DwellTimeForQQQMethod.
                if (dwellNode == null || !int.TryParse(dwellNode.InnerText, out dwell))
                {
                    dwell = Globals.DwellTimeForQQQMethod;
                }

                //Set delta EMV
                //get the delta EMV for positive and negative transition
                float deltaEMVPositive = -1, deltaEMVNegative = -1;
                //loop through scanSegment
                XmlNodeList scanSegmentXMLList = m_qqqMethodDoc.SelectNodes("*/timeSegments/timeSegment/scanSegments/scanSegment");
                scanSegment = null;
                // The -1 starting values mark a polarity not seen yet. Negative segments feed the
                // negative value, and all others, including segments without ionPolarity, feed the
                // positive one. A repeat of a seen polarity overwrites it until both are found:
                // Positive 5, Positive 7, Negative 3 gives 7 and 3, stopping after the third.
                // Unparsable text gives 0; a missing deltaEMV changes nothing; a polarity never
                // seen ends as 0.
                for (int i = 0; i < scanSegmentXMLList.Count; i++)
                {
                    scanSegment = scanSegmentXMLList[i].SelectSingleNode("ionPolarity");

                    if (scanSegment != null && string.Compare(scanSegment.InnerText, "Negative") == 0)
                    {
                        scanSegment = scanSegmentXMLList[i].SelectSingleNode("scanElements/scanElement/deltaEMV");
                        if (scanSegment != null && !float.TryParse(scanSegment.InnerText, out deltaEMVNegative))
                        {
                            deltaEMVNegative = 0;
                        }

                    }
                    else
                    {
                        scanSegment = scanSegmentXMLList[i].SelectSingleNode("scanElements/scanElement/deltaEMV");
                        if (scanSegment != null && !float.TryParse(scanSegment.InnerText, out deltaEMVPositive))
                        {
                            deltaEMVPositive = 0;
                        }
                    }

                    if (deltaEMVPositive >= 0 && deltaEMVNegative >= 0)
                        break;
                }

                if (deltaEMVPositive < 0) deltaEMVPositive = 0;
                if (deltaEMVNegative < 0 )   deltaEMVNegative = 0;
                //if there is multiple scanSegment
                //get scanType
                XmlNode scanSegmentNode = m_qqqMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments/scanSegment/scanType");
                // If the template's first scanSegment is already MRM, its own scanSegments node is
                // the pattern. Otherwise the pattern comes from the embedded MRM template through
                // GetXmlNode, whose node belongs to a separate XmlDocument.
                if (scanSegmentNode != null && string.Compare(scanSegmentNode.InnerText, "MRM") == 0)
                {
                    
                    //Get the MRM xml element from the current method 
                    newSegments = m_qqqMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
                }
                else
                {
                    //TimeSegments 
                    newSegments = GetXmlNode(QQQMethodType.MRM, "*/timeSegments/timeSegment/scanSegments");
                }

                // We now need to zero out the inner Xml of scanSegment 
                scanSegment = newSegments.FirstChild.Clone();
                // The first child was cloned beforehand, so it survives as the per-row pattern.
                // When newSegments is the template's own node, the loaded document has no
                // scanSegment until the copy at the end.
                newSegments.RemoveAll();

                // Note : we must first remove down to one scanElement only
                XmlNodeList scanElementList = scanSegment.SelectNodes("/scanElements/scanElement");
                if (scanElementList.Count > 1)
                {
                    for (int i = 1; i < scanElementList.Count; i++)
                    {
                        scanSegment["scanElements"].RemoveChild(scanElementList[i]);
                    }
                }

                // Here we go, fill newSegments with data from table @ clone on each pass  
                int numRows = dtTransitions.Rows.Count;
                XmlNode templateNode;
                // Each pass edits the pattern node, appends it, and then continues on a clone of
                // it. Without that clone, the next row would overwrite the node already appended.
                // Each clone carries the previous row's text, so an element a pass leaves alone
                // keeps its last value.
                for (int j = 0; j < numRows; j++)
                {
                    // index starts at 0 and is incremented before use, so the first row gets index
                    // 1, the second 2, and so on.
                    index = index + 1;

                    // Set values
                    templateNode = scanSegment.SelectSingleNode("index");
                    templateNode.InnerText = index.ToString();

                    templateNode = scanSegment.SelectSingleNode("ionMode");
                    templateNode.InnerText = defaultIonMode;

                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/compoundName");
                    templateNode.InnerText = dtTransitions.Rows[j]["CompoundName"].ToString();

                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/ms1LowMz");
                    templateNode.InnerText = dtTransitions.Rows[j]["PrecursorIon"].ToString();

                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/ms2LowMz");
                    templateNode.InnerText = dtTransitions.Rows[j]["ProductIon"].ToString();

                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/fragmentor");
                    templateNode.InnerText = dtTransitions.Rows[j]["Fragmentor"].ToString();

                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/collisionEnergy");
                    templateNode.InnerText = dtTransitions.Rows[j]["CollisionEnergy"].ToString();

                    float outFloat = 0;
                    // A row's DwellTime wins only when the column exists and parses above 0: "50"
                    // writes 50, while empty, DBNull, "0" or a negative value writes the
                    // template-derived dwell.
                    if (hasDwellTime && float.TryParse(dtTransitions.Rows[j]["DwellTime"].ToString(), out outFloat) && outFloat > 0)
                    {
                        templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/dwell");
                        templateNode.InnerText = outFloat.ToString();
                    }
                    else
                    {
                        templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/dwell");
                        templateNode.InnerText = dwell.ToString();
                    }

                    // A CellAcceleratorVoltage column is needed only when the pattern has a
                    // cellAccVoltage node.
                    templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/cellAccVoltage");
                    if (templateNode != null)
                    {
                        templateNode.InnerText = dtTransitions.Rows[j]["CellAcceleratorVoltage"].ToString();
                    }


                    // The flag is compared with "True" ignoring case, so "TRUE" writes true, while
                    // "1" or an empty value writes false. Without the column, isISTD keeps the
                    // pattern's text.
                    if (hasISTDFlag)
                    {
                        templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/isISTD");
                        if (string.Compare(bool.TrueString, dtTransitions.Rows[j]["ISTDFlag"].ToString(), true) == 0)
                        {
                            templateNode.InnerText = "true";
                        }
                        else
                        {
                            templateNode.InnerText = "false";
                        }

                    }
                    //the polarity can only be either positive/negative,
                    //if it is any other value or not available make it positive
                    templateNode = templateNode = scanSegment.SelectSingleNode("ionPolarity");
                    // Any polarity other than "negative", in any case, including empty, writes
                    // Positive. The delta EMV written follows the chosen polarity.
                    if (string.Compare("Negative", dtTransitions.Rows[j]["Polarity"].ToString(), true) == 0)
                    {
                        templateNode.InnerText = "Negative";
                        templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/deltaEMV");
                        templateNode.InnerText = deltaEMVNegative.ToString();

                    }
                    else
                    {
                        templateNode.InnerText = "Positive";
                        templateNode = scanSegment.SelectSingleNode("scanElements/scanElement/deltaEMV");
                        templateNode.InnerText = deltaEMVPositive.ToString();
                    }

                    // Add this scanSegment to list of scanSegments 
                    newSegments.AppendChild(scanSegment);

                    // Clone the outer node again to get a fresh copy.
                    scanSegment = scanSegment.Clone();
                }    // for loop


                // We now have a new NewSegments
                scanSegment = m_qqqMethodDoc.SelectSingleNode("*/timeSegments/timeSegment/scanSegments");
                // The built segments are copied in as markup rather than moved. On the GetXmlNode
                // path, newSegments belongs to another XmlDocument, and its nodes cannot be
                // appended here directly. On the reuse path, this writes the node's content back
                // onto itself. Only the first timeSegment's scanSegments is replaced.
                scanSegment.InnerXml = newSegments.InnerXml;

            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            }
        }

        /// <summary>
        /// ESI, APCI and APPI pass through, ChipCube becomes NanoESI, and anything else becomes
        /// ESI, including null, empty or differently cased text such as "esi".
        /// </summary>
        private string GetDefaultIonMode(string ionSource)
        {
            const string traceKey = "QQQMRMMethod.GetDefaultIonMode";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);

            try
            {
                switch (ionSource)
                {
                    case "ESI":
                    case "APCI":
                    case "APPI":
                        return ionSource;
                    case "ChipCube":
                        return "NanoESI";
                    case "Multimode":
                        return "ESI";
                    default:
                        return "ESI"; // default to esi if the ion source does not exsist
                }
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            }
        }
        #endregion
    }
}
