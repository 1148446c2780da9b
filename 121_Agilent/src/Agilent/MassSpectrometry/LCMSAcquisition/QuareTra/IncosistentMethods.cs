/*
 * Holds one record about an inconsistent method: an instrument resource name, a method type, a
 * numeric value, and two method strings (the original one and the inconsistent one). Every
 * property only reads or writes its backing field, with no checks, so null strings and any long
 * value are stored as given.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.QuareTra
{
    using MethodType = Agilent.MassSpectrometry.LCMSAcquisition.BralaLix.CommonEnum.MethodType;

    /// <summary>
    /// class for inconsistency resolution
    /// </summary>
    public class IncosistentMethods
    {
        private string m_resourceName;
        /// <summary>
        /// uniqe insturment resoure name
        /// </summary>
        public string ResourceName
        {
            get { return m_resourceName; }
            set { m_resourceName = value; }
        }


        private MethodType m_methodType;
        public MethodType MethodType
        {
            get { return m_methodType; }
            set { m_methodType = value; }
        }


        /// <summary>
        /// This starts at 0 until it is set, and the class gives the value no meaning or range.
        /// </summary>
        private long m_inconsistencyRes;
        public long InconsistencyRes
        {
            get { return m_inconsistencyRes; }
            set { m_inconsistencyRes = value; }
        }


        private string m_origMethodString;
        public string OrigMethodString
        {
            get { return m_origMethodString; }
            set { m_origMethodString = value; }
        }

        private string m_inconsistentString;
        public string InConsistentString
        {
            get { return m_inconsistentString; }
            set { m_inconsistentString = value; }
        }



    }
}
