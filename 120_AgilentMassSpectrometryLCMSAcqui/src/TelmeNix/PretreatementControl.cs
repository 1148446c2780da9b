/*
 * Hosts a pretreatment control supplied by the caller in a WinForms panel, below a "Use Injector
 * Program" checkbox, and keeps that checkbox in step with an XML metadata string. Setting Metadata
 * reads the UseInjectorProgram value through m_SysHelper and ticks or clears the checkbox, on the
 * UI thread if needed. Toggling the checkbox writes the value back into the XML and raises both
 * dirty flags. The host reads Metadata and the flags back through ITallalorVoyPretreatmentControl
 * and can reset the flags itself. ReadOnlyMode locks the checkbox and, where supported, the hosted
 * control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.RapidControl.UI.PretreatInterfaces;
using Agilent.MassSpectrometry.LCMSAcquisition.TallalorVoyTrace;
using System.Xml;
using ITallalorVoySystemHelper = Agilent.MassSpectrometry.LCMSAcquisition.PelriBex.IPelriBex;
 
namespace Agilent.MassSpectrometry.LCMSAcquisition.TelmeNix
{
    /// <summary>
    /// The interface is implemented explicitly, so its members are reachable only through an
    /// ITallalorVoyPretreatmentControl reference.
    /// </summary>
    internal sealed class PretreatementControl : UserControl, ITallalorVoyPretreatmentControl
    {
        #region Private member Variables

        /// <summary>
        /// The caller's pretreatment control, shown inside pretreatmentPanel and handed back
        /// unchanged by the PretreatmentControl property.
        /// </summary>
        IRCUIPretreatBase m_PretreatementCtrl;
        /// <summary>
        /// Metadata XML text. While it is null or empty, a checkbox change first builds a default
        /// document holding the value 0, then edits that.
        /// </summary>
        string m_Metadata;
        /// <summary>
        /// This flag and m_IsSaveDirty are set together by a checkbox change and cleared together
        /// when loaded metadata supplies a value. The host can also reset each one separately
        /// through its property.
        /// </summary>
        bool m_IsApplyDirty;
        bool m_IsSaveDirty;
        /// <summary>
        /// Used only to read a named value out of the metadata XML.
        /// </summary>
        ITallalorVoySystemHelper m_SysHelper;

        #endregion

        #region Construction
        /// <summary>
        /// Throws ArgumentNullException for a null control. Any exception is traced and rethrown,
        /// so the caller still sees it.
        /// </summary>
        public PretreatementControl(IRCUIPretreatBase uc)
        {
            TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::PretreatementControl");
            try
            {
                if (null == uc)
                    throw new ArgumentNullException(Resource1.IDS_PT_IS_NULL);
               
                InitializeComponent();
                m_PretreatementCtrl = uc;
                // The control is cast to UserControl and docked to fill pretreatmentPanel, so it
                // takes the space below the checkbox group.
                UserControl c = uc as UserControl;
                c.Dock = DockStyle.Fill;
                pretreatmentPanel.Controls.Add(c);
                m_SysHelper = new PelriBex.PelriBex();
            }
            catch (Exception e)
            {
                TraceMe.TracePrint(TraceLevel.ENTRYEXIT, "PretreatementControl", "Exception: " + e.Message);
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::PretreatementControl");
            }
        }
        #endregion

        #region ITallalorVoyPretreatmentControl Members
        string ITallalorVoyPretreatmentControl.Metadata
        {
            get
            {                
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::get_Metadata");
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::get_Metadata");
                return m_Metadata;
            }
            set
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::set_Metadata");
                try
                {
                    // Stored before the refresh, so UpdateMethodMetadata reads the new text.
                    m_Metadata = value;
                    
                    // Invoke is synchronous, so from a worker thread the checkbox is already
                    // refreshed when the setter returns. An exception raised during the update
                    // comes back through Invoke to the catch below.
                    if (this.InvokeRequired)
                    {
                        OnMetadata_Delegate M = new OnMetadata_Delegate(UpdateMethodMetadata);
                        this.Invoke(M, null);
                    }
                    else
                        UpdateMethodMetadata();
                }
                catch (Exception e)
                {
                    TraceMe.TracePrint(TraceLevel.ENTRYEXIT, "set_Metadata", e.Message);
                    throw;
                }
                finally
                {
                    TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::set_Metadata");
                }
            }
        }

        private delegate void OnMetadata_Delegate();

        /// <summary>
        /// For example, "0" clears the checkbox, while "1" or any other non-empty text ticks it. If
        /// the value is missing or empty, nothing changes, including the dirty flags.
        /// </summary>
        private void UpdateMethodMetadata()
        {
            const string s_FName = "PretreatementControl::UpdateMethodMetadata";
            TraceMe.Entry(TraceLevel.METHOD, s_FName);
            try
            {
                string value = string.Empty;
                m_SysHelper.GetValueFromXmlString(m_Metadata, "UseInjectorProgram", out value);

                if (!string.IsNullOrEmpty(value))
                {
                    if (value.Equals("0"))
                    {
                        chkUseInjProgram.Checked = false;
                    }
                    else
                    {
                        chkUseInjProgram.Checked = true;
                    }
                    // Changing Checked raises CheckedChanged, which rewrites m_Metadata and sets
                    // both flags. Clearing them afterwards keeps a metadata load from counting as
                    // a user edit.
                    m_IsApplyDirty = false;
                    m_IsSaveDirty = false;
                }
            }
            catch (System.Exception exc)
            {
                TraceMe.TracePrint(TraceLevel.METHOD, s_FName, "Exception:- " + exc.ToString());
                throw;
            }
            finally
            {
                TraceMe.Exit(TraceLevel.METHOD, s_FName);
            }
        }
        IRCUIPretreatBase ITallalorVoyPretreatmentControl.PretreatmentControl
        {
            get
            {                
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::get_PretreatmentControl");
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::get_PretreatmentControl");
                return m_PretreatementCtrl;
            }
        }

        bool ITallalorVoyPretreatmentControl.IsApplyDirty
        {
            get
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::get_IsDirty");
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::get_IsDirty");
                return m_IsApplyDirty;
            }
            set
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::set_IsDirty");
                m_IsApplyDirty = value;
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::set_IsDirty");
            }
        }

        bool ITallalorVoyPretreatmentControl.IsSaveDirty
        {
            get
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::get_IsDirty");
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::get_IsDirty");
                return m_IsSaveDirty;
            }
            set
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::set_IsDirty");
                m_IsSaveDirty = value;
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::set_IsDirty");
            }
        }

        /// <summary>
        /// Write-only. Passing true disables the checkbox. The hosted control is told as well only
        /// if it implements IRCUIPretreatModifyState.
        /// </summary>
        bool ITallalorVoyPretreatmentControl.ReadOnlyMode
        {
            set
            {
                TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::set_ReadOnlyMode");
                bool bIsMgmtMode = value;
                chkUseInjProgram.Enabled = !bIsMgmtMode;
               

                IRCUIPretreatModifyState ctrl = m_PretreatementCtrl as IRCUIPretreatModifyState;
                if (ctrl != null)
                    ctrl.SetReadOnlyMode(bIsMgmtMode);

                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::set_ReadOnlyMode");
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Turns the checkbox state into "1" or "0" and writes it into the metadata XML, then sets
        /// both dirty flags. Errors are traced and shown in a message box, not rethrown.
        /// </summary>
        private void chkUseInjProgram_CheckedChanged(object sender, EventArgs e)
        {
            TraceMe.Entry(TraceLevel.ENTRYEXIT, "PretreatementControl::chkUseInjProgram_CheckedChanged");
            try
            {
                string value = string.Empty;                
                if (chkUseInjProgram.Checked)
                {
                    value = "1";
                }
                else
                {
                    value = "0";
                }
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external resources referenced by the XML are not fetched while
                // loading.
                xmlDoc.XmlResolver = null;
                //Construct default document if empty.
                if (string.IsNullOrEmpty(m_Metadata))
                    m_Metadata = "<?xml version=\"1.0\" encoding=\"utf-8\"?><MethodMetaData><PretreatmentSetting><Name>UseInjectorProgram</Name><Value>0</Value></PretreatmentSetting></MethodMetaData>";

                xmlDoc.LoadXml(m_Metadata);
                // Finds the first PretreatmentSetting anywhere in the document whose Name child is
                // UseInjectorProgram.
                XmlNode xmlNode = xmlDoc.SelectSingleNode("//PretreatmentSetting[Name='UseInjectorProgram']");
                if (xmlNode == null)
                {
                    // A new element gets a Name child followed by an empty Value child, so the
                    // loop below finds Name and writes into the element right after it.
                    xmlNode = xmlDoc.CreateElement("PretreatmentSetting");
                    XmlNode nameNode = xmlDoc.CreateElement("Name");
                    nameNode.InnerText = "UseInjectorProgram";
                    xmlNode.AppendChild(nameNode);
                    xmlNode.AppendChild(xmlDoc.CreateElement("Value"));
                    xmlDoc.DocumentElement.AppendChild(xmlNode);
                }
                // Only the PretreatmentSetting element named UseInjectorProgram is edited; if the
                // metadata has no such element, one is appended under the root element.
                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    // The value goes into the sibling after the Name element. For example, ticking
                    // the box with empty metadata turns the default <Value>0</Value> into
                    // <Value>1</Value>.
                    if (node.InnerText.Equals("UseInjectorProgram"))
                    {
                        node.NextSibling.InnerText = value;
                    }
                }
                // InnerXml serializes the whole edited document back into m_Metadata, which later
                // Metadata reads return.
                m_Metadata = xmlDoc.InnerXml;
                m_IsApplyDirty = true;
                m_IsSaveDirty = true;
            }
            catch (Exception ex)
            {
                TraceMe.TracePrint(TraceLevel.METHOD, "chkUseInjProgram_CheckedChanged", "Exception: " + ex.Message);
                MessageBox.Show(ex.Message, Resource1.IDS_STR_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                TraceMe.Exit(TraceLevel.ENTRYEXIT, "PretreatementControl::chkUseInjProgram_CheckedChanged");
            }
        }

        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer components when disposing is true, then lets UserControl dispose
        /// its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private CheckBox chkUseInjProgram;
        private Panel pretreatmentPanel;

        /// <summary>
        /// The Fill panel is added before the Top group box. Docking is processed from the
        /// last-added control, so the group box claims the top strip and the panel fills what
        /// remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.chkUseInjProgram = new CheckBox();
            this.pretreatmentPanel = new Panel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkUseInjProgram);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(690, 43);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // chkUseInjProgram
            // 
            this.chkUseInjProgram.AutoSize = true;
            this.chkUseInjProgram.FlatStyle = FlatStyle.System;
            this.chkUseInjProgram.Location = new Point(15, 16);
            this.chkUseInjProgram.Name = "chkUseInjProgram";
            this.chkUseInjProgram.Size = new Size(134, 18);
            this.chkUseInjProgram.TabIndex = 0;
            this.chkUseInjProgram.Text = "Use Injector Program ";
            this.chkUseInjProgram.UseVisualStyleBackColor = true;
            this.chkUseInjProgram.CheckedChanged += new EventHandler(this.chkUseInjProgram_CheckedChanged);
            // 
            // pretreatmentPanel
            // 
            this.pretreatmentPanel.AutoScroll = true;
            this.pretreatmentPanel.Dock = DockStyle.Fill;
            this.pretreatmentPanel.Location = new Point(0, 43);
            this.pretreatmentPanel.Name = "pretreatmentPanel";
            this.pretreatmentPanel.Size = new Size(690, 225);
            this.pretreatmentPanel.TabIndex = 1;
            // 
            // PretreatementControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pretreatmentPanel);
            this.Controls.Add(this.groupBox1);
            this.Name = "PretreatementControl";
            this.Size = new Size(690, 268);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
