using System;

namespace Agilent.MSAcquisition.MethodComparator
{
    /// <summary>
    /// This is a plain data holder for one setpoint difference. It does no validation, and
    /// ModEntryCollection reads its fields when building the audit XML.
    /// </summary>
    class ModificationEntry : IModificationEntry
    {
        string m_DeviceName;
        Operations m_Operation;
        string m_FormatString;
        string m_Setpoint;
        /// <summary>
        /// These are typed as object, but ModEntryCollection stores strings (or null) here and
        /// calls ToString on them when formatting.
        /// </summary>
        object m_OldValue;
        object m_NewValue;
        /// <summary>
        /// Numeric values are never quoted, even when this is true. The collection parses each
        /// value first and skips quoting when it parses as a number.
        /// </summary>
        bool m_EncloseInQuote;
        ModEntryType m_EntryType;
        /// <summary>
        /// This is used only when EntryType is Table, where it fills the second placeholder of the
        /// format string.
        /// </summary>
        string m_TableIDString;

        public ModificationEntry()
        { }

        public string DeviceName
        {
            get
            {
                return m_DeviceName;
            }
            set
            {
                m_DeviceName = value;
            }
        }

        /// <summary>
        /// The operation that was performed on the setpoint.
        /// </summary>
        public Operations Operation
        {
            get
            {
                return m_Operation;
            }
            set
            {
                m_Operation = value;
            }
        }

        /// <summary>
        /// Format string in which the audit trail string is to be made.
        /// </summary>
        public string FormatString
        {
            get
            {
                return m_FormatString;
            }
            set
            {
                m_FormatString = value;
            }
        }

        /// <summary>
        /// The name of the setpoint for which the operation was performed
        /// </summary>
        public string Setpoint
        {
            get
            {
                return m_Setpoint;
            }
            set
            {
                m_Setpoint = value;
            }
        }

        /// <summary>
        /// Old value of the setpoint
        /// </summary>
        public Object OldValue
        {
            get
            {
                return m_OldValue;
            }
            set
            {
                m_OldValue = value;
            }
        }

        /// <summary>
        /// New value of the setpoint
        /// </summary>
        public Object NewValue
        {
            get
            {
                return m_NewValue;
            }
            set
            {
                m_NewValue = value;
            }
        }

        /// <summary>
        /// True if the value to be added needs to be enclosed in quotes.
        /// </summary>
        public bool EncloseInQuote
        {
            get
            {
                return m_EncloseInQuote;
            }
            set
            {
                m_EncloseInQuote = value;
            }
        }

        /// <summary>
        /// Type of the modification entry.
        /// </summary>
        public ModEntryType EntryType
        {
            get
            {
                return m_EntryType;
            }
            set
            {
                m_EntryType = value;
            }
        }

        /// <summary>
        /// The ID of the table value.
        /// </summary>
        public string TableIDString
        {
            get
            {
                return m_TableIDString;
            }
            set
            {
                m_TableIDString = value;
            }
        }

    }
}
