/*
 * Carries identifying and configuration data for one device as plain read-write properties; each
 * setter stores its value unchecked, so null or empty strings pass through, and nothing signals
 * when a value changes.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.VelviVia
{
   public class DeviceInfo
    {
        /// <summary>
        /// Like the other string fields, this stays null until assigned, so readers must allow for
        /// a missing value.
        /// </summary>
        private string m_serialNumber;
        public string SerialNumber
        {
            get
            {
                return m_serialNumber;
            }

            set
            {
                this.m_serialNumber = value;
            }
        }

        private string m_firmwareVersion;
        public string FirmwareVersion
        {
            get
            {
                return m_firmwareVersion;
            }

            set
            {
                this.m_firmwareVersion = value;
            }
        }

        private string m_modelNumber;
        public string ModelNumber
        {
            get
            {
                return m_modelNumber;
            }

            set
            {
                this.m_modelNumber = value;
            }
        }

       /// <summary>
       /// Configuration is kept as raw XML text that this class never parses or checks, so
       /// malformed XML only shows up where a caller reads it.
       /// </summary>
       private string m_configXML;
       public string ConfigXML
       {
           get
           {
               return m_configXML;
           }

           set
           {
               this.m_configXML = value;
           }
       }


       /// <summary>
       /// Defaults to zero until set, so an unassigned cluster cannot be told apart from cluster
       /// zero.
       /// </summary>
       private int m_clusterId;
       public int ClusterID
       {
           get
           {
               return m_clusterId;
           }

           set
           {
               this.m_clusterId = value;
           }
       }

       private string m_displayName;
        public string DisplayName
        {
            get
            {
                return m_displayName;
            }

            set
            {
                m_displayName = value;
            }
        }
   }

   
}
