// Stand-in for the third-party UI suite's list of tools, found by key.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Holds tools in order, found by key; a list made with a manager sets that manager on each
    /// tool that AddRange or Add puts in, then raises Added.
    /// </summary>
    public class ToolsCollection : IEnumerable<ToolBase>
    {
        readonly List<ToolBase> tools = new List<ToolBase>();
        readonly UltraToolbarsManager manager;

        internal ToolsCollection(UltraToolbarsManager manager) { this.manager = manager; }

        /// <summary>Raised when tools are added.</summary>
        internal event EventHandler Added;

        public ToolBase this[string key]
        {
            get
            {
                ToolBase tool = Find(key);
                if (tool == null)
                    throw new KeyNotFoundException("No tool with key " + key + ".");
                return tool;
            }
        }

        public ToolBase this[int index] { get { return tools[index]; } }

        public int Count { get { return tools.Count; } }

        internal ToolBase Find(string key) { return tools.Find(t => t.Key == key); }

        public void AddRange(ToolBase[] range)
        {
            foreach (ToolBase tool in range)
            {
                tools.Add(tool);
                if (manager != null)
                    tool.Manager = manager;
            }
            Added?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<ToolBase> GetEnumerator() { return tools.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return tools.GetEnumerator(); }

        public void Add(ToolBase tool) { AddRange(new[] { tool }); }

        public void Clear() { tools.Clear(); }

        /// <summary>Places the manager's tool of the key in this list (a toolbar's), sharing its properties; null if the manager has none.</summary>
        public ToolBase AddTool(string key)
        {
            ToolBase tool = manager == null ? null : manager.Tools.Find(key);
            if (tool != null)
            {
                tools.Add(tool);
                Added?.Invoke(this, EventArgs.Empty);
            }
            return tool;
        }
    }
}
