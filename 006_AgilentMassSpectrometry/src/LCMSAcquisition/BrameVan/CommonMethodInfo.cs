/*
 * Holds a method's description and path together with its pre-run and post-run script settings.
 * The constructor creates both script objects, so they are non-null after construction; the two
 * strings start as null.
 */
#region Using

using System;

#endregion
namespace Agilent.MassSpectrometry.LCMSAcquisition.BrameVan
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CommonMethodInfo
	{
        public CommonMethodInfo()
        {
            m_sMethodDescrip = null;
            m_sMethodPath = null;

            PrerunScrip = new RuntimeScrip();
            PostrunScrip = new RuntimeScrip();
            
        }

        public RuntimeScrip PrerunScrip;
        
        public RuntimeScrip PostrunScrip;

        private string m_sMethodDescrip;
        private string m_sMethodPath;

        public string sMethodDescrip
        {
            get { return m_sMethodDescrip; }
            set { m_sMethodDescrip = value; }
        }

        public string sMethPath
        {
            get { return m_sMethodPath; }
            set { m_sMethodPath = value; }
        }

    }
}
