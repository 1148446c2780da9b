/*
 * Builds the run parameter list for a sample from two XML strings. The sample info XML is parsed
 * by a sample info manager whose schema folder comes from the system helper. Only 19 known columns
 * are copied into the list, under their display names, and every other column is skipped. Five
 * values are then read by key from the execution info XML and added after the columns. The list is
 * sorted by key using the default string comparer, not kept in column order.
 */
#region Using
using System.Collections.Generic;
using Agilent.MSAcquisition.SampleInfoRW;
using Agilent.MassSpectrometry.LCMSAcquisition.PelriBex;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using IAgtVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
using IAgtSampleInfoXMLStringMgr = Agilent.MSAcquisition.SampleInfoRW.ITallalorSampleInfoXMLStringMgr;
using AgtSampleInfo = Agilent.MSAcquisition.SampleInfoRW.TallalorSampleInfo;
#endregion

namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    /// <summary>
    /// This method class parse the sampelInfoXML and sExecInfo parameters
    /// and return a sortlist that can be used by SchedulerMS
    /// </summary>
    public class CommRunParamHelper
    {
        /// <summary>
        /// Every call returns a new list. SortedList.Add throws ArgumentException on a repeated
        /// key, so a sample XML that holds one of the known columns twice fails the whole call
        /// instead of keeping either value.
        /// </summary>
        public static SortedList<string, string> GetRunParams(string sSampleInfoXml,
                                                       string sExecInfo, ENUM_RUN_MODE runMode)
        {
            string[] arrayNames = null;
            string[] arrayDisplayNames = null;
            string[] arrayValues = null;
            string[] arrayUnits = null;
            string[] arraySizes = null;
            string[] arrayTypes = null;

            int counter = 0;

            // Each call fills a list of its own, so a caller keeps its result whatever later or
            // concurrent calls do.
            SortedList<string, string> sortList = new SortedList<string, string>();
            string sValue;   //For temp

            IAgtSampleInfoXMLStringMgr sampleInfoMgr = new AgtSampleInfo();
            IAgtVoySystemHelper systemHelper = new PelriBex.PelriBex();
            // The schema folder is given to the manager before the XML is cached, so it is already
            // set when the next step runs.
            sampleInfoMgr.SetSchemaPath(systemHelper.GetSchemasCoreFolder());

            sampleInfoMgr.CacheSampleInfoFromXMLString(sSampleInfoXml);
            // The six arrays are parallel; here only names and values are used, matched through
            // the shared index counter.
            sampleInfoMgr.GetSampleInfo(out arrayNames, out arrayDisplayNames, out arrayValues, out arrayUnits, out arraySizes, out arrayTypes);

            string sName;
            // If arrayNames comes back null, the foreach throws NullReferenceException. An empty
            // array leaves only the five execution keys in the result.
            foreach (string s in arrayNames)
            {
                sName = s;
                // Each entry is stored under the same text it matched. For example, a column
                // "Dilution" with value "2" becomes Dilution=2. Labels such as "Level Name" or
                // "Sample Group" fall to default and are dropped.
                switch (sName)
                {
                    case "Method":
                        sortList.Add("Method", arrayValues[counter]);
                        break;
                    case "Balance Override":
                        sortList.Add("Balance Override", arrayValues[counter]);
                        break;
                    case "Barcode":
                        sortList.Add("Barcode", arrayValues[counter]);
                        break;
                    case "Override DA Method":
                        sortList.Add("Override DA Method", arrayValues[counter]);
                        break;
                    case "Data File":
                        sortList.Add("Data File", arrayValues[counter]);
                        break;
                    case "Comment":
                        sortList.Add("Comment", arrayValues[counter]);
                        break;
                    case "Dilution":
                        sortList.Add("Dilution", arrayValues[counter]);
                        break;
                    case "Equilib Time (min)":
                        sortList.Add("Equilib Time (min)", arrayValues[counter]);
                        break;
                    case "Inj Vol (µl)":
                        sortList.Add("Inj Vol (µl)", arrayValues[counter]);
                        break;
                    case "Method Type":
                        sortList.Add("Method Type", arrayValues[counter]);
                        break;
                    case "Plate Code":
                        sortList.Add("Plate Code", arrayValues[counter]);
                        break;
                    case "Plate Position":
                        sortList.Add("Plate Position", arrayValues[counter]);
                        break;
                    case "Rack Code":
                        sortList.Add("Rack Code", arrayValues[counter]);
                        break;
                    case "Rack Position":
                        sortList.Add("Rack Position", arrayValues[counter]);
                        break;
                    case "Sample ID":
                        sortList.Add("Sample ID", arrayValues[counter]);
                        break;
                    case "Sample Name":
                        sortList.Add("Sample Name", arrayValues[counter]);
                        break;
                    case "Sample Position":
                        sortList.Add("Sample Position", arrayValues[counter]);
                        break;
                    case "Sample Type":
                        sortList.Add("Sample Type", arrayValues[counter]);
                        break;
                    case "Wt/Vol":
                        sortList.Add("Wt/Vol", arrayValues[counter]);
                        break;
                    default:
                        break;
                }
                // counter advances for every column, kept or skipped, so it always points at the
                // value that belongs to the current name.
                counter++;
            }

            //get the values for sExecInfo
            systemHelper.GetValueFromXmlString(sExecInfo, "OperatorName", out sValue);
            // These keys are added after the sample columns and must not match any of them.
            sortList.Add("OperatorName", sValue);

            // Each lookup fills the shared sValue, and the entry is added right away, before the
            // next lookup overwrites it.
            systemHelper.GetValueFromXmlString(sExecInfo, "RunType", out sValue);
            sortList.Add("RunType", sValue);

            systemHelper.GetValueFromXmlString(sExecInfo, "ReadyTimeOut", out sValue);
            sortList.Add("ReadyTimeOut", sValue);

            systemHelper.GetValueFromXmlString(sExecInfo, "AutoIncr", out sValue);
            sortList.Add("AutoIncr", sValue);

            systemHelper.GetValueFromXmlString(sExecInfo, "OverWriteDataFile", out sValue);
            sortList.Add("OverWriteDataFile", sValue);

            return sortList;
        }

    }
}
