using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using System;
using System.Diagnostics;
using AgtVoyCoreCOMDefinitionsLib;
using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
using System.Threading;

namespace Agilent.MassSpectrometry.LCMSAcquisition.DataStoreEngineWrapper
{
    /// <summary>
    /// DataStoreEngine provides the implementation of Agilent.DataStoreServer.exe process's COM wrapper.
    /// </summary>
    [Guid("9FC2FE9E-7CAF-4973-A7F0-34E203FE9672")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public sealed class DataStoreEngine : IAgtVoyEngine, IDisposable
    {
        #region Constants
        /// <summary>
        /// This is used both as the file name to start and, with ".exe" removed, as the process
        /// name to search for. Changing it affects both.
        /// </summary>
        const string c_dataStoreHostExeName = "Agilent.DataStoreServer.exe";
        internal const string c_traceKey = "DataStoreEngineWrapper";

        #endregion Constants

        #region Member Variables
        /// <summary>
        /// This is null before Initialize and after Shutdown. It can refer to a process this
        /// wrapper did not start.
        /// </summary>
        private System.Diagnostics.Process _dataStoreHostExeProcess = null;
        private System.Threading.Timer _tmrHostExeMonitor = null;
        /// <summary>
        /// The count of consecutive monitor failures. It is changed only through Interlocked calls,
        /// and the retry gate in MoitorDataStoreHost reads it.
        /// </summary>
        private int _restartFailureCount = 0;
        /// <summary>
        /// This guards the process field and the timer field across client calls and timer
        /// callbacks.
        /// </summary>
        private object _syncRoot = new object();

        #endregion Member Variables

        #region public Methods

        /// <summary>
        /// Constructor.
        /// Play No Interop (COM class) here.
        /// </summary>
        public DataStoreEngine()
        {
            //NOTE:: Do not invoke COM (interop) objects in the constructor -- it should ONLY be used to
            //create or reference other COM objects.  In particular, do not call Guardian from the constructor, just
            //return. Initialization goes in the 'Initialize' method.

            // Set module id with module name.
            TraceMe.TR_SET_MODULE(c_traceKey);
            // The module id is set just before this, so these entry and exit traces go out under
            // this wrapper's trace key.
            TraceMe.Entry(5, "DataStoreEngine..ctor");
            
            TraceMe.Exit(5, "DataStoreEngine..ctor");
        }

        /// <summary>
        /// Return the Agilent.DataStoreServer.exe process's ID.
        /// Returns -1, if Agilent.DataStoreServer.exe process not running.
        /// </summary>
        /// <param name="processId">Returned Agilent.DataStoreServer.exe process's ID. Returns -1, if Agilent.DataStoreServer.exe process not running.</param>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        public void GetPId(out int processId)
        {
            TraceMe.Entry(5, "DataStoreEngine.GetPId");

            try
            {
                // Check, whether we have process object pointer maintained at wrapper level.
                if (this._dataStoreHostExeProcess == null)
                {
                    // Return -1 process ID from here to indicate
                    // that Agilent.DataStoreServer.exe is not running right away.
                    // There is no point in trying to access the process ID as it 
                    // is not running.

                    // Return failure for now. Agilent.DataStoreServer.exe is not running at wrapper level.
                    processId = -1;
                    return;
                }

                // If we have wrapper level Agilent.DataStoreServer.exe process object,
                // then try to call the Process.HasExited property to see that
                // whether the Agilent.DataStoreServer.exe is still running and not terminated?
                bool hasExited = this._dataStoreHostExeProcess.HasExited;

                // GetPId returns -1 both when there is no Process object and when the process has
                // exited. The id of a dead process is never returned.
                if (hasExited == false)
                {
                    // If we got it here means that we have the wrapper level Agilent.DataStoreServer.exe process object and
                    // it's still running. Hence return its process ID.

                    // Return Agilent.DataStoreServer.exe process ID.
                    processId = this._dataStoreHostExeProcess.Id;
                }
                else
                {
                    // There is no point in trying to access the process ID as it 
                    // is not running.

                    // Return failure for now. Agilent.DataStoreServer.exe is not running at wrapper level.
                    processId = -1;
                }

            }
            catch (Exception exc1)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.GetPId", "Exception: " + exc1.Message);

                TraceMe.TracePrint(1, "DataStoreEngine.GetPId", "#Error: Failed to get Agilent.DataStoreServer.exe's process ID.");

                // Rethrow the original exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "DataStoreEngine.GetPId");
            }
        }

        /// <summary>
        /// Initialize and start the Agilent.DataStoreServer.exe process.
        /// </summary>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        public void Initialize()
        {
            TraceMe.Entry(5, "DataStoreEngine.Initialize");

            try
            {
                // Lock the process instance before trying to access and update the instance.
                lock (this._syncRoot)
                {
                    // An existing Process object is kept only while its process is alive, which
                    // makes repeated Initialize calls no-ops. Once the process has exited, the
                    // object is disposed and replaced by the search and start below.
                    if (this._dataStoreHostExeProcess != null)
                    {
                        // If we are here means that we have wrapper level Agilent.DataStoreServer.exe
                        // tracking process object instance. Hence check whether that
                        // Agilent.DataStoreServer.exe process is still running.

                        // Note: Process.HasExited, gets a value indicating whether the associated
                        // process has been terminated. If the process has exited, HasExited returns True, otherwise
                        // returns False.
                        bool hasExited = this._dataStoreHostExeProcess.HasExited;

                        if (hasExited == false)
                        {
                            // If we are here means that we are already tracking a running instance of
                            // Agilent.DataStoreServer.exe process. Hence, return from the method
                            // without doing anything here. There is no need to attempt to
                            // create another Agilent.DataStoreServer.exe process instance.
                            return;
                        }
                        else
                        {
                            // If we are here means that we have wrapper level Agilent.DataStoreServer.exe
                            // process object instance but the process has exited.
                            // Hence, this wrapper level object instance is not been used any more. So, dispose
                            // the object.
                            this._dataStoreHostExeProcess.Dispose();
                        }
                    }

                    // Check, whether the Agilent.DataStoreServer.exe process is already running in the operating system
                    // while DatastoreServer starting up. Check and use the same owning Agilent.DataStoreServer.exe process.
                    System.Diagnostics.Process[] dataStoreHostExeProcessArr = System.Diagnostics.Process.GetProcessesByName(
                                                                            c_dataStoreHostExeName.Replace(".exe", String.Empty));

                    // Reuse path: the first process returned by name is adopted, whoever started
                    // it. This branch returns before the monitoring timer is created and before
                    // the failure counter is reset below. Monitoring therefore starts only when
                    // this wrapper starts the process itself, or when a timer already exists from
                    // an earlier call.
                    if (dataStoreHostExeProcessArr != null && dataStoreHostExeProcessArr.Length > 0)
                    {
                        // Ok, found a running instance of Agilent.DataStoreServer.exe process owing by this/ or some other owner.
                        // Simple monitor and keep using the same process and not creating a new process each time.

                        this._dataStoreHostExeProcess = dataStoreHostExeProcessArr[0];

                        TraceMe.TracePrint(3, "DataStoreEngine.Initialize",
                                    "Found already running DataStoreServer's Agilent.DataStoreServer.exe process re-using the same.");

                        return;
                    }

                    // If you are here means that we don't have wrapper level Agilent.DataStoreServer.exe
                    // process object instance. Hence it's ok to create a new Agilent.DataStoreServer.exe process.

                    // Create a Agilent.DataStoreServer.exe process object instance.
                    this._dataStoreHostExeProcess = null;
                    Process hostProcess = new Process();

                    // Set the Process's StartInfo property.
                    hostProcess.StartInfo = DataStoreEngine.GetProcessStartInfo();

                    // Start the Agilent.DataStoreServer.exe process.
                    hostProcess.Start();
                    this._dataStoreHostExeProcess = hostProcess;

                    TraceMe.TracePrint(3, "DataStoreEngine.Initialize",
                               "Created new DataStoreServer's Agilent.DataStoreServer.exe process.");

                    // Start monitoring DataStoreServer process from here.
                    if (this._tmrHostExeMonitor == null)
                    {
                        // Create a new instance of DataStoreServer (Agilent.DataStoreServer.exe) process monitoring timer.
                        this._tmrHostExeMonitor = new Timer(this.MoitorDataStoreHost, null, TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(10));
                    }
                }

                // Reset the failure count value to 0 indicating that start was performed succesfully.
                Interlocked.Exchange(ref this._restartFailureCount, 0);
            }
            catch (Exception exc1)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.Initialize", "Exception: " + exc1.Message);

                TraceMe.TracePrint(1, "DataStoreEngine.Initialize", "#Error: Failed to intialize / start DataStoreServer's Agilent.DataStoreServer.exe process.");

                // Rethrow the original exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "DataStoreEngine.Initialize");
            }
        }

