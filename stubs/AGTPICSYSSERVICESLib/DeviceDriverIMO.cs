// Stand-in for the system services' device driver instrument method object (IMO, a COM object): the configuration of one
// device of an instrument, values addressed by location strings as a set-point's are. It answers as a connected, idle device
// would: its model ([LocalComponentModel]) is the catalog model of its type. Saved under <CustomerHome>Instr/<instrument>/
// DeviceDrivers/<type id>.xml: <DeviceDriver><Value Location="...">text</Value>...</DeviceDriver>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using HpChemIfc;

namespace AGTPICSYSSERVICESLib
{
    public class DeviceDriverIMO : IChemDataAccess
    {
        readonly SetpointIMO values = new SetpointIMO();
        readonly List<string> locations = new List<string>();

        /// <summary>The file the driver is saved to.</summary>
        public string File { get; private set; }

        internal DeviceDriverIMO(string file)
        {
            File = file;
            if (System.IO.File.Exists(file))
                foreach (XElement v in XElement.Load(file).Elements("Value"))
                    Put((string)v.Attribute("Location"), v.Value);
        }

        internal void Put(string location, string value)
        {
            values.Put(location, value);
            if (!locations.Any(l => string.Equals(l, location, StringComparison.OrdinalIgnoreCase)))
                locations.Add(location);
        }

        public object Get(string location, string format, int wait) { return values.Get(location, format, wait); }

        public void Set(int cookie, string location, string format, int wait, ref object pValue)
        {
            Put(location, Convert.ToString(pValue, System.Globalization.CultureInfo.InvariantCulture));
        }

        public void Add(int cookie, string location, string type, int bAfter)
        {
            if (values.Value(location) == null) Put(location, string.Empty);
        }

        public IChemLocKeywords LocKeywords(string location) { return values.LocKeywords(location); }

        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(File));
            new XElement("DeviceDriver", locations.Select(l => new XElement("Value", new XAttribute("Location", l), values.Value(l)))).Save(File);
        }
    }
}
