using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;
using AgtVoyCommShare = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using DalraLor.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDeviceImageConfig
{
	/// <summary>
	/// Parses one device entry of a device image config file. Call Initialize, or use the
	/// two-argument constructor, before any method that reads m_DeviceNode; until then those
	/// methods throw.
	/// </summary>
	public class DeviceImageConfigXMLParser
	{
		#region Class Variables
		/// <summary>
		/// Trace flags used by this parser
		/// </summary>
		private const int TRACE_FLAGS_LIB = 1;
		private const int TRACE_FLAGS_LIB_FUNC = 5;
		private const int TRACE_FLAGS_CONFIG = 9;

		/// <summary>
		/// Configuration file nodes and attribute Keys
		/// </summary>
		protected const string KEY_DEVICELIST = "DeviceList";
		protected const string KEY_LOCATIONSTRINGS = "LocationStrings";
		protected const string KEY_NAME = "Name";
        protected const string KEY_STATUSXML = "StatusXML";
		protected const string KEY_LOCATIONSTRING = "LocationString";
		protected const string KEY_VALUE = "Value";
		private const string STATUSXML_XPATH = "StatusXML";
        private const string ACTUAL_XPATH = "Actual";
		private const string LOCATIONSTRING_XPATH = "LocationStrings/LocationString";

		protected const string KEY_CONTROL_XML = "ControlXML";

		public const string KEY_EXTENDED_CMD_STANDBY = "Standby";
		public const string KEY_EXTENDED_CMD_ON = "On";
		public const string KEY_EXTENDED_CMD_PREPARERUN = "PrepareRun";
		public const string KEY_EXTENDED_CMD_MSOFF = "MSOff";
		public const string KEY_EXTENDED_CMD_COLLISIONGASSTATE_ON = "CollisionGasState_On";
		public const string KEY_EXTENDED_CMD_COLLISIONGASSTATE_OFF = "CollisionGasState_Off";
		public const string KEY_EXTENDED_CMD_DIVERTERVALVESTATE_MS = "DiverterValveState_MS";
        public const string KEY_EXTENDED_CMD_DIVERTERVALVESTATE_WASTE = "DiverterValveState_Waste";
		public const string KEY_EXTENDED_CMD_VENT = "Vent";
		public const string KEY_EXTENDED_CMD_PUMPDOWN = "PumpDown";
		public const string KEY_EXTENDED_CMD_UV_LAMP_ON = "UVLampOn";
		public const string KEY_EXTENDED_CMD_UV_LAMP_OFF = "UVLampOff";
		public const string KEY_EXTENDED_RESET_ION_SOURCE_TYPE = "ResetIonSourceType";
		public const string KEY_EXTENDED_CMD_RESET_INJECTOR = "ResetInjector";
		public const string KEY_EXTENDED_CMD_UPDATE_PLATE_ASSIGN = "UpdatePlateAssignment";
		public const string KEY_EXTENDED_CMD_SEND_MODULE = "SendModule";
		public const string KEY_EXTENDED_CMD_RUN_SINGLE_SAMPLE = "RunSingleSample";
		public const string KEY_EXTENDED_CMD_MS_CALIB_VALVE_OFF = "MSCalibValveOff";
		public const string KEY_EXTENDED_CMD_MS_CALIB_VALVE_ON = "MSCalibValveOn";
		public const string KEY_EXTENDED_CMD_ACQUIRE_CALIBRANT_DATA = "AcquireCalibrantData";
		public const string KEY_EXTENDED_CMD_CAL_TOF_MASS_AXIS_IN_BOTH_POLARITIES = "CalTOFMassAxisInBothPolarities";
		public const string KEY_EXTENDED_CMD_MS_REF_OFF = "MSRefOff";
		protected XmlNode m_DeviceNode;
		/// <summary>
		/// External resources such as DTDs are not resolved when the config file is loaded.
		/// </summary>
		protected XmlDocument m_XMLDoc = new XmlDocument { XmlResolver = null };
		/// <summary>
		/// Maps each location string under StatusXML to its current value. Keys are unique and kept
		/// in sorted order, not in file order.
		/// </summary>
		protected SortedList m_ActualLocValPair = new SortedList();
		#endregion

		#region Class Functions
		/// <summary>
		/// Initializes the DeviceImageConfigXMLParser instance with the passed file and device name
		/// Always call this function before calling any APIs on DeviceImageConfigXMLParser instance.
		/// </summary>
        public DeviceImageConfigXMLParser(string XMLPath, string DeviceName)
        {
            string func = "DeviceImageConfigXMLParser.ctor(2)";
            TraceMe.Entry(TRACE_FLAGS_LIB, func);
            try
            {
	            Initialize(XMLPath, DeviceName);
            }
            catch (Exception gEx)
            {
                TraceMe.TraceException(TRACE_FLAGS_LIB, func, gEx);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_FLAGS_LIB, func);
            }
        }

        /// <summary>
        /// This reuses m_XMLDoc and replaces m_DeviceNode. Values in m_ActualLocValPair are left as
        /// they were until BuildActualNValuePair runs again.
        /// </summary>
        public void Initialize(string XMLPath, string DeviceName)
		{
            string func = "DeviceImageConfigXMLParser.Initialize";
            TraceMe.Entry(TRACE_FLAGS_LIB, func);
            try 
            {
                m_XMLDoc.Load(XMLPath);
	            // Throws if no device entry has a matching Name, so a failed call leaves the old
	            // m_DeviceNode in place.
	            m_DeviceNode = FindDeviceNode(DeviceName);
            }
            catch (Exception gEx)
            {
                TraceMe.TraceException(TRACE_FLAGS_LIB, func, gEx);
                throw;
            }
            finally
            {
                TraceMe.Exit(TRACE_FLAGS_LIB, func);
            }
        }

		#region Public Class functions
		/// <summary>
		/// Leaves m_DeviceNode null. Methods that need a device throw until Initialize is called.
		/// </summary>
		public DeviceImageConfigXMLParser()
		{ }

		/// <summary>
		/// Find the XML device node name passed corresponding to the device
		/// </summary>
		/// <param name="DeviceName">Device Node name in the xml without the ending 'Config'. Example: "PlateHead"</param>
		/// <returns>Matched Xml node in xml DeviceList</returns>
		public XmlNode FindDeviceNode(string DeviceName)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::FindDeviceNode");

				XmlNode rootNode = m_XMLDoc.DocumentElement;//Start with root 
				// Only the chain of first children is followed from the root. DeviceList must sit
				// on that path, because its siblings are never searched.
				while (!rootNode.Name.Equals(KEY_DEVICELIST))//Get DeviceList node
				{
					rootNode = rootNode.FirstChild;
				}
				XmlNode deviceListNode = rootNode;

				foreach (XmlNode currentDeviceNode in deviceListNode.ChildNodes)//Get child Device nodes
				{
					//Get Name Node of the device and match it with the device Name, if so return it.
					foreach (XmlNode child in currentDeviceNode.ChildNodes) 
					{
						if (child.Name.Equals(KEY_NAME))
						{
							// The match is exact and case-sensitive on the Name text. The first
							// matching device wins.
							if (child.InnerText.Equals(DeviceName))
								return currentDeviceNode;
						}
					}
				}

                //At this point we could not find the device tag and hence throw
                string exceptionMessage = String.Format(ResourcesInclude.NO_DEVICE_ENTRY, DeviceName);
                // This is thrown inside the try, so the catch below traces the message before it
                // is rethrown.
                throw new Exception(exceptionMessage);
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::FindDeviceNode", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::FindDeviceNode");
			}
		}

		/// <summary>
		/// Get the child node for a given root node
		/// </summary>
		/// <param name="parentNode">Root node pointing to which child node need to be returned (Optimized for one level)</param>
		/// <param name="targetChildNodeName">child node to get</param>
		/// <returns></returns>
		public XmlNode FindDeviceChildNode(XmlNode parentNode, string targetChildNodeName)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::FindDeviceChildNode");
				
				XmlNode deviceNode = parentNode;
				// Only direct children are searched, and the first node with that name is
				// returned.
				foreach (XmlNode deviceChildNode in deviceNode.ChildNodes)
					if (deviceChildNode.Name.Equals(targetChildNodeName))
						return deviceChildNode;

                //At this point we could not find the child node and hence throw
                throw new Exception(String.Format(ResourcesInclude.NO_CHILD_NODE, targetChildNodeName, parentNode));
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::FindDeviceChildNode", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::FindDeviceChildNode");
			}
		}

		/// <summary>
		/// Build Actual and Value Pair so that based on message we can send the ActualString
		/// Always Initialize the Xml file and Device Name before calling BuildActualNValuePair
		/// </summary>
		public void BuildActualNValuePair()
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildActualNValuePair");

				if (m_DeviceNode == null)
					throw new System.Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
                // Throws when the device has no StatusXML child.
                XmlNode deviceStatusNode = FindDeviceChildNode(m_DeviceNode, KEY_STATUSXML);
				
				//Clear the value Pair stored
				if (m_ActualLocValPair.Count > 0)
					m_ActualLocValPair.Clear();

				//Run through each child node to add actual and location strings into SortedList
				foreach (XmlNode actualsLocationNode in deviceStatusNode.ChildNodes)
				{
					// Each child of StatusXML is one status entry. Only its first LocationStrings
					// child is read, because of the break below.
					foreach (XmlNode child in actualsLocationNode.ChildNodes)
					{
						if (child.Name.Equals(KEY_LOCATIONSTRINGS))//Get LoctationStrings Node
						{
							//The child node has multiple entries like LocationString01, LocationString02 etc
							foreach (XmlNode locationString in child.ChildNodes)
								m_ActualLocValPair.Add(locationString.InnerText, "");//Set the value blank for now

							//If control comes here then we don't need to iterate through given actualL&L..Node as all locationstrings are added
							break;
						}
					}
				}
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::BuildActualNValuePair", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildActualNValuePair");
			}
		}

        /// <summary>
        /// Builds status message for the device with Actual value as set in SetValueForLocString
        /// </summary>
        /// <returns>Device status message</returns>
        public string BuildStatusXMLString()
        {
	        try
		    {
		        TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildStatusXMLString");
		
		        XmlDocument xmlDoc = new XmlDocument();
		        XmlElement actualElem = xmlDoc.CreateElement(ACTUAL_XPATH);
			
		        // Keys come out in sorted order. The status XML is therefore ordered by location
		        // string, not by its position in the config.
		        foreach (String locString in m_ActualLocValPair.Keys)
		        {
			        String locationString = locString; 
			        XmlElement locationElem = xmlDoc.CreateElement(KEY_LOCATIONSTRING);
			        locationElem.InnerText = locationString;
			        XmlElement valueElem = xmlDoc.CreateElement(KEY_VALUE);
			
			        // This is blank unless SetValueForLocString has set it since the last
			        // BuildActualNValuePair.
			        valueElem.InnerText = (String)m_ActualLocValPair[locationString];
			        locationElem.AppendChild(valueElem);
			        actualElem.AppendChild(locationElem);
		        }
		
		        xmlDoc.AppendChild(actualElem);
		        // InnerXml has no XML declaration. For example, one key "A" with value "1" gives
		        // <Actual><LocationString>A<Value>1</Value></LocationString></Actual>.
		        string retVal = xmlDoc.InnerXml;

		        return retVal;
		    }
		    catch (Exception pEx)
		    {
			    TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::BuildStatusXMLString", pEx.Message);
			    throw;
		    }
		    finally
		    {
			    TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildStatusXMLString");
            }
        }

		/// <summary>
        /// <para>Loops through m_ActualLocValPair and gets locationstring (value without name of the locstr) for teh index passed</para>
		/// </summary>
		/// <param name="idx">Location string index within the m_ActualLocValPair</param>
		/// <param name="locString">Location string for the passed index if index is valid</param>
		/// <returns>true if valid index else false</returns>
		public bool GetLocString(int idx, ref string locString)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetLocString");

				//Exit from the function basis the error during the iteration
				if (idx >= m_ActualLocValPair.Count)
					return false;

				//Since we are returning a pair list, the key is the impratcal one to be returned
				locString = (string)m_ActualLocValPair.GetKey(idx);
				return true;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::GetLocString", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetLocString");
			}
		}

		/// <summary>
		/// <para>Non generic but use this function to set value for requested location string.</para>
		/// <para>GetLocString function in this class is generic will return any next location string if present at the index</para>
		/// </summary>
		/// <param name="locString">Location string name to which the value needs to be set</param>
		/// <param name="value">Actual value for the location string, will appear Value tag after the locationstring tag is added</param>
		public void SetValueForLocString(string locString, string value)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::SetValueForLocString");

				// Unknown location strings are ignored. Only keys created by BuildActualNValuePair
				// can hold values.
				if (m_ActualLocValPair.ContainsKey(locString))
					m_ActualLocValPair[locString] = value;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::SetValueForLocString", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::SetValueForLocString");
			}
		}

		/// <summary>
		/// Build XML string with all the commands and parameters passed as string in KAN2CM
		/// Use this function to build control action XML should GetControlActionString or GetControlActionList is not the requirement
		/// <seealso cref="GetControlActionString">Get the controlA xml based on category and commandname</seealso>
		/// </summary>
		/// <param name="commandList">KAN2Cmd to use in the device image</param>
		/// <returns>Control action XML string containing all the commands to execute the actions</returns>
		public string BuildControlActionString(SortedList commandList)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildControlActionString");

				XmlDocument xmlDoc = new XmlDocument();
				XmlElement controlElem = xmlDoc.CreateElement(KEY_CONTROL_XML);

				// Each key becomes an element name, so it must be a valid XML name or
				// CreateElement throws. Commands are emitted in the sorted key order of
				// commandList.
				foreach (string commandStr in commandList.Keys)
				{
					//KAN2Cmd structure will have pair key value pair
					object commandValue = commandList[commandStr];

					//Create the command node
					XmlElement commandElem = xmlDoc.CreateElement(commandStr);

					//Check if the command value is simple of parameterized
					string commandVal = commandValue as string;
					// Only ArrayList values produce child parameter elements. A string value, or
					// any other type, leaves the command element empty.
					if (commandVal == null)//Its a parameterized command
					{
						ArrayList commandParameterList = commandValue as ArrayList;

						//Go through all parameters frm the list and add them into the command node
						if (commandParameterList != null)
							for (int i = 0; i < commandParameterList.Count; i++)
							{
								// Each list entry must be a string, or the cast throws
								// InvalidCastException.
								string commandParameter = (string)commandParameterList[i];
								XmlElement valueElem = xmlDoc.CreateElement("parameter");
								valueElem.InnerText = commandParameter;
								commandElem.AppendChild(valueElem);
							}
					}

					controlElem.AppendChild(commandElem);
				}

				xmlDoc.AppendChild(controlElem);
				string retVal = xmlDoc.InnerXml;

				return retVal;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::BuildControlActionString", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildControlActionString");
			}
		}

		/// <summary>
		/// Return control XML able to be parsed as CA from opn dev config xml file
		/// </summary>
		/// <param name="category">Category of controls, eg: Standby, AutoSampInstrPrep</param>
		/// <param name="item">KAN2 commands for the requested control action item to be returned</param>
		public string GetControlActionString(string category, string item)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetControlActionString");

				if (m_DeviceNode == null)
					throw new System.Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
				// A missing ControlXML node throws, while a missing category or item returns an
				// empty string below.
				XmlNode opConfigNode = FindDeviceChildNode(m_DeviceNode, KEY_CONTROL_XML);

				foreach (XmlNode child in opConfigNode.ChildNodes)
				{
					// The category and item names are matched exactly against element names. The
					// first match returns.
					if (child.Name.Equals(category))
					{
						foreach (XmlNode ItemNode in child.ChildNodes)
						{
							if (ItemNode.Name.Equals(item))
							{
								// InnerText joins the text of all descendants of the item.
								return ItemNode.InnerText;
							}
						}
					}
				}

                // An empty string means that either the category or the item was not found.
                return string.Empty;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::GetControlActionString", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetControlActionString");
			}
		}

		/// <summary>
		/// From the control action xml string, get the control action list and value
		/// In controlactionNvalue template the ActionName Parameter is standard. Command parameters are stored as ArrayList type
		/// Use this function to parse controlaction xml without the knowledge of xml structure.
		/// </summary>
		/// <param name="controlListXMLString">Xml string (should follow same xml structure as in ControlXML) containing command names with value</param>
		/// <param name="controlActionNValue">Returns SortedList with Action name as key and arraylist of command params as value</param>
		public void BuildControlActionAndValue(string controlListXMLString, ref SortedList controlActionNValue)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildControlActionStringArray");

				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(controlListXMLString);

				// FirstChild must be the root element. If the input starts with an XML declaration
				// or a comment, that node is read instead.
				XmlNode controlInstrListNode = xmlDoc.FirstChild;
				foreach (XmlNode controlNameNode in controlInstrListNode.ChildNodes)
				{
					// The text of each child becomes one parameter, in document order. A command
					// with no children gets an empty list.
					ArrayList actionParameters = new ArrayList();
					//Get all the command parameters like Standby cmd , set pwr on, set standby, set pwr standby etc
					foreach (XmlNode parameter in controlNameNode.ChildNodes)
						actionParameters.Add(parameter.InnerText);

					// The passed list is not cleared. An action name that is already present, or
					// repeated in the input, makes Add throw.
					controlActionNValue.Add(controlNameNode.Name, actionParameters);
				}
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::BuildControlActionStringArray", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildControlActionStringArray");
			}
		}

		/// <summary>
		/// Get the inner text of the device node's child whose name matches the passed field
		/// </summary>
		/// <param name="fieldStr">Name of the child node of the device node</param>
		/// <returns>Inner text of the matched node, or empty string if not found</returns>
		public string GetValue(string fieldStr)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetValue");

				string retVal = string.Empty;

				if (m_DeviceNode == null)
					throw new System.Exception(ResourcesInclude.CANT_USE_THIS_FUNCTION);
				
				// The first direct child with that name is used. Nested nodes are not searched.
				foreach (XmlNode ModuleAttributeNode in m_DeviceNode.ChildNodes)
				{
					if (ModuleAttributeNode.Name.Equals(fieldStr))
					{
						retVal = ModuleAttributeNode.InnerText;
						break;
					}
				}

				return retVal;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::GetValue", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::GetValue");
			}
		}

		/// <summary>
		/// Create xml with passed values and parent name
		/// </summary>
		/// <param name="categoryName">parent/category name in the xml</param>
		/// <param name="totSet">Total number of data sets </param>
		/// <param name="totElementPerSet">Total element in each set</param>
		/// <param name="dataList">string data list</param>
		/// <returns>xml string in the datalist format with each item has its own item tag</returns>
		public string BuildResponseString(string categoryName, int totSet, int totElementPerSet, List<string> dataList)
		{
			try
			{
				string retVal = string.Empty;

				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildResponseString");

				XmlDocument xmlDoc = new XmlDocument();
				XmlElement categoryNameElem = xmlDoc.CreateElement(categoryName);
				xmlDoc.AppendChild(categoryNameElem);

				int datIdx = 0;
				// dataList is read in sequence and needs at least totSet × totElementPerSet items.
				// For example, 2 sets of 3 read indexes 0 to 5, and any extra items are ignored.
				// Zero sets give only the empty category element.
				for (int set = 0; set < totSet; set++)
				{
					XmlElement currSetElem = xmlDoc.CreateElement("Set");
					categoryNameElem.AppendChild(currSetElem);

					for (int itemIdx = 0; itemIdx < totElementPerSet; itemIdx++)
					{
						XmlElement elem = xmlDoc.CreateElement("Item");
						// Too few items makes this indexer throw ArgumentOutOfRangeException.
						elem.InnerText = dataList[datIdx];
						currSetElem.AppendChild(elem);
						datIdx++;
					}
				}

				retVal = xmlDoc.InnerXml;

				return retVal;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::BuildResponseString", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::BuildResponseString");
			}
		}

		/// <summary>
		/// Determines if the passed xml string conatins direct control behaviour string from AUTOTEST
		/// AUTOTEST/applications will use this command to command the device either Standby or AutoSampInstrPrep
		/// </summary>
		/// <param name="directControlStr">Input string that will be in device image xml command format (ControlXml tag markups)</param>
		/// <returns>True if the string has control but it follows the xml format like in devconfig</returns>
		public bool ContainDirectControlStr(string directControlStr)
		{
			try
			{
				TraceMe.Entry(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::ContainDirectControlStr");
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(directControlStr);

				// As in BuildControlActionAndValue, the first node must be the root element. A
				// leading declaration makes this return false.
				XmlNode controlInstrListNode = xmlDoc.FirstChild;
				// Only the root name is checked. Its children are not validated.
				if (controlInstrListNode.Name.Equals(KEY_CONTROL_XML))
					return true;

				return false;
			}
			catch (Exception pEx)
			{
				TraceMe.TracePrint(TRACE_FLAGS_LIB, "DeviceImageConfigXMLParser::ContainDirectControlStr", pEx.Message);
				throw;
			}
			finally
			{
				TraceMe.Exit(TRACE_FLAGS_LIB_FUNC, "DeviceImageConfigXMLParser::ContainDirectControlStr");
			}
        }

        /// <summary>
        /// Gets the locationstrings specified for the actuals in device image config file. 
        /// If actuals is not found null is returned. If none specified, empty list is returned.
        /// </summary>
        /// <param name="actualName"></param>
        /// <returns></returns>
        public List<string> GetActualsLocationStrings(string actualName)
        {
            string funcName = "DeviceImageConfigXMLParser.GetActualsLocationStrings";

            TraceMe.Entry(
                TRACE_FLAGS_CONFIG,
                funcName);

            try
            {
                if (m_DeviceNode == null)
                {
                    TraceMe.TraceError(
                        TRACE_FLAGS_CONFIG,
                        funcName,
                        "DeviceImageConfigXMLParser object is not initialized. Call Intialize(...) API before calling any other API on this object.");

                    throw new InvalidOperationException(ResourcesInclude.DeviceImageConfigXMLParser_Not_Initialized);
                }

                // The relative path returns only the first StatusXML child of the device node.
                XmlNode deviceStatusNode = m_DeviceNode.SelectSingleNode(STATUSXML_XPATH);

                // An empty StatusXML is rejected here, whereas BuildActualNValuePair accepts it
                // and builds an empty list.
                if (deviceStatusNode == null || !deviceStatusNode.HasChildNodes)
                {
                    TraceMe.TraceError(
                        TRACE_FLAGS_CONFIG,
                        funcName,
                        "Invalid SCIC device image configuration file. No StatusXML node.");

                    throw new System.IO.InvalidDataException(ResourcesInclude.Invalid_SCIC_Device_Image_Config_File);
                }
                else
                {
                    List<string> locationStrings = new List<string>();
                    bool actualFound = false;

                    foreach (XmlNode node in deviceStatusNode.ChildNodes)
                    {
                        if (node != null)
                        {
                            XmlNode actualNode = node.SelectSingleNode(ACTUAL_XPATH);

                            // The Actual text is compared case-insensitively, unlike the exact
                            // name matches elsewhere in this class. Only the first matching status
                            // entry is used.
                            if (actualNode != null && String.Equals(actualName, actualNode.InnerText, StringComparison.OrdinalIgnoreCase))
                            {
                                // This path reads only LocationString elements directly under
                                // LocationStrings of this status entry.
                                XmlNodeList locationNodes = node.SelectNodes(LOCATIONSTRING_XPATH);

                                foreach (XmlNode locationNode in locationNodes)
                                {
                                    // Blank location strings are skipped with a warning, so they
                                    // never reach callers.
                                    if (locationNode == null || String.IsNullOrEmpty(locationNode.InnerText))
                                    {
                                        TraceMe.TraceWarning(
                                            TRACE_FLAGS_CONFIG,
                                            funcName,
                                            "Null or empty location string for '" + actualName + "'. Ignoring it.");
                                    }
                                    else
                                    {
                                        locationStrings.Add(locationNode.InnerText);
                                    }
                                }

                                // This is set even when no usable location strings were found.
                                // That lets callers tell "actual present but empty" apart from
                                // "actual missing".
                                actualFound = true;
                                break;
                            }
                        }
                    }

                    if (!actualFound)
                    {
                        TraceMe.TraceError(
                            TRACE_FLAGS_CONFIG,
                            funcName,
                            "Location string not found for actual '" + actualName + "'");

                        // Null means no status entry has this Actual. An empty list, returned
                        // below, means the entry exists but lists no location strings.
                        return null;
                    }
                    else if (locationStrings.Count <= 0)
                    {
                        TraceMe.TraceInfo(
                            TRACE_FLAGS_CONFIG,
                            funcName,
                            "No location strings specified in config file for actuals '" + actualName + "'");
                    }

                    return locationStrings;
                }
            }
            catch (Exception ex)
            {
                TraceMe.TraceException(
                    TRACE_FLAGS_CONFIG,
                    funcName,
                    ex);

                throw;
            }
            finally
            {
                TraceMe.Exit(
                    TRACE_FLAGS_CONFIG,
                    funcName);
            }
        }
		#endregion
		#endregion
	}
}
