// Stand-in for the third-party UI suite's tooltip manager: keeps one tooltip per control and shows it through a WinForms ToolTip.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>
    /// Keeps one tooltip info per control; only SetUltraToolTip hands its text to the shown
    /// WinForms ToolTip.
    /// </summary>
    public class UltraToolTipManager : Component
    {
        private readonly Dictionary<Control, UltraToolTipInfo> m_infos = new Dictionary<Control, UltraToolTipInfo>();
        private readonly ToolTip m_toolTip = new ToolTip();

        public ToolTipDisplayStyle DisplayStyle { get; set; }

        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (!m_infos.TryGetValue(control, out info))
            {
                info = new UltraToolTipInfo();
                m_infos[control] = info;
            }
            return info;
        }

        public void SetUltraToolTip(Control control, UltraToolTipInfo toolTipInfo)
        {
            m_infos[control] = toolTipInfo;
            m_toolTip.SetToolTip(control, toolTipInfo == null ? null : toolTipInfo.ToolTipText);
        }
    }
}
