/*
 * Performs interactive and programmatic login for a named application and hands back a compliance
 * object bound to the authenticated user. Both login paths first read the full role list from the
 * command-role map and then drive a LoginDialog. They store the chosen roles, user, domain and an
 * encrypted copy of the password, and pass them to CTallalorCompliance.Init. The success flag they
 * set gates LockApplication, which loops lock and unlock dialogs until the original user or an
 * authorised other user comes back. Passwords are encrypted with Rijndael in CBC mode using a key
 * derived from shared constants and kept as Base64, which GetDecryptedPassword and LoginEx
 * reverse.
 */
using System;
using System.IO;
using System.Xml;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Agilent.MSAcquisition.Compliance.Properties;

namespace Agilent.MSAcquisition.Compliance
{
    [ComVisible(true), Guid("6DA6D2A5-07AA-4b9c-A583-739B89DAB56B")]
    public class CTallalorSecurity : ITallalorSecurity
    {
        /// <summary>
        /// Every role defined at the top level of the map, offered in the login dialogs and
        /// refreshed on each login.
        /// </summary>
        private string[] m_sTotalRoles;
        /// <summary>
        /// Roles the user selected in the dialog at the last successful login.
        /// </summary>
        private string[] m_sRoles;
        /// <summary>
        /// Set by Login and LoginEx. LockApplication refuses to run while it is false.
        /// </summary>
        private bool m_bIsLoginSuccessful;
        private string m_sAppName;
        private string m_sUsername;
        private string m_sDomain;
        /// <summary>
        /// Base64 ciphertext of the last login password, returned by GetEncryptedPassword. It is
        /// null until a login succeeds.
        /// </summary>
        private string m_EncryptedPass;
        readonly string m_sPrivilegeConfigFile;

        // constructor
        public CTallalorSecurity ()
        {
            m_sTotalRoles         = null;
            m_sRoles              = null;
            m_bIsLoginSuccessful  = false;
            m_sAppName            = null;
            m_sUsername           = null;
            m_sDomain             = null;
            m_EncryptedPass       = null;

            // Builds the map path from the registry home value the same way CTallalorCompliance
            // does, so both classes read the same file.
            try
            {
                m_sPrivilegeConfigFile = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Globals.AGTPIC_AGILENT_ACQ).GetValue(Globals.AGTPIC_INSTALL_HOME).ToString();

                if (!m_sPrivilegeConfigFile.EndsWith(Globals.DOMAINNAME_SEPARATOR_CHAR))
                {
                    m_sPrivilegeConfigFile += Globals.DOMAINNAME_SEPARATOR_CHAR;
                }

                m_sPrivilegeConfigFile += Globals.AGTPIC_SYS_DEFAULT_SYSTEM_CONFIG_DIR + Globals.AGTPIC_SYS_PRIVILEGE_CONFIG_FILE;

            }
            catch (SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
        }


        ////////////////////// Interface - ITallalorSecurity - Implementation /////////////////////////
        bool ITallalorSecurity.Login (string appName, ref ITallalorCompliance objITallalorCompliance)
        {
            LoginDialog m_loginDialogObj = null;

            try
            {
                // Cleared first so the caller sees null on cancel or when an exception escapes.
                objITallalorCompliance=null;

                // Null, empty or whitespace-only application names are rejected before any file or
                // dialog work.
                if(appName==null || appName.Trim() == "")
                {
                    throw new System.ArgumentException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_INVALID_APPNAME);
                }

                m_sAppName = appName;

                // Must run before the dialog is built so the role list passed to it is current. It
                // throws if the map is missing or unreadable.
                FillRolesFromPrivConfigFile();

                m_loginDialogObj = new LoginDialog(m_sAppName);

                if(m_loginDialogObj == null)
                {
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED);
                }

                m_loginDialogObj.CurrentDialogType = DialogType.LOGIN;
                m_loginDialogObj.SetListOfAllRoles( m_sTotalRoles );

