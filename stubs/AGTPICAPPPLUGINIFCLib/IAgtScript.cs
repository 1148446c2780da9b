// Stand-in for the application plug-in type library's (COM) script interface: the script runner hands a plug-in the script name, its parameters and the sample information.
using System;

namespace AGTPICAPPPLUGINIFCLib
{
    public interface IAgtScript
    {
        void RunScript(string SelectedScript, ref Array Parameters, ref Array ArrSampleInfo);
    }
}
