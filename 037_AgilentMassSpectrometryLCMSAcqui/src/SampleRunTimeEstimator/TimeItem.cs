/*
 * Holds one set of timing values as a plain record for XML serialization: each property reads and
 * writes its backing field directly, with no checks and no derived math. The serializer maps every
 * property to its own child element. CalculatedTime is stored like the other values rather than
 * computed here, so whatever produces it must set it explicitly.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    /// <summary>
    /// AnonymousType keeps the serializer from emitting a named schema type for this class, and
    /// ComVisible(false) hides it from COM clients.
    /// </summary>
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    class TimeItem : ITimeItem
    {
        /// <summary>
        /// These initial values remain after deserialization whenever the matching element is
        /// missing, because the serializer only assigns members it finds in the XML.
        /// </summary>
        private int m_useMasterTime = -1;
        private int m_injectMode = -4;
        /// <summary>
        /// DeviceID starts as the string "0" rather than null, so readers get a non-null value
        /// unless the XML or a caller sets null.
        /// </summary>
        private string m_deviceID = "0";
        private double m_stopTime = 0.0d;
        private double m_postTime = 0.0d;
        private double m_modeTime = 0.0d;
        private double m_overlap = 0.0d;
        private double m_dCalculatedtime = 0.0d;

        /// <summary>
        /// Unqualified form writes the element without a namespace prefix, and every property here
        /// uses the same setting.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double StopTime
        {
            get
            {
                return m_stopTime;
            }
            set
            {
                m_stopTime = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PostTime
        {
            get
            {
                return m_postTime;
            }
            set
            {
                m_postTime = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ModeTime
        {
            get
            {
                return m_modeTime;
            }
            set
            {
                m_modeTime = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int UseMasterTime
        {
            get
            {
                return m_useMasterTime;
            }
            set
            {
                m_useMasterTime = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int InjectMode
        {
            get
            {
                return m_injectMode;
            }
            set
            {
                m_injectMode = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Overlap
        {
            get
            {
                return m_overlap;
            }
            set
            {
                m_overlap = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeviceID
        {
            get
            {
                return m_deviceID;
            }
            set
            {
                m_deviceID = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double CalculatedTime
        {
            get
            {
                return m_dCalculatedtime;
            }
            set
            {
                m_dCalculatedtime = value;
            }
        }
    }
}
