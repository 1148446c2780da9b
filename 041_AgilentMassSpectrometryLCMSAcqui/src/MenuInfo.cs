namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;

    /// <summary>
    /// Menu item information interface.
    /// </summary>
    [ComVisible(true), Guid("A065F3C7-DB28-49de-B78F-984E7C2D9FE7")]
    public interface IMenuInfo
    {
        /// <summary>
        /// Gets or sets the menu name.
        /// </summary>
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the menu item is enabled.
        /// </summary>
        bool Enabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the menu item is checked.
        /// </summary>
        bool Checked
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the string/name for displaying purpose.
        /// </summary>
        string DisplayName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the menu item is a separator.
        /// </summary>
        bool Separator
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets if the menu item is supported on the tool bar.
        /// </summary>
        bool SupportTool
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the menu item image.
        /// </summary>
        object ImagePane
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the menu item tool tip.
        /// </summary>
        string ToolTip
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the menu item shortcut.
        /// </summary>
        string Shortcut
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Every member is implemented explicitly, so properties are reachable only through an
    /// IMenuInfo reference, never through a MenuInfo variable.
    /// </summary>
    [Guid("4205E520-2399-491e-B05C-D5188B7FAEC3"), ComVisible(true)]
    public sealed class MenuInfo : IMenuInfo
    {
        private string m_Name;
        private bool m_Enabled;
        private string m_ToolTip;
        private bool m_Checked;
        private string m_DisplayName;
        private bool m_Separator;
        private bool m_SupportTool;
        private object m_ImagePane;
        private string m_shortcut;

        string IMenuInfo.Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        string IMenuInfo.ToolTip
        {
            get { return m_ToolTip; }
            set { m_ToolTip = value; }
        }
        bool IMenuInfo.Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
        bool IMenuInfo.Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }
        string IMenuInfo.DisplayName
        {
            get { return m_DisplayName; }
            set { m_DisplayName = value; }
        }
        bool IMenuInfo.Separator
        {
            get { return m_Separator; }
            set { m_Separator = value; }
        }
        bool IMenuInfo.SupportTool
        {
            get { return m_SupportTool; }
            set { m_SupportTool = value; }
        }
        object IMenuInfo.ImagePane
        {
            get { return m_ImagePane; }
            set { m_ImagePane = value; }
        }
        string IMenuInfo.Shortcut
        {
            get { return m_shortcut; }
            set { m_shortcut = value; }
        }

        /// <summary>
        /// Leaves every field at its default: Enabled is false and all strings, including ToolTip,
        /// are null.
        /// </summary>
        public MenuInfo()
        {
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one starts the item enabled and derives the
        /// tool tip from displayName.
        /// </summary>
        public MenuInfo(string name, string displayName)
        {
            m_Enabled = true;
            m_Checked = false;
            m_Separator = false;
            m_SupportTool = false;
            m_ImagePane = null;
            m_Name = name;
            m_DisplayName = displayName;
            
            // Tool tip should be equal to Display name but without '&' 
            // Also we should treat a '&&' as a special character for '&'
            string tempToolTip = string.Empty;
            // Stands in for a literal '&' while single '&' mnemonic markers are stripped, so "&&"
            // survives as one '&'. For example "Save && E&xit" becomes "Save & Exit".
            char surrogateChar = '\x0001';
            // Throws NullReferenceException when displayName is null, because Replace is called on
            // it.
            tempToolTip = displayName.Replace("&&", surrogateChar.ToString());
            tempToolTip = tempToolTip.Replace("&", "");
            // A display name that already contains this character would have it turned into '&' as
            // well.
            tempToolTip = tempToolTip.Replace(surrogateChar.ToString(), "&");
            m_ToolTip = tempToolTip;
                       
        }
    }
}
