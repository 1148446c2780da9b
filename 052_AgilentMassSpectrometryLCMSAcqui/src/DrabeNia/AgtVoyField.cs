using System;
using System.Runtime.InteropServices;

using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
    /// <summary>
    /// COM clients bind to this interface by its Guid, so members must not be reordered, removed or
    /// added without a new Guid, or existing clients call the wrong slot.
    /// </summary>
    [ComVisible(true)]
    [Guid("52A51B17-1F8F-428f-9E67-5133E9205A90")]
    public interface IAgtVoyField
    {
        /// <summary>
        /// Name of field
        /// </summary>
        string Name
        {
            get;
        }

        /// <summary>
        /// Display name of the field
        /// </summary>
        string DisplayName
        {
            get;
        }

        /// <summary>
        /// Value of field
        /// </summary>
        string Value
        {
            get;
        }

        /// <summary>
        /// Represent the value type of the value. e.g. int, char, double etc.
        /// </summary>
        string ValueType
        {
            get;
        }
    }

    /// <summary>
    /// Represent the field
    /// </summary>
    public class AgtVoyField : IAgtVoyField, ICloneable
    {
        /// <summary>
        /// Constructor for voystar instrument
        /// </summary>
        /// <param name="name">Name of field</param>
        /// <param name="displayName">Display name of the field</param>
        /// <param name="value">Value of the field</param>
        /// <param name="valueType">Value type of the value</param>
        public AgtVoyField(String name, String displayName, String value, String valueType)
        {
            // No argument is checked here, so a field can hold null in any member.
            m_name = name;
            m_displayName = displayName;
            m_value = value;
            m_valueType = valueType;
        }

        #region IAgtVoyField Members


        /// <summary>
        /// Field Name
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Display name of the field
        /// </summary>
        public string DisplayName
        {
            get { return m_displayName; }
        }

        /// <summary>
        /// Value of field
        /// </summary>
        public string Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// Value type of value.
        /// </summary>
        public string ValueType
        {
            get { return m_valueType; }
        }

        #endregion //IAgtVoyField Members
        #region Vars
        private string m_name;
        private string m_displayName;
        private string m_value;
        private string m_valueType;
        #endregion //Vars

        #region ICloneable Members

        /// <summary>
        /// All four members must be non-null, because each one is dereferenced by Clone, and a null
        /// throws NullReferenceException. Strings are immutable, so the result behaves the same as
        /// sharing them.
        /// </summary>
        public object Clone()
        {

            // Typed as the interface but returned as object, so callers must cast back to
            // IAgtVoyField or AgtVoyField.
            IAgtVoyField retField;
            retField = new AgtVoyField(m_name.Clone().ToString(),
                                       m_displayName.Clone().ToString(),
                                       m_value.Clone().ToString(),
                                       m_valueType.Clone().ToString());

            return retField;
        }

        #endregion
    }
}
