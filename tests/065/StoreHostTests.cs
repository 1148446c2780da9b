using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Agilent.DataStore;
using Tests.P101;
using Xunit;

namespace Tests.P065
{
    /// <summary>Acts on the host's form in the program's application domain, with the form's UI thread.</summary>
    public sealed class HostForm : MarshalByRefObject
    {
        static Form Form { get { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "FrmStoreHost"); } }

        /// <summary>Whether the form is up, and if so whether it shows (on the screen and in the taskbar).</summary>
        public string State()
        {
            Form f = Form;
            return f == null ? null : (string)f.Invoke(new Func<string>(() => "visible " + f.Visible + ", taskbar " + f.ShowInTaskbar));
        }

        public void Close()
        {
            Form f = Form;
            if (f != null)
                f.Invoke(new Action(f.Close));
        }
    }

    public class StoreHostTests
    {
        [Fact]
        public void TheHiddenHostServesTheConfiguredStoreUntilItsFormCloses()
        {
            // The program's folder with its configuration: the store served on a free port, in a temp folder.
            string app = TestUtil.TempDir();
            foreach (string file in new[] { "Agilent.DataStoreServer.exe", "Agilent.DataStore.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(app, file));
            var config = new StoreConfig(Path.Combine(app, "Agilent.DataStoreServer.exe.config"), providers: true);
            AppDomain domain = config.Domain("host", app + "/");
            var program = new Thread(() => domain.ExecuteAssembly(Path.Combine(app, "Agilent.DataStoreServer.exe"))) { IsBackground = true };
            program.SetApartmentState(ApartmentState.STA);
            program.Start();
            var form = (HostForm)domain.CreateInstanceFromAndUnwrap(typeof(HostForm).Assembly.Location, typeof(HostForm).FullName);
            try
            {
                Assert.Equal("RCDataStore", config.WaitForStore());
                ILockableDataStore client = config.Client();
                client.StoreData(DataStoreScope.Method, "Item", "<a/>");
                Assert.Equal("<a/>", client.GetData(DataStoreScope.Method, "Item"));
                // Started without ShowWindow on its command line: hidden, off the taskbar.
                Thread.Sleep(1000);
                Assert.Equal("visible False, taskbar False", form.State());

                form.Close();
                Assert.True(program.Join(30000));
                Assert.NotNull(Record.Exception(() => config.Client().GetStoreName()));
            }
            finally
            {
                form.Close();
                program.Join(30000);
                AppDomain.Unload(domain);
            }
        }
    }
}