                if (System.Windows.Forms.DialogResult.OK == m_loginDialogObj.ShowDialog())
                {
                    // The roles, password, user and domain are read from the dialog here, before
                    // the finally block disposes it.
                    m_sRoles = m_loginDialogObj.GetRoles();

                    m_EncryptedPass = EncryptPassword(m_loginDialogObj.PassWord, Globals.PASSWORD1, Globals.PASSWORD2, Globals.AES_ALGORITHM_NAME, Globals.PASSWORDITERATIONS, Globals.INITIALVECTOR, Globals.KEYSIZE);

                    m_sUsername = m_loginDialogObj.UserName;
                    // An empty domain means a local account, so the machine name is stored
                    // instead.
                    if ("" == m_loginDialogObj.Domain || null == m_loginDialogObj.Domain)
                    {
                        m_sDomain = Environment.MachineName;
                    }
                    else
                    {
                        m_sDomain = m_loginDialogObj.Domain;
                    }

                    // A fresh compliance object per login carries this user's context to the
                    // caller.
                    CTallalorCompliance objTallalorCompliance = new CTallalorCompliance();
                    objTallalorCompliance.Init(m_sUsername, m_sDomain, m_sAppName, m_sRoles);
                    objITallalorCompliance = objTallalorCompliance;

                    if (null != objITallalorCompliance)
                    {
                        m_bIsLoginSuccessful = true;
                    }
                }
                else
                {
                    m_bIsLoginSuccessful = false;
                }
                return m_bIsLoginSuccessful;
            }
            catch (System.SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
            finally
            {
                // Disposes the dialog on every path, including exceptions, after its values have
                // been copied.
                if (null != m_loginDialogObj)
                {
                    m_loginDialogObj.Dispose();
                }
            }
        }


    /// <summary>
    /// Non-interactive login that does not throw: any failure returns false with a message in
    /// errorMessage. The password arrives as Base64 ciphertext in the form EncryptPassword
    /// produces.
    /// </summary>
    bool ITallalorSecurity.LoginEx(string appName, string user, string encryptedPassword, string domain, ref ITallalorCompliance pCompliance, out string errorMessage)
    {
        bool retValue = true;
        errorMessage = string.Empty;

        m_bIsLoginSuccessful = false;
        pCompliance = null;
        LoginDialog m_loginDialogObj = null;

        try
        {
            string username = string.Empty;
            string userdomain = string.Empty;
            string decryptedPassword = string.Empty;

            // A user given as DOMAIN\name overrides the domain argument. For example, LAB\operator
            // gives user operator and domain LAB. A null user throws here and is reported through
            // the catch blocks.
            if (user.Contains(Globals.DOMAINNAME_SEPARATOR_CHAR))
            {
                string[] userSplits = user.Split(new char[] { Globals.DOMAINNAME_SPLITCHAR });
                username = userSplits[1];
                userdomain = userSplits[0];
            }
            else
            {
                username = user;
                userdomain = domain;
            }

            // Unlike Login, a bad application name is reported through errorMessage instead of
            // being thrown.
            if (string.IsNullOrEmpty(appName))
            {
                errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_INVALID_APPNAME;
                retValue = false;
                return retValue;
            }

            m_sAppName = appName;

            FillRolesFromPrivConfigFile();

            m_loginDialogObj = new LoginDialog(m_sAppName, true);

            if (m_loginDialogObj == null)
            {
                errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED;
                retValue = false;
                return retValue;
            }

            m_loginDialogObj.CurrentDialogType = DialogType.LOGIN;
            m_loginDialogObj.SetListOfAllRoles(m_sTotalRoles);

            // Bad Base64 or a wrong key makes DecryptPassword throw. The catch below turns that
            // into false with the decryption-failure message.
            decryptedPassword = DecryptPassword(encryptedPassword, Globals.PASSWORD1, Globals.PASSWORD2, Globals.AES_ALGORITHM_NAME, Globals.PASSWORDITERATIONS, Globals.INITIALVECTOR, Globals.KEYSIZE);

            // ValidateUser may set errorMessage. If it returns false, that text is replaced by the
            // generic validation message below.
            bool isValidUser = m_loginDialogObj.ValidateUser(username, decryptedPassword, userdomain, out errorMessage);

            if (isValidUser)
            {
                // After validation the stored values are read back from the dialog, as Login does,
                // instead of from the arguments.
                m_sRoles = m_loginDialogObj.GetRoles();

                // Re-encrypted from the dialog's password so GetEncryptedPassword returns a value
                // in the same form as after Login.
                m_EncryptedPass = this.EncryptPassword(m_loginDialogObj.PassWord, Globals.PASSWORD1, Globals.PASSWORD2, Globals.AES_ALGORITHM_NAME, Globals.PASSWORDITERATIONS, Globals.INITIALVECTOR, Globals.KEYSIZE);
                m_sUsername = m_loginDialogObj.UserName;

                if (string.IsNullOrEmpty(m_loginDialogObj.Domain))
                {
                    m_sDomain = Environment.MachineName;
                }
                else
                {
                    m_sDomain = m_loginDialogObj.Domain;
                }

                CTallalorCompliance objTallalorCompliance = new CTallalorCompliance();
                objTallalorCompliance.Init(m_sUsername, m_sDomain, m_sAppName, m_sRoles);
                pCompliance = objTallalorCompliance;

                if (null != pCompliance)
                {
                    m_bIsLoginSuccessful = true;
                }
            }
            else
            {
                retValue = false;
                errorMessage = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_VALIDATION;
                m_bIsLoginSuccessful = false;
            }

        }
        catch (System.SystemException ex)
        {
            // Exceptions become a false result. errorMessage gets the exception text, which for
            // encryption failures is the wrapped resource message.
            retValue = false;
            errorMessage = ex.Message;
        }
        catch (Exception ex)
        {
            retValue = false;
            errorMessage = ex.Message;
        }
        finally
        {
            if (null != m_loginDialogObj)
            {
                m_loginDialogObj.Dispose();
            }
        }
        return retValue;
    }
        

