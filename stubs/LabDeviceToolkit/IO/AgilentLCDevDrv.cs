// Stand-in for the lab device toolkit's LC device driver (outside code). There is no module behind it:
// it plays an idle, connected module that records every instruction it is told, keeps the value of each
// set instruction ("NAME value") and answers the query of that name ("NAME?") with it (rejects it while it holds none).
using System;
using System.Collections.Generic;

namespace LabDeviceToolkit.IO
{
    public class AgilentLCDevDrv
    {
        private readonly object m_lock = new object();
        private readonly List<string> m_sentInstructions = new List<string>();
        private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Reply code of a query for a name the module holds no value for (the query is rejected).</summary>
        public const int NoValueCode = 1;

        public AgilentLCDevDrv(string moduleType, string moduleSerial)
        {
            ModuleType = moduleType;
            ModuleSerial = moduleSerial;
        }

        public string ModuleType { get; private set; }

        public string ModuleSerial { get; private set; }

        public LC1100AnalysisSTM AnalysisState { get; set; }

        /// <summary>Events and actuals the module sends.</summary>
        public event EventHandler<ComponentDataEventArgs> ComponentData;

        /// <summary>Every instruction sent so far, in order.</summary>
        public IList<string> SentInstructions
        {
            get { lock (m_lock) return m_sentInstructions.ToArray(); }
        }

        /// <summary>Sets the value the module holds for an instruction name (what its query answers).</summary>
        public void SetValue(string name, string value)
        {
            lock (m_lock) m_values[name] = value;
        }

        /// <summary>Sends one instruction, or several separated by ';' (outside quotes); the reply is the last one's.</summary>
        public LCReplyData Send(string instruction)
        {
            LCReplyData reply = null;
            var parts = new List<string>();
            int start = 0;
            bool quoted = false;
            for (int i = 0; i < instruction.Length; i++)
            {
                if (instruction[i] == '"')
                    quoted = !quoted;
                else if (instruction[i] == ';' && !quoted)
                {
                    parts.Add(instruction.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(instruction.Substring(start));
            foreach (string part in parts)
            {
                string single = part.Trim();
                if (single.Length > 0)
                    reply = SendSingle(single);
            }
            return reply ?? new LCReplyData(instruction, string.Empty, 0, string.Empty);
        }

        private LCReplyData SendSingle(string instruction)
        {
            lock (m_lock)
            {
                m_sentInstructions.Add(instruction);
                int space = instruction.IndexOf(' ');
                string name = space < 0 ? instruction : instruction.Substring(0, space);
                string parameters = space < 0 ? string.Empty : instruction.Substring(space + 1).Trim();
                if (name.EndsWith("?"))
                {
                    name = name.Substring(0, name.Length - 1);
                    string value;
                    if (!m_values.TryGetValue(name, out value))
                        return new LCReplyData(name, string.Empty, NoValueCode, "No value held for " + name);
                    return new LCReplyData(name, value, 0, string.Empty);
                }
                m_values[name] = parameters;
                return new LCReplyData(name, string.Empty, 0, string.Empty);
            }
        }

        /// <summary>Makes the module send an event or actuals to its listeners.</summary>
        public void RaiseComponentData(object data)
        {
            var handler = ComponentData;
            if (handler != null)
                handler(this, new ComponentDataEventArgs(data));
        }
    }
}
