// Stand-in for the LC autosampler driver's control interface (outside code): a connected, idle, ready sampler that records what it is
// told ("Operations"), keeps the method and pretreatment downloaded to it (handed back on upload), injects when asked
// (running until the stop time its method sets, then idle, its post time being off; without one until aborted) and reports its state changes
// through the run control events.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;

namespace Agilent.LCDrivers.RapidControl.Sampler
{
    public class ControlIF : IRCControlRun, IRCControlAutosampler, IRCControlMethodUpload, IRCControlPretreatUpload, IRCControlDeviceControl,
        IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlIFBase
    {
        string method = string.Empty, pretreatment = string.Empty;
        EDeviceRunStates runState = EDeviceRunStates.Idle;
        Timer runEnd;

        /// <summary>The operations told, with their argument where there is one ("PerformInjection P1-A1").</summary>
        public readonly List<string> Operations = new List<string>();

        public event RunStateEventHandler SetDeviceRunState;
        public event ReadyStateEventHandler SetDeviceReadyState;
        public event ErrorStateEventHandler SetDeviceErrorState;
        public event ConnectionStateEventHandler SetDeviceConnectionState;
        public event DeviceNotificationEventHandler DeviceNotification;
        public event LogErrorEventHandler LogError;

        void Told(string operation)
        {
            lock (Operations)
                Operations.Add(operation);
        }

        void Run(EDeviceRunStates state)
        {
            runState = state;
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

        public void TerminateDevice() { Told("TerminateDevice"); }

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
            Told("StartRun");
            Run(EDeviceRunStates.Running);
            EndAfterStopTime();
        }

        /// <summary>A run that its method gives a stop time (minutes) ends after it: the sampler goes idle (no post time).</summary>
        void EndAfterStopTime()
        {
            var keys = string.IsNullOrEmpty(method) ? new XElement[0] : XElement.Parse(method).Elements("Key").ToArray();
            string mode = keys.Where(k => (string)k.Attribute("ID") == "StopTime_Mode").Select(k => k.Value).FirstOrDefault();
            if (mode == null || mode == "NoLimit")
                return;
            if (runEnd != null)
                runEnd.Dispose();
            double minutes = double.Parse(keys.First(k => (string)k.Attribute("ID") == "StopTime_Time").Value, CultureInfo.InvariantCulture);
            runEnd = new Timer(_ =>
            {
                if (runState != EDeviceRunStates.Running)
                    return;
                Run(EDeviceRunStates.Idle);
            }, null, (int)(minutes * 60000), Timeout.Infinite);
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

        public void PerformInjection(IRCInjectionInfo injectionInfo) { Inject("PerformInjection", injectionInfo); }

        public void PerformPretreatInjection(IRCInjectionInfo injectionInfo) { Inject("PerformPretreatInjection", injectionInfo); }

        void Inject(string operation, IRCInjectionInfo injectionInfo)
        {
            Told(operation + " " + injectionInfo.Injectors[0].Injection.InjectionVial);
            Run(EDeviceRunStates.eInjecting);
            Run(EDeviceRunStates.Running);
            EndAfterStopTime();
        }

        public void DownloadPretreatSettings(string pretreatment)
        {
            Told("DownloadPretreatSettings");
            this.pretreatment = pretreatment;
        }

        public void UploadPretreatSettings(out string pretreatmentXml) { pretreatmentXml = pretreatment; }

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
    }
}