        /// <summary>
        /// Always returns true and leaves every stored value unchanged, including the success flag.
        /// </summary>
        bool ITallalorSecurity.Logout ()
        {
            return true;
        }

        /// <summary>
        /// Blocks the caller until someone unlocks. Returns true when the logged-in user re-enters
        /// credentials, and false when a different user holding the unlock privilege takes over.
        /// Throws UnauthorizedAccessException if no login has succeeded.
        /// </summary>
        bool ITallalorSecurity.LockApplication ()
        {
            CTallalorCompliance m_CTallalorComplianceObj        = null;
            LockDialog     m_LockDialogObj            = null;
            LoginDialog    m_LoginDialogObj           = null;
            string         sApplicationUnlockMsg      = null;
            string         sApplicationUnlockError    = null;
            string         sApplicationLockedErrorMsg = null;
            bool           bKeepLooping               = true;
            bool           bKeepLoginLooping          = true;
            bool           bUnlockApplication         = false;

            try
            {
                if (!m_bIsLoginSuccessful)
                {
                    throw new System.UnauthorizedAccessException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_USER_NOT_LOGGED_IN);
                }

                // One compliance object is reused for every other-user check, and Init overwrites
                // its context each time.
                m_CTallalorComplianceObj = new CTallalorCompliance();
                m_LockDialogObj = new LockDialog();
                if(null == m_LockDialogObj)
                {
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED);
                }

