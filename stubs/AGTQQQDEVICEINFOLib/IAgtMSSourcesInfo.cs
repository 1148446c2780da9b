// Stand-in for the device information type library's (COM) source information: the ion sources of the instrument.
using System;

namespace AGTQQQDEVICEINFOLib
{
    public interface IAgtMSSourcesInfo
    {
        /// <summary>The sources' type ids, whether each is enabled, and their names, index by index.</summary>
        void GetAllSources(ref Array typeIds, ref Array enabledStatus, ref Array names);
    }
}
