/*
 * Describes a data store by name, scope, location and extra info; DataStoreBase holds it and
 * prints Name and Scope in ToString. Data-contract serialization carries Name, Scope and Location
 * in orders 1, 2 and 4, and leaves out ExtraInfo.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.DataStore
{
    [Serializable]
	[Guid("A52A792C-4AA3-4138-85F1-FC7A7C80DDDD")]
    [ClassInterface(ClassInterfaceType.None)]	
    [DataContract]
    [ComVisible(true)]     
    public class DataStoreInfo : IDataStoreInfo, ICloneable
    {
        private string _name;
        private DataStoreScope _storeScope;
        private string _location;
        private string _extraInfo;


        #region IDataStoreInfo Members

        /// <summary>
        /// The member is required but its default is not emitted, so serializing an instance whose
        /// value is still the default throws rather than writing it; Scope and Location behave the
        /// same way.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true, EmitDefaultValue = false)]
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

        [DataMember(Order = 2, IsRequired = true, EmitDefaultValue = false)]
        public DataStoreScope Scope
        {
            get
            {
                return _storeScope;
            }

            set
            {
                _storeScope = value;
            }
        }

        [DataMember(Order = 4, IsRequired = true, EmitDefaultValue = false)]
        public string Location
        {
            get
            {
                return _location;
            }

            set
            {
                _location = value;
            }
        }

        public string ExtraInfo
        {
            get
            {
                return _extraInfo;
            }

            set
            {
                _extraInfo = value;
            }
        }

        /// <summary>
        /// Shallow copy; strings are immutable, so setting a string property on the copy leaves the
        /// original unchanged.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as DataStoreInfo;
        }
        #endregion
    }
}
