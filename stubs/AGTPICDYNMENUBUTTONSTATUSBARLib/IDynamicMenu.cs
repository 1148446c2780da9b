// Stand-in for the dynamic menu type library's interface: a control that offers its own menu entries to its host.
using System;

namespace AGTPICDYNMENUBUTTONSTATUSBARLib
{
    public interface IDynamicMenu
    {
        /// <summary>The entries the control offers now (an array of SPaneDynMenu), each with its state.</summary>
        Array UpdatePaneDynMenu(bool bUpdate);

        /// <summary>Carries out the entry of that display name.</summary>
        void SelectPaneDynMenu(ref SPaneDynMenu pPaneDynMenu);
    }
}
