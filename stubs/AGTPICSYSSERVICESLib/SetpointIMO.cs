// Stand-in for the system services' set-point instrument method object (IMO, a COM object): the set-point of one
// device in a method, values addressed by location strings (in any case) such as reg[setpoint].obj[1].ndr[Flow]. A method folder
// keeps each device's set-point in a file *.stg: <Setpoint><Value Location="...">text</Value>...</Setpoint>; a value marked Type="Double",
// "Int" or "Bool" (or set as such a VARIANT) is read back as a VARIANT of that type, any other as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class SetpointIMO : IChemDataAccess
    {
        /// <summary>Location of the set-point type; the device's model and ordinal sit in its configuration register.</summary>
        internal const string ObjType = "ObjType";
        internal const string Model = "reg[configuration].obj[1].ndr[ComponentModel]";
        internal const string Ordinal = "reg[configuration].obj[1].ndr[ComponentOrdinal]";

        readonly List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
        readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reads a set-point file.</summary>
        internal static SetpointIMO Load(string file)
        {
            var imo = new SetpointIMO();
            foreach (XElement v in XElement.Load(file).Elements("Value"))
            {
                imo.Put((string)v.Attribute("Location"), v.Value);
                if (v.Attribute("Type") != null) imo.types[(string)v.Attribute("Location")] = (string)v.Attribute("Type");
            }
            return imo;
        }

        /// <summary>Writes the set-point file.</summary>
        internal void Save(string file)
        {
            new XElement("Setpoint", values.Select(p => new XElement("Value", new XAttribute("Location", p.Key), p.Value))).Save(file);
        }

        internal void Put(string location, string value)
        {
            int i = values.FindIndex(p => string.Equals(p.Key, location, StringComparison.OrdinalIgnoreCase));
            if (i >= 0) values[i] = new KeyValuePair<string, string>(location, value);
            else values.Add(new KeyValuePair<string, string>(location, value));
        }

        internal string Value(string location)
        {
            int i = values.FindIndex(p => string.Equals(p.Key, location, StringComparison.OrdinalIgnoreCase));
            return i >= 0 ? values[i].Value : null;
        }

        public object Get(string location, string format, int wait)
        {
            string value = Value(location);
            if (value == null)
                throw new COMException("Unknown location: " + location, unchecked((int)0x80070057));
            string type;
            if (format == "VARIANT" && types.TryGetValue(location, out type))
            {
                var invariant = System.Globalization.CultureInfo.InvariantCulture;
                if (type == "Double") return double.Parse(value, invariant);
                if (type == "Int") return int.Parse(value, invariant);
                if (type == "Bool") return bool.Parse(value);
            }
            return value;
        }

        public void Set(int cookie, string location, string format, int wait, ref object pValue)
        {
            Put(location, Convert.ToString(pValue, System.Globalization.CultureInfo.InvariantCulture));
            string type = pValue is double ? "Double" : pValue is int ? "Int" : pValue is bool ? "Bool" : null;
            if (type != null) types[location] = type;
            else types.Remove(location);
        }

        public void Add(int cookie, string location, string type, int bAfter)
        {
            if (Value(location) == null) Put(location, string.Empty);
        }

        /// <summary>The keywords that follow the location: for reg[setpoint], the obj keyword with the object numbers held.</summary>
        public IChemLocKeywords LocKeywords(string location)
        {
            var keywords = new List<LocKeyword>();
            string prefix = location.Length == 0 ? "" : location + ".";
            foreach (var pair in values)
            {
                if (!pair.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)) continue;
                string segment = NextSegment(pair.Key.Substring(prefix.Length));
                int open = segment.IndexOf('[');
                string keyword = open < 0 ? segment : segment.Substring(0, open);
                string[] parameters = open < 0 ? new string[0] : segment.Substring(open + 1, segment.Length - open - 2).Split(',');
                LocKeyword entry = keywords.FirstOrDefault(k => k.Keyword == keyword);
                if (entry == null) keywords.Add(entry = new LocKeyword(prefix + keyword, keyword));
                entry.AddValues(parameters);
            }
            return new LocKeywords(location, keywords);
        }

        /// <summary>The text up to the next dot outside brackets.</summary>
        static string NextSegment(string rest)
        {
            int depth = 0;
            for (int i = 0; i < rest.Length; i++)
            {
                if (rest[i] == '[') depth++;
                else if (rest[i] == ']') depth--;
                else if (rest[i] == '.' && depth == 0) return rest.Substring(0, i);
            }
            return rest;
        }
    }
}
