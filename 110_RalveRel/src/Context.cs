/*
 * Presents the context object passed to SetContextInfo through the IApplicationContextInfo
 * interface, and each property read forwards to it. The field starts null, so SetContextInfo must
 * be called before any property is read. The members are explicit interface implementations, so
 * they can only be reached through an IApplicationContextInfo reference.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using AGTPICAPPPLUGINIFCLib;
using System;

internal class Context : IApplicationContextInfo
{
    #region IApplicationContextInfo Members

    System.Array IApplicationContextInfo.AllowedActions
    {
        // The interface's plural AllowedActions is read from the wrapped object's singular
        // AllowedAction member.
        get { return m_pContextInfo.AllowedAction; }
    }

    object IApplicationContextInfo.ComplianceObject
    {
        get { return m_pContextInfo.ComplianceObject; }
    }

    string IApplicationContextInfo.DisplayName
    {
        get { return m_pContextInfo.DisplayName; }
    }

    void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref System.Array pActionList, ref System.Array pPrivilegeList)
    {
        throw new NotImplementedException();
    }

    string IApplicationContextInfo.Name
    {
        get { return m_pContextInfo.Name; }
    }

    object IApplicationContextInfo.SupportedPanes
    {
        get { return m_pContextInfo.SupportedPanes; }
    }

    #endregion

    public void SetContextInfo(ITallalorVoyContextInfo pContextInfo)
    {
        // Replaces any earlier context, and later property reads see the new object.
        m_pContextInfo = pContextInfo;
    }

    ITallalorVoyContextInfo m_pContextInfo;
}
