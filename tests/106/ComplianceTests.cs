/*
 * Tests the compliance security component: login through its dialog, silent login, privilege
 * lookup, reauthentication and application locking. MakeHome, also used by the study submitter
 * tests, writes a temporary home and points both registry values at it. The home holds a role map
 * and a plain accounts file named by the LOGON_ACCOUNTS_FILE environment variable. Calls that open
 * dialogs block in modal loops, so Answer is started before them; its timer then feeds the top
 * form one step at a time. Private fields and EncryptPassword are reached through TestUtil
 * reflection, so expected ciphertexts use the component's own constants.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilent.MSAcquisition.Compliance;
using Xunit;

namespace Tests.P106
{
    public class ComplianceTests
    {
        /// <summary>
        /// User names come back prefixed with the machine name and a backslash, e.g. "HOST\root" on
        /// a machine named HOST.
        /// </summary>
        static readonly string Me = Environment.MachineName + "\\";

        static string MakeHome()
        {
            // Unlock_and_Close_Application and View belong to root with neither flag. Run belongs
            // to daemon and asks validation and a reason. Note belongs to daemon and asks only a
            // reason.
            return MakeHome(Privilege("Unlock_and_Close_Application", "ff", "root") + Privilege("Run", "tt", "daemon") + Privilege("Note", "ft", "daemon") + Privilege("View", "ff", "root"));
        }

        /// <summary>A role map privilege: its flags ("t"/"f") say whether user validation and a reason are asked.</summary>
        internal static string Privilege(string n, string val, string role)
        {
            // val needs at least two characters: the first sets RequireUserValidation, the second
            // RequireReason. Any character but 't' means false, and the bools are written as
            // "True"/"False".
            return "<Privilege Name='" + n + "' RequireUserValidation='" + (val[0] == 't') + "' RequireReason='" + (val[1] == 't') + "'><Roles><Role>" + role + "</Role></Roles></Privilege>";
        }

        /// <summary>Install and customer home in a temp folder (registry values as the code reads them), a role map of the
        /// privileges whose roles are Unix groups (root, daemon), and the accounts the sign-in stand-in accepts.</summary>
        internal static string MakeHome(string privileges)
        {
            string home = TestUtil.TempDir();
            Type g = typeof(CTallalorSecurity).Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
            // Both the install Home and the customer home point at the same folder; the key names
            // come from the component's Globals fields.
            TestUtil.SetRegistry((string)g.GetField("AGTPIC_AGILENT_ACQ").GetValue(null), "Home", home);
            TestUtil.SetRegistry((string)g.GetField("AGTPIC_AGILENT_MASSHUNTER").GetValue(null), "CustomerHome", home);
            Directory.CreateDirectory(Path.Combine(home, "configuration/system/default"));
            // Only the Acquisition application gets privileges; tests needing another application
            // overwrite this file.
            File.WriteAllText(Path.Combine(home, "configuration/system/default/CommandRoleMap.xml"),
                "<CommandRoleMap><Version>1</Version><Roles><Role>root</Role><Role>daemon</Role></Roles><Applications><Application Name='Acquisition'><Privileges>" +
                privileges + "</Privileges></Application></Applications></CommandRoleMap>");
            // One account per line as name:password. nobody has no role in the map, which shows a
            // right password alone does not sign in.
            File.WriteAllText(Path.Combine(home, "accounts"), "root:rootpw\ndaemon:daemonpw\nnobody:nobodypw\n");
            // The environment variable is process-wide, so the home made last decides which
            // accounts file every later login reads.
            Environment.SetEnvironmentVariable("LOGON_ACCOUNTS_FILE", Path.Combine(home, "accounts"));
            return home;
        }

        internal static string Encrypt(object security, string password)
        {
            Type g = security.GetType().Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
            Func<string, object> c = n => g.GetField(n).GetValue(null);
            // Passes the component's own password, algorithm, iteration, vector and key-size
            // constants. The result therefore equals what LoginEx expects and GetEncryptedPassword
            // returns.
            return (string)TestUtil.Call(security, "EncryptPassword", password, c("PASSWORD1"), c("PASSWORD2"), c("AES_ALGORITHM_NAME"), c("PASSWORDITERATIONS"), c("INITIALVECTOR"), c("KEYSIZE"));
        }

        static ITallalorCompliance SignedIn(ITallalorSecurity security, string user, string password)
        {
            ITallalorCompliance compliance = null;
            string error;
            // Silent login with an empty domain; the component's error text becomes the assertion
            // message on failure.
            Assert.True(security.LoginEx("Acquisition", user, Encrypt(security, password), "", ref compliance, out error), error);
            return compliance;
        }

        /// <summary>Answers the dialogs the code opens, one step a dialog, newest dialog first.</summary>
        internal static void Answer(params Func<Form, bool>[] steps)
        {
            // Steps run in order. A step returning false for the current top form stays queued and
            // is tried again on the next tick, so unrelated forms are passed over.
            var left = new Queue<Func<Form, bool>>(steps);
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                // The last visible form in OpenForms is taken as the one to answer.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (top != null && left.Count > 0 && left.Peek()(top)) left.Dequeue();
                // The timer stops itself once every step has been used; steps never matched keep
                // it ticking.
                if (left.Count == 0) timer.Dispose();
            };
            timer.Start();
        }

        internal static Func<Form, bool> SignIn(string user, string password, string reason = null, Action<Form> look = null)
        {
            return f =>
            {
                // Any other form is left for later ticks.
                if (f.GetType().Name != "LoginDialog") return false;
                if (look != null) look(f);
                // A null user keeps the name the dialog already shows, as reauthentication needs.
                if (user != null) ((ComboBox)TestUtil.Get(f, "comboUserName")).Text = user;
                ((TextBox)TestUtil.Get(f, "txtPassword")).Text = password;
                // The reason box is only touched when a reason is given, since plain logins may
                // not ask one.
                if (reason != null) ((TextBox)TestUtil.Get(f, "txtReason")).Text = reason;
                Click(f, "btnOK");
                return true;
            };
        }

        internal static Func<Form, bool> Press(string form, string button, string reason = null)
        {
            return f =>
            {
                // Matches the form by type name and clicks the button held in the named field.
                if (f.GetType().Name != form) return false;
                if (reason != null) ((TextBox)TestUtil.Get(f, "txtReason")).Text = reason;
                Click(f, button);
                return true;
            };
        }

        /// <summary>Clicks after the timer's tick has returned: a click may open a modal box whose loop needs the next ticks.</summary>
        static void Click(Form f, string button) { f.BeginInvoke((Action)((Button)TestUtil.Get(f, button)).PerformClick); }

        /// <summary>
        /// Accepts only a message box and closes it, e.g. the error shown after a refused password.
        /// </summary>
        static readonly Func<Form, bool> CloseMessage = f => f.GetType().Name == "MessageBoxForm" && Close(f);
        static bool Close(Form f) { f.DialogResult = DialogResult.OK; return true; }

        [Fact]
        public void LoginShowsTheDialogRefusesAWrongPasswordAndOpensASession()
        {
            MakeHome();
            ITallalorSecurity security = new CTallalorSecurity();
            ITallalorCompliance compliance = null;
            // The wrong password brings a message box that must be closed before the second
            // attempt, in that order.
            Answer(SignIn("root", "wrong"), CloseMessage, SignIn("root", "rootpw"));
            Assert.True(security.Login("Acquisition", ref compliance));
            // The session's user is the machine-qualified name.
            Assert.Equal(Me + "root", compliance.GetUserName());

            // nobody's password is right but it has no role, so a message follows. Cancel then
            // makes Login return false and leaves compliance null.
            Answer(SignIn("nobody", "nobodypw"), CloseMessage, Press("LoginDialog", "btnCancel"));
            Assert.False(((ITallalorSecurity)new CTallalorSecurity()).Login("Acquisition", ref compliance));
            Assert.Null(compliance);
            // A blank application name is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => security.Login(" ", ref compliance));
        }

        [Fact]
        public void LoginOffersTheLastUsersAndPutsTheNewOneFirst()
        {
            string home = MakeHome();
            Directory.CreateDirectory(Path.Combine(home, "appstore"));
            string info = Path.Combine(home, "appstore/ComplianceInfo.xml");
            // The most recently used users are stored per application under an upper-case name,
            // root first.
            File.WriteAllText(info, "<UserInformation><Applications><Application Name='ACQUISITION'><MRUUsers><User>root</User><User>daemon</User></MRUUsers>" +
                "<MRUDomains><Domain>" + Environment.MachineName + "</Domain></MRUDomains></Application></Applications></UserInformation>");
            string offered = null;
            ITallalorCompliance compliance = null;
            Answer(SignIn("daemon", "daemonpw", look: f => offered = ((ComboBox)TestUtil.Get(f, "comboUserName")).Text));
            Assert.True(((ITallalorSecurity)new CTallalorSecurity()).Login("Acquisition", ref compliance));
            // The dialog offers the first stored user before the step types daemon.
            Assert.Equal("root", offered);
            var users = System.Xml.Linq.XDocument.Load(info).Descendants("User").Select(u => u.Value);
            // After daemon signs in it moves to the front and root follows without being repeated.
            Assert.Equal(new[] { "daemon", "root" }, users);
        }

        [Fact]
        public void LoginWithoutACustomerHomeSignsInWithoutAnError()
        {
            MakeHome();
            Type g = typeof(CTallalorSecurity).Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
            // Removing CustomerHome makes login run without a customer home.
            TestUtil.SetRegistry((string)g.GetField("AGTPIC_AGILENT_MASSHUNTER").GetValue(null), "CustomerHome", null);
            Exception thrown = null;
            ITallalorCompliance compliance = null;
            // OK is pressed in the timer's tick, so that what the click handler throws is seen here.
            Answer(f =>
            {
                if (f.GetType().Name != "LoginDialog") return false;
                ((ComboBox)TestUtil.Get(f, "comboUserName")).Text = "root";
                ((TextBox)TestUtil.Get(f, "txtPassword")).Text = "rootpw";
                try { ((Button)TestUtil.Get(f, "btnOK")).PerformClick(); }
                catch (Exception e) { thrown = e; }
                return true;
            });
            Assert.True(((ITallalorSecurity)new CTallalorSecurity()).Login("Acquisition", ref compliance));
            Assert.Null(thrown);
        }

        [Fact]
        public void LoginExSignsInSilentlyOnlyWithTheRightPasswordAndARole()
        {
            MakeHome();
            ITallalorSecurity security = new CTallalorSecurity();
            ITallalorCompliance compliance = null;
            string error;
            // A machine-qualified user signs in although the domain argument names another domain.
            Assert.True(security.LoginEx("Acquisition", Me + "daemon", Encrypt(security, "daemonpw"), "elsewhere", ref compliance, out error));
            Assert.Equal(Me + "daemon", compliance.GetUserName());
            // A wrong password fails with this exact error text and sets compliance back to null.
            Assert.False(security.LoginEx("Acquisition", "daemon", Encrypt(security, "rootpw"), "", ref compliance, out error));
            Assert.Equal("The user could not be validated.", error);
            Assert.Null(compliance);
            // nobody fails despite the right password because it holds no role.
            Assert.False(security.LoginEx("Acquisition", "nobody", Encrypt(security, "nobodypw"), "", ref compliance, out error));
            // A bare user name with a foreign domain is refused.
            Assert.False(security.LoginEx("Acquisition", "root", Encrypt(security, "rootpw"), "otherdomain", ref compliance, out error));
        }

        [Fact]
        public void PasswordIsKeptEncryptedAndGivenBack()
        {
            MakeHome();
            ITallalorSecurity security = new CTallalorSecurity();
            SignedIn(security, "root", "rootpw");
            string cipher = security.GetEncryptedPassword();
            // The kept password equals a fresh encryption, so the same constants always give the
            // same ciphertext.
            Assert.Equal(Encrypt(security, "rootpw"), cipher);
            Assert.NotEqual("rootpw", cipher);
            Assert.Equal("rootpw", security.GetDecryptedPassword(cipher));
            Assert.True(security.Logout());
        }

        [Fact]
        public void PrivilegesFollowTheRolesOfTheApplicationsMap()
        {
            MakeHome();
            ITallalorCompliance daemon = SignedIn(new CTallalorSecurity(), "daemon", "daemonpw");
            bool held = true;
            // The lookup ignores case: the lower-case name finds Unlock_and_Close_Application,
            // which is root's, and held is overwritten with false.
            daemon.HasPrivilege("unlock_and_close_application", ref held);
            Assert.False(held);
            string[] names = null;
            bool[] flags = null;
            // With null arrays the component fills in every privilege of the application, in map
            // order, with daemon's flags.
            daemon.HasPrivileges(ref names, ref flags);
            Assert.Equal(new[] { "Unlock_and_Close_Application", "Run", "Note", "View" }, names);
            Assert.Equal(new[] { false, true, true, false }, flags);
            // With names given only the flags are filled; a name missing from the map gives false.
            names = new[] { "View", "Missing" };
            flags = new[] { true, true };
            SignedIn(new CTallalorSecurity(), "root", "rootpw").HasPrivileges(ref names, ref flags);
            Assert.Equal(new[] { true, false }, flags);
            // A blank privilege name throws ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => daemon.HasPrivilege(" ", ref held));
        }

        [Fact]
        public void ReAuthenticateAsksForPasswordAndReasonWhereTheMapSaysSo()
        {
            MakeHome();
            ITallalorCompliance daemon = SignedIn(new CTallalorSecurity(), "daemon", "daemonpw");
            string reason = "x";
            // Run asks validation and a reason: the login dialog keeps the session's user, and the
            // typed reason comes back through ref.
            Answer(SignIn(null, "daemonpw", "new batch"));
            Assert.True(daemon.ReAuthenticate("Run", ref reason));
            Assert.Equal("new batch", reason);
            // Note asks only a reason, so the reason dialog opens instead of the login dialog.
            Answer(Press("ReasonDialog", "btnOK", "a note"));
            Assert.True(daemon.ReAuthenticate("Note", ref reason));
            Assert.Equal("a note", reason);
            // View asks neither, so no dialog opens and the reason is set to "".
            Assert.True(daemon.ReAuthenticate("View", ref reason));
            Assert.Equal("", reason);
            // A wrong password and then cancel make ReAuthenticate return false.
            Answer(SignIn(null, "wrong", "r"), Press("LoginDialog", "btnCancel"));
            Assert.False(daemon.ReAuthenticate("Run", ref reason));
        }

        [Fact]
        public void LockApplicationHoldsUntilTheUserOrAnUnlockerSignsIn()
        {
            MakeHome();
            ITallalorSecurity security = new CTallalorSecurity();
            // Locking without a signed-in session throws UnauthorizedAccessException.
            Assert.Throws<UnauthorizedAccessException>(() => security.LockApplication());
            SignedIn(security, "daemon", "daemonpw");
            // The lock dialog holds until unlocked. The session's own user is refused with a wrong
            // password, the message is closed, then the right password unlocks and LockApplication
            // returns true.
            Answer(Press("LockDialog", "btnUnlock"), SignIn("daemon", "wrong"), CloseMessage, SignIn("daemon", "daemonpw"));
            Assert.True(security.LockApplication());
            // root holds Unlock_and_Close_Application and unlocks in daemon's place;
            // LockApplication then returns false.
            Answer(Press("LockDialog", "btnUnlock"), SignIn("root", "rootpw"));
            Assert.False(security.LockApplication());
        }
    }
}
