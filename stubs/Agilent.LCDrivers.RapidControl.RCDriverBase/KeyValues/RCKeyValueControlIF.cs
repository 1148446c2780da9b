// Stand-in for the RC driver framework's control interface of an LC module driver (outside code): a connected, idle, ready module that records
// what it is told ("Operations"), keeps the method downloaded to it (handed back on upload), runs when started until the stop time its method
// sets, then goes idle (its post time being off; without one until aborted), reports its state changes through the run control events, and
// records its traces (each the value of a method key) while it runs. The modules prepared for a run are one LC system: a start (or an
// injection) starts them all, and the modules that set no stop time stop with the last that sets one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueControlIF : RCKeyValueDriverIF, IRCControlRun, IRCControlMethodUpload, IRCControlDeviceControl,
        IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlIFBase
    {
        static readonly Dictionary<System.Reflection.Assembly, RCKeyValueControlIF> modules = new Dictionary<System.Reflection.Assembly, RCKeyValueControlIF>();

        /// <summary>The modules of the LC system prepared for a run or running.</summary>
        static readonly List<RCKeyValueControlIF> system = new List<RCKeyValueControlIF>();

        string method = string.Empty;
        EDeviceRunStates runState = EDeviceRunStates.Idle;
        Timer runEnd;
        DateTime runStart, runStop;
        readonly Dictionary<int, int> tracePointsGiven = new Dictionary<int, int>();

        /// <summary>The operations told, with their argument where there is one ("PerformInjection P1-A1").</summary>
        public readonly List<string> Operations = new List<string>();

        protected RCKeyValueControlIF()
        {
            lock (modules)
                modules[GetType().Assembly] = this;
        }

        /// <summary>The module that the driver (its assembly) drives: its control interface made last, or null.</summary>
        internal static RCKeyValueControlIF Module(System.Reflection.Assembly driver)
        {
            lock (modules)
            {
                RCKeyValueControlIF module;
                return modules.TryGetValue(driver, out module) ? module : null;
            }
        }

        public event RunStateEventHandler SetDeviceRunState;
        public event ReadyStateEventHandler SetDeviceReadyState;
        public event ErrorStateEventHandler SetDeviceErrorState;
        public event ConnectionStateEventHandler SetDeviceConnectionState;
        public event DeviceNotificationEventHandler DeviceNotification;
        public event LogErrorEventHandler LogError;

        protected void Told(string operation)
        {
            lock (Operations)
                Operations.Add(operation);
        }

        protected void Run(EDeviceRunStates state)
        {
            if (state == EDeviceRunStates.Running && runState != EDeviceRunStates.Running)
            {
                runStart = DateTime.Now;
                lock (tracePointsGiven)
                    tracePointsGiven.Clear();
            }
            else if (state != EDeviceRunStates.Running && runState == EDeviceRunStates.Running)
                runStop = DateTime.Now;
            runState = state;
            lock (system)
                if (state == EDeviceRunStates.PreRun && !system.Contains(this))
                    system.Add(this);
                else if (state == EDeviceRunStates.Idle)
                    system.Remove(this);
            if (SetDeviceRunState != null)
                SetDeviceRunState(state);
        }

        public void InitializeDevice()
        {
            Told("InitializeDevice");
            if (SetDeviceConnectionState != null)
                SetDeviceConnectionState(EDeviceConnectionStates.Connected);
            if (SetDeviceErrorState != null)
                SetDeviceErrorState(EDeviceErrorStates.NoError);
            if (SetDeviceReadyState != null)
                SetDeviceReadyState(EDeviceReadyStates.Ready);
            Run(EDeviceRunStates.Idle);
        }

        public void TerminateDevice()
        {
            Told("TerminateDevice");
            lock (system)
                system.Remove(this);
        }

        public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
        {
            Told("InitializeDeviceForRun");
            Run(EDeviceRunStates.PreRun);
        }

        public bool IsDeviceInitializedForRun() { return true; }

        public EDeviceReadyForInjection IsDeviceReadyForInjection() { return EDeviceReadyForInjection.dfiYes; }

        public bool IsDeviceRunComplete() { return runState != EDeviceRunStates.Running; }

        public void SystemIsReadyForRun() { Told("SystemIsReadyForRun"); }

        public void StartRun()
        {
            StartSystem();
            Told("StartRun");
        }

        /// <summary>The modules of the LC system in the given state.</summary>
        RCKeyValueControlIF[] Modules(EDeviceRunStates state)
        {
            lock (system)
                return system.Where(m => m.runState == state).ToArray();
        }

        /// <summary>The start signal of the LC system (this module started, or injecting): it and every module prepared for the run run.</summary>
        protected void StartSystem()
        {
            foreach (RCKeyValueControlIF module in new[] { this }.Concat(Modules(EDeviceRunStates.PreRun)).Distinct())
            {
                module.Run(EDeviceRunStates.Running);
                module.EndAfterStopTime();
            }
        }

        /// <summary>A run that its method gives a stop time (minutes) ends after it: the module goes idle (no post time); the last such end
        /// ends the run of the system's modules that set none.</summary>
        void EndAfterStopTime()
        {
            RCKeyValueContainer settings = Method();
            IRCKeyValue mode, minutes;
            settings.GetResourceProperty("StopTime_Mode", out mode);
            settings.GetResourceProperty("StopTime_Time", out minutes);
            if (runEnd != null)
                runEnd.Dispose();
            runEnd = null;
            if (mode == null || ((IRCKeyValueString)mode).Value == "NoLimit")
                return;
            runEnd = new Timer(_ =>
            {
                if (runState != EDeviceRunStates.Running)
                    return;
                Run(EDeviceRunStates.Idle);
                RCKeyValueControlIF[] running = Modules(EDeviceRunStates.Running);
                if (running.All(m => m.runEnd == null))
                    foreach (RCKeyValueControlIF module in running)
                        module.Run(EDeviceRunStates.Idle);
            }, null, (int)(((IRCKeyValueDouble)minutes).Value * 60000), Timeout.Infinite);
        }

        /// <summary>The method downloaded (the driver's defaults before any).</summary>
        RCKeyValueContainer Method()
        {
            RCKeyValueContainer settings = NewContainer(MethodContainer);
            if (!string.IsNullOrEmpty(method))
                settings.Load(method);
            return settings;
        }

        public void AbortRun()
        {
            Told("AbortRun");
            Run(EDeviceRunStates.Idle);
        }

        public void DownloadSettings(string method, IRCDownloadInfo downloadInfo)
        {
            Told("DownloadSettings");
            this.method = method;
        }

        public void UploadSettings(out string methodXml) { methodXml = method; }

        public void DoDirectControl(string directControlStr) { Told("DoDirectControl " + directControlStr); }

        public void DoRequestResponse(string requestStr, out string responseStr)
        {
            Told("DoRequestResponse " + requestStr);
            responseStr = null;
        }

        public void GetDeviceStatus(out string statusXml)
        {
            statusXml = "<DeviceStatus><RunState>" + runState + "</RunState><ConnectionState>Connected</ConnectionState><ReadyState>Ready</ReadyState></DeviceStatus>";
        }

        public void SetDeviceActivityState(ERCDeviceActivityState state) { Told("SetDeviceActivityState " + state); }

        public void DownloadConfigSettings(string configSettings) { Told("DownloadConfigSettings"); }

        /// <summary>
        /// The points of a trace (1-based) recorded since the last call in the current or last run: times in seconds from the run's start,
        /// one every 1/SampleFreq s (the first two at least together), each the value of the trace's method key; the end of the data once the module is idle (its run over, or stopped before it ran) and all is given.
        /// </summary>
        internal void GetTraceData(int traceNumber, out double[] timeData, out double[] signalData, out IRCChromTraceDataInfo traceDataInfo)
        {
            RCTraceDescription trace = DefineTraces()[traceNumber - 1];
            bool running = runState == EDeviceRunStates.Running;
            double seconds = runStart == default(DateTime) ? 0 : ((running ? DateTime.Now : runStop) - runStart).TotalSeconds;
            int total = (int)Math.Floor(seconds * trace.SampleFreq), given;
            lock (tracePointsGiven)
            {
                tracePointsGiven.TryGetValue(traceNumber, out given);
                // A running trace's first points go out two at least: its spacing is read from its first two.
                if (running && given == 0 && total == 1)
                    total = 0;
                tracePointsGiven[traceNumber] = total;
            }
            IRCKeyValue value;
            Method().GetResourceProperty(trace.KeyID, out value);
            double level = double.Parse(((RCKeyValueBase)value).Text, CultureInfo.InvariantCulture);
            timeData = total > given ? Enumerable.Range(given, total - given).Select(i => i / trace.SampleFreq).ToArray() : null;
            signalData = timeData == null ? null : timeData.Select(t => level).ToArray();
            traceDataInfo = new RCChromTraceDataInfo(trace, runState == EDeviceRunStates.Idle, given == 0 && total > 0);
        }
    }
}
