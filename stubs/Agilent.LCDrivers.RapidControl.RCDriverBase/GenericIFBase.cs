// Stand-in for the RC driver framework's generic interface of a driver (outside code): the item types (module actions) it offers the host.
using System;
using System.Collections.Generic;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class GenericIFBase : DriverIFBase
    {
        protected GenericIFBase(string moduleType)
            : base(moduleType)
        {
        }

        protected virtual List<Type> OnGetItemTypeList()
        {
            return new List<Type>();
        }

        /// <summary>The item types the host builds the module's action menu from.</summary>
        public List<Type> GetItemTypeList()
        {
            return OnGetItemTypeList();
        }
    }
}
