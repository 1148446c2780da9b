/*
 * Static checks for user-entered worklist settings and optimize-method folders, each returning a
 * bool plus a message through an out parameter. ValidateItem dispatches on eValidateType to one
 * private verifier per kind: project folder name, template method folder, sample position,
 * calibration worklist position and parameter ranges. The parameter limits depend on a
 * process-wide flag set by SetSystemType, so that call must come before range validation for the
 * limits to match the system. ValidateSGF works on its own: it reads the method XML and checks
 * each sheath gas flow against a minimum sheath gas temperature.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Runtime.Remoting.Contexts;

using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.SamplePositionValidator;
using Agilent.MassSpectrometry.CommonControls.LansaLio;
using Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator;

namespace WinFormGrid
{
    /// <summary>
    /// All members are static. The two fields below are shared by every caller in the process, and
    /// the private constructor keeps the class from being instantiated.
    /// </summary>
    public class Validator
    {
        /// <summary>
        /// System type string as last passed to SetSystemType; only its comparison with "6490"
        /// affects behaviour.
        /// </summary>
        private static string m_systemType = String.Empty;
        /// <summary>
        /// True once SetSystemType has received "6490"; it makes ValidateTypeSetting use
        /// alternative limits or messages for Gas Temp, Gas Flow and Capillary.
        /// </summary>
        private static bool isFunnel = false;

        private Validator(){}
        /// <summary>
        /// The comparison is exact and case-sensitive, so a value such as "6490 " does not set the
        /// flag.
        /// </summary>
        public static void SetSystemType(String sType) {
            m_systemType = sType;
            if (m_systemType.Equals("6490"))
            {
                isFunnel = true;
            }
        }

        /// <summary>
        /// Routes tItem to the verifier matching ETYPE. The verifiers read tItem through
        /// Convert.ToString, except the parameter-setting one, which expects a ParamSettingInfo. An
        /// ETYPE with no case returns true with an empty message. Exceptions a verifier does not
        /// catch, such as a missing XML element, reach the caller.
        /// </summary>
        public static bool ValidateItem<T>(eValidateType ETYPE, T tItem, out string errMsg)
        {
            bool bRes = true;
            errMsg = string.Empty;

            try
            {               
                switch (ETYPE)
                {
                    case eValidateType.eSameProjectNmae:
                        bRes = verifyProjectName<T>(tItem, out errMsg);
                        break;
                    case eValidateType.eTemplateMethod:
                        bRes = verifyTemplateMethod<T>(tItem, out errMsg);
                        break;
                    case eValidateType.eSamplePosition:
                        bRes = verifySamplePosition<T>(tItem, out errMsg);
                        break;
                    case eValidateType.eAsCalibrator:
                        bRes = verifyAsCalibrator<T>(tItem, out errMsg);
                        break;
                    case eValidateType.eParameterSetting:
                        bRes = verifyParameterSetting<T>(tItem, out errMsg);
                        break;
                }
            }
            catch
            {
                throw;
            }

            return bRes;
        }
       
        /// <summary>
        /// Reads the SheathGasHeater positive-polarity value from 192_1.xml in the method folder
        /// and checks it against a minimum temperature for each sheath gas flow in sgfList. If the
        /// file is absent, the result is true with no message. Any exception, including a missing
        /// node or an unparsable number, becomes a false result that carries the exception message.
        /// </summary>
        public static bool ValidateSGF(string sMethod, List<string> sgfList, out string errMsg)
        {
            bool bRes = true;
            string sSGTValue = string.Empty;
            double dSetValue = 0;
            bool bFind = false;
            // The placeholders are, in order: the band's low flow, its high flow, the required
            // minimum temperature and the method's value.
            string sErrMsg = "For sheath gas flow between {0} and {1}, the maximun sheath gas temperature should be {2}.\nThe sheath gas temperature on the optimize method is {3}.";

            errMsg = string.Empty;
           
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities that the file
                // references.
                doc.XmlResolver = null;
                string sPath = Path.Combine(sMethod, "192_1.xml");

                if (File.Exists(sPath))
                {
                    doc.Load(sPath);
                    // '*' matches the root element, so this selects the timeSegments children of
                    // the root. The bFind checks stop every loop at the first SheathGasHeater
                    // found in document order.
                    XmlNodeList timeSegNodes = doc.SelectNodes("*/timeSegments");
                    foreach (XmlNode timeSegNode in timeSegNodes)
                    {
                        if (bFind)
                        {
                            break;
                        }
                        // Takes the first sourceParameters grandchild of the segment. If a segment
                        // has none, the next line throws and the catch returns false.
                        XmlNode sourceParametersNode = timeSegNode.SelectSingleNode("*/sourceParameters");
                        XmlNodeList itemList = sourceParametersNode.SelectNodes("sourceParameter");
                        foreach (XmlNode sourceParameter in itemList)
                        {
                            if (bFind)
                            {
                                break;
                            }
                            XmlNodeList nodeList = sourceParameter.ChildNodes;
                            foreach (XmlNode subNode in nodeList)
                            {
                                // Both the element name and its text compare case-insensitively.
                                // The value is taken from the posPolarityValue sibling of the
                                // matching id element.
                                if ((string.Compare("id", subNode.Name, true) == 0) &&
                                    (string.Compare("SheathGasHeater", subNode.InnerText, true) == 0))
                                {
                                    XmlNode nodeSiblingVal = subNode.ParentNode.SelectSingleNode("posPolarityValue");
                                    sSGTValue = nodeSiblingVal.InnerText.ToString();
                                    bFind = true;
                                    break;
                                }
                            }
                        }
                    }

                    // If no SheathGasHeater entry was found, sSGTValue is still empty, so this
                    // Parse throws and the method returns false with the parse message. Parsing
                    // uses the current culture.
                    dSetValue = Double.Parse(sSGTValue);
                    double dValue = 0;

                    // Stops at the first flow whose band needs a higher temperature. Example: with
                    // a heater value of 180 and flows "3" and "5", flow 3 falls in the 2–3.49 band
                    // (minimum 150) and passes. Flow 5 falls in the 4.5–5.49 band (minimum 250),
                    // so the message reports 4.5, 5.49, 250 and 180.
                    foreach (string s in sgfList)
                    {
                        dValue = Double.Parse(s);

                        // The bands are: flow 0–2 needs at least 125, above 2 up to 3.49 needs
                        // 150, and the later bands need 200, 250, 300 and 350, up to 400 for
                        // 7.5–12. A flow outside every band, for example 3.495 or 13, is not
                        // checked.
                        if ((dValue >= 0) && (dValue <= 2))
                        {
                            if (dSetValue < 125)
                            {
                                errMsg = string.Format(sErrMsg, "0", "2", "125", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue > 2) && (dValue <= 3.49))
                        {
                            if (dSetValue < 150)
                            {
                                errMsg = string.Format(sErrMsg, "2", "3.49", "150", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue >= 3.5) && (dValue <= 4.49))
                        {
                            if (dSetValue < 200)
                            {
                                errMsg = string.Format(sErrMsg, "3.5", "4.49", "200", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue >= 4.5) && (dValue <= 5.49))
                        {
                            if (dSetValue < 250)
                            {
                                errMsg = string.Format(sErrMsg, "4.5", "5.49", "250", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue >= 5.5) && (dValue <= 6.49))
                        {
                            if (dSetValue < 300)
                            {
                                errMsg = string.Format(sErrMsg, "5.5", "6.49", "300", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue >= 6.5) && (dValue <= 7.49))
                        {
                            if (dSetValue < 350)
                            {
                                errMsg = string.Format(sErrMsg, "6.5", "7.49", "350", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                        else if ((dValue >= 7.5) && (dValue <= 12))
                        {
                            if (dSetValue < 400)
                            {
                                errMsg = string.Format(sErrMsg, "7.5", "12", "400", dSetValue);
                                bRes = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                bRes = false;
            }

            return bRes;
        }

        #region Validate Information
        
        /// <summary>
        /// First rejects a name whose last path segment holds a reserved character. Then, if the
        /// folder already exists, it rejects the name when any subfolder ending in ".s" contains a
        /// subfolder ending in ".d". A folder that does not exist yet passes the second check.
        /// </summary>
        private static bool verifyProjectName<T>(T tItem, out string esmg)
        {
            bool bRes = true;
            string sPath = string.Empty;
            esmg = string.Empty;

            string sName = Convert.ToString(tItem);
            string sFileName = Path.GetFileName(sName);
            if (sFileName.Contains("\\") || sFileName.Contains("/") || sFileName.Contains(":") || sFileName.Contains("*") ||
                sFileName.Contains("?") || sFileName.Contains("<") || sFileName.Contains(">") || sFileName.Contains("|"))
            {
                esmg = "A project name cannot contain any of the following characters \n \\ / : * ? \" < > |.";
                return false;
            }

            // Example: a project folder holding A.s\B.d fails. One holding only A.s\notes, or B.d
            // at the top level, passes, because only subfolders of ".s" folders are searched.
            if (Directory.Exists(sName))
            {
                string[] dirs = Directory.GetDirectories(sName);
                foreach (string dir in dirs)
                {
                    if (dir.EndsWith(".s"))
                    {
                        string[] str = Directory.GetDirectories(dir);
                        foreach (string s in str)
                        {
                            if (s.EndsWith(".d"))
                            {
                                bRes = false;
                                break;
                            }
                        }
                    }
                }

                if (!bRes)
                {
                    esmg = "This project name exists and contains results data. Please select another project name.";
                }
            }

            return bRes;
        }

        /// <summary>
        /// Requires tItem to name an existing folder whose final segment is at most 200 characters
        /// and which holds 192_1.xml with an ionSource of ESI or XESI, compared case-insensitively.
        /// The first check that fails sets the message and returns false.
        /// </summary>
        private static bool verifyTemplateMethod<T>(T tItem, out string esmg)
        {
            bool bRes = true;
            
            string sMethodFolder = string.Empty;
            esmg = string.Empty;

            string sPath = Convert.ToString(tItem);

            if (!Directory.Exists(sPath))
            {
                esmg = "Cannot find file at " + sPath + ".";
                return false;
            }

            if (Path.GetFileName(sPath).Length > 200)
            {
                esmg = "Method file name is too long "+ sPath+".";
                return false;
            }

            string sMethod = Path.Combine(sPath, "192_1.xml");
            if (File.Exists(sMethod))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(sMethod);

                // Selects ionSource directly under the root element. If it is absent, node is null
                // and the next line throws instead of returning false.
                XmlNode node = doc.SelectSingleNode("*/ionSource");
                string ionSrc = node.InnerText.ToString();

                if (string.Compare(ionSrc, "ESI", true) != 0 && (string.Compare(ionSrc, "XESI", true) != 0))
                {
                    esmg = "The ion source of the optimize method should be either ESI or ESI with Agilent Jet Stream.";
                    return false;
                }
            }
            else
            {
                esmg = "File " + sMethod + "doesn\'t exist.";
                return false;
            }

            return bRes;
        }


        /// <summary>
        /// Builds and initializes a new SamplePosValidator on every call, and asks it to validate
        /// only when a sampler is configured. Exceptions from the configuration check or the
        /// validation become the message and a false result. Initialize sits outside the try, so
        /// its exceptions reach the caller.
        /// </summary>
        private static bool verifySamplePosition<T>(T tItem, out string esmg)
        {
            bool bRes = true;
            esmg = string.Empty;
            string errorMsg = string.Empty;

            string sPos = Convert.ToString(tItem);

            SamplePosValidator s = new SamplePosValidator();

            s.Initialize(true);

            bool ret = false;
            try
            {
                if (s.IsSamplerConfigured)
                {
                    ret = s.ValidateSamplePosition(sPos, out errorMsg);
                }
                else
                {
                    esmg = "The sampler device is not configured.";
                    return false;
                }
            }
            catch (Exception ex)
            {
                esmg = ex.Message;
                return false;
            }

            // A rejected position for which the validator gave no message gets the generic one.
            if (!ret)
            {
                if (string.IsNullOrEmpty(errorMsg))
                {
                    esmg = "Invalid Sample position.";
                }
                else
                {
                    esmg = errorMsg;
                }
                
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Accepts only a whole number of 1 or more. "3" passes, while "0", "-2", "1.5" and "abc"
        /// set the message and return false.
        /// </summary>
        private static bool verifyAsCalibrator<T>(T tItem, out string esmg)
        {
            bool bRes = true;
            esmg = string.Empty;
            int iCalibrationWLP = 0;

            string sPos = Convert.ToString(tItem);
            bRes = int.TryParse(sPos, out iCalibrationWLP);
            if (!bRes || iCalibrationWLP < 1)
            {
                esmg = "Invalid value on Worklist position of data file used for calibration.";
                bRes = false;
            }

            return bRes;
        }

        #region ParameterSettingGroup Validation
        /// <summary>
        /// Expects tItem to be a ParamSettingInfo; any other type makes psInfo null, and the next
        /// line throws. The checks run in this order: a method type chosen, replicates at least 1,
        /// start and end non-negative, step size non-negative, end not below start, then the
        /// per-type limits. The first failure returns with its message.
        /// </summary>
        private static bool verifyParameterSetting<T>(T tItem, out string errMsg)
        {
            bool bRes = true;

            errMsg = string.Empty;
            int iRepeats = 1;
            int iStartVal = 0;
            int iEndVal = 0;
            int iStepSize = 0;
            decimal dStartVal = 0;
            decimal dEndVal = 0;
                                  
            ParamSettingInfo psInfo = tItem as ParamSettingInfo;
            string pType = psInfo.sEquMethod;

            if (string.IsNullOrEmpty(psInfo.sType))
            {
                errMsg = "Please select a method first.";
                return false;
            }

            // Replicates must parse as an int, so "0" and "2.5" both fail here.
            bRes = int.TryParse(psInfo.sRepeats, out iRepeats);
            if (!bRes || iRepeats < 1)
            {
                errMsg = "Invalid value for number of replicates. " + psInfo.sRepeats;
                return false;
            }

            // Flow types accept decimal input; the start is truncated and the end rounded up to int
            // before the range checks. For example, start 2.7 and end 3.2 are compared as 2 and 4.
            if(psInfo.sType.Contains("Flow"))
            {
                bRes = decimal.TryParse(psInfo.sStartVal, out dStartVal);
                if (!bRes || dStartVal < 0)
                {                 
                    errMsg = "Invalid value for Start Value. " + psInfo.sStartVal;
                    return false;
                }

                bRes = decimal.TryParse(psInfo.sEndVal, out dEndVal);
                if (!bRes || dEndVal < 0)
                {
                    errMsg = "Invalid value for End Value. " + psInfo.sEndVal;
                    return false;
                }

                if (dEndVal < dStartVal)
                {
                    errMsg = "End Value should be equal or greater than Start Value. ";
                    return false;
                }

                // The cast truncates toward zero and Ceiling rounds the end up. With the flag set,
                // an end of 20.2 becomes 21 and fails the Gas Flow limit of 20, while 20.0 passes.
                // Without the flag, 12.5 becomes 13 and still passes the limit of 13.
                iStartVal = (int)dStartVal;
                iEndVal = (int)Math.Ceiling(dEndVal);
            }
            else
            {
                // Types without "Flow" in the name need whole numbers, so "2.5" is rejected here
                // rather than truncated.
                bRes = int.TryParse(psInfo.sStartVal, out iStartVal);
                if (!bRes || iStartVal < 0)
                {
                    errMsg = "Invalid value for Start Value. " + psInfo.sStartVal;
                    return false;
                }

                bRes = int.TryParse(psInfo.sEndVal, out iEndVal);
                if (!bRes || iEndVal < 0)
                {
                    errMsg = "Invalid value for End Value. " + psInfo.sEndVal;
                    return false;
                }
            }

            // A step size of 0 is accepted.
            bRes = int.TryParse(psInfo.sSteps, out iStepSize);
            if (!bRes || iStepSize < 0)
            {
                errMsg = "Invalid value for number of step size. " + psInfo.sSteps;
                return false;
            }

            // For flow types this repeats the decimal order check on the converted ints. For other
            // types it is the only order check.
            if (iEndVal - iStartVal < 0)
            {
                errMsg = "End Value should be equal or greater than Start Value. ";
                return false;
            }

            bRes = ValidateTypeSetting(psInfo.sType, iStartVal, iEndVal, iStepSize, out errMsg);
            
            return bRes;
        }

        /// <summary>
        /// Checks the range against fixed limits chosen by the exact, case-sensitive type name; a
        /// type with no case passes. Most types check only the end against a maximum. When checks
        /// fail, errorMsg holds the last message written.
        /// </summary>
        private static bool ValidateTypeSetting(string sType, int iStart, int iEnd, int iStep, out string errorMsg)
        {
            bool bRes = true;
            errorMsg = string.Empty;

            // Each template takes the type name and the limit.
            string maxVal = "Number is out of the allowed range. The maximum number for {0} is {1}.";
            string minVal = "Number is out of the allowed range. The minimum number for {0} is {1}.";
            string maxiFunnel = "Number is out of the allowed range. The maximum number of {0} for iFunnel is {1}.";
            string miniFunnel = "Number is out of the allowed range. The minimum number of {0} for iFunnel is {1}.";
            
           
            switch (sType)
            {
                case "Gas Temp":
                    {
                        // Both checks run. With start 70 and end 300 both fail, and the minimum
                        // message, written last, is the one returned.
                        if (isFunnel)
                        {
                            if (iEnd > 290)
                            {
                                errorMsg = string.Format(maxiFunnel, sType, "290");
                                bRes = false;
                            }
                            if (iStart < 80)
                            {
                                errorMsg = string.Format(miniFunnel, sType, "80");
                                bRes = false;
                            }
                            break;
                        }
                        else
                        {
                            if (iEnd > 350)
                            {
                                errorMsg = string.Format(maxVal, sType, "350");
                                bRes = false;
                            }
                        }
                    }
                    break;

                case "Gas Flow":
                    {
                       
                        // This is an else-if, so when the start is below 11 the end is not checked
                        // and only the minimum message is returned.
                        if (isFunnel)
                        {
                            if (iStart < 11)
                            {
                                errorMsg = string.Format(miniFunnel, sType, "11");
                                bRes = false;
                            }
                            else if (iEnd > 20)
                            {
                                errorMsg = string.Format(maxVal, sType, "20");
                                bRes = false;
                            }
                            break;
                        }
                        else
                        {
                            if (iEnd > 13)
                            {
                                errorMsg = string.Format(maxVal, sType, "13");
                                bRes = false;
                            }
                            else if (iStart < 0)
                            {
                                errorMsg = string.Format(minVal, sType, "0");
                                bRes = false;
                            }
                        }
                    }
                    break;

                case "Nebulizer":
                    {
                        if (iEnd > 60)
                        {
                            errorMsg = string.Format(maxVal, sType, "60");
                            bRes = false;
                        }
                    }
                    break;

                case "Sheath Gas Temp":
                    {
                        if (iEnd > 400)
                        {
                            errorMsg = string.Format(maxVal, sType, "400");
                            bRes = false;
                        }
                    }
                    break;

                case "Sheath Gas Flow":
                    {
                        if (iEnd > 12)
                        {
                            errorMsg = string.Format(maxVal, sType, "12");
                            bRes = false;
                        }
                        else if (iStart < 0)
                        {
                            errorMsg = string.Format(minVal, sType, "0");
                            bRes = false;
                        }
                    }
                    break;

                case "Capillary":
                    {
                        // Both branches use the limit 6000 and differ only in the message
                        // template.
                        if (isFunnel)
                        {
                            if(iEnd >6000)
                            {
                                errorMsg = string.Format(maxiFunnel, sType, "6000");
                                bRes = false;
                            }
                        }
                        else if (iEnd > 6000)
                        {
                            errorMsg = string.Format(maxVal, sType, "6000");
                            bRes = false;
                        }
                    }
                    break;

                case "Nozzle Voltage":
                    {
                        if (iEnd > 2000)
                        {
                            errorMsg = string.Format(maxVal, sType, 2000);
                            bRes = false;
                        }
                    }
                    break;
                // Both RF types share the 210 limit; the message names whichever type was passed.
                case "High Pressure RF":
                case "Low Pressure RF":
                    {
                        if (iEnd > 210)
                        {
                            errorMsg = string.Format (maxVal, sType, "210");
                            bRes = false;
                        }
                    }
                    break;
            }

            return bRes;
         }
        
        #endregion
        #endregion
    }
}