                m_LoginDialogObj = new LoginDialog(m_sAppName);
                if(null == m_LoginDialogObj)
                {
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED);
                }

                sApplicationLockedErrorMsg = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_IN_USE_AND_LOCKED;
                sApplicationLockedErrorMsg += "\n\n";
                sApplicationUnlockMsg = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_UNLOCK_MESSAGE;
                sApplicationUnlockMsg = sApplicationUnlockMsg.Replace(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REPLACEABLE, m_sDomain + "\\" + m_sUsername);
                m_LockDialogObj.Text = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_LOCK_DIALOG_TITLE;

                // Setting the label before ShowDialog lets the dialog's Load handler move its
                // button below the text.
                m_LockDialogObj.lblHeading.Text = sApplicationLockedErrorMsg + sApplicationUnlockMsg;
                bKeepLooping = true;
                // Outer loop: any result other than OK simply shows the lock dialog again.
                while(bKeepLooping)
                {
                    if (DialogResult.OK == m_LockDialogObj.ShowDialog())
                    {
                        // The unlock dialog is preset with the locked session's user and domain,
                        // with an empty password, on every pass.
                        m_LoginDialogObj.Domain = m_sDomain;
                        m_LoginDialogObj.UserName = m_sUsername;
                        m_LoginDialogObj.txtPassword.Text = "";
                        m_LoginDialogObj.CurrentDialogType = DialogType.UNLOCK;
                        m_LoginDialogObj.SetListOfAllRoles(m_sTotalRoles);

                        bKeepLoginLooping = true;
                        while(bKeepLoginLooping)
                        {
                        // ShowDialog refuses a form that is already visible, and a denied attempt
                        // below leaves it visible, so it is hidden before each show.
                        m_LoginDialogObj.Visible = false;
                            if (DialogResult.OK == m_LoginDialogObj.ShowDialog())
                            {
                                m_LoginDialogObj.Visible = true;
                                
                                // Plain string equality, so case matters. A dialog domain of lab
                                // does not match a stored LAB and goes down the privilege path.
                                if (m_sUsername == m_LoginDialogObj.UserName && m_sDomain == m_LoginDialogObj.Domain)
                                {
                                    m_LoginDialogObj.Hide();
                                    bKeepLooping = false;
                                    bKeepLoginLooping = false;
                                    bUnlockApplication = true;
                                }
                                else
                                {
                                    ITallalorCompliance ITallalorComplianceObj = null;
                                    // Any other user is judged by checking the roles chosen in the
                                    // dialog against the unlock privilege in the map.
                                    m_CTallalorComplianceObj.Init (m_LoginDialogObj.UserName, m_LoginDialogObj.Domain, this.m_sAppName, m_LoginDialogObj.GetRoles());
                                    ITallalorComplianceObj = m_CTallalorComplianceObj;
                                    if (null == ITallalorComplianceObj)
                                    {
                                        throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED);
                                    }
                                    bool assignedPriv = false;
                                    ITallalorComplianceObj.HasPrivilege(Globals.PRIVILEGE_UNLOCK_APPLICATION, ref assignedPriv);

                                    // Granted: both loops end and false is returned, marking the
                                    // session as taken over rather than resumed.
                                    if (true == assignedPriv)
                                    { 
                                        bKeepLooping = false;
                                        bKeepLoginLooping = false;
                                        bUnlockApplication = false; 
                                    }
                                    else
                                    {
                                        // Denied: the password is cleared, an error naming the
                                        // locked-by account is shown, and the unlock dialog
                                        // reappears.
                                        m_LoginDialogObj.txtPassword.Text = "";
                                        sApplicationUnlockError = Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_APPLICATION_UNLOCK_ERROR_MESSAGE;
                                        sApplicationUnlockError = sApplicationUnlockError.Replace(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_REPLACEABLE, m_sDomain + "\\" + m_sUsername);
                                        MessageBox.Show(sApplicationUnlockError, Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_UNLOCK_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        bKeepLooping = true;
                                        bKeepLoginLooping = true;
                                    }
                                }

                            }
                            else
                            {
                                // Cancelling the unlock dialog returns to the lock dialog rather
                                // than ending the lock.
                                bKeepLooping = true;
                                bKeepLoginLooping = false;
                                m_LoginDialogObj.Hide();
                            }
                        }
                    }
                }
                return bUnlockApplication;
            }
            catch(SystemException )
            {
                throw;
            }
            catch(Exception )
            {
                throw;
            }
            finally
            {
                // Both dialogs are disposed on every exit, including exceptions.
                if (null != m_LoginDialogObj)
                {
                    m_LoginDialogObj.Dispose();
                }

                if (null != m_LockDialogObj)
                {
                    m_LockDialogObj.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the Base64 ciphertext stored by the last successful login, or null before one.
        /// </summary>
        string ITallalorSecurity.GetEncryptedPassword()
        {
            return m_EncryptedPass;
        }

        /// <summary>
        /// Reverses EncryptPassword with the same constants. Input not produced that way throws an
        /// Exception carrying the decryption-failure message.
        /// </summary>
        string ITallalorSecurity.GetDecryptedPassword(string encryptedPassword)
        {
            try
            {
                string DecryptedPass = DecryptPassword(encryptedPassword, Globals.PASSWORD1, Globals.PASSWORD2, Globals.AES_ALGORITHM_NAME, Globals.PASSWORDITERATIONS, Globals.INITIALVECTOR, Globals.KEYSIZE);
                return DecryptedPass;
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the text and returns them as Base64. Key and vector come
        /// only from the fixed arguments, so identical input always gives identical output.
        /// </summary>
        private string EncryptPassword(string plainText, string pass1, string pass2, string hashAlgo, int passIterations, string initialVector, int keySize)
        {
            try
            {
                byte[] initialVectorBytes = System.Text.Encoding.ASCII.GetBytes(initialVector);
                byte[] pass2Bytes = System.Text.Encoding.ASCII.GetBytes(pass2);
                byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);

                // Key derivation uses pass1, the ASCII bytes of pass2 as salt, the named hash and
                // the iteration count. keySize is in bits, so 256 / 8 requests a 32-byte key,
                // which selects AES-256.
                PasswordDeriveBytes passDeriveBytes = new PasswordDeriveBytes(pass1, pass2Bytes, hashAlgo, passIterations);

                // Convert this into a key
                byte[] keyBytes = passDeriveBytes.GetBytes(keySize/8);

                // Create and initialize the RijndaelManaged object to Use Rijndael for encryption                
                RijndaelManaged rijndaelManagedObj = new RijndaelManaged();
                rijndaelManagedObj.Mode = CipherMode.CBC;

                // The vector's ASCII bytes must number 16 to match the default 128-bit block size,
                // or CreateEncryptor throws.
                ICryptoTransform encryptor = rijndaelManagedObj.CreateEncryptor(keyBytes, initialVectorBytes);

                MemoryStream memoryStreamObj = new MemoryStream();
                CryptoStream cryptoStreamObj = new CryptoStream(memoryStreamObj, encryptor, CryptoStreamMode.Write);

                cryptoStreamObj.Write(plainTextBytes, 0, plainTextBytes.Length);               
                // FlushFinalBlock writes the padded last block, and without it the ciphertext
                // would be cut short. With the default PKCS7 padding, a 5-byte password becomes 16
                // cipher bytes, or 24 Base64 characters.
                cryptoStreamObj.FlushFinalBlock();

                byte[] cipherArray = memoryStreamObj.ToArray();

                memoryStreamObj.Close();
                cryptoStreamObj.Close();
                

                return Convert.ToBase64String(cipherArray);

            }
            catch (Exception e)
            {
                // Any failure is wrapped with the encryption-failure message, and the original is
                // kept as the inner exception.
                throw new System.Exception(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_FAILED_TO_ENCRYPT, e);
            }
         }


        /// <summary>
        /// Mirror of EncryptPassword: it uses the same key derivation and vector to read the Base64
        /// ciphertext back into UTF-8 text.
        /// </summary>
        private string DecryptPassword(string cipherText, string pass1, string pass2, string hashAlgo, int passIterations, string initialVector, int keySize)
        {
            try
            {
                byte[] initialVectorBytes = System.Text.Encoding.ASCII.GetBytes(initialVector);
                byte[] pass2Bytes = System.Text.Encoding.ASCII.GetBytes(pass2);
                byte[] cipherArray = Convert.FromBase64String(cipherText);

                PasswordDeriveBytes passDeriveBytes = new PasswordDeriveBytes(pass1, pass2Bytes, hashAlgo, passIterations);
                byte[] keyBytes = passDeriveBytes.GetBytes(keySize/8);
              
                // Create and initialize the RijndaelManaged object to Use Rijndael for encryption                
                RijndaelManaged rijndaelManagedObj = new RijndaelManaged();
                rijndaelManagedObj.Mode = CipherMode.CBC;

                ICryptoTransform decryptor = rijndaelManagedObj.CreateDecryptor(keyBytes, initialVectorBytes);;

                MemoryStream memoryStreamObj = new MemoryStream(cipherArray);
                CryptoStream cryptoStreamObj = new CryptoStream(memoryStreamObj, decryptor, CryptoStreamMode.Read);

                
                // Padding means plaintext is never longer than ciphertext, so a buffer of the
                // cipher length is large enough. Only the byte count that Read reports is decoded.
                byte[] plainTextBytes = new byte[cipherArray.Length];

                int DecryptedCount = cryptoStreamObj.Read(plainTextBytes, 0, plainTextBytes.Length);

                memoryStreamObj.Close();
                cryptoStreamObj.Close();

                return System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, DecryptedCount);
            }
            catch (Exception e)
            {
                // Bad Base64, a wrong key or corrupt padding all surface as this wrapped
                // exception.
                throw new System.Exception(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_FAILED_TO_DECRYPT, e);
            }
         }

        
        /// <summary>
        /// Loads the map and replaces m_sTotalRoles with the text of each Role under the top-level
        /// Roles element, in document order. An empty Roles element gives an empty array.
        /// </summary>
        private void FillRolesFromPrivConfigFile ()
        {
            XmlDocument        m_xmlPrivilegeFile = null;
            XmlNode            rolesNode          = null;
            XmlNodeList        rolesNodeList      = null;

            try
            {
                //
                //Verify if the file exists
                //
                if (!System.IO.File.Exists(m_sPrivilegeConfigFile))
                {
                    // Checked first so a missing file raises FileNotFoundException instead of a
                    // load error.
                    throw new FileNotFoundException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_FILE_NOT_FOUND);
                }

                //
                //Load the XML file
                //
                m_xmlPrivilegeFile = new System.Xml.XmlDocument();
                if (null == m_xmlPrivilegeFile ) 
                {
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_OBJECT_NOT_INITIALIZED);
                }

                try
                {
                    // Any load failure, including malformed XML, is replaced by an XmlException
                    // with the corrupted-file message, and the original error is not kept.
                    m_xmlPrivilegeFile.Load(m_sPrivilegeConfigFile);
                }
                catch
                {
                    throw new XmlException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_FILE_CORRUPTED);            
                }


                //
                // Retrieve the Roles node
                //
                rolesNode = m_xmlPrivilegeFile.SelectSingleNode(Globals.COMMANDROLEMAP + "/" + Globals.ROLES);
                if ((null == rolesNode))
                {
                    // A map without a top-level Roles element stops the login with this exception.
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_NODE_NOT_PRESENT);
                }

                //
                // Retrieve the list of Role nodes
                //
                rolesNodeList = rolesNode.SelectNodes(Globals.ROLE);
                if (null == rolesNodeList)
                {
                    throw new NullReferenceException(Agilent.MSAcquisition.Compliance.Properties.Resources.IDS_ERR_NODE_NOT_PRESENT);
                }

                //
                // Initialize the member variable with the list of roles
                //
                m_sTotalRoles = new string[rolesNodeList.Count];
                int index = 0;

                foreach (XmlNode role in rolesNodeList)
                {
                    m_sTotalRoles[index++] = role.InnerText;
                }
            }
            catch (SystemException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
        }
    }
}
