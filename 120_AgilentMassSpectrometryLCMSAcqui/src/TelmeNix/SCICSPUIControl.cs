/*
 * Hosts a device setpoint editor inside a WinForms UserControl and forwards every
 * IAgtPicDeviceSetpointUI and IAgtPicContext call to it through DeviceSPocx. The editor is either
 * a COM ActiveX control, hosted through AxControl and reached via its OCX, or a managed type found
 * by name in the loaded assemblies. Each forwarder wraps the call in trace entry and exit. Most
 * forwarders trace an exception and rethrow it, but Init swallows it and IsConsistent turns it
 * into false. ReadFromSPIMOToUI is moved onto the UI thread. CleanUp tears down the COM path by
 * disposing the host and releasing the COM object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AgtPicDeviceSetpointUIControl;
using AGTPICAPPPLUGINIFCLib;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
  internal sealed class SCICSPUIControl : UserControl, IAgtPicDeviceSetpointUI, IAgtPicContext
  {
    /// <summary>
    /// Target of every forwarded call. It is null after CleanUp, or when the hosted object does not
    /// implement the interface; in both cases forwarders fail with NullReferenceException.
    /// </summary>
    private IAgtPicDeviceSetpointUI DeviceSPocx = null;
    /// <summary>
    /// Kept only on the COM path, so that CleanUp can find and dispose the ActiveX host.
    /// </summary>
    private AxControl _setPointUICtrl = null;
    private IContainer components = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="SCICSPUIControl"/> class.
    /// </summary>
    /// <param name="progIdOrTypeName">Name of the prog id or type.</param>
    /// <param name="assemblyName">Name of the assembly.</param>
    /// <param name="isCom">if set to <c>true</c> [is com].</param>
    public SCICSPUIControl(string progIdOrTypeName, string assemblyName, bool isCom, string licenseKey)
    {

      try
      {

        TraceMe.Entry(1, "SCICSPUIControl::SCICSPUIControl()");

        InitializeComponent();

        if (isCom)
        {
          AxControl setPointUICtrl = null;
          //com object
          Type objectType = Type.GetTypeFromProgID(progIdOrTypeName, true);
          // GetTypeFromProgID was called with throwOnError true, so an unknown ProgID throws and
          // reaches the catch below. The COM type's GUID is the CLSID that AxHost uses to create
          // the control.
          setPointUICtrl = new AxControl(objectType.GUID.ToString());

          // Writes AxHost's non-public licenseKey field before the control is created, so creation
          // can use the supplied key. If the field is not found, the key is skipped without error.
          FieldInfo fieldInfo = typeof(AxHost).GetField("licenseKey", BindingFlags.Instance | BindingFlags.NonPublic);
          if (fieldInfo != null)
            fieldInfo.SetValue(setPointUICtrl, licenseKey);

          // Creation and layout happen between BeginInit and EndInit. Docking with Fill makes the
          // ActiveX control cover this whole control once it is parented here.
          setPointUICtrl.BeginInit();
          setPointUICtrl.CreateControl();
          setPointUICtrl.Anchor = AnchorStyles.None;
          setPointUICtrl.Dock = DockStyle.Fill;
          setPointUICtrl.Parent = this;
          _setPointUICtrl = setPointUICtrl;
          setPointUICtrl.EndInit();

          // GetOcx returns the underlying COM object. If that object does not implement
          // IAgtPicDeviceSetpointUI, the cast yields null.
          DeviceSPocx = setPointUICtrl.GetOcx() as IAgtPicDeviceSetpointUI;
        }

        else
        {
          UserControl _managedControl = null;
          Type instanceType = null;

          // After loading the named assembly, every loaded assembly is searched and the first one
          // defining the type name wins. If none defines it, instanceType stays null and
          // CreateInstance throws, which is traced and rethrown.
          AppDomain.CurrentDomain.Load(assemblyName);
          foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
          {
            instanceType = a.GetType(progIdOrTypeName);

            if (instanceType != null)
              break;
          }
          Object instance = Activator.CreateInstance(instanceType);
          // An instance that is not a UserControl is not parented and shows nothing, but it is
          // still used as the forwarding target if it implements the interface.
          _managedControl = instance as UserControl;
          //managed code
          if (_managedControl != null)
            _managedControl.Parent = this;

          DeviceSPocx = instance as IAgtPicDeviceSetpointUI;
        }
      }
      catch (Exception ex)
      {
        // Rethrowing with a bare throw keeps the original stack, and the finally block traces the
        // exit on both the success and failure paths.
        TraceMe.TracePrint(1, "",
            "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::SCICSPUIControl()");
      }

    }

    /// <summary>
    /// Cleans up.
    /// </summary>
    public void CleanUp()
    {
      // Acts only on the COM path, and only while the host is still a child of this control. A
      // managed editor is neither removed nor disposed here.
      if (_setPointUICtrl != null && this.Controls.Contains(_setPointUICtrl))//ownded control
      {
        this.Controls.Remove(_setPointUICtrl);
        //dont leave this at user's disposal; else if he disposes it; 
        //what will happen to our field      
        if ((!_setPointUICtrl.IsDisposed))
        {
          _setPointUICtrl.Dispose();
        }
        _setPointUICtrl = null;

        if (null != DeviceSPocx)
        {
          // Releasing the runtime callable wrapper lets the COM object go away without waiting for
          // garbage collection. Managed targets are skipped by the IsComObject check.
          if (Marshal.IsComObject(DeviceSPocx)) Marshal.ReleaseComObject(DeviceSPocx);
          DeviceSPocx = null;
        }
      }
    }

    #region IAgtPicDeviceSetpointUI Members

    void IAgtPicDeviceSetpointUI.Activate(bool bActivate)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.Activate()");
        // Calls after CleanUp reach a null DeviceSPocx. The resulting exception is traced and
        // rethrown like any other failure.
        DeviceSPocx.Activate(bActivate);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.Activate", ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.Activate()");
      }
    }

    bool IAgtPicDeviceSetpointUI.ApplyDirty
    {
      get
      {
        try
        {
          TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ApplyDirty_Get()");
          return DeviceSPocx.ApplyDirty;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.ApplyDirty", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ApplyDirty_Get()");
        }
      }

      set
      {
        try
        {
          TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ApplyDirty_Set()");
          DeviceSPocx.ApplyDirty = value;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.ApplyDirty", ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ApplyDirty_Set()");
        }
      }
    }

    int IAgtPicDeviceSetpointUI.GetCurrentHelpTopicId()
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.GetCurrentHelpTopicId()");
        return DeviceSPocx.GetCurrentHelpTopicId();
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.GetCurrentHelpTopicId", ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.GetCurrentHelpTopicId()");
      }
    }

    /// <summary>
    /// Unlike the other forwarders, this one is public, and its exceptions are traced but not
    /// rethrown, so callers cannot see that initialization failed.
    /// </summary>
    public void Init()
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.Init()");
        DeviceSPocx.Init();
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.Init", ex.Message);
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.Init()");
      }
    }

    bool IAgtPicDeviceSetpointUI.IsConsistent()
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.IsConsistent()");
        return DeviceSPocx.IsConsistent();
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.IsConsistent", "Exception:-" + ex.Message);
        // Any failure, including a null target, is reported as not consistent instead of
        // propagating.
        return false;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.IsConsistent()");
      }
    }

    void IAgtPicDeviceSetpointUI.NotifyLockedRunState(bool bLockedRunState)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.NotifyLockedRunState()");
        DeviceSPocx.NotifyLockedRunState(bLockedRunState);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.NotifyLockedRunState", "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.NotifyLockedRunState()");
      }
    }

    void IAgtPicDeviceSetpointUI.NotifyRunState(bool bRunState)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.NotifyRunState()");
        DeviceSPocx.NotifyRunState(bRunState);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.NotifyRunState", "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.NotifyRunState()");
      }
    }

    /// <summary>
    /// Delegate type that BeginInvoke needs to queue OnReadFromSPIMOToUI on the UI thread.
    /// </summary>
    delegate void OnReadFromSPIMOToUI_CallBack(HpChemIfc._ComstubDLL pICDA);

    void IAgtPicDeviceSetpointUI.ReadFromSPIMOToUI(HpChemIfc._ComstubDLL pICDA)
    {
      TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ReadFromSPIMOToUI()");
      try
      {
        // When called from a non-UI thread, the work is queued with BeginInvoke and this method
        // returns at once. Exceptions from the queued call are then raised on the UI thread, not
        // caught here; only the direct path propagates them to this caller.
        if (InvokeRequired)
        {
          OnReadFromSPIMOToUI_CallBack d = OnReadFromSPIMOToUI;
          BeginInvoke(d, pICDA);
        }
        else
        {
          OnReadFromSPIMOToUI(pICDA);
        }
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.ReadFromSPIMOToUI", "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.ReadFromSPIMOToUI()");
        // Clears only the local parameter. The delegate queued by BeginInvoke already holds its
        // own reference to the object.
        pICDA = null;
      }
    }

    private void OnReadFromSPIMOToUI(HpChemIfc._ComstubDLL pICDA)
    {
      const string methodName = "SCICSPUIControl::OnReadFromSPIMOToUI";
      TraceMe.Entry(3, methodName);

      try
      {
        // A null SPIMO is rejected before reaching the hosted editor, with a message from
        // resources. The outer catch traces and rethrows it at trace level 3.
        if (pICDA == null)
        {
          TraceMe.TracePrint(1, methodName,
                   Resource1.IDS_ERR_NULL_SPIMO);
          throw new System.NullReferenceException(Resource1.IDS_ERR_NULL_SPIMO);
        }
        DeviceSPocx.ReadFromSPIMOToUI(pICDA);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(3, methodName,
                  "Exception:- " + ex.ToString());
        throw;

      }
      finally
      {
        TraceMe.Exit(3, methodName);
      }
    }

    bool IAgtPicDeviceSetpointUI.SaveDirty
    {
      get
      {
        try
        {
          TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SaveDirty_Get()");
          return DeviceSPocx.SaveDirty;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.SaveDirty", "Exception:-" + ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SaveDirty_Get()");
        }
      }
      set
      {
        try
        {
          TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SaveDirty_Set()");
          DeviceSPocx.SaveDirty = value;
        }
        catch (Exception ex)
        {
          TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.SaveDirty", "Exception:-" + ex.Message);
          throw;
        }
        finally
        {
          TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SaveDirty_Set()");
        }
      }
    }

    void IAgtPicDeviceSetpointUI.SetDeviceDriver(INSTIFACETYPELIBLib.IChemInstrumentComponent pICIC)
    {

      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SetDeviceDriver()");
        DeviceSPocx.SetDeviceDriver(pICIC);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.SetDeviceDriver", "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.SetDeviceDriver()");
      }
    }

    void IAgtPicDeviceSetpointUI.WriteUISPToSPIMO(HpChemIfc._ComstubDLL pICDA)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.WriteUISPToSPIMO()");
        // Same null guard as the read path, but the write runs on the caller's thread, with no
        // marshalling to the UI thread.
        if (pICDA == null)
        {
          TraceMe.TracePrint(1, "",
                   Resource1.IDS_ERR_NULL_SPIMO);
          throw new System.NullReferenceException(Resource1.IDS_ERR_NULL_SPIMO);
        }
        DeviceSPocx.WriteUISPToSPIMO(pICDA);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicDeviceSetpointUI.WriteUISPToSPIMO", "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicDeviceSetpointUI.WriteUISPToSPIMO()");
      }
    }
    #endregion

    #region IAgtPicContext Members

    void IAgtPicContext.IsReadyToSwitch(IApplicationContextInfo pNextContextInfo, ref bool pbReady, ref string pbstrReason)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicContext.IsReadyToSwitch()");
        // The hosted object must also implement IAgtPicContext. Otherwise the cast yields null and
        // the call throws NullReferenceException, which is traced and rethrown. The hosted object
        // fills pbReady and pbstrReason directly through the ref parameters.
        IAgtPicContext pICIC = DeviceSPocx as IAgtPicContext;
        pICIC.IsReadyToSwitch(pNextContextInfo, ref pbReady, ref pbstrReason);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicContext.IsReadyToSwitch",
                            "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicContext.IsReadyToSwitch()");
      }
    }

    void IAgtPicContext.PreSetContext(IApplicationContextInfo pNextContextInfo)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicContext.PreSetContext()");
        // Same cast as IsReadyToSwitch. The next context is passed straight through, before the
        // switch completes.
        IAgtPicContext pICIC = DeviceSPocx as IAgtPicContext;
        pICIC.PreSetContext(pNextContextInfo);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicContext.PreSetContext",
                          "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicContext.PreSetContext()");
      }
    }

    void IAgtPicContext.SetContext(IApplicationContextInfo pContextInfo)
    {
      try
      {
        TraceMe.Entry(1, "SCICSPUIControl::IAgtPicContext.SetContext()");
        IAgtPicContext pICIC = DeviceSPocx as IAgtPicContext;
        // Forwards the new context once the switch happens. It relies on the same IAgtPicContext
        // cast as the two methods above.
        pICIC.SetContext(pContextInfo);
      }
      catch (Exception ex)
      {
        TraceMe.TracePrint(1, "IAgtPicContext.SetContext",
                              "Exception:-" + ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit(1, "SCICSPUIControl::IAgtPicContext.SetContext()");
      }
    }
    #endregion

    #region Designer Code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Only the designer container is disposed here. base.Dispose disposes any child controls
      // still in Controls, including an ActiveX host that CleanUp did not remove. The COM object
      // is released only by CleanUp.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // SCICSPUIControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "SCICSPUIControl";
      this.Size = new System.Drawing.Size(508, 279);
      this.ResumeLayout(false);
    }
    #endregion
    #endregion
  }
}
