/*
 * Holds a device's name, module type and ID as three independently settable strings, with no
 * validation.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    class DeviceList
    {
        #region MemberVariabls

		private string mDeviceName;
		private string mModuleype;
		private string mDeviceID;
        
        #endregion

		#region Constructor
		/// <summary>
		/// Arguments are taken as name, module type and then ID, whatever order the fields are
		/// assigned in.
		/// </summary>
		public DeviceList( string devName, string modType, string devID)
		{
            mDeviceID = devID;
            mDeviceName = devName;
            mModuleype = modType;
        }
		#endregion

		#region Properties
        public string DeviceName 
        {
            get { return mDeviceName; }
            set { mDeviceName = value; }
        }

        public string Moduleype
        {
            get { return mModuleype; }
            set { mModuleype = value; }
        }

        public string DeviceID 
        {
            get { return mDeviceID; }
            set { mDeviceID = value; }
        }

		#endregion

        
    }
}
