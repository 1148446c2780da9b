/*
 * Runs the installation custom-actions program twice on a temp install home whose Bin folder holds
 * a logging configuration. Without a customer home, it must log that its match strings are null or
 * empty. With one, the token in a listener file name becomes the customer path and other file
 * names stay as they are.
 */
using System.IO;
using Xunit;

namespace Tests.P069
{
    public class CustomActionsTests
    {
        [Fact]
        public void ReplacesTheCustomerHomeTokenAndLogsAMissingSwitch()
        {
            string dir = TestUtil.TempDir(), install = Path.Combine(dir, "ih"), customer = Path.Combine(dir, "ch");
            Directory.CreateDirectory(Path.Combine(install, "Bin"));
            Directory.CreateDirectory(customer);
            string config = Path.Combine(install, "Bin", "RCDriver.config");
            File.WriteAllText(config, "<configuration><loggingConfiguration><listeners><add fileName=\"[CustomerHome]/logs/rc.log\"/><add fileName=\"/x/y.log\"/></listeners></loggingConfiguration></configuration>");

            // Each backslash-quote pair passes a literal quote, so the path sits quoted inside the
            // switch argument.
            TestUtil.RunExe("InstallationCustomActions.exe", dir, "/InstallHome=\\\"" + install + "\\\"");
            Assert.Contains("Match strings null or empty", File.ReadAllText(Path.Combine(dir, "InstallationActionsLog.log")));

            TestUtil.RunExe("InstallationCustomActions.exe", dir, "/InstallHome=\\\"" + install + "\\\" /CustomerHome=\\\"" + customer + "\\\"");
            string text = File.ReadAllText(config);
            Assert.Contains("fileName=\"" + customer + "/logs/rc.log\"", text);
            Assert.Contains("fileName=\"/x/y.log\"", text);
        }
    }
}
