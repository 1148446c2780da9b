/*
 * Tests the provider that turns DSContextInfo XML files into contexts, and the compliance handler
 * that signs users in, checks privileges and asks for reasons. Home builds a compliance home with
 * two privileges and sets the ComplianceOn registry value under the key held in the Globals field
 * read by reflection. Context and Write produce the context files. SignedIn logs a handler in
 * without a dialog, using a password encrypted by that handler's own security object. Steps that
 * open a dialog are preceded by C.Answer calls queuing the presses or sign-ins that dialog needs.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyContextInfo;
using Agilent.MSAcquisition.Compliance;
using Xunit;
using C = Tests.P106.ComplianceTests;

namespace Tests.P022
{
    public class ContextInfoTests
    {
        /// <summary>
        /// The Globals type is looked up by name in the compliance assembly; its static
        /// AGTPIC_AGILENT_ACQ field gives the registry key.
        /// </summary>
        static readonly Type G = typeof(CTallalorSecurity).Assembly.GetType("Agilent.MSAcquisition.Compliance.Globals");
        /// <summary>
        /// Expected user names carry the machine name and a backslash before the account.
        /// </summary>
        static readonly string Me = Environment.MachineName + "\\";

        /// <summary>Part 106's home (privileges Run: reason asked, daemon; Delete: root) with the compliance switch.</summary>
        static string Home(bool complianceOn)
        {
            // Each call makes a fresh home and rewrites ComplianceOn, so the most recent Home call
            // decides whether compliance is on.
            string home = C.MakeHome(C.Privilege("Run", "ft", "daemon") + C.Privilege("Delete", "ff", "root"));
            TestUtil.SetRegistry((string)G.GetField("AGTPIC_AGILENT_ACQ").GetValue(null), "ComplianceOn", complianceOn ? 1 : 0);
            return home;
        }

        static string Context(string id, bool isDefault, string[] panes, params string[] actions)
        {
            // A trailing * on an action name marks it asynchronous and is trimmed off. The owner
            // is "Owner" plus the name, so "X*" becomes ActionID X, OwnerID OwnerX, IsAsynchronous
            // true.
            return "<Context><ContextID>" + id + "</ContextID><DisplayName>" + id + " view</DisplayName>" + (isDefault ? "<IsDefault>true</IsDefault>" : "") + "</Context>" +
                string.Concat(panes.Select(p => "<SupportedPane><ContextID>" + id + "</ContextID><PaneID>" + p + "</PaneID></SupportedPane>")) +
                string.Concat(actions.Select(a => "<Action><ContextID>" + id + "</ContextID><ActionID>" + a.TrimEnd('*') + "</ActionID><OwnerID>Owner" + a.TrimEnd('*') +
                    "</OwnerID>" + (a.EndsWith("*") ? "<IsAsynchronous>true</IsAsynchronous>" : "") + "</Action>"));
        }

        static string Write(string dir, string name, string body)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, "<DSContextInfo>" + body + "</DSContextInfo>");
            return path;
        }

        /// <summary>The handler signed in silently (password encrypted as the sign-in keeps it).</summary>
        static ComplianceHandler SignedIn(string user, string password)
        {
            var handler = new ComplianceHandler();
            ITallalorCompliance compliance = null;
            string error;
            // On failure the handler's error text becomes the assertion message.
            Assert.True(handler.LoginEx("any", user, Encrypt(handler, password), "", ref compliance, out error), error);
            return handler;
        }

        static string Encrypt(ComplianceHandler handler, string password) { return C.Encrypt(TestUtil.Get(handler, "m_agtSecurity"), password); }

        [Fact]
        public void ContextFilesGiveContextsWithTheirPanesActionsAndDenials()
        {
            string dir = Home(false);
            // Review is defined in both files. The test expects its panes and actions merged in
            // file order, P1 then P3 and X then Z, with its display name kept.
            string core = Write(dir, "core.xml", Context("Run", false, new[] { "P1", "P2" }, "X*", "Y") + Context("Review", true, new[] { "P1" }, "X"));
            string tech = Write(dir, "tech.xml", Context("Review", true, new[] { "P3" }, "Z"));
            string dtd = Path.Combine(dir, "dtd.xml");
            // A file with a DOCTYPE and an internal entity used as the context ID; no context
            // comes from it.
            File.WriteAllText(dtd, "<!DOCTYPE DSContextInfo [<!ENTITY e 'Bad'>]><DSContextInfo>" + Context("&e;", false, new string[0], "Q") + "</DSContextInfo>");
            var handler = new ComplianceHandler();
            var provider = new ContextInfoProvider();

            // The null entry and the missing none.xml are passed over; only an empty path throws.
            var contexts = provider.GetAvailableContext(new[] { core, null, tech, dtd, Path.Combine(dir, "none.xml") }, handler);

            // Contexts come in order of first definition, Run before Review.
            Assert.Equal(new[] { "Run", "Review" }, contexts.Select(c => c.Name));
            // Review is the default because it carries IsDefault.
            Assert.Equal("Review", provider.DefaultContextID);
            ContextInfo run = (ContextInfo)contexts[0], review = (ContextInfo)contexts[1];
            Assert.Equal("Review view", review.DisplayName);
            Assert.Equal(new[] { "P1", "P3" }, review.SupportedPanes);
            Assert.Equal(new[] { "X", "Z" }, review.AllowedAction);
            Assert.False(review.IsAllowedAction("Y"));
            Assert.False(run.IsAllowedAction("Z"));
            // Q appears only in the DOCTYPE file, which gives no context, and Run allows it; Y and
            // Z, each defined for the other context, are denied.
            Assert.True(run.IsAllowedAction("Q"));
            Assert.False(run.IsAllowedPane("P3"));
            Assert.False(review.IsAllowedPane("P2"));
            Assert.True(review.IsAllowedPane("P1"));
            var x = run.GetActionInfo("X");
            Assert.Equal(new object[] { "X", "OwnerX", "Run", true }, new object[] { x.ActionID, x.OwnerID, x.ContextID, x.IsASynchronous });
            // Review's X had no star, so it is synchronous even though Run's X is not; action info
            // is kept per context.
            Assert.False(review.GetActionInfo("X").IsASynchronous);
            Assert.Null(run.GetActionInfo("Z"));
            Assert.True(run.IsActionAsnc("X"));
            Assert.False(run.IsActionAsnc("Y"));
            string reason;
            // With compliance off, executing an action succeeds.
            Assert.True(run.CanExecuteAction("Y", out reason));

            Assert.Throws<ArgumentNullException>(() => provider.GetAvailableContext(null, handler));
            Assert.Throws<ArgumentNullException>(() => provider.GetAvailableContext(new[] { core, "" }, handler));
            Assert.Throws<ArgumentNullException>(() => provider.GetAvailableContext(new[] { core }, null));
        }

        [Fact]
        public void PrivilegedActionsAreDeniedOrReAuthenticated()
        {
            string dir = Home(true);
            string file = Write(dir, "c.xml", Context("Run", true, new[] { "P1" }, "Run", "Delete", "View"));
            var provider = new ContextInfoProvider();
            // With compliance on, a handler that is not signed in makes the provider throw.
            Assert.Throws<ArgumentNullException>(() => provider.GetAvailableContext(new[] { file }, new ComplianceHandler()));

            ComplianceHandler daemon = SignedIn("daemon", "daemonpw");
            // Privilege information is loaded before the contexts are read. The daemon holds Run
            // but not Delete, so Delete drops out of the allowed actions, and View, tied to no
            // privilege, stays.
            daemon.InitPrivilegeActionsInfo();
            var context = provider.GetAvailableContext(new[] { file }, daemon)[0];

            Assert.Equal(new[] { "Run", "View" }, context.AllowedAction);
            Assert.False(context.IsAllowedAction("Delete"));
            string reason;
            Assert.True(context.CanExecuteAction("View", out reason));
            // Queues an OK press with "new batch" for the reason dialog that Run opens; the reason
            // comes back through the out parameter.
            C.Answer(C.Press("ReasonDialog", "btnOK", "new batch"));
            Assert.True(context.CanExecuteAction("Run", out reason));
            Assert.Equal("new batch", reason);
            // Cancelling the same dialog makes the check fail.
            C.Answer(C.Press("ReasonDialog", "btnCancel"));
            Assert.False(context.CanExecuteAction("Run", out reason));
        }

        [Fact]
        public void SessionNeedsComplianceOnAndAValidSignIn()
        {
            Home(false);
            var off = new ComplianceHandler();
            ITallalorCompliance compliance = null;
            string error;
            Assert.False(off.IsComplianceOn());
            // With compliance off, sign-in, sign-out and lock all return false.
            Assert.False(off.Login("Acquisition", ref compliance));
            Assert.False(off.LoginEx("Acquisition", "root", "x", "", ref compliance, out error));
            Assert.False(off.Logout());
            Assert.False(off.LockApplication());

            Home(true);
            var on = new ComplianceHandler();
            Assert.True(on.IsComplianceOn());
            // A wrong password fails and leaves compliance null.
            Assert.False(on.LoginEx("Acquisition", "root", Encrypt(on, "wrong"), "", ref compliance, out error));
            Assert.Null(compliance);
            // The sign-in answer is queued before Login opens its dialog; root then becomes the
            // session user, prefixed with the machine name.
            C.Answer(C.SignIn("root", "rootpw"));
            Assert.True(on.Login("ignored", ref compliance));
            Assert.Equal(Me + "root", compliance.GetUserName());
            // Locking shows the lock dialog, then a sign-in dialog, so both answers are queued in
            // that order.
            C.Answer(C.Press("LockDialog", "btnUnlock"), C.SignIn("root", "rootpw"));
            Assert.True(on.LockApplication());
            Assert.True(on.Logout());
        }

        [Fact]
        public void PrivilegeChecksFollowTheSignedInUsersRoles()
        {
            Home(true);
            var nobody = new ComplianceHandler();
            string reason = "";
            Assert.False(nobody.HasPrivilege("Run"));
            Assert.False(nobody.ReAuthenticate("Delete", ref reason));
            // With nobody signed in, privilege checks and re-authentication fail, and loading
            // privilege information throws.
            Assert.Throws<ArgumentNullException>(() => nobody.InitPrivilegeActionsInfo());

            ComplianceHandler root = SignedIn("root", "rootpw");
            Assert.True(root.HasPrivilege("Delete"));
            Assert.False(root.HasPrivilege("Run"));
            string[] names = null;
            bool[] held = null;
            // Both arrays are filled through ref in definition order, so names[i] and held[i]
            // belong together.
            root.HasPrivileges(ref names, ref held);
            Assert.Equal(new[] { "Run", "Delete" }, names);
            Assert.Equal(new[] { false, true }, held);
            Assert.True(root.ReAuthenticate("Delete", ref reason));
            root.InitPrivilegeActionsInfo();
            // Root lacks Run, so Run is the one privileged action not allowed. Actions map to the
            // privilege of the same name, and View maps to none.
            Assert.Equal(new[] { "Run" }, root.PrivilegeSet.NotAllowedPrivilegedActions);
            Assert.Equal("Delete", root.PrivilegeSet.GetPrivilegeForAction("Delete"));
            Assert.Null(root.PrivilegeSet.GetPrivilegeForAction("View"));
        }

        [Fact]
        public void LoggedInUserAndPasswordComeFromTheSession()
        {
            Home(true);
            // Before sign-in the logged-in user is an empty string.
            Assert.Equal("", new ComplianceHandler().GetLoggedInUser());
            ComplianceHandler daemon = SignedIn("daemon", "daemonpw");
            Assert.Equal(Me + "daemon", daemon.GetLoggedInUser());
            Assert.Equal(Me + "daemon", daemon.GetUserName());
            string cipher = daemon.GetEncryptedPassword();
            Assert.NotEqual("daemonpw", cipher);
            // The stored password is encrypted, and decrypting the cipher gives back the original.
            Assert.Equal("daemonpw", daemon.GetDecryptedPassword(cipher));

            Home(false);
            // With compliance off, asking a fresh handler for the encrypted password throws
            // NullReferenceException.
            Assert.Throws<NullReferenceException>(() => new ComplianceHandler().GetEncryptedPassword());
        }
    }
}
