/*
 * Routes per-device commands to driver plug-in assemblies that are loaded on demand. Init reads
 * the device configuration through OEMDeviceInfo and empties the plug-in cache. Each command
 * method then calls _findObject, which on first use of an ID asks the configuration for the
 * plug-in file, loads it via _loadAssembly and caches the resulting IOEMDevice. A command returns
 * false, or Disconnected for state queries, when no plug-in could be obtained; otherwise it passes
 * on the plug-in's own answer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.OEM
{
    [ClassInterface(ClassInterfaceType.None)] //Must have a higher COM version for this attribute to work
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(OEMDeviceEvents))]
    public class OEMDeviceDriver : IOEMDeviceDriver
    {
        /// <summary>
        /// Cache of plug-in instances by device ID. A null entry records a failed load, so that ID
        /// is not retried until Init clears the map.
        /// </summary>
        private Dictionary<int, IOEMDevice> _OEMDevicePlugInMap = new Dictionary<int, IOEMDevice>();
        private OEMDeviceInfo _oemDeviceInfo;

        public bool Init(string xmlPath)
        {
            _oemDeviceInfo = new OEMDeviceInfo();
            if (_oemDeviceInfo.Init(xmlPath) == false)
            {
                _oemDeviceInfo = null;
                return false;
            }
            // Cleared only after a successful read, so cached plug-ins are rebuilt against the new
            // configuration on next use.
            _OEMDevicePlugInMap.Clear();
            return true;
        }

        public IOEMDeviceInfo IOEMDeviceInfo
        {
            get { return _oemDeviceInfo; }
            // The value must be an OEMDeviceInfo or null; any other IOEMDeviceInfo implementation
            // fails the cast with InvalidCastException.
            set { _oemDeviceInfo = (OEMDeviceInfo)value; }
        }

        public bool DownloadMethod(int deviceID, string strMethod)
        {
            IOEMDevice device = _findObject(deviceID);
            if (device == null || device.DownloadMethod(strMethod) == false)
                return false;

            return true;
        }

        //Communication function with Vial, Rack and Barcode info
        public bool PrepareForSample(int deviceID, string strMethod, string strSamplePosition, string strBarcode)
        {
            IOEMDevice device = _findObject(deviceID);
            if (device == null || device.PrepareForSample(strMethod, strSamplePosition, strBarcode) == false)
                return false;

            return true;
        }

        //Communication functions with debug display
        public bool RunSample(int deviceID, eOEMDeviceControl ctrl)
        {
            IOEMDevice device = _findObject(deviceID);
            if (device == null || device.RunSample(ctrl) == false)
                return false;

            return true;
        }

        public bool StopSampleRun(int deviceID, eOEMDeviceControl ctrl)
        {
            IOEMDevice device = _findObject(deviceID);
            if (device == null || device.StopSampleRun(ctrl) == false)
                return false;

            return true;
        }

        public eOEMDeviceState GetInstrumentState(int deviceID, ref string strErrorMessage)
        {
            IOEMDevice device = _findObject(deviceID);
            if (device != null)
                return device.GetInstrumentState(ref strErrorMessage);

            // Unknown IDs and failed loads report Disconnected, and strErrorMessage is left
            // unchanged in that case.
            return eOEMDeviceState.Disconnected;
        }

        private IOEMDevice _findObject(int deviceID)
        {
            IOEMDevice device = null;
            if (!_OEMDevicePlugInMap.TryGetValue(deviceID, out device))
            {
                device = _loadAssembly(deviceID);
                // Added even when the load returned null, so a single TryGetValue hit answers all
                // later calls for that ID.
                _OEMDevicePlugInMap.Add(deviceID, device);
            }

            return device;
        }

        private IOEMDevice _loadAssembly(int deviceID)
        {
            LogFile.Log(deviceID, "Unknown errors in loadAssembly");
            string fullPath = Assembly.GetExecutingAssembly().Location;
            fullPath = Path.GetDirectoryName(fullPath);
            string dllFile = _oemDeviceInfo.GetDeviceDriverPlugInID(deviceID);
            try
            {
                // An existing path, whether absolute or relative to the current directory, is used
                // as is. Otherwise the name is taken relative to this assembly's folder, so
                // Driver.dll becomes folder\Driver.dll. An unknown ID yields an empty name, the
                // path then ends in a backslash, and LoadFrom fails into the catch below.
                if (File.Exists(dllFile))
                {
                    fullPath = dllFile;
                }
                else
                {
                    fullPath = fullPath + "\\" + dllFile;
                }
                Assembly a = Assembly.LoadFrom(fullPath);

                if (a == null)
                {
                    LogFile.Log(deviceID, "Cannot find assembly: " + fullPath);
                    return null;
                }

                Type pt = null;
                Type[] types = a.GetTypes();
                // Takes the first type, in GetTypes order, that implements an interface named
                // IOEMDevice, matched ignoring case.
                foreach (Type t in types)
                    if (t.GetInterface("IOEMDevice", true) != null)
                    {
                        pt = t;
                        break;
                    }
                if (pt == null)
                {
                    LogFile.Log(deviceID, "Cannot find object [IOEMDevice] in : " + dllFile);
                    return null;
                }

                ConstructorInfo[] c = pt.GetConstructors();
                if (c.Length == 0)
                {
                    LogFile.Log(deviceID, "Object has no constructors: " + dllFile);
                    return null;
                }

                // Invokes the first public constructor with no arguments, so that constructor must
                // be parameterless; otherwise Invoke throws and the catch logs it and returns
                // null. InitializeInstrument runs once per ID because the result is cached.
                IOEMDevice sp = (IOEMDevice)c[0].Invoke(new object[] { });
                sp.InitializeInstrument(deviceID);
                return sp;
            }
            catch (Exception e)
            {
                LogFile.Log(deviceID, "Unknown errors in loadAssembly: " + e.Message);
            }

            return null;
        }
    }
}
