/*
 * Holds one migration mapping as three strings. In DADResourceManager, Key names the target entry
 * in the method item map, and Value names the source key read from the data access object.
 * Datatype is the key-value interface type name looked up in the RapidControlIF assembly.
 */
using System;

using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.CybeVo
{
    class KeyValueMapping
    {

        #region MemberVariabls
        private string mKey;
		private string mValue;
        private string mDatatype;
        #endregion

		#region Constructor
		public KeyValueMapping()
		{
            TraceMe.TR_SET_MODULE("MethodMigrator");
			mKey = String.Empty; 
			mValue = String.Empty; 
            mDatatype = String.Empty; 
		}
		#endregion

        #region Properties
        public string Key 
        {
            get { return mKey; }
            set { mKey = value; }
        }

        public string Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        public string Datatype 
        {
            get { return mDatatype; }
            set { mDatatype = value; }
        }
        #endregion
    }
}
