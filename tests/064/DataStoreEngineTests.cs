/*
 * Tests how the data store engine wrapper runs its server process: it starts the process, the
 * monitor restarts it after it dies, and Shutdown ends it. Each test copies the wrapper, the
 * server program and their libraries into a temp folder and writes the server's configuration
 * there with StoreConfig. It then creates EngineRunner in a new application domain based in that
 * folder, so the wrapper finds the server beside itself. Pid reads -1 whenever no server process
 * is running. The finally blocks shut the engine down, kill any process ids that were recorded and
 * unload the domain.
 */
using System;
using System.Diagnostics;
using System.IO;
using Agilent.MassSpectrometry.LCMSAcquisition.DataStoreEngineWrapper;
using Tests.P101;
using Xunit;

namespace Tests.P064
{
    /// <summary>The engine, in an application domain based in the folder where the wrapper and its server lie.</summary>
    public sealed class EngineRunner : MarshalByRefObject
    {
        /// <summary>
        /// The engine is created with the runner, inside the runner's application domain, so it
        /// resolves files from that domain's base folder.
        /// </summary>
        readonly DataStoreEngine engine = new DataStoreEngine();

        public void Initialize() { engine.Initialize(); }

        public int Pid()
        {
            int pid;
            // GetPId gives -1 when no server process is running, as the tests assert before the
            // start, after a kill and after Shutdown.
            engine.GetPId(out pid);
            return pid;
        }

        /// <summary>One beat of the engine's 10 s monitor timer.</summary>
        public void Monitor() { TestUtil.Call(engine, "MoitorDataStoreHost", new object[] { null }); }

        /// <summary>
        /// The message out parameter is dropped; only the bool crosses the domain boundary.
        /// </summary>
        public bool IsReadyToShutdown() { string message; return engine.IsReadyToShutdown(out message); }

        public void Shutdown() { engine.Shutdown(); }
    }

    public class DataStoreEngineTests
    {
        [Fact]
        public void InitializeStartsTheServerBesideTheWrapperTheMonitorRestartsItAndShutdownEndsIt()
        {
            // The install's folder: the wrapper, the server program and its configuration (a store on a free port).
            string app = TestUtil.TempDir();
            foreach (string file in new[] { "Agilent.DataStoreServer.exe", "Agilent.DataStore.dll", "DataStoreEngineWrapper.dll", "AgtVoyCoreCOMDefinitionsLib.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(app, file));
            var config = new StoreConfig(Path.Combine(app, "Agilent.DataStoreServer.exe.config"), providers: true);
            // The trailing slash keeps ApplicationBase a folder, so the wrapper and server copies
            // in app are the ones loaded.
            AppDomain domain = AppDomain.CreateDomain("engine", null, new AppDomainSetup { ApplicationBase = app + "/" });
            // The runner is loaded from this test assembly's file, and because it derives from
            // MarshalByRefObject the test calls it through a proxy.
            var engine = (EngineRunner)domain.CreateInstanceFromAndUnwrap(typeof(EngineRunner).Assembly.Location, typeof(EngineRunner).FullName);
            // -1 marks no recorded process: GetProcessById rejects it in the cleanup and the empty
            // catch absorbs the error.
            int first = -1, second = -1;
            try
            {
                Assert.Equal(-1, engine.Pid());
                engine.Initialize();
                first = engine.Pid();
                Assert.True(first > 0);
                // WaitForStore returning the store name shows the server is answering on the port
                // written to its configuration.
                Assert.Equal("RCDataStore", config.WaitForStore());
                engine.Initialize();
                // A second Initialize keeps the running server: the pid stays the same.
                Assert.Equal(first, engine.Pid());

                // The server dies: the monitor starts it again.
                using (Process p = Process.GetProcessById(first)) { p.Kill(); p.WaitForExit(); }
                // Right after the kill, before any monitor beat, the pid is already -1.
                Assert.Equal(-1, engine.Pid());
                engine.Monitor();
                second = engine.Pid();
                Assert.True(second > 0 && second != first);
                Assert.Equal("RCDataStore", config.WaitForStore());

                Assert.True(engine.IsReadyToShutdown());
                engine.Shutdown();
                Assert.Equal(-1, engine.Pid());
                // The server is gone: its store no longer answers.
                Assert.NotNull(Record.Exception(() => config.Client().GetStoreName()));
            }
            finally
            {
                // Shutdown runs again here after the test's own Shutdown, so a second call on a
                // stopped server has to complete for the cleanup to finish.
                engine.Shutdown();
                foreach (int pid in new[] { first, second })
                    try { using (Process p = Process.GetProcessById(pid)) p.Kill(); } catch (Exception) { }
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AfterARestartThatFailedTheMonitorStartsTheServerOnItsNextBeat()
        {
            string app = TestUtil.TempDir();
            foreach (string file in new[] { "Agilent.DataStoreServer.exe", "Agilent.DataStore.dll", "DataStoreEngineWrapper.dll", "AgtVoyCoreCOMDefinitionsLib.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(app, file));
            // Only the configuration file is needed here, so the StoreConfig object is not kept.
            new StoreConfig(Path.Combine(app, "Agilent.DataStoreServer.exe.config"), providers: true);
            string server = Path.Combine(app, "Agilent.DataStoreServer.exe");
            AppDomain domain = AppDomain.CreateDomain("engine", null, new AppDomainSetup { ApplicationBase = app + "/" });
            var engine = (EngineRunner)domain.CreateInstanceFromAndUnwrap(typeof(EngineRunner).Assembly.Location, typeof(EngineRunner).FullName);
            int first = -1, second = -1;
            try
            {
                engine.Initialize();
                first = engine.Pid();
                // The server dies while its program is away (being replaced): the restart fails.
                File.Move(server, server + ".new");
                using (Process p = Process.GetProcessById(first)) { p.Kill(); p.WaitForExit(); }
                engine.Monitor();
                // The failed restart leaves the pid at -1 rather than the dead process's id.
                Assert.Equal(-1, engine.Pid());

                // The program is back: the next beat starts the server.
                File.Move(server + ".new", server);
                // No new Initialize is called: the next monitor beat alone retries the start and
                // succeeds.
                engine.Monitor();
                second = engine.Pid();
                Assert.True(second > 0 && second != first);
            }
            finally
            {
                engine.Shutdown();
                foreach (int pid in new[] { first, second })
                    try { using (Process p = Process.GetProcessById(pid)) p.Kill(); } catch (Exception) { }
                AppDomain.Unload(domain);
            }
        }
    }
}
