// Stand-in for the application plug-in type library's (COM) context information: what the host application tells a
// pane or control of the context it runs in (its names, the editing actions allowed there, the compliance object).
using System;

namespace AGTPICAPPPLUGINIFCLib
{
    public interface IApplicationContextInfo
    {
        Array AllowedActions { get; }

        object ComplianceObject { get; }

        string DisplayName { get; }

        void GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList);

        string Name { get; }

        object SupportedPanes { get; }
    }
}
