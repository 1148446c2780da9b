/*
 * A modal Windows Forms dialog, exposed to COM, that hosts a DeviceConfig control and hands most
 * work to it. A caller sets Readonly, then calls Initialize with a module array and a module-type
 * array of equal length, which passes both to the embedded control. ShowDeviceConfiguration then
 * shows the form modally and, when it ends with OK, reads the updated modules back from the
 * control. Validity, help and control lookups go to the same control, so Initialize must run
 * before those calls return anything useful.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;

namespace Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen
{
  /// <summary>
  /// ClassInterfaceType.None stops COM from generating a class interface, so COM clients reach this
  /// object through IVoyDeviceConfigUI as its default interface, under the fixed GUID given here.
  /// </summary>
  [
    ClassInterface(ClassInterfaceType.None),
    ComDefaultInterface(typeof(IVoyDeviceConfigUI)),
    ComVisible(true),
    Guid("04FEFF46-70CB-4cf0-98E0-F6D45B9DE837")
  ]
  public class DeviceConfigUI : Form, IVoyDeviceConfigUI, IVoyDeviceConfig
  {
    string _instrumentName;
    /// <summary>
    /// Read only inside Initialize, so it must be set before that call to affect the embedded
    /// control.
    /// </summary>
    bool _readonly;
    string _helpFile;
    private Button btnCancel;
    private Button btnOk;
    private DeviceConfig uxDeviceConfig;
    private IContainer components;

    public DeviceConfigUI()
    {
      // The trace module is set before the first Entry call, so every later trace line in this
      // class is tagged with it.
      TraceMe.TR_SET_MODULE("DeviceConfig");
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.DeviceConfigUI");
      InitializeComponent();
      FormClosing += DeviceConfigUI_FormClosing;

      HelpRequested += DeviceConfigUI_HelpRequested;
      TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.DeviceConfigUI");
    }

    /// <summary>
    /// Unlike the public ShowHelp, which rethrows, this handler traces and swallows any failure, so
    /// pressing help never raises an exception out of the form.
    /// </summary>
    void DeviceConfigUI_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.DeviceConfigUI_HelpRequested");
      try
      {
        ShowHelp();
      }

      catch (Exception exp)
      {
        TraceMe.TraceException((int)TraceLevel.LEAF, "DeviceConfigUI.DeviceConfigUI_HelpRequested", exp);
      }

      finally
      {
        TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.DeviceConfigUI_HelpRequested");
      }
    }

    #region IVoyDeviceConfigUI Members

    public bool IsValid
    {
      get
      {
        // Falls back to false when the embedded control does not implement IVoyDeviceConfig.
        IVoyDeviceConfig deviceConfig = uxDeviceConfig as IVoyDeviceConfig;
        return deviceConfig != null ? deviceConfig.IsValid : false;
      }
    }

    public string InstrumentName
    {
      set { _instrumentName = value; }
      get { return _instrumentName; }
    }

    /// <summary>
    /// Blocks until the dialog closes. For example, closing with Cancel yields false with
    /// updatedModules set to null. An exception from ShowDialog or GetUpdatedModules propagates
    /// unchanged after the exit trace.
    /// </summary>
    public bool ShowDeviceConfiguration(out IVoyModule[] updatedModules)
    {
      bool returnValue = false;
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.ShowDeviceConfiguration");
      try
      {
        this.ShowDialog();

        if (this.DialogResult == DialogResult.OK)
        {
          updatedModules = this.GetUpdatedModules();
          returnValue = true;
        }
        else
        {
          updatedModules = null;
          returnValue = false;
        }
      }
      catch (Exception)
      {
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.ShowDeviceConfiguration");
      }
      return returnValue;
    }

    public void Initialize(IVoyModule[] modules, IVoyModuleType[] moduleTypes)
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize");
      try
      {
        // Each array is checked for null before the lengths are compared, because reading Length
        // on a null array would throw NullReferenceException instead of the intended
        // ArgumentNullException.
        if (modules == null)
        {
          TraceMe.TraceError((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize", "IVoyModule can not be null. It is needed for getting & setting Voyager device config XML. ");
          throw new ArgumentNullException("IVoyModule", Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties.Resources.IVoyModuleInstanceIsNull);
        }
        if (moduleTypes == null)
        {
          TraceMe.TraceError((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize", "IVoyModuleType can not be null. It is needed for getting & setting Voyager device config XML. ");
          throw new ArgumentNullException("IVoyModuleType", Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties.Resources.IVoyModuleTypeInstanceIsNull);
        }

        // For example, three modules with two module types throws DeviceConfigException before the
        // control sees either array.
        if (modules.Length != moduleTypes.Length)
        {
          TraceMe.TraceError((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize", "Array lenght mis-match");
          throw new DeviceConfigException(Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.Properties.Resources.ArrayLengthMismatch);
        }

        // The control takes whatever value the Readonly property holds.
        uxDeviceConfig.Initialize(modules, moduleTypes);
        // Copied only here, so a later change to the Readonly property does not reach a control
        // that is already initialized.
        uxDeviceConfig.Readonly = _readonly;
      }
      catch (Exception ex)
      {
        // The message is traced and the original exception is rethrown, so callers still get the
        // specific exception type.
        TraceMe.TraceException((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize", ex.Message);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.Initialize");
      }
    }

    public bool Readonly
    {
      get { return _readonly; }
      set { _readonly = value; }
    }

    public string HelpFile
    {
      get { return _helpFile; }
      set { _helpFile = value; }
    }


    #endregion


    #region IVoyDeviceConfig Members

    public IVoyDeviceConfigControl[] GetDeviceConfigControls()
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.GetDeviceConfigControls");
      // Returns null when the control field is null, and otherwise casts what the control returns
      // to the interface array type.
      IVoyDeviceConfigControl[] devControls = uxDeviceConfig != null ? (IVoyDeviceConfigControl[])(uxDeviceConfig as IVoyDeviceConfig).GetDeviceConfigControls() : null;
      TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.GetDeviceConfigControls");
      return devControls;
    }

    public IVoyModule[] GetUpdatedModules()
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.GetUpdatedModules");
      IVoyModule[] modules = uxDeviceConfig != null ? (uxDeviceConfig as IVoyDeviceConfig).GetUpdatedModules() : null;
      TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.GetUpdatedModules");
      return modules;
    }

    /// <summary>
    /// Throws if the control's help call fails or if uxDeviceConfig is null; the exception is
    /// traced and rethrown.
    /// </summary>
    public void ShowHelp()
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI.ShowHelp");
      try
      {
        uxDeviceConfig.ShowHelp();
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevel.LEAF, "DeviceConfigUI.ShowHelp", ex);
        throw;
      }
      finally
      {
        TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI.ShowHelp");
      }
    }
    #endregion

    #region DeviceConfigUI events

    void DeviceConfigUI_FormClosing(object sender, FormClosingEventArgs e)
    {
      string methodName = "DeviceConfigUI.DeviceConfigUI_FormClosing";
      TraceMe.Entry((int)TraceLevel.LEAF, methodName);
      try
      {
        // Any close whose reported reason is None is cancelled; every other reason lets the form
        // close.
        if (e.CloseReason == CloseReason.None)
        {
          e.Cancel = true;
        }
      }
      catch (Exception ex)
      {			
        TraceMe.TraceException((int)TraceLevel.LEAF, methodName, ex.Message);
        MessageBox.Show(this, ex.Message, Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      finally
      {
        TraceMe.Exit((int)TraceLevel.LEAF, methodName);
      }
    }

    void btnOk_Click(object sender, EventArgs e)
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI:btnOk_Click");
      try
      {
        // Goes through this form's own IsValid, which reads the embedded control's validity.
        IVoyDeviceConfig deviceConfig = this as IVoyDeviceConfig;
        if (deviceConfig.IsValid)
        {
          Close();
        }
        else
        {
          // Tells the user the data is invalid instead of calling Close.
          MessageBox.Show(this, Properties.Resources.DeviceConfigInvalidData, Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      catch (Exception ex)
      {
        TraceMe.TraceException((int)TraceLevel.LEAF, "DeviceConfigUI:btnOk_Click", ex.Message);
        MessageBox.Show(this, ex.Message, Properties.Resources.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI:btnOk_Click");
    }

    void btnCancel_Click(object sender, EventArgs e)
    {
      TraceMe.Entry((int)TraceLevel.LEAF, "DeviceConfigUI:btnCancel_Click");
      // btnCancel also carries DialogResult.Cancel, so ShowDeviceConfiguration treats this close
      // as not accepted.
      Close();
      TraceMe.Exit((int)TraceLevel.LEAF, "DeviceConfigUI:btnCancel_Click");
    }
    #endregion

    #region Windows Form Designer generated code

    

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed components are disposed only on an explicit Dispose and not from a finalizer.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Initialize method

    /// <summary>
    /// Builds the two buttons and the embedded control and wires the Click handlers. Because the
    /// buttons are anchored bottom-right and the control on all four sides, the control grows with
    /// the form up to the 446 by 800 maximum size.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnCancel = new System.Windows.Forms.Button();
      this.btnOk = new System.Windows.Forms.Button();
      this.uxDeviceConfig = new Agilent.MassSpectrometry.LCMSAcquisition.PrivoFen.DeviceConfig();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(359, 726);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(59, 26);
      this.btnCancel.TabIndex = 4;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOk.Location = new System.Drawing.Point(282, 726);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(59, 26);
      this.btnOk.TabIndex = 3;
      this.btnOk.Text = "&OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // uxDeviceConfig
      // 
      this.uxDeviceConfig.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.uxDeviceConfig.AutoScroll = true;
      this.uxDeviceConfig.BackColor = System.Drawing.SystemColors.Control;
      this.uxDeviceConfig.HelpFile = null;
      this.uxDeviceConfig.Location = new System.Drawing.Point(3, 4);
      this.uxDeviceConfig.Margin = new System.Windows.Forms.Padding(10);
      this.uxDeviceConfig.Name = "uxDeviceConfig";
      this.uxDeviceConfig.Readonly = false;
      this.uxDeviceConfig.Size = new System.Drawing.Size(424, 722);
      this.uxDeviceConfig.TabIndex = 5;
      // 
      // DeviceConfigUI
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(430, 762);
      this.Controls.Add(this.uxDeviceConfig);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(446, 800);
      this.MinimizeBox = false;
      this.Name = "DeviceConfigUI";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Device Configuration UI";
      this.ResumeLayout(false);

    }
    #endregion
    #endregion
  }
  
}
