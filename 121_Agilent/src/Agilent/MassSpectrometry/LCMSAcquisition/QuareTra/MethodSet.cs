/*
 * Packages a method with its pretreatment text and metadata. Method holds either the method string
 * or, when that string is null or empty, the setpoint object, so its runtime type depends on which
 * one was supplied.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.QuareTra
{
    public class MethodSet : IMethodSet
    {
        private object m_method;
        public object Method
        {
            get { return m_method; }
            set { m_method = value; }
        }

        private string m_pretreatment = string.Empty;
        public string Pretreatment
        {
            get { return m_pretreatment; }
            set { m_pretreatment = value; }
        }

        private string m_methodMetaData = string.Empty;
        public string MethodMetaData
        {
            get { return m_methodMetaData; }
            set { m_methodMetaData = value; }
        }


        public MethodSet(string method, string pretreatment, object setpointIMO, string methodMetaData)
        {
            // For example, a method of "" stores the setpoint object, while a non-empty method
            // string wins and the setpoint is ignored. Null pretreatment or metadata arguments
            // overwrite the empty-string defaults.
            if (!string.IsNullOrEmpty(method))
            {
                this.Method = method;
            }
            else
            {
                this.Method = setpointIMO;
            }
            this.Pretreatment = pretreatment;
            this.MethodMetaData = methodMetaData;
        }
    }
}