        /// <summary>
        /// Checks from this wrapper layer, whether Agilent.DataStoreServer.exe can be shut down right away or not.
        /// </summary>
        /// <param name="message">
        /// Details of process not ready to shut down from wrapper layer.
        /// If this method return false, then client app should check this string for
        /// more details.
        /// </param>
        /// <returns>
        /// If Agilent.DataStoreServer.exe can be shut down right away, then return TRUE, otherwise FALSE.
        /// In case it returns FALSE caller should check the 'message' for more details.
        /// </returns>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        public bool IsReadyToShutdown(out string message)
        {
            TraceMe.Entry(5, "DataStoreEngine.IsReadyToShutdown");

            // Initialize the return message string.
            message = String.Empty;

            TraceMe.Exit(5, "DataStoreEngine.IsReadyToShutdown");
            return true;
        }

        /// <summary>
        /// Shutsdown the Agilent.DataStoreServer.exe process. 
        /// </summary>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        public void Shutdown()
        {
            TraceMe.Entry(5, "DataStoreEngine.Shutdown");

            try
            {
                // Lock the process instance before trying to access and update the instance.
                lock (this._syncRoot)
                {
                    // Shut down host process monitoring from here.
                    if (this._tmrHostExeMonitor != null)
                    {
                        // Dispose the _tmrHostExeMonitor timer object.
                        this._tmrHostExeMonitor.Dispose();
                        // The field is set to null so that a later Initialize creates a fresh
                        // timer.
                        this._tmrHostExeMonitor = null;    // Set, the wrapper level variable to null.
                    }

                    // First, check for running process's instance at the wrapper level.
                    if (this._dataStoreHostExeProcess == null)
                    {
                        return;
                    }

                    // If you are here means that we have Agilent.DataStoreServer.exe
                    // process object instance, now call Process.HasExited property
                    // to see whether process is exited or not?

                    // Note: Process.HasExited, gets a value indicating whether the associated
                    // process has been terminated. If the process has exited, HasExited returns True, otherwise
                    // returns False.
                    bool hasExited = this._dataStoreHostExeProcess.HasExited;

                    // Kill is applied to any live process held here, including one adopted by
                    // Initialize rather than started by this wrapper.
                    if (hasExited == false)
                    {
                        // If we are here means that we have found a running instance of
                        // Agilent.DataStoreServer.exe process. Hence, attempt to kill
                        // that Agilent.DataStoreServer.exe process.
                        this._dataStoreHostExeProcess.Kill();
                    }

                    // Simply diposes the process instance.
                    this._dataStoreHostExeProcess.Dispose();
                    // The field is set to null so that GetPId returns -1 and IsEngineRunning
                    // returns false after shutdown.
                    this._dataStoreHostExeProcess = null;    // Set, the wrapper level variable to null.
                }
            }
            catch (Exception exp1)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.Shutdown", "Exception: " + exp1.Message);

                TraceMe.TracePrint(1, "DataStoreEngine.Shutdown", "#ERROR: Failed to shut down DataStoreServer's Agilent.DataStoreServer.exe process.");

                // Rethrow the original exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(5, "DataStoreEngine.Shutdown");
            }
        }

        #endregion public Methods

        #region public properties
        /// <summary>
        /// Returns the DataStoreServer's Agilent.DataStoreServer.exe process running status.
        /// </summary>
        public bool IsEngineRunning
        {
            get
            {
                TraceMe.Entry(7, "DataStoreEngine.IsEngineRunning");

                try
                {
                    // The null test short-circuits, so HasExited is never touched without a
                    // Process object. HasExited can still throw for an adopted process, and that
                    // exception is traced and rethrown.
                    bool engineRunning = ((this._dataStoreHostExeProcess != null) && (this._dataStoreHostExeProcess.HasExited == false));

                    return engineRunning;
                }
                catch (System.Exception exp1)
                {
                    TraceMe.TracePrint(1, "DataStoreEngine.IsEngineRunning", "Exception: " + exp1.Message);

                    TraceMe.TracePrint(1, "DataStoreEngine.IsEngineRunning", "#ERROR: Failed to get DataStoreServer's (Agilent.DataStoreServer.exe process's) IsEngineRunning status.");

                    // Rethrow the original exception.
                    throw;
                }
                finally
                {
                    TraceMe.Exit(7, "DataStoreEngine.IsEngineRunning");
                }
            }
        }
        #endregion public properties

        #region private methods

        /// <summary>
        /// Monitor DataStoreServer (Agilent.DataStoreServer.exe) process and restarts it,
        /// if Agilent.DataStoreServer.exe abnormally terminates.
        /// </summary>
        /// <param name="state">NULL value</param>
        private void MoitorDataStoreHost(object state)
        {
            TraceMe.Entry(9, "DataStoreEngine.MoitorDataStoreHost");

            try
            {
                // Timer callbacks run on thread-pool threads and can overlap a slow tick or a
                // client call. This lock serializes them with Initialize and Shutdown. The
                // Initialize calls below take the same lock again, which works because C# lock is
                // re-entrant on the same thread.
                lock (this._syncRoot)
                {
                    // The counter is only ever incremented by a failed tick and reset to 0 by a
                    // healthy tick or a successful Initialize, so this gate trips on the eleventh
                    // failure in a row, not the tenth. With ticks 10 seconds apart that is about
                    // 110 seconds of failures. After that every tick logs and returns, and the
                    // timer keeps firing until Shutdown disposes it.
                    if (this._restartFailureCount > 10)
                    {
                        // If we are here means that there is some failure and we couldn't restart the
                        // Agilent.DataStoreServer.exe process even after retrying with 10 times (time internval between retry the 10 seconds 
                        // means 10*10 = 100 seconds are expired and failed to recover). Log the failures trace and return from here
                        // and no further processing need to be done any more.
                        TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost", "#ERROR: Failed to restart the DataStoreServer's Agilent.DataStoreServer.exe process. Max retry count is reached (10). Failed to recover.");
                        return;
                    }

                    if (this._dataStoreHostExeProcess == null)
                    {
                        // If we are here means that most probably there might be some error hence calling
                        // of Initialize step failed, hence wrapper level _dataStoreHostExeProcess member variable
                        // reamined as null. Lets try Initialize again.

                        try
                        {
                            // Initialize throws on failure and, unlike the top-level catch, this
                            // catch does not rethrow. The failure is counted here instead, so it
                            // reaches the retry gate above rather than escaping the timer thread.
                            this.Initialize();
                        }
                        catch (Exception exp3)
                        {
                            // Restarting the Agilent.DataStoreServer.exe process failed.
                            TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost", "Exception: " + exp3.Message);

                            TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost",
                                             "#ERROR: Failed to restart the DataStoreServer's Agilent.DataStoreServer.exe process. Trying to recover...");

                            // Increment the failure counter value to track how many failures we have.
                            Interlocked.Increment(ref this._restartFailureCount);
                        }

                        // If we are here means there is no need to do any further processing, we should return
                        // from here and wait till the restart of Agilent.DataStoreServer.exe process is succesful.
                        return;
                    }

                    // We are here means we have Agilent.DataStoreServer.exe process object in the hand.
                    // Now, use the Process.HasExited property to see whether the associated
                    // Agilent.DataStoreServer.exe process has been exited or not?

                    // Assume by default that Agilent.DataStoreServer.exe
                    // has not exited.
                    bool hasExited = false;

                    // HasExited can throw for a process this object did not start, for example one
                    // adopted from GetProcessesByName where access to it is denied. A throw is
                    // counted as a failure, and no restart is attempted on that tick.
                    try
                    {
                        hasExited = this._dataStoreHostExeProcess.HasExited;
                    }
                    catch (Exception exp1)
                    {
                        TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost", "Exception: " + exp1.Message);

                        TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost",
                                         "#ERROR: Failed to get HasExited status of DataStoreServer's Agilent.DataStoreServer.exe process. Trying to recover...");

                        // Increment the failure counter value to track how many failures we have.
                        Interlocked.Increment(ref this._restartFailureCount);

                        // We failed to check status for the Agilent.DataStoreServer.exe's process.
                        return;
                    }

                    // A process that has exited is restarted through Initialize. Initialize
                    // disposes the old Process object first and may adopt another running instance
                    // instead of starting a new one.
                    if (hasExited == true)
                    {
                        // If we are here means that the Agilent.DataStoreServer.exe had abnormally terminated.
                        // Hence, restart the Agilent.DataStoreServer.exe process.
                        try
                        {
                            this.Initialize();
                        }
                        catch (Exception exp2)
                        {
                            TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost", "Exception: " + exp2.Message);

                            TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost",
                                            "#ERROR: Failed to restart the DataStoreServer's Agilent.DataStoreServer.exe process. Trying to recover...");

                            // Increment the failure counter value to track how many failures we have.
                            Interlocked.Increment(ref this._restartFailureCount);
                        }

                        // Returning here keeps a failed restart from falling through to the reset
                        // below, which would clear the failure just counted.
                        return;
                    }

                    // If we are here means Agilent.DataStoreServer.exe process had not terminated/ stopped
                    // and it is healthy. Reset the failure count value to 0 indicating that Agilent.DataStoreServer.exe
                    // process is not exited and restarted normally.
                    Interlocked.Exchange(ref this._restartFailureCount, 0);
                }
            }
            catch (Exception exp5)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost", "Exception: " + exp5.Message);


                TraceMe.TracePrint(1, "DataStoreEngine.MoitorDataStoreHost",
                                            "#ERROR: Failed to restart the DataStoreServer's Agilent.DataStoreServer.exe process. Trying to recover...");
            }
            finally
            {
                TraceMe.Exit(9, "DataStoreEngine.MoitorDataStoreHost");
            }
        }

        /// <summary>
        /// Returns the Agilent.DataStoreServer.exe process's start info.
        /// </summary>
        /// <returns>Agilent.DataStoreServer.exe process's start info.</returns>
        [SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]
        static ProcessStartInfo GetProcessStartInfo()
        {
            TraceMe.Entry(7, "DataStoreEngine.GetProcessStartInfo");

            try
            {
                // Create the start info object instance. The server lies beside this wrapper, in the
                // application's base folder, and is named by its full path there.
                ProcessStartInfo startInfo = new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataStoreEngine.c_dataStoreHostExeName));

                // Set the some more properties.
                startInfo.CreateNoWindow = true;    // Indicates if to start the process in a new window or not?
                startInfo.LoadUserProfile = true;   // Indicates, whether Windows profile of current user need to be loaded or not.
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;  // Indicates, the window style to be used when the process is started.
                // The working directory is the hosting application's base directory rather than
                // the caller's current directory.
                startInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                // CreateNoWindow takes effect only when UseShellExecute is false, so these two
                // settings go together.
                startInfo.UseShellExecute = false;                  // Indicates, whether to use shell execute or not (default true)?

                // Return the created Agilent.DataStoreServer.exe process start info object instance.
                return startInfo;
            }
            catch (Exception exp1)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.GetProcessStartInfo", "Exception: " + exp1.Message);

                TraceMe.TracePrint(1, "DataStoreEngine.GetProcessStartInfo", "#ERROR: Failed to get ProcessStartInfo for DataStoreServer's Agilent.DataStoreServer.exe process.");

                // Rethrow the original exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "DataStoreEngine.GetProcessStartInfo");
            }
        }
        #endregion private methods

        #region public IDisposable members

        /// <summary>
        /// Frees up the resources if held by this class instance.
        /// </summary>
        public void Dispose()
        {
            TraceMe.Entry(7, "DataStoreEngine.Dispose");

            try
            {
                // Checks whether the monitor timer exists or the DataStoreServer's Agilent.DataStoreServer.exe process is running.
                if (this._tmrHostExeMonitor != null || this.IsEngineRunning == true)
                {
                    // If we are here means that there is some running instance of Agilent.DataStoreServer.exe
                    // process owned by this process. Shut it down here.
                    this.Shutdown();
                }
            }
            catch (Exception exp1)
            {
                TraceMe.TracePrint(1, "DataStoreEngine.Dispose", "Exception: " + exp1.Message);

                TraceMe.TracePrint(1, "DataStoreEngine.Dispose", "#ERROR: Failed to Dispose DataStoreServer's (Agilent.DataStoreServer.exe process's) wraper DataStoreEngine.");

                // Rethrow the original exception.
                throw;
            }
            finally
            {
                TraceMe.Exit(7, "DataStoreEngine.Dispose");
            }
        }
        #endregion public IDisposable members
    }
}
