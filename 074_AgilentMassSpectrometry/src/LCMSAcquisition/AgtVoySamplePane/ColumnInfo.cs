/*
 * Holds one column's key, visibility, value, field type and data type, and resolves its shown name
 * from an attached worklist column first, then a name given through SetDisplayName, then the key.
 */
using System;
using System.Windows.Forms;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoySamplePane
{
    /// <summary>
	/// Custum Object class ColumnInfo
	/// </summary>
	public class ColumnInfo
	{
		/// <summary>
		/// Instance variables
		/// </summary>
		private string m_key = string.Empty;
		private bool m_visible;
		private string m_value = string.Empty;
		private string m_fieldType = string.Empty;
		private string m_dataType = string.Empty;
        private string m_displayName;
 
		/// <summary>
		/// Public properties
		/// </summary>
		public string Key
		{
			get { return m_key; }
            set { m_key = value; }
		}
		public bool Visible
		{
			get { return m_visible; }
			set { m_visible = value; }
		}
		public string Value
		{
			get { return m_value; }
			set { m_value = value; }
		}

		public string FieldType
		{
            get { return m_fieldType; }
            set { m_fieldType = value; }
		}

		public string DataType
		{
            get { return m_dataType; }
            set { m_dataType = value; }
		}

        public string DisplayName
        {
            get
            {
                // An attached worklist column wins even over a name set here, e.g. with no column
                // attached and no name set, key "SampleName" shows as "SampleName".
                if (WorklistColumn != null)
                    return WorklistColumn.DisplayName;

                // An empty or null name counts as unset, so the key is used instead.
                if (!string.IsNullOrEmpty(m_displayName))
                    return m_displayName;

                return m_key;
            }
        }

        // Extended columns might have a different display string sets in the
        // workflow (method) settings
        internal Worklist.Extensions.IWorklistColumn WorklistColumn { get; set; }

        /// <summary>
        /// Has no visible effect while WorklistColumn is set.
        /// </summary>
        internal void SetDisplayName(string displayName)
        {
            m_displayName = displayName;
        }


		/// <summary>
		/// Sets neither WorklistColumn nor a display name, so DisplayName returns the key until one
		/// is assigned.
		/// </summary>
		public ColumnInfo(string key, bool visible, string value, string fieldType, string dataType)
		{
			m_key = key;
			m_visible = visible;
			m_value = value;
			m_fieldType = fieldType;
            m_dataType = dataType;
		}

        public override string ToString()
        {
            // Controls that show the object through ToString display the resolved name, not the
            // raw key.
            return DisplayName;
        }
    }
}
