// Stand-in for the third-party UI suite's explorer bar group: a keyed, captioned group showing its container control while it is visible and expanded.
namespace Infragistics.Win.UltraWinExplorerBar
{
    public class UltraExplorerBarGroup : Infragistics.Shared.SubObjectBase
    {
        private UltraExplorerBarContainerControl m_container;
        private bool m_visible = true;
        private bool m_expanded = true;

        public UltraExplorerBarGroup()
        {
        }

        public UltraExplorerBarGroup(string key)
        {
            Key = key;
        }

        public string Key { get; set; }
        /// <summary>
        /// Text is only stored: nothing here draws it as a header, unlike the real group, whose
        /// caption shows above its content.
        /// </summary>
        public string Text { get; set; }
        public UltraExplorerBarGroupSettings Settings { get; } = new UltraExplorerBarGroupSettings();

        public UltraExplorerBarContainerControl Container
        {
            get { return m_container; }
            set { m_container = value; Update(); }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; Update(); }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set { m_expanded = value; Update(); }
        }

        private void Update()
        {
            if (m_container != null)
                m_container.Visible = m_visible && m_expanded;
        }
    }
}
