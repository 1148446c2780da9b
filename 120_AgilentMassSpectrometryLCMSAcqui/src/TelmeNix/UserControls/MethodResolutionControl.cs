/*
 * Hosts a device's method or pretreatment editor, passed in by the caller, under a read-only
 * inconsistencies report. The "Set Defaults" button looks up the device's module type through the
 * config helper and reads the device configuration XML. From the module's assembly and type names
 * it creates a process-interface object, hands it the XML, asks it for default settings and pushes
 * those into the hosted editor. Which interfaces are used depends on the method type given at
 * construction. Exceptions in that handler are traced and shown in an error dialog instead of
 * being rethrown, while the constructor rethrows.
 */
using TallalorVoyDisplayErrorMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.SyvaTiaDisplayErrorMessage;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
using Agilent.MassSpectrometry.LCMSAcquisition.FensaVan;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UI.PretreatInterfaces;

namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix.UserControls
{
	internal class MethodResolutionControl : UserControl
	{
		/// <summary>
		/// For the button to apply defaults, this editor is cast to IRCUIMethodBase or
		/// IRCUIPretreatBase, depending on m_MethodType.
		/// </summary>
		private UserControl m_MethodUI;
		private String m_DeviceID;
		private CommonEnum.MethodType m_MethodType;
		private ConfigHelper m_ConfigHelper;
		private IContainer components;
		private Button button4;
		private TextBox textBox1;
		private Panel panel1;
		private Panel paneMethodUI;
		private Infragistics.Win.Misc.UltraGroupBox grpInconsistencies;
		private TextBox txtInconsistencies;
		private Button btnSetDefaults;

		/// <summary>
		/// InitializeComponent must run first, because it creates paneMethodUI, which the editor is
		/// then docked into so that it fills the space below the report.
		/// </summary>
		public MethodResolutionControl(String deviceID, UserControl methodUI, CommonEnum.MethodType methodType, ConfigHelper configHelper)
		{
			TraceMe.TR_SET_MODULE("MethodPane");

			string MethodName = "MethodResolutionControl.ctor";
			TraceMe.Entry(TraceDefinitions.TR_METHODPANE_MIN, MethodName);
			try
			{
				InitializeComponent();
				m_MethodUI = methodUI;
				m_DeviceID = deviceID;
				m_MethodType = methodType;
				m_ConfigHelper = configHelper;

				paneMethodUI.Controls.Add(methodUI);
				methodUI.Dock = DockStyle.Fill;
			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_METHODPANE_MIN, MethodName, ex);
				throw;
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_METHODPANE_MIN, MethodName);
			}
		}

		/// <summary>
		/// The report text box is read-only to the user, so this setter is how the report gets
		/// filled.
		/// </summary>
		public String InconsistencyString
		{
			get
			{
				TraceMe.Entry(TraceDefinitions.TR_METHODPANE_MIN, "MethodResolutionControl.set_InconsistencyString");
				TraceMe.Exit(TraceDefinitions.TR_METHODPANE_MIN, "MethodResolutionControl.set_InconsistencyString");
				return this.txtInconsistencies.Text;
			}
			set
			{
				TraceMe.Entry(TraceDefinitions.TR_METHODPANE_MIN, "MethodResolutionControl.set_InconsistencyString");

				this.txtInconsistencies.Text = value;
				TraceMe.Exit(TraceDefinitions.TR_METHODPANE_MIN, "MethodResolutionControl.set_InconsistencyString");
			}
		}

		/// <summary>
		/// Only a module type that is an IVoyRCModuleType carries the process-interface assembly
		/// and type names; otherwise the user gets a message box and nothing changes. Empty
		/// configuration XML is traced but still passed on. Method types other than method and
		/// pretreatment do nothing.
		/// </summary>
		private void btnSetDefaults_Click(object sender, EventArgs e)
		{
			string MethodName = "MethodResolutionControl.btnSetDefaults_Click";
			TraceMe.Entry(TraceDefinitions.TR_METHODPANE_MIN, MethodName);
			try
			{
				IVoyModuleType voyModuleType = m_ConfigHelper.GetModuleType(m_DeviceID);

				IVoyRCModuleType voyRCModuleType = voyModuleType as IVoyRCModuleType;

				if (voyRCModuleType == null)
				{
					TraceMe.TraceWarning(TraceDefinitions.TR_METHODPANE_MIN, MethodName, "Failed to obtain IVoyRCModuleType from ConfiHelper (InstrConfigRW).");
					MessageBox.Show(String.Format(Resource1.IDS_FAILED_GET_DEFAULT_SETTINGS, m_ConfigHelper.GetDeviceDisplayName(m_DeviceID)),Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
					return;
				}

				string deviceConfigInfoXML = null;
				m_ConfigHelper.ConfigInstance.GetRCConfigXML(m_DeviceID, out deviceConfigInfoXML);
				if (string.IsNullOrEmpty(deviceConfigInfoXML))
				{
					TraceMe.TraceWarning(TraceDefinitions.TR_METHODPANE_MIN, MethodName, "DeviceId: " + m_DeviceID + "- Obtained Device configuration XML is null or empty.  Attemting to continue.");
				}

				if (m_MethodType == CommonEnum.MethodType.eMethod)
				{
					object procIFObj = Globals.CreateInstanceFrom(voyRCModuleType.ProcessIFAsm, voyRCModuleType.ProcessIFObj);
					IRCProcessIFMethod ircProcessIFMethod = procIFObj as IRCProcessIFMethod;

					ircProcessIFMethod.SetConfigSettings(deviceConfigInfoXML);

					String defaultMethodSettings = null;
					ircProcessIFMethod.GetDefaultMethodSettings(out defaultMethodSettings);

					IRCUIMethodBase ircUI = m_MethodUI as IRCUIMethodBase;


					ircUI.SetMethodSettings(defaultMethodSettings);
				}
				else if (m_MethodType == CommonEnum.MethodType.ePretreatment)
				{
					object procIFObj = Globals.CreateInstanceFrom(voyRCModuleType.ProcessIFAsm, voyRCModuleType.ProcessIFObj);
					IRCProcessIFPretreat ircProcessIFMethod = procIFObj as IRCProcessIFPretreat;
					// If the created object is not an IRCProcessIFPretreat, the click ends without
					// any message.
					if (ircProcessIFMethod != null)
					{

						ircProcessIFMethod.SetConfigSettings(deviceConfigInfoXML);

						String deaultPretreatMethodSettings = null;
						ircProcessIFMethod.GetDefaultPretreatSettings(out deaultPretreatMethodSettings);
						// Null or empty defaults are traced and still handed to the editor.
						if (string.IsNullOrEmpty(deaultPretreatMethodSettings))
						{
							TraceMe.TraceWarning(TraceDefinitions.TR_METHODPANE_MIN, MethodName, "#Info: DeviceId:" + m_DeviceID + "- IRCProcessIFPretreat.GetDefaultPretreatSettings returned is null or empty string. Attemting to continue.");
						
						}
						IRCUIPretreatBase ircUIPreTreat = m_MethodUI as IRCUIPretreatBase;
						if (ircUIPreTreat != null)
						{
							ircUIPreTreat.SetPretreatSettings(deaultPretreatMethodSettings);
						}
						else
						{
							TraceMe.TraceWarning(TraceDefinitions.TR_METHODPANE_MIN, MethodName, "#Error: DeviceId:" + m_DeviceID + "- Failed to obtain IRCUIPretreatBase instance. Typecast failed.");
						}
					}

				}

			}
			catch (Exception ex)
			{
				TraceMe.TraceException(TraceDefinitions.TR_METHODPANE_MIN, MethodName, ex);
				TallalorVoyDisplayErrorMessage.Show(this, Resource1.IDS_STR_TITLE, ex);
			}
			finally
			{
				TraceMe.Exit(TraceDefinitions.TR_METHODPANE_MIN, MethodName);
			}
		}


		/// <summary>
		/// Disposes the designer component container when disposing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. paneMethodUI is added before grpInconsistencies, which puts the group
		/// box last in z-order, so it is docked first and takes the top 121 pixels. The Fill pane
		/// then gets the remaining 412 of the 533.
		/// </summary>
		private void InitializeComponent()
		{
			this.button4 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.paneMethodUI = new System.Windows.Forms.Panel();
			this.grpInconsistencies = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnSetDefaults = new System.Windows.Forms.Button();
			this.txtInconsistencies = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpInconsistencies)).BeginInit();
			this.grpInconsistencies.SuspendLayout();
			this.SuspendLayout();
			// 
			// button4
			// 
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.button4.Location = new System.Drawing.Point(829, 81);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(92, 30);
			this.button4.TabIndex = 11;
			this.button4.Text = "Set Defaults";
			this.button4.UseVisualStyleBackColor = true;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(5, 24);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(916, 51);
			this.textBox1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.paneMethodUI);
			this.panel1.Controls.Add(this.grpInconsistencies);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(954, 533);
			this.panel1.TabIndex = 0;
			// 
			// paneMethodUI
			// 
			this.paneMethodUI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paneMethodUI.Location = new System.Drawing.Point(0, 121);
			this.paneMethodUI.Name = "paneMethodUI";
			this.paneMethodUI.Size = new System.Drawing.Size(954, 412);
			this.paneMethodUI.TabIndex = 1;
			// 
			// grpInconsistencies
			// 
			this.grpInconsistencies.Controls.Add(this.btnSetDefaults);
			this.grpInconsistencies.Controls.Add(this.txtInconsistencies);
			this.grpInconsistencies.Dock = System.Windows.Forms.DockStyle.Top;
			this.grpInconsistencies.Location = new System.Drawing.Point(0, 0);
			this.grpInconsistencies.Name = "grpInconsistencies";
			this.grpInconsistencies.Size = new System.Drawing.Size(954, 121);
			this.grpInconsistencies.TabIndex = 0;
			this.grpInconsistencies.Text = "Inconsistencies report";
			this.grpInconsistencies.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.VisualStudio2005;
			// 
			// btnSetDefaults
			// 
			this.btnSetDefaults.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnSetDefaults.Location = new System.Drawing.Point(862, 85);
			this.btnSetDefaults.Name = "btnSetDefaults";
			this.btnSetDefaults.Size = new System.Drawing.Size(86, 29);
			this.btnSetDefaults.TabIndex = 13;
			this.btnSetDefaults.Text = "Set Defaults";
			this.btnSetDefaults.UseVisualStyleBackColor = true;
			this.btnSetDefaults.Click += new System.EventHandler(this.btnSetDefaults_Click);
			// 
			// txtInconsistencies
			// 
			this.txtInconsistencies.BackColor = System.Drawing.SystemColors.Window;
			this.txtInconsistencies.Dock = System.Windows.Forms.DockStyle.Top;
			this.txtInconsistencies.Location = new System.Drawing.Point(3, 16);
			this.txtInconsistencies.Multiline = true;
			this.txtInconsistencies.Name = "txtInconsistencies";
			this.txtInconsistencies.ReadOnly = true;
			this.txtInconsistencies.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtInconsistencies.Size = new System.Drawing.Size(948, 64);
			this.txtInconsistencies.TabIndex = 1;
			// 
			// MethodResolutionControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.panel1);
			this.Name = "MethodResolutionControl";
			this.Size = new System.Drawing.Size(954, 533);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpInconsistencies)).EndInit();
			this.grpInconsistencies.ResumeLayout(false);
			this.grpInconsistencies.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
