// Stand-in for the RC driver framework's key values (outside code): a collection value such as a time table. New entries are made from
// the entry kinds the driver declares (a row kind and its columns with their defaults).
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public class RCKeyValueCollection : RCKeyValueBase, IRCKeyValueCollection
    {
        private readonly List<RCKeyValueBase> m_entries = new List<RCKeyValueBase>();
        private readonly Dictionary<string, RCKeyValueBase[]> m_entryKinds;

        public RCKeyValueCollection(string id, Dictionary<string, RCKeyValueBase[]> entryKinds)
            : base(id)
        {
            m_entryKinds = entryKinds ?? new Dictionary<string, RCKeyValueBase[]>();
        }

        public IRCKeyValue[] Entries
        {
            get { return m_entries.Cast<IRCKeyValue>().ToArray(); }
        }

        internal List<RCKeyValueBase> EntryList
        {
            get { return m_entries; }
        }

        internal Dictionary<string, RCKeyValueBase[]> EntryKinds
        {
            get { return m_entryKinds; }
        }

        /// <summary>Adds a row of the named kind holding the kind's columns at their defaults.</summary>
        public IRCKeyValue AddNewEntry(string entryID)
        {
            RCKeyValueBase[] columns;
            if (!m_entryKinds.TryGetValue(entryID, out columns))
                throw new ArgumentException("The collection " + ID + " holds no entries of kind " + entryID, "entryID");
            var entry = new RCKeyValueCollection(entryID, null);
            entry.m_entries.AddRange(columns.Select(c => c.Copy()));
            m_entries.Add(entry);
            return entry;
        }

        public override string TypeName
        {
            get { return "Collection"; }
        }

        public override string Text
        {
            get { return string.Empty; }
            set { }
        }

        public override RCKeyValueBase Copy()
        {
            var copy = new RCKeyValueCollection(ID, m_entryKinds);
            copy.m_entries.AddRange(m_entries.Select(e => e.Copy()));
            return copy;
        }
    }
}
