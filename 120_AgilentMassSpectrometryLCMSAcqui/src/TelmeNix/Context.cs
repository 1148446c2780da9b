/*
 * Adapts a TallalorVoy context object to the IApplicationContextInfo interface by holding it in
 * one field and forwarding each member to it. The constructor stores the wrapped context without
 * checking it, so a null context only shows up as a NullReferenceException on the first member
 * access. Only the action list is passed through; privileges are never supplied.
 */
using System;
using System.Collections.Generic;
using AGTPICAPPPLUGINIFCLib;
using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
using IAgtVoyContextInfo = Agilent.MassSpectrometry.LCMSAcquisition.FenroMex.ITallalorVoyContextInfo;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
  /// <summary>
  /// Represents that actions that are allowed on the pane.
  /// </summary>
  class Context : IApplicationContextInfo
  {
    private IAgtVoyContextInfo m_voyContext = null;

    /// <summary>
    /// Creates a new instance of the <see cref="Context"/> class.
    /// </summary>
    /// <param name="voyContext"></param>
    public Context(IAgtVoyContextInfo voyContext)
    {
      TraceMe.Entry(1, "Context::Context()");
      this.m_voyContext = voyContext;
      TraceMe.Exit(1, "Context::Context()");
    }

    /// <summary>
    /// Gets the allowed actions for a node.
    /// </summary>
    /// <returns>List of allowed actions.</returns>
    Array IApplicationContextInfo.AllowedActions
    {
      get
      {
        // Both trace calls run before the wrapped property is read, so an exception thrown by that
        // read appears after the exit trace.
        TraceMe.Entry(1, "Context::IApplicationContextInfo.AllowedActions()");
        TraceMe.Exit(1, "Context::IApplicationContextInfo.AllowedActions()");
        return this.m_voyContext.AllowedAction;

      }
    }

    /// <summary>
    /// Forwarded without entry or exit tracing, unlike the other members.
    /// </summary>
    Object IApplicationContextInfo.ComplianceObject
    {
      get
      {
        return this.m_voyContext.ComplianceObject;
      }
    }


    string IApplicationContextInfo.DisplayName
    {
      get
      {
        TraceMe.Entry(1, "Context::IApplicationContextInfo.DisplayName");
        TraceMe.Exit(1, "Context::IApplicationContextInfo.DisplayName");
        return this.m_voyContext.DisplayName;
      }
    }

    void IApplicationContextInfo.GetAllowedActionsAndPrivileges(ref Array pActionList, ref Array pPrivilegeList)
    {
      TraceMe.Entry(1, "Context::IApplicationContextInfo.GetAllowedActionsAndPrivileges()");
      // This is the same list the AllowedActions property returns. The privilege list is always
      // set to null, so callers get no privileges from this context.
      pActionList = this.m_voyContext.AllowedAction;
      pPrivilegeList = null;
      TraceMe.Exit(1, "Context::IApplicationContextInfo.GetAllowedActionsAndPrivileges()");
    }

    string IApplicationContextInfo.Name
    {
      get
      {
        TraceMe.Entry(1, "Context::IApplicationContextInfo.Name()");
        TraceMe.Exit(1, "Context::IApplicationContextInfo.Name()");
        return this.m_voyContext.Name;
      }
    }

    /// <summary>
    /// Returned as an untyped object, exactly as the wrapped context supplies it.
    /// </summary>
    Object IApplicationContextInfo.SupportedPanes
    {
      get
      {
        TraceMe.Entry(1, "Context::IApplicationContextInfo.SupportedPanes");
        TraceMe.Exit(1, "Context::IApplicationContextInfo.SupportedPanes");
        return this.m_voyContext.SupportedPanes;
      }
    }
  }
}
