// Stand-in for the RC driver framework's resource container (outside code): the keys of one part of a driver's settings (config, method,
// pretreatment) with their values, read and written one by one or together, and kept as XML:
// <Settings><Key ID="Flow" Type="Double">1.5</Key><Key ID="TimeTable" Type="Collection"><Entry ID="Flow"><Key .../></Entry></Key></Settings>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyValueContainer : IRCResources, IRCResourceDescriptions, IRCResourcesBatch
    {
        private readonly List<RCKeyValueBase> m_keys;

        public RCKeyValueContainer(IEnumerable<RCKeyValueBase> keys)
        {
            m_keys = keys.Select(k => k.Copy()).ToList();
        }

        internal IEnumerable<RCKeyValueBase> Keys
        {
            get { return m_keys; }
        }

        private RCKeyValueBase Find(string id)
        {
            return m_keys.FirstOrDefault(k => k.ID == id);
        }

        /// <summary>The key's value; null for a key the container does not hold.</summary>
        public IRCResourceResult GetResourceProperty(string propertyID, out IRCKeyValue value)
        {
            value = Find(propertyID) as IRCKeyValue;
            return new RCResourceResult(value != null, value != null ? "" : "No key " + propertyID);
        }

        public IRCResourceResult SetResourceProperty(IRCKeyValue value)
        {
            RCResourceResult result = Set(value);
            if (!result.Succeeded)
                throw new ArgumentException(result.ResultString, "value");
            return result;
        }

        private RCResourceResult Set(IRCKeyValue value)
        {
            RCKeyValueBase own = value == null ? null : Find(value.ID);
            var given = value as RCKeyValueBase;
            if (own == null || given == null || own.TypeName != given.TypeName)
                return new RCResourceResult(false, "Not a key of this container: " + (value == null ? "(null)" : value.ID));
            if (!ReferenceEquals(own, given))
                m_keys[m_keys.IndexOf(own)] = given.Copy();
            return new RCResourceResult(true, string.Empty);
        }

        public IRCKeyIdentification[] GetResourceDescriptions(string filter)
        {
            return m_keys.Where(k => string.IsNullOrEmpty(filter) || k.ID.StartsWith(filter, StringComparison.Ordinal))
                         .Select(k => (IRCKeyIdentification)new RCKeyDescription(k.ID)).ToArray();
        }

        public void GetResourceProperties(string[] propertyIDs, out IRCKeyValue[] values, out IRCResourceResult[] results)
        {
            values = propertyIDs.Select(id => Find(id) as IRCKeyValue).ToArray();
            results = values.Select((v, i) => (IRCResourceResult)new RCResourceResult(v != null, v != null ? string.Empty : "Unknown key: " + propertyIDs[i])).ToArray();
        }

        public bool SetResourceProperties(IRCKeyValue[] values, bool stopOnError, out IRCResourceResult[] results)
        {
            var list = new List<IRCResourceResult>();
            foreach (IRCKeyValue value in values)
            {
                RCResourceResult result = Set(value);
                list.Add(result);
                if (!result.Succeeded && stopOnError)
                    break;
            }
            results = list.ToArray();
            return list.All(r => r.Succeeded);
        }

        /// <summary>The settings XML of the container.</summary>
        public string Save()
        {
            return new XElement("Settings", m_keys.Select(ToXml)).ToString(SaveOptions.DisableFormatting);
        }

        private static XElement ToXml(RCKeyValueBase key)
        {
            var element = new XElement("Key", new XAttribute("ID", key.ID), new XAttribute("Type", key.TypeName));
            var collection = key as RCKeyValueCollection;
            if (collection == null)
                element.Value = key.Text;
            else
                foreach (RCKeyValueCollection entry in collection.EntryList.OfType<RCKeyValueCollection>())
                    element.Add(new XElement("Entry", new XAttribute("ID", entry.ID), entry.EntryList.Select(ToXml)));
            return element;
        }

        /// <summary>Takes the values of the settings XML (none when empty); keys it does not name keep theirs, keys the container does not hold are refused.</summary>
        public void Load(string settings)
        {
            if (string.IsNullOrEmpty(settings))
                return;
            foreach (XElement element in XElement.Parse(settings).Elements("Key"))
            {
                RCKeyValueBase own = Find((string)element.Attribute("ID"));
                if (own == null)
                    throw new ArgumentException("Not a key of this container: " + (string)element.Attribute("ID"), "settings");
                FromXml(own, element);
            }
        }

        private static void FromXml(RCKeyValueBase key, XElement element)
        {
            var collection = key as RCKeyValueCollection;
            if (collection == null)
            {
                key.Text = element.Value;
                return;
            }
            collection.EntryList.Clear();
            foreach (XElement entryElement in element.Elements("Entry"))
            {
                var entry = (RCKeyValueCollection)collection.AddNewEntry((string)entryElement.Attribute("ID"));
                foreach (XElement column in entryElement.Elements("Key"))
                {
                    RCKeyValueBase own = entry.EntryList.FirstOrDefault(c => c.ID == (string)column.Attribute("ID"));
                    if (own != null)
                        FromXml(own, column);
                }
            }
        }
    }
}
