// Stand-in for the third-party UI suite's explorer bar: a panel of collapsible groups, each showing its container control.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBar : FlowLayoutPanel, ISupportInitialize
    {
        public bool ShowDefaultContextMenu { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        private UltraExplorerBarGroup m_selectedGroup;

        public UltraExplorerBar()
        {
            Groups = new GroupsCollection(this);
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public GroupsCollection Groups { get; private set; }
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarGroupSettings GroupSettings { get; } = new UltraExplorerBarGroupSettings();
        public AnimationSpeed AnimationSpeed { get; set; }
        public bool AnimationEnabled { get; set; }
        public bool UseAppStyling { get; set; } = true;

        /// <summary>The group last selected (null when the key named none).</summary>
        public UltraExplorerBarGroup SelectedGroup
        {
            get { return m_selectedGroup; }
            set { m_selectedGroup = value; if (value != null) value.Expanded = true; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
