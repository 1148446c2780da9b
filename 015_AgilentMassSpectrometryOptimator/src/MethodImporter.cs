/*
 * Reads instrument method folders and collects their MRM transitions as XML text.
 * GetMethodScanType opens the 192_1.xml file inside a method folder and reports the first
 * recognised scan type among its scan segments. GetMRMTrasitionsFromMethods keeps only folders of
 * type MRM or DynamicMRM, turns each scanElement into a row of a CompoundInfo DataTable and
 * serialises the table with DataTable.WriteXml. The caller receives that XML through the out
 * parameter and the number of accepted folders as the return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.IO;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
    /// <summary>
    /// Member names are compared case-insensitively with the scanType text in the file, so renaming
    /// a member changes which files match; IonCoelution and IonResponse are never returned by
    /// GetMethodScanType.
    /// </summary>
    public enum METHOD_SCANTYPE
    {
        None = 0,
        MRM,
        DynamicMRM,
        MS1Scan,
        MS2Scan,
        MS1SIM,
        PrecursorIon,
        ProductIon,
        IonCoelution,
        IonResponse
    }
    public class MethodImporter
    {
        /// <summary>
        /// methodName is a folder path, not a file; a missing folder or file gives None, and a load
        /// or XPath error is written to the console and also gives None instead of being thrown.
        /// </summary>
        public static METHOD_SCANTYPE GetMethodScanType(string methodName)
        {
            try
            {
                if (string.IsNullOrEmpty(methodName) || !Directory.Exists(methodName))
                {
                    return METHOD_SCANTYPE.None;
                }

                string targetFilePath = Path.Combine(methodName, "192_1.xml");
                if (!File.Exists(targetFilePath))
                {
                    return METHOD_SCANTYPE.None;
                }

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(targetFilePath);

                // The descendant steps match scanType nodes at any depth under those elements,
                // returned in document order across all segments.
                XmlNodeList scanTypeNodes = xmlDoc.SelectNodes(@"//timeSegments//timeSegment//scanSegments//scanSegment//scanType");
                // The first node naming a known type decides: a file with MRM in one segment and
                // MS2Scan in a later one gives MRM.
                foreach (XmlNode scantypenode in scanTypeNodes)
                {
                    if (string.Compare(METHOD_SCANTYPE.MRM.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.MRM;
                    }

                    if (string.Compare(METHOD_SCANTYPE.DynamicMRM.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.DynamicMRM;
                    }

                    if (string.Compare(METHOD_SCANTYPE.MS1Scan.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.MS1Scan;
                    }

                    if (string.Compare(METHOD_SCANTYPE.MS2Scan.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.MS2Scan;
                    }

                    if (string.Compare(METHOD_SCANTYPE.MS1SIM.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.MS1SIM;
                    }

                    if (string.Compare(METHOD_SCANTYPE.PrecursorIon.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.PrecursorIon;
                    }

                    if (string.Compare(METHOD_SCANTYPE.ProductIon.ToString(), scantypenode.InnerText, true) == 0)
                    {
                        return METHOD_SCANTYPE.ProductIon;
                    }

                }


            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Reached for a file with no scanType nodes, for names matching none of the seven
            // types, and after a caught exception.
            return METHOD_SCANTYPE.None;
        }

        /// <summary>
        /// The return value counts accepted method folders, not transitions; a null list gives 0
        /// with an empty xmlString. Unlike GetMethodScanType, errors while loading or reading a
        /// method file propagate to the caller.
        /// </summary>
        public int GetMRMTrasitionsFromMethods(List<string> arrMethodPathList, out string xmlString)
        {
            xmlString = string.Empty;
            try
            {
                if (arrMethodPathList == null)
                {
                    return 0;
                }

                // Columns added by name alone hold strings, so each value keeps the exact text of
                // the method XML; the table name becomes the element name of every row in the
                // output.
                DataTable dtMethodInfo = new DataTable("CompoundInfo");
                dtMethodInfo.Columns.Add("CompoundName");
                dtMethodInfo.Columns.Add("Formula");
                dtMethodInfo.Columns.Add("NominalMass");
                dtMethodInfo.Columns.Add("MethodName");
                dtMethodInfo.Columns.Add("PrecursorIon");
                dtMethodInfo.Columns.Add("ProductIon");
                dtMethodInfo.Columns.Add("Fragmentor");
                dtMethodInfo.Columns.Add("CollisionEnergy");
                dtMethodInfo.Columns.Add("RetentionTime");
                dtMethodInfo.Columns.Add("RTWindow");
                dtMethodInfo.Columns.Add("CellAcceleratorVoltage");
                dtMethodInfo.Columns.Add("IsPrimaryMRM");
                dtMethodInfo.Columns.Add("IsTriggerMRM");
                dtMethodInfo.Columns.Add("PrimaryMRMThreshold");
                dtMethodInfo.Columns.Add("TriggerEntranceDelayTime");
                dtMethodInfo.Columns.Add("TriggerDelayTime");
                dtMethodInfo.Columns.Add("TriggerWindow");
                dtMethodInfo.Columns.Add("TriggerMRMThreshold");

                // The voltage, threshold and trigger values below are declared outside the loop.
                // Each element clears the voltage and trigger values before reading its own tags.
                string strPrecursorIon, strProductIon, strFragmentor, strCollisionEnergy, strRetentionTime, strmRTWindow;
                string strCellAcceleratorVoltage = string.Empty;
                string strIsPrimaryMRM = string.Empty;
                string strIsTriggerMRM = string.Empty;
                string strPrimaryMRMThreshold = string.Empty;
                string strTriggerEntranceDelayTime = string.Empty;
                string strTriggerDelayTime = string.Empty;
                string strTriggerWindow = string.Empty;
                string strTriggerMRMThreshold = string.Empty;

                // Incremented once per accepted folder, however many transitions that folder
                // holds.
                int nNumberOfMethodsWithMRM = 0;
                METHOD_SCANTYPE enMethodScanType = METHOD_SCANTYPE.None;

                foreach (string methodpath in arrMethodPathList)
                {
                    // A folder whose 192_1.xml is missing or unreadable gets None here and is
                    // skipped without error.
                    if (GetMethodScanType(methodpath) == METHOD_SCANTYPE.MRM || GetMethodScanType(methodpath) == METHOD_SCANTYPE.DynamicMRM)
                    {
                        // Kept per folder so the retention-time step below knows whether this file
                        // is dynamic MRM.
                        enMethodScanType = GetMethodScanType(methodpath);
                        ++nNumberOfMethodsWithMRM;

                        string MethodFilePath = Path.Combine(methodpath, "192_1.xml");
                        XmlDocument methodDoc = new XmlDocument();
                        methodDoc.XmlResolver = null;
                        methodDoc.Load(MethodFilePath);
                        foreach (XmlNode timesegmentNode in methodDoc.SelectNodes(@"//timeSegments"))
                        {

                            //Here we should check for scan type. . only when it is dynamic MRM , then we sholud take the retention time from timewindow
                            //and the other only the collision energy, moelculer name..

                            XmlNodeList scanElementnodeList = timesegmentNode.SelectNodes(@"//scanElements/scanElement");

                            // Because the path begins with //, it is evaluated from the document
                            // root, so each pass of the outer loop visits every scanElement in the
                            // file.
                            foreach (XmlNode scanElementnode in scanElementnodeList)
                            {
                                // compoundName, ms1LowMz, ms2LowMz, fragmentor and collisionEnergy
                                // must all be present; a missing one fails on InnerText and the
                                // whole import throws.
                                string strCompoundName = scanElementnode.SelectSingleNode("compoundName").InnerText;
                                // ms1LowMz is stored as the precursor ion and ms2LowMz as the
                                // product ion.
                                strPrecursorIon = scanElementnode.SelectSingleNode("ms1LowMz").InnerText;
                                strProductIon = scanElementnode.SelectSingleNode("ms2LowMz").InnerText;
                                strFragmentor = scanElementnode.SelectSingleNode("fragmentor").InnerText;
                                strCollisionEnergy = scanElementnode.SelectSingleNode("collisionEnergy").InnerText;

                                // Optional values are reset for each element so a value read for
                                // the previous transition never carries over.
                                strCellAcceleratorVoltage = string.Empty;
                                if (scanElementnode.SelectSingleNode("cellAccVoltage") != null)
                                {
                                    strCellAcceleratorVoltage = scanElementnode.SelectSingleNode("cellAccVoltage").InnerText;//cell Accelerator
                                }

                                // Without an isPrimaryMRM tag the transition counts as primary
                                // ("True"); without isTriggerMRM it is not a trigger ("False").
                                strIsPrimaryMRM = Convert.ToString(true);
                                if (scanElementnode.SelectSingleNode("isPrimaryMRM") != null)
                                {
                                    strIsPrimaryMRM = scanElementnode.SelectSingleNode("isPrimaryMRM").InnerText;
                                }

                                strIsTriggerMRM = Convert.ToString(false);
                                if (scanElementnode.SelectSingleNode("isTriggerMRM") != null)
                                {
                                    strIsTriggerMRM = scanElementnode.SelectSingleNode("isTriggerMRM").InnerText;//Trigger
                                }

                                // All four trigger values start empty, and each one is filled only
                                // when its tag exists under triggerMRMInfo.
                                strTriggerEntranceDelayTime = strTriggerDelayTime = strTriggerWindow = strTriggerMRMThreshold = string.Empty;
                                if (scanElementnode.SelectSingleNode("triggerMRMInfo/triggerEntranceDelayTime") != null)
                                {
                                    strTriggerEntranceDelayTime = scanElementnode.SelectSingleNode("triggerMRMInfo/triggerEntranceDelayTime").InnerText;
                                }

                                if (scanElementnode.SelectSingleNode("triggerMRMInfo/triggerDelayTime") != null)
                                {
                                    strTriggerDelayTime = scanElementnode.SelectSingleNode("triggerMRMInfo/triggerDelayTime").InnerText;
                                }

                                if (scanElementnode.SelectSingleNode("triggerMRMInfo/triggerWindow") != null)
                                {
                                    strTriggerWindow = scanElementnode.SelectSingleNode("triggerMRMInfo/triggerWindow").InnerText;
                                }

                                if (scanElementnode.SelectSingleNode("triggerMRMInfo/triggerMRMThreshold") != null)
                                {
                                    strTriggerMRMThreshold = scanElementnode.SelectSingleNode("triggerMRMInfo/triggerMRMThreshold").InnerText;
                                }

                                // The scanElement's grandparent holds scheduledTime and
                                // timeWindow; only dynamic MRM files read them, and there both
                                // tags must exist, while plain MRM rows get empty strings.
                                XmlNode nodeParent = scanElementnode.ParentNode.ParentNode;
                                if (enMethodScanType == METHOD_SCANTYPE.DynamicMRM)
                                {
                                    strRetentionTime = nodeParent.SelectSingleNode("scheduledTime").InnerText;
                                    strmRTWindow = nodeParent.SelectSingleNode("timeWindow").InnerText;
                                }
                                else
                                {
                                    strRetentionTime = strmRTWindow = "";
                                }

                                DataRow dr = dtMethodInfo.NewRow();
                                dr["CompoundName"] = strCompoundName;
                                dr["MethodName"] = methodpath;
                                dr["PrecursorIon"] = strPrecursorIon;
                                dr["ProductIon"] = strProductIon;
                                dr["Fragmentor"] = strFragmentor;
                                dr["CollisionEnergy"] = strCollisionEnergy;
                                dr["RetentionTime"] = strRetentionTime;
                                dr["RTWindow"] = strmRTWindow;

                                // An empty voltage leaves the column null, so WriteXml leaves that
                                // element out of the row instead of writing it empty.
                                if (!string.IsNullOrEmpty(strCellAcceleratorVoltage))
                                {
                                    dr["CellAcceleratorVoltage"] = strCellAcceleratorVoltage;
                                }
                                dr["IsPrimaryMRM"] = strIsPrimaryMRM;
                                dr["IsTriggerMRM"] = strIsTriggerMRM;

                                if (!string.IsNullOrEmpty(strPrimaryMRMThreshold))
                                {
                                    dr["PrimaryMRMThreshold"] = strPrimaryMRMThreshold;
                                }
                                // Trigger values are stored even when empty, so every row carries
                                // these elements in the XML.
                                dr["TriggerEntranceDelayTime"] = strTriggerEntranceDelayTime;
                                dr["TriggerDelayTime"] = strTriggerDelayTime;
                                dr["TriggerWindow"] = strTriggerWindow;
                                dr["TriggerMRMThreshold"] = strTriggerMRMThreshold;
                                dtMethodInfo.Rows.Add(dr);
                            }
                        }
                    }
                }

                // Commits the added rows so their RowState is Unchanged before the table is
                // written.
                dtMethodInfo.AcceptChanges();

                {
                    System.IO.StringWriter strWriter = new System.IO.StringWriter();
                    // Written without a schema, so a reader must already know the column set;
                    // Formula and NominalMass are never filled here and so never appear in the
                    // rows.
                    dtMethodInfo.WriteXml(strWriter);
                    xmlString = strWriter.ToString();
                    return nNumberOfMethodsWithMRM;
                }
            }
            catch (System.Exception err)
            {
                throw (err);
            }
        }
    }
}
