/*
 * Presents a Windows Forms logon dialog that checks a Windows account against a caller-supplied
 * list of roles and remembers recently used user and domain names for each application. Before
 * showing the form, the caller sets the role list and, as needed, ReasonRequired, UserName and
 * Domain, then sets CurrentDialogType to pick the login, unlock or re-authentication layout. OK
 * runs btnOK_Click, which fills in a default domain, calls AuthenticateUser and, after a
 * successful login, records the names through UpdateMRUs; ValidateUser runs the same check without
 * any UI. The recent-name lists live in an XML file in a folder read from the registry; InitMRUs
 * reads it at construction and CreateComplianceInfo creates it when it is missing or unreadable.
 */
namespace Agilent.MSAcquisition.Compliance
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.ComponentModel;
    #region Namespaces

    using System.Xml;
    using System.IO;
    using Microsoft.Win32;
    using System.Security.Principal;

    #endregion

    /// <summary>
    /// Form whose results (UserName, Domain, PassWord, Reason, GetRoles) the caller reads back
    /// after the dialog closes; the private fields hold those results and the file paths computed
    /// once in the constructor.
    /// </summary>
    internal class LoginDialog : System.Windows.Forms.Form
    {
        private IContainer components;
        /// <summary>
        /// Candidate role names supplied through SetListOfAllRoles; AuthenticateUser dereferences
        /// it, so it must be set before any authentication.
        /// </summary>
        private string[] m_sTotalRoles;
        /// <summary>
        /// Subset of m_sTotalRoles held by the last successfully checked account, in the order of
        /// the full list; it is only reassigned when at least one role matches.
        /// </summary>
        private string[] m_sRoles;
        /// <summary>
        /// Error code returned by the last CLoginUtils.LogonUser call; zero makes the login path
        /// show a generic failure text instead of the system message.
        /// </summary>
        private int m_nErrorCode = 0;
        private Agilent.MSAcquisition.Compliance.DialogType m_dlgType;
        /// <summary>
        /// Unlock failure text with the locked account filled in; it is built when the unlock
        /// layout is chosen and shown by btnOK_Click when the password is rejected.
        /// </summary>
        private string m_sAppUnlockMessage = null;
        private string m_sUserName = null;
        private string m_sDomain = null;
        /// <summary>
        /// Full path of the XML file holding recent names; it stays null if the registry lookup
        /// fails in the first constructor or when the background constructor is used, and
        /// UpdateMRUs returns early in that case.
        /// </summary>
        private readonly string m_sComplianceInfoFile;
        private readonly string m_sAppName;
        private readonly string m_sAppStoreFolder;
        /// <summary>
        /// Written into the Version element of a newly created file; both constructors set it to 1.
        /// </summary>
        private long m_nCurrentVersion;

        private Button btnCancel;
        private Button btnOK;
        private Label lblDomain;
        private Label lblPassword;
        private Label lblUserName;
        public TextBox txtPassword;
        private Label lblUnlockMessage;
        private ComboBox comboUserName;
        private ComboBox comboDomain;
        private string m_Password;
        private string m_Reason;
        /// <summary>
        /// When true, OK refuses to continue until txtReason has text. The CurrentDialogType setter
        /// also reads it to decide whether the reason box is shown, so it has to be set before that
        /// property.
        /// </summary>
        private bool m_ReasonRequired;
        private GroupBox grpboxReason;
        private TextBox txtReason;

        /// <summary>
        /// Builds the controls, then derives the file path from the registry value CustomerHome
        /// under HKLM; for example, a value of C:\Home becomes C:\Home\appstore\ComplianceInfo.xml.
        /// Any failure reading the key is swallowed, so the paths stay null, and InitMRUs then
        /// finds no file.
        /// </summary>
        public LoginDialog(string appName)
        {
            // Controls are created before anything else because the following lines and InitMRUs
            // write into them.
            this.InitializeComponent(); 
            this.comboUserName.Text = "";
            this.txtPassword.Text = "";
            this.comboDomain.Text = "";
            m_Reason = string.Empty;
            m_ReasonRequired = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            try
            {
                m_sAppStoreFolder = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Agilent\\MassHunter").GetValue("CustomerHome").ToString();
                // The separator is added only when missing, so values with and without a final
                // backslash give the same folder.
                if (!m_sAppStoreFolder.EndsWith("\\"))
                {
                    m_sAppStoreFolder += "\\";
                }
                m_sAppStoreFolder += "appstore\\";

                m_sComplianceInfoFile = m_sAppStoreFolder + "ComplianceInfo.xml";
            }
            catch (SystemException)
            {
            }
            catch
            {
            }

            // Set after the try so the application name is stored even when the registry lookup
            // fails; InitMRUs needs it to find this application's entry.
            m_sAppName = appName;
            m_nCurrentVersion = 1;

            this.InitMRUs();
        }

        /// <summary>
        /// Variant for use without a visible form. When bIsBackground is true, no controls are
        /// created and no file path or recent names are read, so only members that do not touch
        /// controls, such as ValidateUser and AuthenticateUser, can be used. Unlike the first
        /// constructor, this one rethrows a registry failure to the caller.
        /// </summary>
        public LoginDialog(string appName, bool bIsBackground)
        {
            m_Reason = string.Empty;
            m_ReasonRequired = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            try
            {
                if (!bIsBackground)
                {
                    this.InitializeComponent();
                    this.comboUserName.Text = string.Empty;
                    this.txtPassword.Text = string.Empty;
                    this.comboDomain.Text = string.Empty;
                    m_sAppStoreFolder = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Agilent\\MassHunter").GetValue("CustomerHome").ToString();
                    if (!m_sAppStoreFolder.EndsWith("\\"))
                    {
                        m_sAppStoreFolder += "\\";
                    }
                    m_sAppStoreFolder += "appstore\\";

                    m_sComplianceInfoFile = m_sAppStoreFolder + "ComplianceInfo.xml";
                    this.InitMRUs();
                }
                

                m_sAppName = appName;
                m_nCurrentVersion = 1;
            }
            catch
            {
                throw;
            }
            
        }
       /// <summary>
       /// Setting it also copies the value into the user combo box, which must exist. btnOK_Click
       /// sets it from the combo box before authenticating, and UpdateMRUs reads it.
       /// </summary>
       public string UserName
        {
            get
            {
                return m_sUserName;
            }
            set
            {
                m_sUserName = value;
                this.comboUserName.Text = m_sUserName;
            }
        }

       /// <summary>
       /// Paired with the domain combo box in the same way; after OK it holds the machine name if
       /// the domain box was left empty.
       /// </summary>
       public string Domain
        {
            get
            {
                return m_sDomain;
            }
            set
            {
                m_sDomain = value;
                this.comboDomain.Text = m_sDomain;
            }
        }

       
        /// <summary>
        /// A null argument is ignored and keeps the previous list. The array is kept by reference,
        /// but AuthenticateUser works on a copy, so the caller's entries are never blanked.
        /// </summary>
        public void SetListOfAllRoles(string[] sRoles)
        {
            if (sRoles != null)
            {
                m_sTotalRoles = sRoles;
            }
        }

        /// <summary>
        /// Filled only by btnOK_Click when a reason is required; otherwise it stays empty.
        /// </summary>
        public string Reason
        {
            get
            {
                return m_Reason;
            }
        }

        public bool ReasonRequired
        {
            set
            {
                this.m_ReasonRequired = value;
            }
        }
        
        /// <summary>
        /// Returns the internal array itself, which is null until an authentication finds a
        /// matching role.
        /// </summary>
        public string[] GetRoles()
        {
            return m_sRoles;
        }
        public Agilent.MSAcquisition.Compliance.DialogType CurrentDialogType
        {
            get
            {
                return m_dlgType;
            }
            // Switches the title, the messages and the vertical layout. If the value equals the
            // stored type, nothing is moved, and each real change adds to the form height rather
            // than setting it. For UNLOCK, UserName and Domain must already be set because they
            // are put into the messages; for REAUTHENTICATION, ReasonRequired must already be set.
            set
            {
                int addition = 0;
                this.SuspendLayout();
                if (m_dlgType != value)
                {
                    if (Agilent.MSAcquisition.Compliance.DialogType.LOGIN == value)
                    {
                        this.Text = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGIN_DIALOG_TITLE;
                        this.lblUnlockMessage.Text = "";
                        this.grpboxReason.Visible = false;
                        this.lblUserName.Location = new System.Drawing.Point(this.lblUserName.Location.X, 25);
                    }
                    else if (Agilent.MSAcquisition.Compliance.DialogType.UNLOCK == value)
                    {
                        this.Text = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_UNLOCK_DIALOG_TITLE;
                        this.grpboxReason.Visible = false;
                        string message = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_LOCKED;
                        message += "\n\n";
                        string unlockMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_UNLOCK_MESSAGE;
                        unlockMessage = unlockMessage.Replace(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REPLACEABLE, Domain + "\\" + UserName);
                        this.lblUnlockMessage.Text = message + unlockMessage;
                        this.m_sAppUnlockMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_UNLOCK_ERROR_MESSAGE;
                        this.m_sAppUnlockMessage = this.m_sAppUnlockMessage.Replace(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REPLACEABLE, Domain + "\\" + UserName);
                        // The user name row starts 17 pixels below the wrapped unlock text, whose
                        // height depends on the message length up to the label's maximum size.
                        this.lblUserName.Location = new System.Drawing.Point(this.lblUserName.Location.X, this.lblUnlockMessage.Location.Y + this.lblUnlockMessage.Size.Height + 17);
                    }
                    else if (Agilent.MSAcquisition.Compliance.DialogType.REAUTHENTICATION == value)
                    {
                        this.Text = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REAUTHENTICATION_DIALOG_TITLE;
                        this.lblUnlockMessage.Text = "";
                        if (this.m_ReasonRequired)
                        {
                            this.grpboxReason.Visible = true;
                            this.grpboxReason.TabIndex = 4;
                            // Makes room for the reason box, which sits where the buttons normally
                            // are.
                            addition = 65;
                        }
                        else
                        {
                            this.grpboxReason.Visible = false;
                            addition = 0;
                        }
                        this.lblUserName.Location = new System.Drawing.Point(this.lblUserName.Location.X, 25);
                    }
                    // Each row is placed relative to the one above: password 37 pixels below the
                    // user name, domain 37 below that, and buttons 45 below the domain plus any
                    // reason space. For LOGIN this gives 25, 62, 99 and 144; in re-authentication
                    // with a required reason the buttons move to 209.
                    this.comboUserName.Location = new System.Drawing.Point(this.comboUserName.Location.X, lblUserName.Location.Y);
                    this.lblPassword.Location = new System.Drawing.Point(this.lblPassword.Location.X, this.lblUserName.Location.Y + 37);
                    this.txtPassword.Location = new System.Drawing.Point(this.txtPassword.Location.X, this.lblPassword.Location.Y);
                    this.lblDomain.Location = new System.Drawing.Point(this.lblDomain.Location.X, this.lblPassword.Location.Y + 37);
                    this.comboDomain.Location = new System.Drawing.Point(this.comboDomain.Location.X, this.lblDomain.Location.Y);
                    this.btnOK.Location = new System.Drawing.Point(this.btnOK.Location.X, this.lblDomain.Location.Y + 45 + addition);
                    this.btnCancel.Location = new System.Drawing.Point(this.btnCancel.Location.X, this.btnOK.Location.Y);
                    // In re-authentication with a reason, the form grows by the unlock label
                    // height plus 95; in the other layouts it grows by that height plus 30.
                    this.Height += this.lblUnlockMessage.Height + 30 + addition;
                    m_dlgType = value;
                }
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }


        public string PassWord
        {
            get
            {
                return m_Password;
            }
        }
        /// <summary>
        /// Handles OK, which is also the form's accept button. The reason check runs first, so
        /// nothing is authenticated without one. The user name is checked after trimming but
        /// authenticated as typed. A rejected password clears the password box and leaves the form
        /// open; the message depends on the layout, and none is shown in re-authentication mode. On
        /// success the password is stored and DialogResult is set to OK, which closes a modal
        /// dialog; only the login layout also saves the recent names and hides the form.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (m_ReasonRequired)
            {
                if (!string.IsNullOrEmpty(this.txtReason.Text))
                {
                    m_Reason = this.txtReason.Text;
                }
                else
                {
                    
                    MessageBox.Show(this, Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REASON_NULL_OR_EMPTY, Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_MASSHUNTER_COMPLIANCE,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Puts the cursor back in the reason box so the user can type without another
                    // click.
                    ActiveControl = this.txtReason;
                    this.txtReason.Focus();
                    return;
                }                
            }
            this.UserName = comboUserName.Text;
            if (string.IsNullOrEmpty(comboDomain.Text))
            {
                // An empty domain falls back to the machine name, and that value is also what gets
                // saved in the recent domains list.
                this.Domain = System.Environment.MachineName;
            }
            else
            {
                this.Domain = comboDomain.Text;
            }

            if (!string.IsNullOrEmpty(UserName.Trim()))
            {
                bool bOK = AuthenticateUser(UserName, txtPassword.Text, Domain);
                if (!bOK)
                {
                    txtPassword.Text = "";
                    // Turns the logon error code into the system's text for that code.
                    Win32Exception err = new Win32Exception(m_nErrorCode);
                    if (CurrentDialogType == DialogType.LOGIN)
                    {
                        if (m_nErrorCode == 0)
                        {
                            MessageBox.Show( Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_FAILURE ,
                                    Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_MESSAGE,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(err.Message,
                                    Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_MESSAGE,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (Agilent.MSAcquisition.Compliance.DialogType.UNLOCK == CurrentDialogType)
                    {
                        if (this.m_sAppUnlockMessage != null)
                        {

                            MessageBox.Show(this.m_sAppUnlockMessage,
                                        Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_UNLOCK_MESSAGE, 
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    m_Password = this.txtPassword.Text;
                    this.DialogResult = DialogResult.OK;
                    if (CurrentDialogType == DialogType.LOGIN)
                    {
                        // Saved before hiding so the names just used become the first entries next
                        // time.
                        UpdateMRUs();
                        this.Hide();
                    }
                }
            }
            else
            {
                txtPassword.Text = "";
                MessageBox.Show(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_FAILURE, 
                                Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_MESSAGE, 
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the same check as btnOK_Click without any UI, returning false and an error message
        /// instead of showing message boxes. It writes the fields directly, so it works on a
        /// background instance, and it sets the stored password only on success. Unlike OK, it does
        /// not trim the user name before the empty check. Any exception, including one from
        /// AuthenticateUser, becomes a false result with a generic validation message.
        /// </summary>
        public bool ValidateUser(string userName, string password, string domainName, out string errorMessage)
        {
            errorMessage = string.Empty;
            bool retValue = true;
            try
            {
                this.m_sUserName = userName;
                
                if (string.IsNullOrEmpty(domainName))
                {
                    this.m_sDomain = System.Environment.MachineName;
                }
                else
                {
                    this.m_sDomain = domainName;
                }

                if (!string.IsNullOrEmpty(this.m_sUserName))
                {
                    bool bOK = AuthenticateUser(this.m_sUserName, password, this.m_sDomain);
                    if (!bOK)
                    {
                        Win32Exception err = new Win32Exception(m_nErrorCode);
                        // Only the login layout passes on the system error text; every other
                        // layout gets the generic validation message.
                        if (CurrentDialogType == DialogType.LOGIN)
                        {
                            if (m_nErrorCode == 0)
                            {
                                retValue = false;
                                errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_FAILURE;
                            }
                            else
                            {
                                retValue = false;
                                errorMessage = err.Message;
                            }
                        }
                        else {
                            retValue = false;
                            errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_VALIDATION;
                        }
                    }
                    else
                    {
                        retValue = true;
                        m_Password = password ;
                    }
                }
                else
                {
                    retValue = false;                    
                    errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOGON_FAILURE;
                }
            }
            catch
            {
                retValue = false;
                errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_VALIDATION;
            }
            return retValue;
        }

        /// <summary>
        /// The Cancel button also has DialogResult.Cancel set in InitializeComponent; this handler
        /// sets the same result explicitly.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel; 
        }

        /// <summary>
        /// Logs the account on through CLoginUtils.LogonUser, then keeps only those configured
        /// roles the returned principal belongs to. It returns true only if the logon yields a
        /// principal and at least one role matches. Example: with roles A, B and C and a user in A
        /// and C, the copy becomes A, empty, C, the count is 2, and m_sRoles becomes A, C.
        /// Exceptions are rethrown to the caller.
        /// </summary>
        public bool AuthenticateUser(string userName, string password, string domain)
        {
            WindowsPrincipal winuser = null;
            try
            {
                m_nErrorCode = CLoginUtils.LogonUser(userName, password, domain, out winuser);
                // if winuser is null, just return false and keep the same error code as logonUser function
                if (winuser == null)
                {
                    return false;
                }

                // Works on a copy so that blanking non-matching entries does not alter the role
                // list for later calls.
                string[] sTempRoles = new string[this.m_sTotalRoles.GetLength(0)];
                
                this.m_sTotalRoles.CopyTo(sTempRoles, 0);
    
                int nRoleFound = 0;
                for (int i = 0; i < sTempRoles.Length; i++)
                {
                    if (!winuser.IsInRole(sTempRoles[i]))
                    {
                        // make current one empty
                        sTempRoles[i] = "";
                    }
                    else
                    {
                        nRoleFound++;
                    }
                }

                if (nRoleFound > 0)
                {
                    //We found atleast one role belongs to the user.
                    m_sRoles = new string[nRoleFound];
                    // The counter is reused as the write index, so after this loop it again equals
                    // the number of matched roles.
                    nRoleFound = 0;
                    foreach (string sRole in sTempRoles)
                    {
                        if (sRole != "")
                        {
                            m_sRoles[nRoleFound++] = sRole;
                        }
                    }

                }

                if (nRoleFound > 0)
                {
                    return true;
                }
                return false;
            }
            catch (SystemException se)
            {
                throw se;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fills the two combo boxes from this application's entry in the XML file, newest first as
        /// UpdateMRUs stores them, taking at most five of each. Application names match
        /// case-insensitively. A missing or unreadable file, or a missing Name attribute, is caught
        /// and leaves the lists empty.
        /// </summary>
        private void InitMRUs()
        {
            XmlDocument xmlDomDoc = null;
            XmlNodeList appsNodeList = null;
            XmlNode appNode = null;

            try
            {
                xmlDomDoc = new XmlDocument();
                // With no resolver, loading does not fetch external resources referenced by the
                // file.
                xmlDomDoc.XmlResolver = null;
                xmlDomDoc.Load(m_sComplianceInfoFile);

                appsNodeList = xmlDomDoc.SelectNodes("UserInformation/Applications/Application");

                foreach (XmlNode currentApp in appsNodeList)
                {
                    if (currentApp.Attributes["Name"].Value.ToUpper() == m_sAppName.ToUpper())
                    {
                        appNode = currentApp;
                        break;
                    }
                }

                if (appNode != null)
                {
                    XmlNodeList mruUsers = appNode.SelectNodes("MRUUsers/User");
                    XmlNodeList mruDomains = appNode.SelectNodes("MRUDomains/Domain");

                    UInt64 i = 0;
                    foreach (XmlNode currentUser in mruUsers)
                    {
                        // The counter is tested before it is incremented, so entries are added
                        // while it is 0 to 4: with seven stored users, only the first five are
                        // shown.
                        if (5 <= i++)
                        {
                            break;
                        }

                        this.comboUserName.Items.Add(currentUser.InnerText);
                    }

                    i = 0;
                    foreach (XmlNode currentDomain in mruDomains)
                    {
                        if (5 <= i++)
                        {
                            break;
                        }

                        this.comboDomain.Items.Add(currentDomain.InnerText);
                    }
                }
	        }
            catch (SystemException)
            {
	        }
            catch
            {
            }
        }

        /// <summary>
        /// Moves the current user name and domain to the front of this application's recent lists
        /// and writes the file. It creates the file when missing, recreates it when it cannot be
        /// parsed, and adds an Application element with empty lists if no entry matches. Example
        /// with users a b c d e: logging in as f drops e and gives f a b c d; logging in as c gives
        /// c a b d e. User and domain text match case-sensitively, unlike the application name.
        /// </summary>
        private void UpdateMRUs()
        {
            XmlDocument xmlDomDoc = null;
            XmlNodeList appsNodeList = null;
            XmlNode appNode = null;
            XmlNode mruUsersNode = null;
            XmlNode mruDomainsNode = null;
            XmlNode newUserNode;
            XmlNode newDomainNode;
            bool bNodeExists = false;

            if (m_sComplianceInfoFile == null)
            {
                return;
            }

            try
            {
                xmlDomDoc = new XmlDocument();
                xmlDomDoc.XmlResolver = null;

                if (File.Exists(m_sComplianceInfoFile) == false)
                {
                    CreateComplianceInfo();
                }

                try 
                {
                    xmlDomDoc.Load(m_sComplianceInfoFile);
                }
                catch (SystemException)
                {
                    // A file that fails to parse is overwritten with a fresh skeleton, which
                    // discards its previous contents.
                    CreateComplianceInfo();
                    xmlDomDoc.Load(m_sComplianceInfoFile);
                }

                appsNodeList = xmlDomDoc.SelectNodes("UserInformation/Applications/Application");

                foreach (XmlNode currentApp in appsNodeList)
                {
                    if (currentApp.Attributes["Name"].Value.ToUpper() == m_sAppName.ToUpper())
                    {
                        appNode = currentApp;
                        mruUsersNode = appNode.SelectSingleNode("MRUUsers");
                        mruDomainsNode = appNode.SelectSingleNode("MRUDomains");
                        break;
                    }
                }

                if (appNode == null)
                {
                    //Create a new Application entry
                    XmlNode root = xmlDomDoc.SelectSingleNode("UserInformation/Applications");

                    appNode = root.AppendChild(xmlDomDoc.CreateNode(XmlNodeType.Element, "Application", null));
                    XmlElement appElement = (XmlElement) appNode;
                    appElement.SetAttribute("Name", m_sAppName);

                    mruUsersNode = appNode.AppendChild(xmlDomDoc.CreateNode(XmlNodeType.Element, "MRUUsers", null));
                    mruDomainsNode = appNode.AppendChild(xmlDomDoc.CreateNode(XmlNodeType.Element, "MRUDomains", null));
                }

                XmlNodeList mruUsers = mruUsersNode.SelectNodes("User");
                XmlNodeList mruDomains = mruDomainsNode.SelectNodes("Domain");

                //first remove it if user name already exists within the list node
                //so, it can show up in the first place of the list        
                bNodeExists = false;
                foreach (XmlNode currentUser in mruUsers)
                {
                    if (currentUser.InnerText == UserName)
                    {
                        mruUsersNode.RemoveChild(currentUser);
                        bNodeExists = true; //Already Exists
                        break;
                    }
                }

                // Only one node is removed per call, so a list that already holds more than five
                // stays above five.
                if (bNodeExists == false)
                {
                    //maximum 5 MRU, so remove one node
                    if (5 <= mruUsers.Count)
                    {
                        mruUsersNode.RemoveChild(mruUsersNode.LastChild);
                    }
                }

                //same for domain node
                bNodeExists = false;
                foreach (XmlNode currentDomain in mruDomains)
                {
                    if (currentDomain.InnerText == Domain)
                    {
                        mruDomainsNode.RemoveChild(currentDomain);
                        bNodeExists = true; //Already Exists
                        break;
                    }
                }


                if (bNodeExists == false)
                {
                    if (5 <= mruDomains.Count)
                    {
                        mruDomainsNode.RemoveChild(mruDomainsNode.LastChild);
                    }
                }

                //put list node to the first place since user use it now.
                newUserNode = mruUsersNode.InsertBefore(xmlDomDoc.CreateNode(XmlNodeType.Element, "User", null), mruUsersNode.FirstChild);
                newUserNode.InnerText = UserName;
                newDomainNode = mruDomainsNode.InsertBefore(xmlDomDoc.CreateNode(XmlNodeType.Element, "Domain", null), mruDomainsNode.FirstChild);
                newDomainNode.InnerText = Domain;
	        }
            catch (SystemException)
            {
                // On failure the file is deleted; the finally block below still saves the
                // in-memory document to the same path.
                File.Delete(m_sComplianceInfoFile);
	        }
            catch
            {
                File.Delete(m_sComplianceInfoFile);
            }
            finally
            {
                if (null != xmlDomDoc)
                {
                    // Runs after both success and failure, so whatever the document holds at that
                    // point is written out.
                    xmlDomDoc.Save(m_sComplianceInfoFile);                    
                }
            }
        }

        /// <summary>
        /// Writes a skeleton file: a UserInformation root with a Version element and one
        /// Application element named after this application, holding empty MRUUsers and MRUDomains.
        /// The folder is created first if it does not exist, and any existing file at the path is
        /// replaced. Errors are swallowed, so the caller's subsequent Load is what reveals a
        /// failure.
        /// </summary>
        private void CreateComplianceInfo()
        {
            XmlTextWriter textWriter = null;

            try
            {
                Directory.CreateDirectory(m_sAppStoreFolder);

                textWriter = new XmlTextWriter(m_sComplianceInfoFile, Encoding.UTF8);

                // start info
                textWriter.WriteStartDocument();
                // compliance info and version
                textWriter.WriteStartElement("UserInformation");
                textWriter.WriteStartElement("Version");
                textWriter.WriteValue(m_nCurrentVersion);
                textWriter.WriteEndElement();
                // writer Applications
                textWriter.WriteStartElement("Applications");

                // write app info

                textWriter.WriteStartElement("Application");
                textWriter.WriteAttributeString("Name", m_sAppName);
                textWriter.WriteStartElement("MRUUsers");
                textWriter.WriteEndElement();
                textWriter.WriteStartElement("MRUDomains");
                textWriter.WriteEndElement();
                // The closing calls mirror the opening ones in reverse: Application, then
                // Applications, then UserInformation.
                textWriter.WriteEndElement(); //Application
                // end: writer Applications

                textWriter.WriteEndElement();
                // end compliance info

                textWriter.WriteEndElement();

                textWriter.WriteEndDocument();
                // end file
                textWriter.Close();
            }
            catch (SystemException)
            {
            }
            catch
            {
            }

        }

        /// <summary>
        /// Runs when the form is first shown. In re-authentication the account cannot be changed,
        /// so both combo boxes are disabled and only the password is asked for. Otherwise the first
        /// entry of each list, which is the most recent, is preselected, and focus goes to the
        /// password box when a user name is present.
        /// </summary>
        private void LoginDialog_Load(object sender, EventArgs e)
        {
            try
            {
                if (CurrentDialogType == DialogType.REAUTHENTICATION)
                {
                    this.comboUserName.Enabled = false;
                    this.comboDomain.Enabled = false;
                    ActiveControl = this.txtPassword;
                }
                else
                {
                    if (this.comboUserName.Items.Count > 0)
                    {
                        this.comboUserName.SelectedIndex = 0;
                    }

                    if (comboDomain.Items.Count > 0)
                    {
                        this.comboDomain.SelectedIndex = 0;
                    }
                    if (!string.IsNullOrEmpty(comboUserName.Text))
                    {
                        ActiveControl = this.txtPassword;
                    }
                    else
                    {
                        ActiveControl = this.comboUserName;
                    }
                }
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            
            base.Dispose(disposing);

        }

        /// <summary>
        /// Designer layout. The initial positions match the login layout, the reason box starts
        /// hidden, Enter and Escape trigger OK and Cancel through AcceptButton and CancelButton,
        /// and the title bar has no control box.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblDomain = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUnlockMessage = new System.Windows.Forms.Label();
            this.comboUserName = new System.Windows.Forms.ComboBox();
            this.comboDomain = new System.Windows.Forms.ComboBox();
            this.grpboxReason = new System.Windows.Forms.GroupBox();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.grpboxReason.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(315, 135);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(97, 31);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(197, 135);
            this.btnOK.Margin = new System.Windows.Forms.Padding(4);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(97, 31);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblDomain
            // 
            this.lblDomain.AutoSize = true;
            this.lblDomain.Location = new System.Drawing.Point(15, 99);
            this.lblDomain.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblDomain.Name = "lblDomain";
            this.lblDomain.Size = new System.Drawing.Size(43, 13);
            this.lblDomain.TabIndex = 19;
            this.lblDomain.Text = "Domain";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(15, 62);
            this.lblPassword.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 13);
            this.lblPassword.TabIndex = 18;
            this.lblPassword.Text = "Password";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(15, 25);
            this.lblUserName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(60, 13);
            this.lblUserName.TabIndex = 17;
            this.lblUserName.Text = "User Name";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(102, 62);
            this.txtPassword.Margin = new System.Windows.Forms.Padding(4);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(310, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // lblUnlockMessage
            // 
            this.lblUnlockMessage.AutoSize = true;
            this.lblUnlockMessage.Location = new System.Drawing.Point(19, 11);
            this.lblUnlockMessage.MaximumSize = new System.Drawing.Size(400, 102);
            this.lblUnlockMessage.Name = "lblUnlockMessage";
            this.lblUnlockMessage.Size = new System.Drawing.Size(0, 13);
            this.lblUnlockMessage.TabIndex = 21;
            // 
            // comboUserName
            // 
            this.comboUserName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboUserName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboUserName.FormattingEnabled = true;
            this.comboUserName.Location = new System.Drawing.Point(102, 25);
            this.comboUserName.Name = "comboUserName";
            this.comboUserName.Size = new System.Drawing.Size(310, 21);
            this.comboUserName.TabIndex = 0;
            // 
            // comboDomain
            // 
            this.comboDomain.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.comboDomain.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboDomain.FormattingEnabled = true;
            this.comboDomain.Location = new System.Drawing.Point(102, 99);
            this.comboDomain.Name = "comboDomain";
            this.comboDomain.Size = new System.Drawing.Size(310, 21);
            this.comboDomain.TabIndex = 3;
            // 
            // grpboxReason
            // 
            this.grpboxReason.Controls.Add(this.txtReason);
            this.grpboxReason.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.grpboxReason.Location = new System.Drawing.Point(8, 124);
            this.grpboxReason.Name = "grpboxReason";
            this.grpboxReason.Size = new System.Drawing.Size(416, 78);
            this.grpboxReason.TabIndex = 22;
            this.grpboxReason.TabStop = false;
            this.grpboxReason.Text = "Reason";
            this.grpboxReason.Visible = false;
            // 
            // txtReason
            // 
            this.txtReason.Location = new System.Drawing.Point(10, 17);
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.Size = new System.Drawing.Size(394, 53);
            this.txtReason.TabIndex = 4;
            // 
            // LoginDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(437, 175);
            this.ControlBox = false;
            this.Controls.Add(this.grpboxReason);
            this.Controls.Add(this.comboDomain);
            this.Controls.Add(this.comboUserName);
            this.Controls.Add(this.lblUnlockMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblDomain);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.Name = "LoginDialog";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 15, 5);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MassHunter Workstation Logon";
            this.Load += new System.EventHandler(this.LoginDialog_Load);
            this.grpboxReason.ResumeLayout(false);
            this.grpboxReason.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
