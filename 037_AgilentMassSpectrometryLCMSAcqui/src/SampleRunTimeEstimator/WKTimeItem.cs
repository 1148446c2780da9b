/*
 * Pairs a method name with a repeat count as a plain record for XML serialization, exposed through
 * IWKTimeItem, and its properties store values without checks.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SampleRunTimeEstimator
{
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    class WKTimeItem : IWKTimeItem
    {
        /// <summary>
        /// Neither field has an initializer, so MethodName stays null and RepeatTime stays 0 when
        /// the XML omits them.
        /// </summary>
        string m_MethodName;
        int m_RepeatTime;

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MethodName
        {
            get
            {
                return m_MethodName;
            }
            set
            {
                m_MethodName = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int RepeatTime
        {
            get
            {
                return m_RepeatTime;
            }
            set
            {
                m_RepeatTime = value;
            }
        }
    }
}
