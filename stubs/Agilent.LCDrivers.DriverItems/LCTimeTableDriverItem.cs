// Stand-in for the LC driver items' timetable item (outside code): the automation items of the timetable entry types an LC module offers.
using System.Collections.Generic;
using Agilent.DriverBase.DriverItems;
using Agilent.LCDrivers.LCBaseBO;

namespace Agilent.LCDrivers.DriverItems
{
    public abstract class LCTimeTableDriverItem<TConfig, TMethod>
        where TConfig : LCConfigBaseType
        where TMethod : LCMethodBaseType
    {
        protected virtual List<ComplexTimeTableEntry> GetPossibleTableEntries()
        {
            return new List<ComplexTimeTableEntry>();
        }

        /// <summary>The entry types of this module, each bound to the given method.</summary>
        public List<ComplexTimeTableEntry> GetTableEntries(TMethod method)
        {
            var entries = GetPossibleTableEntries();
            foreach (var entry in entries)
            {
                var init = entry.GetType().GetMethod("Init");
                if (init != null)
                    init.Invoke(entry, new object[] { method });
            }
            return entries;
        }
    }
}
