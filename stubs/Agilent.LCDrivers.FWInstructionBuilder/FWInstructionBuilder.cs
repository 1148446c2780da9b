// Stand-in for the LC driver framework's firmware instruction builder (outside code). It translates an
// object (configuration, method, settings) to firmware instructions and firmware replies back, as a
// driver's mapping XML says:
//   <FirmwareMapping>
//     <Property Name="PropertyPath" Instruction="NAME" [Format="f2"] [Access="Read|Write"] />  value of a property
//     <Complex Type="assembly-qualified type" />      a ComplexInstructionsBase<T> of the driver
//     <Timetable Type="assembly-qualified type" />    a CommonTimetableInstructions<T> of the driver ("AT:" lines)
//   </FirmwareMapping>
// Replies are "NAME parameters" strings.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.Common.ModuleAccess;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.FWInstructionBuilder
{
    public class FWInstructionBuilder<T> where T : class
    {
        private const string TimetablePrefix = "AT:";

        private sealed class PropertyMapping
        {
            public string Path;
            public string Instruction;
            public string Format;
            public bool Read = true;
            public bool Write = true;
        }

        private readonly ModuleAccessBase m_moduleAccess;
        private readonly List<PropertyMapping> m_properties = new List<PropertyMapping>();
        private readonly List<ComplexInstructionsBase<T>> m_complex = new List<ComplexInstructionsBase<T>>();
        private readonly List<object> m_timetables = new List<object>();

        public FWInstructionBuilder(ModuleAccessBase moduleAccess, string mappingXml)
        {
            m_moduleAccess = moduleAccess;
            var root = XDocument.Parse(mappingXml).Root;
            foreach (var element in root.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "Property":
                        string access = (string)element.Attribute("Access") ?? string.Empty;
                        m_properties.Add(new PropertyMapping
                        {
                            Path = (string)element.Attribute("Name"),
                            Instruction = (string)element.Attribute("Instruction"),
                            Format = (string)element.Attribute("Format"),
                            Read = access != "Write",
                            Write = access != "Read"
                        });
                        break;
                    case "Complex":
                        m_complex.Add((ComplexInstructionsBase<T>)CreateInstance((string)element.Attribute("Type")));
                        break;
                    case "Timetable":
                        var timetable = CreateInstance((string)element.Attribute("Type"));
                        var moduleAccessProperty = timetable.GetType().GetProperty("ModuleAccess");
                        if (moduleAccessProperty != null)
                            moduleAccessProperty.SetValue(timetable, moduleAccess, null);
                        m_timetables.Add(timetable);
                        break;
                }
            }
        }

        private static object CreateInstance(string typeName)
        {
            Type type = Type.GetType(typeName, true);
            return Activator.CreateInstance(type, true);
        }

        #region Firmware to object
        /// <summary>Takes the replies ("NAME parameters") into the object.</summary>
        public bool FirmwareToMethod(T methodObj, List<string> fwCmds)
        {
            var values = new NameValueCollection();
            var timetableLines = new Dictionary<string, List<string>>();
            foreach (string line in fwCmds)
            {
                string text = line.Trim();
                int space = text.IndexOf(' ');
                string name = (space < 0 ? text : text.Substring(0, space)).TrimEnd('?');
                string parameters = space < 0 ? string.Empty : text.Substring(space + 1).Trim();
                if (name.StartsWith(TimetablePrefix, StringComparison.OrdinalIgnoreCase) && m_timetables.Count > 0)
                {
                    List<string> lines;
                    if (!timetableLines.TryGetValue(name, out lines))
                        timetableLines[name] = lines = new List<string>();
                    lines.Add(parameters);
                }
                else
                {
                    values[name] = parameters;
                }
            }

            foreach (var mapping in m_properties.Where(p => p.Read))
            {
                string value = values[mapping.Instruction];
                if (value != null)
                    SetValue(methodObj, mapping.Path, value);
            }
            foreach (var complex in m_complex)
                complex.FirmwareToMethod(methodObj, values);

            var method = methodObj as MethodBaseType;
            if (method != null && timetableLines.Count > 0)
            {
                method.Timetable.TimetableEntry.Clear();
                var entries = new List<TimeTableEntryBaseType>();
                foreach (var timetable in m_timetables)
                {
                    var getEntries = timetable.GetType().GetMethod("GetTimeTableEntry");
                    foreach (var pair in timetableLines)
                        entries.AddRange((List<TimeTableEntryBaseType>)getEntries.Invoke(timetable, new object[] { pair.Key, pair.Value.ToArray(), method.Timetable }));
                }
                foreach (var entry in entries.OrderBy(e => e.Time))
                    method.Timetable.TimetableEntry.Add(entry);
            }
            return true;
        }
        #endregion

        #region Object to firmware
        /// <summary>The instructions for the object: properties that differ from the device's (all when forced), the driver's own instructions, then the timetable.</summary>
        public bool MethodToFirmware(T methodObj, T deviceObj, bool force, List<string> fwCmds)
        {
            foreach (var mapping in m_properties.Where(p => p.Write))
            {
                string value = FormatValue(GetValue(methodObj, mapping.Path), mapping.Format);
                if (force || deviceObj == null || value != FormatValue(GetValue(deviceObj, mapping.Path), mapping.Format))
                    fwCmds.Add(mapping.Instruction + " " + value);
            }
            foreach (var complex in m_complex)
                complex.MethodToFirmware(methodObj, fwCmds);

            var method = methodObj as MethodBaseType;
            if (method != null && m_timetables.Count > 0)
            {
                fwCmds.Add(TimetablePrefix + "DEL");
                foreach (var entry in method.Timetable.TimetableEntry.OrderBy(e => e.Time))
                {
                    foreach (var timetable in m_timetables)
                    {
                        var instruction = (string)timetable.GetType().GetMethod("GetInstruction").Invoke(timetable, new object[] { entry });
                        if (instruction != null)
                        {
                            fwCmds.Add(instruction);
                            break;
                        }
                    }
                }
            }
            return true;
        }

        public bool MethodToFirmware(T methodObj, List<string> fwCmds)
        {
            return MethodToFirmware(methodObj, null, true, fwCmds);
        }
        #endregion

        #region Property values
        private static object GetValue(object target, string path)
        {
            foreach (string name in path.Split('.'))
            {
                if (target == null)
                    return null;
                target = target.GetType().GetProperty(name).GetValue(target, null);
            }
            return target;
        }

        private static void SetValue(object target, string path, string text)
        {
            string[] names = path.Split('.');
            for (int i = 0; i < names.Length - 1; i++)
                target = target.GetType().GetProperty(names[i]).GetValue(target, null);
            PropertyInfo property = target.GetType().GetProperty(names[names.Length - 1]);
            property.SetValue(target, ParseValue(property.PropertyType, text), null);
        }

        private static string FormatValue(object value, string format)
        {
            if (value == null)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is string)
                return "\"" + value + "\"";
            if (value is Enum)
                return Convert.ToInt32(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(format, CultureInfo.InvariantCulture) : value.ToString();
        }

        private static object ParseValue(Type type, string text)
        {
            text = text.Trim().Trim('"');
            if (type == typeof(string))
                return text;
            if (type == typeof(bool))
                return text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum)
                return Enum.ToObject(type, int.Parse(text, CultureInfo.InvariantCulture));
            return Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
