/*
 * Lets a user choose which study creators are enabled by editing the Enabled attribute in the
 * StudyCreator.xml file under each study creator subfolder. On load, the form reads an install
 * folder from the registry and scans its study creator subfolders. It fills the available list,
 * the enabled list, and a name-to-row table whose rows hold each study's help text. The add and
 * remove buttons, and double-clicks on either list, change only the in-memory enabled set, and
 * entries marked Always cannot be removed. OK reloads every file, writes the enabled state into
 * each element by display name, saves, and closes; Cancel closes without writing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using System.Collections;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.StudyCreatorEnabler
{
    public class Form_study_Creator : Form
    {
        // private members
        private string[] Folder;
        /// <summary>
        /// Maps a study's display name to its row in s_StudInfo, so the help pane can find the help
        /// text for the item selected in the available list.
        /// </summary>
        private Dictionary<string, int> s_IndexInfo = new Dictionary<string, int>();
        private string[,] s_StudInfo;
        /// <summary>
        /// Next free row in s_StudInfo, which is also the count of studies read so far.
        /// </summary>
        private int index_Row;
        /// <summary>
        /// Column cursor inside the current row; it steps through 0, 1 and 2 and is reset to 0
        /// after each study.
        /// </summary>
        private int index_Column;
        /// <summary>
        /// Display names currently enabled; it mirrors lst_enabled_study and is what OK writes back
        /// to the files.
        /// </summary>
        private ArrayList s_EnabledStudies;
        /// <summary>
        /// Display names whose file value is Always; the remove handler refuses these.
        /// </summary>
        private ArrayList s_AlwaysEnabledStudies;
        /// <summary>
        /// One document is reused for every file: each Load replaces its content, both when reading
        /// and when saving.
        /// </summary>
        private XmlDocument studyCreator;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ListBox lstbox_available_study;
        private System.Windows.Forms.ListBox lst_enabled_study;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private RichTextBox txt_Help;
        private string m_InstallHome = string.Empty;
        private string m_HelpFilePath = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        public Form_study_Creator()
        {
            // Any failure here is swallowed; if the help lookup fails, m_HelpFilePath stays empty,
            // File.Exists returns false for it, and F1 reports that help is not installed.
            try
            {
                s_StudInfo = new string[10, 4];
                if (s_EnabledStudies == null)
                {
                    s_EnabledStudies = new ArrayList();
                }

                if (s_AlwaysEnabledStudies == null)
                {
                    s_AlwaysEnabledStudies = new ArrayList();
                }

                if (studyCreator == null)
                {
                    studyCreator = new XmlDocument();
                    // With a null resolver, the document does not fetch external resources such as
                    // DTDs referenced by the XML files.
                    studyCreator.XmlResolver = null;
                }

                InitializeComponent();

                // The COM utility supplies the install home that the help path is built from.
                AGTPICSYSSERVICESLib.IUtility systemService = new AGTPICSYSSERVICESLib.UtilityClass();
                m_InstallHome = systemService.GetPicardHome();
                m_HelpFilePath = System.IO.Path.Combine(m_InstallHome, Globals.AGTPIC_SYS_HELP_DIR);
                String culture = Globals.DEFAULT_LOCALE_DIRECTORY;
                culture = System.Globalization.CultureInfo.InstalledUICulture.Name;
                // The help path becomes home\help\<installed UI culture>\acq.chm; for a culture
                // named en-US that is <home>\help\en-US\acq.chm.
                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, culture);
                m_HelpFilePath = System.IO.Path.Combine(m_HelpFilePath, Globals.ACQ_HELP_FILE);

                if (null != systemService)
                {
                    // Releases the COM object as soon as the path is built, rather than leaving it
                    // for garbage collection.
                    Marshal.ReleaseComObject(systemService);
                    systemService = null;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The order matters: GetSubDirectories must fill Folder before StoreXMlInfo reads it, and
        /// PopulateHelpUI needs the filled list. Any exception that reaches this handler shows its
        /// message and closes the form.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing key gives null, which takes the else branch below; a key without this
                // value makes GetValue return null, so the ToString call throws and the form
                // closes with that message.
                string StudyCreatorHome = GetValueFromRegistry(Globals.AGTPIC_AGILENT_MASSHUNTER, Globals.AGTPIC_CUSTOMER);

                if (!(String.IsNullOrEmpty(StudyCreatorHome)))
                {
                    GetSubDirectories((Path.Combine(StudyCreatorHome, Globals.AGTPIC_XMLPATH))); // get all the study creator folders
                    StoreXMlInfo();
                    PopulateHelpUI();
                }
                else
                {
                    throw new System.ArgumentNullException(AgtStudyCreatorEnablerDisabler.Properties.Resources.IDS_READREGISTRY_FAIL);
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
                this.Close();
            }
        }

        private void PopulateHelpUI()
        {
            try
            {
                // Selects the first available study so the help pane is filled as soon as the form
                // opens.
                if (lstbox_available_study.Items.Count > 0)
                {
                    lstbox_available_study.SelectedIndex = 0;
                    int index = s_IndexInfo[lstbox_available_study.SelectedItem.ToString()];
                    txt_Help.Text = s_StudInfo[index, 1].ToString();
                }
                else
                {
                    txt_Help.Text = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        private void StoreXMlInfo()
        {
            try
            {
                // If the configuration folder did not exist, Folder is still null, and this
                // foreach throws NullReferenceException; the catch below turns that into the
                // invalid-arguments message.
                foreach (string fldr in Folder)
                {
                    if (null != studyCreator)
                    {
                        studyCreator.Load(Path.Combine(fldr, Globals.AGTPIC_STUDYXMLFILE));
                        XmlNodeList nodes = studyCreator.SelectNodes(Globals.AGTPIC_STUDYXMLNODE);

                        foreach (XmlElement node in nodes)
                        {
                            string m_EnabledFlagV = node.GetAttribute(Globals.AGTPIC_STUDYATTRIBUTE);
                            XmlNode xnode = node.SelectSingleNode(Globals.AGTPIC_STUDYATTRIBUTEHELPTEXT);
                            XmlNode xvalue = node.SelectSingleNode(Globals.AGTPIC_STUDYATTRIBUTEDISPLAYNAME);
                            // Display names are keys here, so a second study with the same name
                            // throws ArgumentException; the catch below does not take it, so it
                            // reaches Form1_Load, which shows the message and closes the form.
                            s_IndexInfo.Add(xvalue.InnerText, index_Row);
                            // Each row of s_StudInfo holds one study: column 0 the display name, 1
                            // the help text, 2 the path of the XML file it came from; the grid
                            // starts with 10 rows and doubles its rows when full.
                            if (index_Row >= s_StudInfo.GetLength(0))
                            {
                                string[,] grown = new string[s_StudInfo.GetLength(0) * 2, s_StudInfo.GetLength(1)];
                                Array.Copy(s_StudInfo, grown, s_StudInfo.Length);
                                s_StudInfo = grown;
                            }
                            s_StudInfo[index_Row, index_Column++] = xvalue.InnerText;
                            s_StudInfo[index_Row, index_Column++] = xnode.InnerText;
                            s_StudInfo[index_Row++, index_Column] = Path.Combine(fldr, Globals.AGTPIC_STUDYXMLFILE); // set the xml node path
                            index_Column = 0;

                            // Both Yes and Always, in any letter case, count as enabled at load
                            // time; Always additionally locks the study against removal.
                            if (m_EnabledFlagV.Equals(Globals.AGTPIC_ATTRIBUTEVALUE, StringComparison.OrdinalIgnoreCase) ||
                                m_EnabledFlagV.Equals(Globals.AGTPIC_ATTRIBUTEVALUE2, StringComparison.OrdinalIgnoreCase))
                            {
                                s_EnabledStudies.Add(xvalue.InnerText);
                                lst_enabled_study.Items.Add(xvalue.InnerText);

                                if (m_EnabledFlagV.Equals(Globals.AGTPIC_ATTRIBUTEVALUE2, StringComparison.OrdinalIgnoreCase))
                                {
                                    s_AlwaysEnabledStudies.Add(xvalue.InnerText);
                                }
                            }

                            lstbox_available_study.Items.Add(xvalue.InnerText);
                        }
                    }
                    else
                    {
                        throw new System.NullReferenceException();
                    }
                }
            }
            catch (System.NullReferenceException)
            {
                MessageBox.Show(AgtStudyCreatorEnablerDisabler.Properties.Resources.IDS_ARGUMENTS_INVALID, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Leaves Folder unchanged when the path does not exist, so the later null handling in
        /// StoreXMlInfo decides what the user sees.
        /// </summary>
        private void GetSubDirectories(string ConfigPath)
        {
            try
            {
                string m_StudyCreatorpath = ConfigPath;

                DirectoryInfo _studyCreatordirPath = new DirectoryInfo(m_StudyCreatorpath);

                if (null != _studyCreatordirPath && _studyCreatordirPath.Exists)
                {
                    Folder = System.IO.Directory.GetDirectories(m_StudyCreatorpath); // get all the study creator folders

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Gets the information from the registry by key and name
        /// </summary>
        private string GetValueFromRegistry(string registryKey, string name)
        {
            // regKey is the HKEY_LOCAL_MACHINE root; the finally block closes it whether the
            // lookup succeeds or throws.
            RegistryKey regKey = null;
            try
            {
                String Result = null;
                regKey = Registry.LocalMachine;
                RegistryKey subkey = regKey.OpenSubKey(registryKey);

                if (subkey != null)
                {
                    Result = subkey.GetValue(name).ToString();
                    subkey.Close();
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (regKey != null)
                {
                    regKey.Close();
                }
            }
        }

        /// <summary>
        /// Button add click event
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The Contains check keeps a study from being listed twice in the enabled set.
                if (lstbox_available_study.Items.Count > 0 && lstbox_available_study.SelectedIndex > -1 &&
                    !(s_EnabledStudies.Contains(lstbox_available_study.SelectedItem.ToString())))
                {
                    s_EnabledStudies.Add(lstbox_available_study.SelectedItem.ToString());
                    lst_enabled_study.Items.Add(lstbox_available_study.SelectedItem.ToString());
                }

            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Button remove click event
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                if (lst_enabled_study.SelectedIndex > -1)
                {
                    string selStudy = lst_enabled_study.SelectedItem.ToString();
                    if (s_EnabledStudies.Contains(selStudy))
                    {
                        // Studies read as Always stay enabled; the user only gets a message naming
                        // the study.
                        if (s_AlwaysEnabledStudies.Contains(selStudy))
                        {
                            string messageString = String.Format(AgtStudyCreatorEnablerDisabler.Properties.Resources.IDS_ERR_ALWYS_ENBLED_STUDY, lst_enabled_study.SelectedItem.ToString());
                            MessageBox.Show(messageString, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
                        }
                        else
                        {
                            s_EnabledStudies.Remove(selStudy);
                            lst_enabled_study.Items.Remove(selStudy);
                            if (lst_enabled_study.Items.Count > 0)
                            {
                                // Reselects the first remaining entry so a further remove or
                                // double-click has a target.
                                lst_enabled_study.SelectedIndex = 0;
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        private void lstbox_available_study_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstbox_available_study.Items.Count > 0 && lstbox_available_study.SelectedIndex > -1)
                {
                    // The selected display name is looked up in s_IndexInfo to reach its row, and
                    // column 1 of that row holds the help text. Exceptions are ignored, so a
                    // failed lookup just leaves the previous help text shown.
                    int index = s_IndexInfo[lstbox_available_study.SelectedItem.ToString()];
                    txt_Help.Text = s_StudInfo[index, 1].ToString();
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void btn_Ok_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (string xmlPath in Folder)
                {
                    string filePath = Path.Combine(xmlPath, Globals.AGTPIC_STUDYXMLFILE);
                    try
                    {
                        // Clears the read-only flag so Save can overwrite the file; failures here
                        // are ignored, and a later Load or Save error then reaches the outer
                        // catch.
                        FileAttributes attributes = File.GetAttributes(filePath);
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(filePath, attributes & ~FileAttributes.ReadOnly);
                        }
                    }
                    catch
                    {
                    }

                    // The file is reread rather than taken from memory, so attributes changed on
                    // disk since load are kept. If a later folder fails, the files already saved
                    // stay changed and the form stays open.
                    studyCreator.Load(filePath);
                    XmlNodeList nodes = studyCreator.SelectNodes(Globals.AGTPIC_STUDYXMLNODE);

                    foreach (XmlElement node in nodes)
                    {
                        string m_EnabledFlagV = node.GetAttribute(Globals.AGTPIC_STUDYATTRIBUTE);
                        XmlNode xvalue = node.SelectSingleNode(Globals.AGTPIC_STUDYATTRIBUTEDISPLAYNAME);

                        // Matching is by display name, so studies with the same name in different
                        // files share one enabled state.
                        if (s_EnabledStudies.Contains(xvalue.InnerText))
                        {
                            // An existing Yes or Always is left as it is, which preserves the
                            // Always lock; any other value, including a lowercase yes, becomes
                            // Yes.
                            if (!(m_EnabledFlagV == Globals.AGTPIC_ATTRIBUTEVALUE2 || m_EnabledFlagV == Globals.AGTPIC_ATTRIBUTEVALUE))
                                node.SetAttribute(Globals.AGTPIC_STUDYATTRIBUTE, Globals.AGTPIC_ATTRIBUTEVALUE);
                        }

                        else
                        {
                            // Every study not in the enabled set is written as No, even one that
                            // was enabled when the form opened.
                            node.SetAttribute(Globals.AGTPIC_STUDYATTRIBUTE, "No");
                        }

                    }
                    studyCreator.Save(Path.Combine(xmlPath, Globals.AGTPIC_STUDYXMLFILE));
                }

                MessageBox.Show(AgtStudyCreatorEnablerDisabler.Properties.Resources.IDS_OPERATION_COMPLETED, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            try
            {
                // F1 opens the help topic by its numeric id; returning true consumes the key so
                // the base class does not handle it too.
                if (keyData == Keys.F1)
                {
                    string strHelpTopicId = string.Empty;

                    if (!File.Exists(m_HelpFilePath))
                    {
                        MessageBox.Show(AgtStudyCreatorEnablerDisabler.Properties.Resources.IDS_ERR_HELP_NOT_INSTALLED, this.Name);
                        return true;
                    }

                    strHelpTopicId = ((long)StudyCreatorEnablerDisablerHelpID.STUDY_CREATOR_ENABLER).ToString();
                    System.Windows.Forms.Help.ShowHelp(this, m_HelpFilePath, HelpNavigator.TopicId, strHelpTopicId);
                    return true;
                }
            }
            catch (System.Exception)
            {
            }

            // Call the base class
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void lstbox_available_study_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click reuses the add handler, so it obeys the same selection and
                // duplicate checks.
                button1_Click(button1, new System.EventArgs());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        private void lst_enabled_study_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click reuses the remove handler, so the Always check still applies.
                button2_Click(button1, new System.EventArgs());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, Globals.AGTPIC_CAPTION, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed dialog layout. Enter triggers OK and Escape triggers Cancel through
        /// AcceptButton and CancelButton. With ControlBox off there is no title-bar close button,
        /// so only these buttons or a load error close the form. It also wires Form1_Load to the
        /// Load event.
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lstbox_available_study = new System.Windows.Forms.ListBox();
            this.lst_enabled_study = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txt_Help = new System.Windows.Forms.RichTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(218, 40);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(42, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = ">";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(219, 88);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(41, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "<";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(320, 291);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(73, 21);
            this.btn_Ok.TabIndex = 5;
            this.btn_Ok.Text = "OK";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(404, 291);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(67, 21);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lstbox_available_study
            // 
            this.lstbox_available_study.FormattingEnabled = true;
            this.lstbox_available_study.Location = new System.Drawing.Point(12, 19);
            this.lstbox_available_study.Name = "lstbox_available_study";
            this.lstbox_available_study.Size = new System.Drawing.Size(171, 95);
            this.lstbox_available_study.TabIndex = 0;
            this.lstbox_available_study.SelectedIndexChanged += new System.EventHandler(this.lstbox_available_study_SelectedIndexChanged);
            this.lstbox_available_study.DoubleClick += new System.EventHandler(this.lstbox_available_study_DoubleClick);
            // 
            // lst_enabled_study
            // 
            this.lst_enabled_study.FormattingEnabled = true;
            this.lst_enabled_study.Location = new System.Drawing.Point(19, 19);
            this.lst_enabled_study.Name = "lst_enabled_study";
            this.lst_enabled_study.Size = new System.Drawing.Size(179, 95);
            this.lst_enabled_study.TabIndex = 1;
            this.lst_enabled_study.DoubleClick += new System.EventHandler(this.lst_enabled_study_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lstbox_available_study);
            this.groupBox1.Location = new System.Drawing.Point(12, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 126);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Available Study Creators";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lst_enabled_study);
            this.groupBox2.Location = new System.Drawing.Point(266, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(210, 126);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Enabled Study Creators";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txt_Help);
            this.groupBox3.Location = new System.Drawing.Point(12, 158);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(464, 127);
            this.groupBox3.TabIndex = 4;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Help";
            // 
            // txt_Help
            // 
            this.txt_Help.Location = new System.Drawing.Point(12, 20);
            this.txt_Help.Name = "txt_Help";
            this.txt_Help.ReadOnly = true;
            this.txt_Help.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txt_Help.Size = new System.Drawing.Size(440, 96);
            this.txt_Help.TabIndex = 0;
            this.txt_Help.Text = "";
            // 
            // Form_study_Creator
            // 
            this.AcceptButton = this.btn_Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(488, 324);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Form_study_Creator";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Tag = "Available study";
            this.Text = "Study Creator Enabler";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
