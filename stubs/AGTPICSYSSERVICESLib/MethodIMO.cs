// Stand-in for a new, empty instrument method object (IMO, a COM object) of the system services: values of any type kept
// by location (in any case) once added or set, their keywords listed by location, its type at "objtype", and tables whose rows are added at <table>.tabrow[n] and counted at
// <table>.tabhdr[NumberOfRows].
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class MethodIMO : IChemDataAccess
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, int> rows = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        public MethodIMO(int typeId)
        {
            values["objtype"] = typeId;
        }

        public object Get(string location, string format, int wait)
        {
            object value;
            if (values.TryGetValue(location, out value))
                return value;
            Match header = Regex.Match(location, @"^(.*)\.tabhdr\[NumberOfRows\]$", RegexOptions.IgnoreCase);
            if (header.Success)
                return rows.TryGetValue(header.Groups[1].Value, out int count) ? count : 0;
            throw new COMException("Unknown location: " + location, unchecked((int)0x80070057));
        }

        public void Set(int cookie, string location, string format, int wait, ref object pValue)
        {
            values[location] = pValue;
        }

        public void Add(int cookie, string location, string type, int bAfter)
        {
            Match row = Regex.Match(location, @"^(.*)\.tabrow\[(\d+)\]$", RegexOptions.IgnoreCase);
            if (!row.Success)
            {
                values[location] = null;
                return;
            }
            string table = row.Groups[1].Value;
            rows[table] = Math.Max(rows.TryGetValue(table, out int count) ? count : 0, int.Parse(row.Groups[2].Value));
        }

        /// <summary>The keywords that follow the location (at "" the top ones, such as the signal set's reg), read from the values held.</summary>
        public IChemLocKeywords LocKeywords(string location)
        {
            var keys = new SetpointIMO();
            foreach (string key in values.Keys) keys.Put(key, string.Empty);
            return keys.LocKeywords(location);
        }
    }
}
