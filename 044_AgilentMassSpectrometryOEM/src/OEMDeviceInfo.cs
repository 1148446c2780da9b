/*
 * Loads the device configuration XML and answers lookups about the devices it lists. Init records
 * the file location, points LogFile at its folder and calls Deserialize. Deserialize fills a map
 * from device ID to its OEMDevice record, plus a list of the same IDs in file order, and leaves
 * out entries with a negative ibutton and repeated IDs. The query methods read only that map and
 * return -1, false, null or an empty string for IDs it lacks, while DeviceCount and GetDeviceID
 * walk the list by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.OEM
{
    /// <summary>
    /// OEMDeviceInfo.xml reading object.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)] //Must have a higher COM version for this attribute to work
    [ComVisible(true)]
    public class OEMDeviceInfo : IOEMDeviceInfo
    {
        private List<int> _OEMDevices = new List<int>(); //Key only for easier index enumeration in IOEMDeviceInfo
        private Dictionary<int, OEMDevice> _OEMDeviceMap = new Dictionary<int, OEMDevice>();
        private string _oemDeviceInfoFileName;

        public bool Init(string xmlPath)
        {
            _oemDeviceInfoFileName = xmlPath;
            // Set before Deserialize so that its duplicate-ID messages go into OEMDevice.log
            // beside the XML.
            LogFile.FilePath = System.IO.Path.GetDirectoryName(_oemDeviceInfoFileName);
            return Deserialize(xmlPath);
        }

        //Convert the iButton ID to deviceID for use
        public int IButtonToDeviceID(int ibuttonID)
        {
            // Linear scan that returns the first ID whose ibutton matches. Negative ibuttons never
            // entered the map, so a negative input always yields -1.
            foreach (KeyValuePair<int, OEMDevice> device in _OEMDeviceMap)
            {
                if (device.Value.ibutton == ibuttonID)
                {
                    return device.Key;
                }
            }
            return -1; //Didn't find the entry
        }

        public bool IsCompatible(int deviceID, string msType)
        {
          OEMDevice device;
          if (_OEMDeviceMap.TryGetValue(deviceID, out device))
          {
            // Both sides are upper-cased, so qtof matches QTOF. msType and the device's
            // compatibleInst list must be non-null.
            msType = msType.ToUpper();
            foreach (string type in device.compatibleInst.msType)
            {
              if (msType == type.ToUpper())
                return true;
            }
          }
          return false;
        }

        // True if the device is an ion source.
        public bool IsIonSource(int deviceID)
        {
            OEMDevice device;
            // IonSource is the enum's only value and its zero value, so a record read without a
            // deviceType element still counts as an ion source.
            return _OEMDeviceMap.TryGetValue(deviceID, out device) && device.deviceType == DeviceType.IonSource;
        }

        public string GetDeviceInfo(int deviceID)
        {
            OEMDevice device;
            if (_OEMDeviceMap.TryGetValue(deviceID, out device))
            {
                string xmlFile = System.IO.Path.GetDirectoryName(_oemDeviceInfoFileName);
                xmlFile = xmlFile + "\\" + device.deviceInfo;
                // deviceInfo is first tried as a file name beside the configuration file.
                // XmlResolver is null so external resources are not fetched, and only a root
                // element named msSource is returned; load errors or any other root give null.
                if (System.IO.File.Exists(xmlFile))
                {
                    try
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.XmlResolver = null;
                        doc.Load(xmlFile);
                        XmlNode node = doc.SelectSingleNode("msSource");

                        if (node == null)
                            return null;

                        return node.OuterXml;
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    // When no such file exists, the stored text itself is returned, so it can hold
                    // inline content.
                    return device.deviceInfo; //Historically there was a <deviceInfo> xml string parameter in the OEMDevice.xml element.
                }
            }
            else
            {
                return null; //DeviceID not valid
            }
        }

        public int DeviceCount()
        {
            return _OEMDevices.Count;
        }

        // Enumerate thru device IDs. Devices with invalid ibuttons are filtered out during list building so
        // we need this abstraction here.
        public int GetDeviceID(int index)
        {
            // Only the upper bound is checked; index must be 0 or more, because a negative value
            // reaches the List indexer.
            if (index >= _OEMDevices.Count)
                return -1;

            return _OEMDevices[index];
        }

        public string GetSetpointPlugInID(int deviceID)
        {
            OEMDevice device;
            if (_OEMDeviceMap.TryGetValue(deviceID, out device))
            {
                return device.setpointPlugIn;
            }
            else
            {
                return string.Empty;
            }
        }

        public string GetDeviceDriverPlugInID(int deviceID)
        {
            OEMDevice device;
            if (_OEMDeviceMap.TryGetValue(deviceID, out device))
            {
                return device.driverPlugIn;
            }
            else
            {
                return string.Empty;
            }
        }

        // Deserializes a given xml file into a dictionary of id/key pairs
        private bool Deserialize(string xml)
        {
            OEMDeviceInformation data = null;
            // Cleared first so entries from an earlier Init do not survive a re-read.
            _OEMDeviceMap.Clear();
            _OEMDevices.Clear();
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(OEMDeviceInformation));
                using (FileStream fs = new FileStream(xml, FileMode.Open, FileAccess.Read))
                    data = (OEMDeviceInformation)serializer.Deserialize(fs);
                if (data != null)
                {
                    foreach (var device in data.OEMDevices.OEMDevice)
                    {
                        if (device.ibutton < 0)
                        {
                            continue;   //Skip the test adapters
                        }
                        OEMDevice aDevice;
                        // A repeated deviceId keeps the first record and logs the later one
                        // through the device-less Log, which is always written.
                        if (_OEMDeviceMap.TryGetValue((int)device.deviceId, out aDevice))
                        {
                            LogFile.Log("ID: " + device.deviceId.ToString() + " already taken by " + device.name);
                        }
                        else
						{
                            _OEMDeviceMap.Add((int)device.deviceId, device);
                            _OEMDevices.Add((int)device.deviceId);
                            // Enables per-device logging for every accepted ID, regardless of its
                            // logging value; LogFile checks only that the key exists.
                            LogFile.isLogging[(int)device.deviceId] = true;
						}
                    }
                    // True needs at least one accepted device. A file with only negative-ibutton
                    // entries, a parse error or a missing OEMDevices element ends in false.
                    if (_OEMDeviceMap.Count > 0)
                        return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
