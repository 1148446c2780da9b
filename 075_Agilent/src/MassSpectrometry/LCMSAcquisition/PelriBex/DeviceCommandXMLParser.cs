using System;
using System.Xml;
using System.Collections;
using DalraLor.Properties;
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    public class DeviceCommandXMLParser
    {
        //Node Key Strings
        protected const string KEY_DEVICELIST = "DeviceList";
        protected const string KEY_LOCATIONSTRINGS = "LocationStrings";
        protected const string KEY_NAME = "Name";
        protected const string KEY_STATUSXML = "StatusXML";
        protected const string KEY_LOCATIONSTRING = "LocationString";
        protected const string KEY_VALUE = "Value";
        protected const string KEY_CONTROL_XML = "ControlXML";

        //Action Key Strings
        //Available Action for ALL module
        public const string KEY_EXTENDED_CMD_STANDBY = "Standby";
        public const string KEY_EXTENDED_CMD_ON = "On";
        public const string KEY_EXTENDED_CMD_PREPARERUN = "PrepareRun";

        //Available Action for MSD module
        public const string KEY_EXTENDED_CMD_MSOFF = "MSOff";

        public const string KEY_EXTENDED_CMD_COLLISIONGASSTATE_ON = "CollisionGasState_On";
        public const string KEY_EXTENDED_CMD_COLLISIONGASSTATE_OFF = "CollisionGasState_Off";

        public const string KEY_EXTENDED_CMD_DIVERTERVALVESTATE_MS = "DiverterValveState_MS";
        public const string KEY_EXTENDED_CMD_DIVERTERVALVESTATE_WASTE = "DiverterValveState_Waste";

        public const string KEY_EXTENDED_CMD_VENT = "Vent";

        public const string KEY_EXTENDED_CMD_PUMPDOWN = "PumpDown";

        public const string KEY_EXTENDED_CMD_UV_LAMP_ON = "UVLampOn";
        public const string KEY_EXTENDED_CMD_UV_LAMP_OFF = "UVLampOff";

        //Available Action for MSD module
        public const string KEY_EXTENDED_RESET_ION_SOURCE_TYPE = "ResetIonSourceType";

        //Available Action for ALS module
        public const string KEY_EXTENDED_CMD_RESET_INJECTOR = "ResetInjector";

        //Available Action for ALS module
        public const string KEY_EXTENDED_CMD_UPDATE_PLATE_ASSIGN = "UpdatePlateAssignment";

        //Available Action for ALL module
        public const string KEY_EXTENDED_CMD_SEND_MODULE = "SendModule";

        //Available Action for HiP-ALS module
        public const string KEY_EXTENDED_CMD_RUN_SINGLE_SAMPLE = "RunSingleSample";

        // 20180227 
        // Interally we use two set of MS calibrant solenoid valve interchangably.  While
        // the typical setup is to have one source MSCalibrant1 to run autstand on single
        // tuning setup, having available option to switch use MSCalibrant2 would be handy where
        // it would be provide additional flexibility for user if they choose to (make valve to
        // not able to run through autostand if they choose to)
        public const string KEY_EXTENDED_CMD_MS_CALIB_VALVE_OFF = "MSCalibValveOff";
        public const string KEY_EXTENDED_CMD_MS_CALIB_VALVE_ON = "MSCalibValveOn";
        public const string KEY_EXTENDED_CMD_ACQUIRE_CALIBRANT_DATA = "AcquireCalibrantData";
        public const string KEY_EXTENDED_CMD_CAL_TOF_MASS_AXIS_IN_BOTH_POLARITIES = "CalTOFMassAxisInBothPolarities";
        public const string KEY_EXTENDED_CMD_MS_REF_OFF = "MSRefOff";

        //Class data fields
        protected XmlDocument m_XMLDoc = new XmlDocument();
        protected XmlNode m_DeviceNode;
        protected SortedList m_ActualLocValPair = new SortedList();


        public DeviceCommandXMLParser(string XMLPath, string DeviceName)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::DeviceCommandXMLParser");

                //Load xml document
                m_XMLDoc.XmlResolver = null;
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // referenced by the file, so parsing needs no network or file access beyond
                // XMLPath.
                m_XMLDoc.Load(XMLPath);

                //Find corresponding device node object for later use
                m_DeviceNode = FindDeviceNode(DeviceName);
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::DeviceCommandXMLParser", e.Message);
                // The exception is only traced here; rethrowing keeps the original stack trace and
                // leaves the object unusable to the caller.
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::DeviceCommandXMLParser");
            }
        }

        //This is a general xml parser that can be used for parsing xml string without the object construction process
        public DeviceCommandXMLParser()
        {
            // This constructor leaves m_DeviceNode null. Methods that read the device entry
            // (BuildActualNValuePair, GetControlActionString, GetValue) then throw
            // CANT_USE_THIS_FUNCTION, so only the string-based helpers work on such an instance.
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::DeviceCommandXMLParser");
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::DeviceCommandXMLParser", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::DeviceCommandXMLParser");
            }
        }
        #region Public methods used by Voyg
        /// <summary>
        /// This method returns the first matching device node which contains the 'DeviceName' in its name child node.
        /// It's derived by Opportunity's original FindNode method
        /// </summary>
        /// <param name="DeviceName">Device name to look for</param>
        /// <returns></returns>
        public XmlNode FindDeviceNode(string DeviceName)
        {
            XmlNode tempParent;
            XmlNode tempNode;
            string ErrorInfo;

            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::FindDeviceNode");

                //Find the corresponding device node by walking down the node tree until find the parent node DeviceList
                tempParent = m_XMLDoc.DocumentElement;
                // Only the first child of each level is followed. DeviceList must lie on that
                // first-child chain from the root, or FirstChild eventually returns null and the
                // loop throws NullReferenceException, which is logged and rethrown.
                while (!tempParent.Name.Equals(KEY_DEVICELIST)) //Find the parent tag DeviceList
                {
                    tempParent = tempParent.FirstChild;
                }

                // The name match is exact and case-sensitive against a Name child's InnerText. The
                // first matching device in document order wins, so later entries with the same
                // name are never reached.
                foreach (XmlNode Child in tempParent.ChildNodes) //Walk through all device nodes
                {
                    foreach (XmlNode sub in Child.ChildNodes)
                    {
                        if (sub.Name.Equals(KEY_NAME) && sub.InnerText.Equals(DeviceName))
                        {
                            tempNode = Child;
                            return tempNode;
                        }
                    }
                }

                //We exit the loop without finding return
                ErrorInfo = String.Format(ResourcesInclude.NO_DEVICE_ENTRY, DeviceName);
                // Not finding the device is an error, not a null return, so callers of the
                // constructor never get an object without a device node from this path.
                throw new Exception(ErrorInfo);
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::FindDeviceNode", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::FindDeviceNode");
            }
        }

        public XmlNode FindDeviceChildNode(XmlNode parentNode, string targetChildNodeName)
        {
            string ErrorInfo;
            XmlNode tempParent;

            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::FindDeviceChildNode");

                //Need to identify the overall structure of the XML file. Assume StatusXML is for the
                //time being, which means we need to enclose this code in the Try/Catch structure.
                tempParent = parentNode;

                // Returns the first direct child with that exact name. Deeper descendants are not
                // searched, and an absent child throws rather than returning null.
                foreach (XmlNode Child in tempParent.ChildNodes) //Walk through all device nodes
                {
                    if (Child.Name.Equals(targetChildNodeName))
                    {
                        return Child;
                    }
                }

                ErrorInfo = String.Format(ResourcesInclude.NO_CHILD_NODE, targetChildNodeName, parentNode);
                throw new Exception(ErrorInfo);
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::FindDeviceChildNode", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::FindDeviceChildNode");
            }
        }

        /// <summary>
        /// Builds the name value pair type collection used to mimic OPP device XML element parsing functionality.
        /// This One is constructed from the configuration XML file.  Need to confirm the XML structure
        /// with VVs. If it's like what's in 'ActualParameter.xml' below, this function can be reused.
        /// </summary>
        public void BuildActualNValuePair()
        {
            XmlNode tempParent;

            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::BuildActualNValuePair");

                if (m_DeviceNode == null)
                {
                    throw new Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
                }

                //Need to identify the overall structure of the XML file. Assume StatusXML is for the
                //time being, which means we need to enclose this code in the Try/Catch structure.
                tempParent = FindDeviceChildNode(m_DeviceNode, KEY_STATUSXML);


                // Clearing first makes a rebuild replace the list instead of merging with it. Any
                // values set through SetValueForLocString are lost.
                if (m_ActualLocValPair.Count > 0)
                {
                    m_ActualLocValPair.Clear();
                }

                foreach (XmlNode Child in tempParent.ChildNodes) //Walk through all device nodes
                {
                    // Only the first LocationStrings element under each status child is read,
                    // because of the break below. Later ones in the same child are ignored.
                    foreach (XmlNode Child1 in Child.ChildNodes)
                    {
                        if (Child1.Name.Equals(KEY_LOCATIONSTRINGS))
                        {
                            //build the arraylist for location string
                            foreach (XmlNode child in Child1.ChildNodes)
                            {
                                // SortedList.Add throws ArgumentException on a duplicate key. The
                                // same location string appearing twice anywhere under StatusXML
                                // aborts the whole build, leaving the list partly filled. Every
                                // value starts as an empty string.
                                m_ActualLocValPair.Add(child.InnerText, "");
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::BuildActualNValuePair", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::BuildActualNValuePair");
            }
        }

        /// <summary>
        /// Builds an XML string that will be put in MODULE_ACT object.
        /// </summary>
        /// <returns></returns>
        public string BuildStatusXMLString()
        {
            XmlDocument xDoc;
            XmlElement xRoot;
            XmlElement xEle;
            XmlNode valEle;

            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::BuildStatusXMLString");

                xDoc = new XmlDocument();

                xRoot = xDoc.CreateElement("Actual");

                // Keys come out in the SortedList's sort order, not in the order they appeared in
                // the configuration file. Callers reading by index through GetLocString see the
                // same order.
                foreach (String LocStr in m_ActualLocValPair.Keys)
                {
                    xEle = xDoc.CreateElement(KEY_LOCATIONSTRING);
                    xEle.InnerText = LocStr;

                    valEle = xDoc.CreateElement(KEY_VALUE);
                    // Each Value is nested inside its LocationString element after the location
                    // text. One entry with value 5 for key A gives
                    // <Actual><LocationString>A<Value>5</Value></LocationString></Actual>. An
                    // unset entry yields an empty Value element.
                    valEle.InnerText = (string)m_ActualLocValPair[LocStr];
                    xEle.AppendChild(valEle);

                    xRoot.AppendChild(xEle);
                }

                xDoc.AppendChild(xRoot);

                return xDoc.InnerXml;
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::BuildStatusXMLString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::BuildStatusXMLString");
            }
        }

        /// <summary>
        /// Wrapper function for the index based retrieveal from m_ActualLocValPair
        /// </summary>
        /// <param name="idx"></param>
        public bool GetLocString(int idx, ref string locString)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::GetLocString");

                // Indexes at or past Count return false and leave locString unchanged. A negative
                // index is not caught here, and GetKey throws ArgumentOutOfRangeException.
                if (idx >= m_ActualLocValPair.Count)
                {
                    return false;
                }
                else
                {
                    locString = (string)m_ActualLocValPair.GetKey(idx);
                    return true;
                }
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::GetLocString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::GetLocString");
            }
        }

        public void SetValueForLocString(string locString, string value)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::SetValueForLocString");

                // Unknown location strings are ignored silently, so a value is only stored for
                // keys loaded by BuildActualNValuePair. A null locString makes ContainsKey throw
                // ArgumentNullException.
                if (m_ActualLocValPair.ContainsKey(locString))
                {
                    m_ActualLocValPair[locString] = value;
                }
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::SetValueForLocString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::SetValueForLocString");
            }
        }


        public string BuildControlActionString(SortedList commandList)
        {
            XmlDocument xDoc;
            XmlElement xRoot;
            XmlElement xEle;
            XmlElement paramEle;

            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::BuildControlActionString");

                xDoc = new XmlDocument();

                xRoot = xDoc.CreateElement(KEY_CONTROL_XML);

                // Each key becomes an element name, so it must be a valid XML name or
                // CreateElement throws XmlException. Elements appear in the SortedList's key
                // order.
                foreach (String cmdAction in commandList.Keys)
                {
                    Object paramRaw = commandList[cmdAction];
                    xEle = xDoc.CreateElement(cmdAction);

                    string param = paramRaw as string;
                    // Only an ArrayList value produces parameter children. A string value, or any
                    // other type, yields an empty element for that command.
                    if (param == null)
                    {
                        ArrayList paramList = paramRaw as ArrayList;
                        if (paramList != null)
                        {
                            for (int i = 0; i < paramList.Count; i++)
                            {
                                // Every item in the list must be a string, or the cast throws
                                // InvalidCastException. One null item gives an empty parameter
                                // element.
                                string cmd = (string)paramList[i];
                                paramEle = xDoc.CreateElement("parameter");
                                paramEle.InnerText = cmd;
                                xEle.AppendChild(paramEle);
                            }
                        }
                    }
                    xRoot.AppendChild(xEle);
                }
                xDoc.AppendChild(xRoot);

                return xDoc.InnerXml;
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::BuildControlActionString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::BuildControlActionString");
            }
        }

        /// <summary>
        /// Extract the value for the given control action element.
        /// </summary>
        /// <param name="category"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public string GetControlActionString(string category, string item)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::GetControlActionString");

                if (m_DeviceNode == null)
                {
                    throw new Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
                }

                XmlNode controlXmlNode = FindDeviceChildNode(m_DeviceNode, KEY_CONTROL_XML);


                // Only the first category element's first matching item is returned. A missing
                // ControlXML node throws, but a missing category or item returns an empty string.
                foreach (XmlNode childNode in controlXmlNode.ChildNodes)
                {
                    if (childNode.Name.Equals(category))
                    {
                        foreach (XmlNode grandChildNode in childNode.ChildNodes)
                        {
                            if (grandChildNode.Name.Equals(item))
                            {
                                return grandChildNode.InnerText;
                            }
                        }
                    }
                }

                //not control string found
                return "";
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::GetControlActionString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::GetControlActionString");
            }
        }

        public void BuildControlActionAndValue(string controlListXMLString, ref SortedList controlActionNValue)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::BuildControlActionStringArray");

                XmlDocument XmlCommandListDoc = new XmlDocument();
                XmlCommandListDoc.XmlResolver = null;
                XmlCommandListDoc.LoadXml(controlListXMLString);
                // Only the first top-level node is treated as the command container. Its child
                // element names become keys, and each child's own children become the parameter
                // values.
                XmlNode ControlXML = XmlCommandListDoc.FirstChild;

                foreach (XmlNode cmdNode in ControlXML.ChildNodes)
                {
                    ArrayList valueList = new ArrayList();
                    // A command with no child nodes still gets an entry, with an empty list.
                    foreach (XmlNode cmdParamNode in cmdNode.ChildNodes)
                    {
                        string cmdParam = cmdParamNode.InnerText;
                        valueList.Add(cmdParam);
                    }

                    // The caller's list is appended to, not cleared. A command name already
                    // present, or repeated in the string, makes Add throw ArgumentException after
                    // earlier commands were already added.
                    controlActionNValue.Add(cmdNode.Name, valueList);
                }
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::BuildControlActionStringArray", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::BuildControlActionStringArray");
            }
        }


        /// <summary>
        /// Uses field structure and find the value it corresponds to.  The expected xml look like below.
        ///     <Device>
        ///         <Name>MSD</Name>
        ///         <Generic>VM60285A</Generic>
        ///         <TELBEZO>192.168.254.11</TELBEZO>
        ///         <GPIBAdx>1</GPIBAdx>
        ///         <CommandBoard>4</CommandBoard>
        ///         <Freq>1.04</Freq>
        ///         <BlindTime>0.75</BlindTime>
        ///     </Device>
        /// </summary>
        /// <param name="fieldStr"></param>
        /// <returns></returns>
        public string GetValue(string fieldStr)
        {
            string strValue;
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::GetValue");

                strValue = String.Empty;

                if (m_DeviceNode == null)
                {
                    throw new Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
                }

                // Only direct children of the device node are checked. The first one with the
                // exact name wins, and a missing field gives String.Empty rather than an error.
                foreach (XmlNode Child in m_DeviceNode.ChildNodes) //Walk through all device nodes
                {
                    if (Child.Name.Equals(fieldStr))
                    {
                        strValue = Child.InnerText;
                        break;
                    }
                }

                return strValue;
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::GetValue", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::GetValue");
            }
        }

        public string BuildResponseString(string categoryName, int totSet, int totElementPerSet, List<string> dataList)
        {
            try
            {
                string xmlStr = string.Empty;

                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::BuildResponseString");

                XmlDocument xDoc = new XmlDocument();
                // categoryName becomes the root element name, so it must be a valid XML name.
                XmlElement xRoot = xDoc.CreateElement(categoryName);
                xDoc.AppendChild(xRoot);

                int count = 0;

                // dataList is read row by row. With totSet 2 and totElementPerSet 3, items 0-2
                // fill the first Set and items 3-5 the second. It must hold at least totSet ×
                // totElementPerSet items or the indexer throws ArgumentOutOfRangeException. Extra
                // items are ignored. Zero for either count gives just the empty root element.
                for (int i = 0; i < totSet; i++)
                {
                    XmlElement xSetNode = xDoc.CreateElement("Set");
                    xRoot.AppendChild(xSetNode);
                    for (int j = 0; j < totElementPerSet; j++)
                    {
                        XmlElement xItemNode = xDoc.CreateElement("Item");
                        xItemNode.InnerText = dataList[count];
                        xSetNode.AppendChild(xItemNode);
                        count++;
                    }
                }

                xmlStr = xDoc.InnerXml;

                return xmlStr;
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::BuildResponseString", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::BuildResponseString");
            }
        }


        public bool ContainDirectControlStr(string directControlStr)
        {
            try
            {
                //Trace
                TraceMe.Entry(5, "DeviceCommandXMLParser::ContainDirectControlStr");

                XmlDocument XmlCommandListDoc = new XmlDocument();
                XmlCommandListDoc.XmlResolver = null;
                // Malformed input throws XmlException, which is rethrown, so a non-XML string does
                // not simply return false.
                XmlCommandListDoc.LoadXml(directControlStr);
                XmlNode ControlXML = XmlCommandListDoc.FirstChild;

                // Only the name of the first top-level node is compared, case-sensitively, with
                // ControlXML.
                if (ControlXML.Name.Equals(KEY_CONTROL_XML))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                //Trace
                TraceMe.TracePrint(1, "DeviceCommandXMLParser::ContainDirectControlStr", e.Message);
                throw;
            }
            finally
            {
                //Trace
                TraceMe.Exit(5, "DeviceCommandXMLParser::ContainDirectControlStr");
            }
        }
        #endregion
    }
}
