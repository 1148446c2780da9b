// Stand-in for the third-party UI suite's toolbar: a keyed row of the manager's tools, with its caption and docked place.
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    public class UltraToolbar
    {
        public UltraToolbar(string key) : this(key, null) { }

        internal UltraToolbar(string key, UltraToolbarsManager manager)
        {
            Key = key;
            Tools = new ToolsCollection(manager);
        }

        public string Key { get; private set; }
        public string Text { get; set; }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public bool IsStockToolbar { get; set; }
        public ToolbarSettings Settings { get; } = new ToolbarSettings();

        /// <summary>The tools placed on the toolbar.</summary>
        public ToolsCollection Tools { get; private set; }

        /// <summary>The strip the toolbar is shown as (null while not shown).</summary>
        internal System.Windows.Forms.ToolStrip View { get; set; }

        /// <summary>The tools placed on it by the designer (the same list).</summary>
        public ToolsCollection NonInheritedTools { get { return Tools; } }
    }
}
