// Stand-in for the system services COM type library's utility object (outside code): reads the workstation homes from the registry,
// the devices' set-points (instrument method objects) of a method folder, and the SCIC device catalog of the install home.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace AGTPICSYSSERVICESLib
{
    public class UtilityClass : Utility
    {
        /// <summary>A string constant of the embedded constants file (key paths and value names as the parts name them).</summary>
        static string Constant(string name)
        {
            using (var reader = new StreamReader(typeof(UtilityClass).Assembly.GetManifestResourceStream("GlobalConstants.cs")))
                return Regex.Match(reader.ReadToEnd(), @"\b" + name + @"\s*=\s*@?""([^""]*)""").Groups[1].Value;
        }

        /// <summary>A home folder value under HKLM, with a directory separator appended; null when unset.</summary>
        static string Home(string keyConstant, string valueConstant)
        {
            string home = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + Constant(keyConstant), Constant(valueConstant), null) as string;
            if (string.IsNullOrEmpty(home)) return null;
            return home.EndsWith("\\") || home.EndsWith("/") ? home : home + Path.DirectorySeparatorChar;
        }

        public string GetPicardCustomerHome()
        {
            return Home("AGTPIC_AGILENT_MASSHUNTER", "AGTPIC_CUSTOMER_HOME");
        }

        public string GetPicardHome()
        {
            return Home("AGTPIC_MASSHUNTER_WORKSTATION_ACQ", "AGTPIC_HOME");
        }

        /// <summary>Whether compliance is on: the ComplianceOn value of the acquisition key is 1.</summary>
        public bool IsComplianceOn()
        {
            return System.Convert.ToInt32(Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + Constant("AGTPIC_MASSHUNTER_WORKSTATION_ACQ"), "ComplianceOn", 0) ?? 0) == 1;
        }

        /// <summary>The configured MS technique (ConfiguredMSDevice key of the default instrument's info file); empty when none is configured.</summary>
        public string GetMSTechnique()
        {
            string home = GetPicardCustomerHome();
            string file = home == null ? null : Path.Combine(Path.Combine(Path.Combine(home, "Instr"), "default"), "InstrumentInfo.xml");
            if (file == null || !File.Exists(file)) return string.Empty;
            var value = System.Xml.Linq.XElement.Load(file).Elements("Key").FirstOrDefault(k => (string)k.Element("Name") == "ConfiguredMSDevice");
            return value == null ? string.Empty : (string)value.Element("Value") ?? string.Empty;
        }
            /// <summary>The set-points of a method folder (its *.stg files), in file name order.</summary>
        static IEnumerable<SetpointIMO> Setpoints(string methodPath)
        {
            if (string.IsNullOrEmpty(methodPath) || !Directory.Exists(methodPath)) return Enumerable.Empty<SetpointIMO>();
            return Directory.GetFiles(methodPath, "*.stg").OrderBy(f => f, StringComparer.Ordinal).Select(SetpointIMO.Load);
        }

        /// <summary>The set-points of the given type held by the method, as an array.</summary>
        public void GetIMOsOfType(object typeId, string methodPath, IMO_ACCESS_MODE_ENUM accessMode, ref object imos)
        {
            string type = Convert.ToString(typeId);
            imos = Setpoints(methodPath).Where(s => s.Value(SetpointIMO.ObjType) == type).ToArray();
        }

        /// <summary>Whether the method holds the set-point of that type for the device of that ordinal.</summary>
        public bool DoesSPIMOExist(string methodPath, int setpointType, int ordinal)
        {
            return Setpoints(methodPath).Any(s => s.Value(SetpointIMO.ObjType) == setpointType.ToString() && s.Value(SetpointIMO.Ordinal) == ordinal.ToString());
        }

        /// <summary>The method's set-point of the given type for the device of that ordinal.</summary>
        public void GetSetpointIMO(string methodPath, int setpointType, int ordinal, IMO_ACCESS_MODE_ENUM accessMode, out object setpointIMO)
        {
            setpointIMO = Setpoints(methodPath).FirstOrDefault(s => s.Value(SetpointIMO.ObjType) == setpointType.ToString() && s.Value(SetpointIMO.Ordinal) == ordinal.ToString());
            if (setpointIMO == null)
                throw new System.Runtime.InteropServices.COMException("No set-point of type " + setpointType + " for device " + ordinal + " in " + methodPath, unchecked((int)0x80030002));
        }

        /// <summary>The set-point of a device (its object names the set-point type at reg[setpoint].ObjType, and carries its
        /// configuration register): from the method folder given, or a new one of the device's type when the path is empty.</summary>
        public bool GetSetpointIMOfromDDIMO(string methodPath, object deviceIMO, IMO_ACCESS_MODE_ENUM accessMode, ref object setpointIMO)
        {
            var device = (HpChemIfc.IChemDataAccess)deviceIMO;
            string type = Convert.ToString(device.Get("reg[setpoint]." + SetpointIMO.ObjType, "VARIANT", 0));
            string ordinal = Convert.ToString(device.Get(SetpointIMO.Ordinal, "VARIANT", 0));
            if (string.IsNullOrEmpty(methodPath))
            {
                var imo = new SetpointIMO();
                imo.Put(SetpointIMO.ObjType, type);
                imo.Put(SetpointIMO.Model, Convert.ToString(device.Get(SetpointIMO.Model, "VARIANT", 0)));
                imo.Put(SetpointIMO.Ordinal, ordinal);
                setpointIMO = imo;
                return true;
            }
            setpointIMO = Setpoints(methodPath).FirstOrDefault(s => s.Value(SetpointIMO.ObjType) == type && s.Value(SetpointIMO.Ordinal) == ordinal);
            if (setpointIMO == null)
                throw new System.Runtime.InteropServices.COMException("No set-point of type " + type + " for device " + ordinal + " in " + methodPath, unchecked((int)0x80030002));
            return true;
        }

        /// <summary>Whether the method folder holds a set-point of the device's set-point type and ordinal.</summary>
        public bool DoesSPIMOfromDDIMOExist(string methodPath, object deviceIMO)
        {
            var device = (HpChemIfc.IChemDataAccess)deviceIMO;
            string type = Convert.ToString(device.Get("reg[setpoint]." + SetpointIMO.ObjType, "VARIANT", 0));
            string ordinal = Convert.ToString(device.Get(SetpointIMO.Ordinal, "VARIANT", 0));
            return Setpoints(methodPath).Any(s => s.Value(SetpointIMO.ObjType) == type && s.Value(SetpointIMO.Ordinal) == ordinal);
        }

        /// <summary>Writes a set-point object to a set-point file (.stg).</summary>
        public void SaveAsIMO(object imo, string filePath)
        {
            ((SetpointIMO)imo).Save(filePath);
        }

        /// <summary>The help file of the workstation: Help/Acquisition.chm in the installation home.</summary>
        public string GetPicardHelpFile()
        {
            string home = GetPicardHome();
            return home == null ? null : Path.Combine(Path.Combine(home, "Help"), "Acquisition.chm");
        }

        /// <summary>The folder of an instrument's saved configuration objects in the customer home.</summary>
        string InstrumentFolder(string instrName)
        {
            string home = GetPicardCustomerHome();
            if (home == null)
                throw new System.Runtime.InteropServices.COMException("The customer home is not set", unchecked((int)0x80070003));
            return Path.Combine(Path.Combine(Path.Combine(home, "Instr"), instrName), "DeviceDrivers");
        }

        /// <summary>The device driver of the instrument for the type (and object ID, when given): the saved one, else a new one
        /// whose model is the catalog model of that device driver type.</summary>
        public void VoyGetDeviceDriverIMO(string instrName, int typeId, string objID, IMO_ACCESS_MODE_ENUM mode, out object deviceDriverIMO)
        {
            string name = string.IsNullOrEmpty(objID) ? typeId.ToString() : typeId + "_" + objID;
            var driver = new DeviceDriverIMO(Path.Combine(InstrumentFolder(instrName), name + ".xml"));
            string home = GetPicardHome();
            string catalog = home == null ? null : Path.Combine(Path.Combine(Path.Combine(home, "Configuration"), "System"), "AllSCICDeviceTypes.xml");
            if (catalog != null && File.Exists(catalog))
            {
                var type = System.Xml.Linq.XElement.Load(catalog).Descendants("DeviceType").FirstOrDefault(d => (string)d.Element("DeviceDriverIMOTypeID") == typeId.ToString());
                if (type != null)
                    driver.Put("[LocalComponentModel]", (string)type.Element("ModelNumber"));
            }
            driver.Put(SetpointIMO.ObjType, typeId.ToString());
            deviceDriverIMO = driver;
        }

        /// <summary>The instrument's own configuration object (saved as Instrument.xml beside its drivers).</summary>
        public void GetInstrIMO(string instrName, IMO_ACCESS_MODE_ENUM mode, out object instrIMO)
        {
            instrIMO = new DeviceDriverIMO(Path.Combine(InstrumentFolder(instrName), "Instrument.xml"));
        }

        /// <summary>Writes a device driver's configuration to its file (the name is not used).</summary>
        public void VoySaveDeviceDriverIMO(string name, object deviceDriverIMO)
        {
            ((DeviceDriverIMO)deviceDriverIMO).Save();
        }

        /// <summary>Writes a set-point into the method folder, as &lt;type&gt;_&lt;ordinal&gt;.stg (replacing the device's earlier one).</summary>
        public void SaveAsSetpointIMO(string methodPath, object setpointIMO)
        {
            var imo = (SetpointIMO)setpointIMO;
            imo.Save(Path.Combine(methodPath, imo.Value(SetpointIMO.ObjType) + "_" + imo.Value(SetpointIMO.Ordinal) + ".stg"));
        }

        /// <summary>A set-point object needs no release here (no COM reference is held).</summary>
        public void ReleaseIMO(object imo)
        {
        }

        /// <summary>A new, empty instrument method object of the given type.</summary>
        public void NewIMO(int typeId, ref object imo)
        {
            imo = new MethodIMO(typeId);
        }

        /// <summary>The SCIC device catalog entry of a resource (model_ordinal) in the install home, or null.</summary>
        System.Xml.Linq.XElement DeviceType(string resourceName)
        {
            string home = GetPicardHome();
            string file = home == null ? null : Path.Combine(Path.Combine(Path.Combine(home, "Configuration"), "System"), "AllSCICDeviceTypes.xml");
            if (file == null || !File.Exists(file) || resourceName.LastIndexOf('_') < 0) return null;
            string model = resourceName.Substring(0, resourceName.LastIndexOf('_'));
            return System.Xml.Linq.XElement.Load(file).Descendants("DeviceType").FirstOrDefault(d => (string)d.Element("ModelNumber") == model);
        }

        /// <summary>The report plug-in of the device: the catalog's AcqReportPlugIn, else Default (its set-point is enumerated); null for an unknown device.</summary>
        public void GetAcqReportPlugInProgID(string resourceName, ref string progId)
        {
            var type = DeviceType(resourceName);
            progId = type == null ? null : ((string)type.Element("AcqReportPlugIn") ?? "Default");
        }

        /// <summary>The device's internal name (the catalog's Name); null for an unknown device.</summary>
        public void GetDeviceName(string resourceName, ref string deviceName)
        {
            var type = DeviceType(resourceName);
            deviceName = type == null ? null : (string)type.Element("Name");
        }

        /// <summary>The device's display name (the catalog's DisplayName); null for an unknown device.</summary>
        public void GetModelDispName(string resourceName, ref string displayName)
        {
            var type = DeviceType(resourceName);
            displayName = type == null ? null : (string)type.Element("DisplayName");
        }
    }
}
