/*
 * Shared constants used across the library: the registry key and value names that locate the
 * install home, and the relative directory and file names of the configuration. It also holds the
 * element and attribute names of the command-role map XML, the name of the unlock privilege, the
 * password-encryption parameters, and the backslash separator in both char and string form.
 */
using System;

namespace Agilent.MSAcquisition.Compliance
{
    class Globals
    {

        public const string AGTPIC_AGILENT_MASSHUNTER           = @"SOFTWARE\Agilent\MassHunter";
        public const string AGTPIC_CUSTOMER_HOME                = "CustomerHome";
        public const string AGTPIC_AGILENT_ACQ                  = @"SOFTWARE\Agilent\MassHunter\Workstation\Acq";
        public const string AGTPIC_INSTALL_HOME                 = "Home";
        public const string AGTPIC_SYS_DEFAULT_SYSTEM_CONFIG_DIR= @"configuration\system\default\";
        public const string AGTPIC_SYS_PRIVILEGE_CONFIG_FILE    = "CommandRoleMap.xml";
        public const string AGTPIC_SYS_COMPLIANCEINFO_FILE      = "ComplianceInfo.xml";
        public const string AGTPIC_APP_STORE                    = @"appstore\";
        public const string USERINFORMATION                     = "UserInformation";
        public const string APPLICATIONS                        = "Applications";
        public const string APPLICATION                         = "Application";
        public const string MRUUSERS                            = "MRUUsers";
        public const string MRUDOMAINS                          = "MRUDomains";
        public const string USER                                = "User";
        public const string DOMAIN                              = "Domain";
        public const string NAME                                = "Name";
        public const string VERSION                             = "Version"; 
        /// <summary>
        /// Root element name. Paths such as CommandRoleMap/Applications/Application and
        /// Privileges/Privilege/Roles/Role are joined from these names at run time.
        /// </summary>
        public const string COMMANDROLEMAP                      = "CommandRoleMap";
        public const string PRIVILEGES                          = "Privileges";
        public const string PRIVILEGE                           = "Privilege";
        public const string ROLES                               = "Roles";
        public const string ROLE                                = "Role";
        public const string REQUIRE_USER_VALIDATION             = "RequireUserValidation";
        public const string REQUIRE_REASON                      = "RequireReason";
        /// <summary>
        /// Privilege name that LockApplication checks before letting a different user end a lock.
        /// </summary>
        public const string PRIVILEGE_UNLOCK_APPLICATION        = "Unlock_and_Close_Application";

        public const long   MAX_MRU                             = 5;

        //If the password and data are same on different machines, the encryption methods generate the same cipher text
        public const string PASSWORD1           = "PASSWORD!";
        public const string PASSWORD2           = "PASSWORD@";
        /// <summary>
        /// Despite its name, this is the hash algorithm name handed to PasswordDeriveBytes, not a
        /// cipher name.
        /// </summary>
        public const string AES_ALGORITHM_NAME  = "SHA1";
        /// <summary>
        /// Its ASCII bytes become the cipher's initial vector, and they must number 16 to match the
        /// block size.
        /// </summary>
        public const string INITIALVECTOR       = "0123456789ABCDEF";
        /// <summary>
        /// Iteration count for the key derivation. Changing this or any encryption value here makes
        /// previously stored ciphertext undecryptable.
        /// </summary>
        public const int    PASSWORDITERATIONS  = 2;
        /// <summary>
        /// Key length in bits, divided by 8 to request a 32-byte key.
        /// </summary>
        public const int    KEYSIZE             = 256;

        /// <summary>
        /// The char form is for String.Split, and the string form below serves Contains, EndsWith
        /// and concatenation. Both must stay a backslash.
        /// </summary>
        public const char DOMAINNAME_SPLITCHAR      = '\\'; //splitting the userWithDomain by backslash
        public const string DOMAINNAME_SEPARATOR_CHAR = @"\"; //separater being used while getting the domain name
    }
}
