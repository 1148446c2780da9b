// Stand-in for the LC driver framework's module access (outside code): talks to one LC module through the
// device driver (instructions and replies, events and actuals), tracks its connection, and runs the
// configuration, method, settings and command steps whose module-specific parts a driver supplies.
using System;
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.LCBaseBO;
using LabDeviceToolkit.IO;

namespace Agilent.LCDrivers.Common.ModuleAccess
{
    public abstract class ModuleAccessBase
    {
        public enum CompareConfigResultEnum
        {
            Identical,
            ConfigurationChanged,
            ReconnectionNecessary
        }

        public interface IConfigComparisonContext
        {
            void RegisterSingleResult(CompareConfigResultEnum result);
        }

        private sealed class ConfigComparisonContext : IConfigComparisonContext
        {
            public readonly List<CompareConfigResultEnum> Results = new List<CompareConfigResultEnum>();

            public void RegisterSingleResult(CompareConfigResultEnum result)
            {
                Results.Add(result);
            }
        }

        protected readonly AgilentLCDevDrv m_LCDevDrv;
        protected readonly List<int> m_LogModuleEventFilterNumbers = new List<int>();
        protected readonly ModuleIdent m_ModuleIdent;

        protected ModuleAccessBase(AgilentLCDevDrv lcDevDrv)
        {
            m_LCDevDrv = lcDevDrv;
            m_ModuleIdent = new ModuleIdent(lcDevDrv.ModuleType, lcDevDrv.ModuleSerial);
            ConnectionState = DeviceConnectionStates.Offline;
            lcDevDrv.ComponentData += OnComponentData;
        }

        public event EventHandler<ComponentDataEventArgs> ModuleEvent;

        public event EventHandler<LogModuleEventEventArgs> LogModuleEvent;

        public DeviceConnectionStates ConnectionState { get; private set; }

        public bool IsConfigurationChangeDetected { get; private set; }

        public string NotReadyDescription { get; private set; }

        protected bool IsNextMethodDownloadForced { get; set; }

        #region Objects of the module
        protected LCConfigBaseType SoftwareConfig { get; set; }
        protected LCConfigBaseType DeviceConfig { get; set; }
        protected LCStatusBaseType DeviceStatus { get; set; }
        protected LCMethodBaseType DeviceMethod { get; set; }
        protected LCMethodBaseType MasterMethod { get; set; }
        protected LCDiagBaseType DeviceDiag { get; set; }
        protected LCDeviceCapabilityBaseType CurrentDeviceCapability { get { return DeviceConfig.LCDeviceCapability; } }

        public ILCConfiguration GetDeviceConfig()
        {
            return DeviceConfig;
        }

        public ILCStatus GetDeviceStatus()
        {
            return DeviceStatus;
        }
        #endregion

        #region Talking to the module
        public LCReplyData Send(string instruction)
        {
            return m_LCDevDrv.Send(instruction);
        }

        /// <summary>Sends and logs a rejected reply.</summary>
        public LCReplyData SendAndCheck(string instruction)
        {
            var reply = Send(instruction);
            CheckForReplyError(reply);
            return reply;
        }

        /// <summary>Sends without failing when the module cannot be reached; null then.</summary>
        protected LCReplyData TrySend(string instruction)
        {
            try
            {
                return Send(instruction);
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected void MultiSend(IEnumerable<string> instructions)
        {
            foreach (var instruction in instructions)
                SendAndCheck(instruction);
        }

        protected List<LCReplyData> MultiSendRaw(IEnumerable<string> instructions)
        {
            var replies = new List<LCReplyData>();
            foreach (var instruction in instructions)
                replies.Add(Send(instruction));
            return replies;
        }

        /// <summary>Sends queries and returns the accepted replies as "NAME parameters".</summary>
        protected List<string> MultiSendParsed(IEnumerable<string> queries)
        {
            var result = new List<string>();
            foreach (var reply in MultiSendRaw(queries))
            {
                if (reply.IsAcceptedCommand)
                    result.Add((reply.Instruction + " " + reply.Reply).TrimEnd());
                else
                    CheckForReplyError(reply);
            }
            return result;
        }

        protected void CheckForReplyError(LCReplyData reply)
        {
            if (reply != null && !reply.IsAcceptedCommand)
                FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum.Error, reply.CodeDescriptionLocalized, reply.CodeDescription);
        }

        protected void FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum eventType, string localizedMessage, string message)
        {
            FireLogModuleEvent(eventType, localizedMessage, message, false, false);
        }

        protected void FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum eventType, string localizedMessage, string message, bool addToLogbook, bool showToUser)
        {
            var handler = LogModuleEvent;
            if (handler != null)
                handler(this, new LogModuleEventEventArgs(eventType, localizedMessage, message));
        }

        protected void DeviceConfigurationChangeDetected()
        {
            IsConfigurationChangeDetected = true;
        }

        protected void UpdateCurrentNotReadyDescription()
        {
            var reply = Send("ACT:NRDY?");
            NotReadyDescription = reply.IsAcceptedCommand ? reply.Reply : string.Empty;
        }

        protected CommonStateMachines GetCommonStateMachines()
        {
            return new CommonStateMachines(m_LCDevDrv.AnalysisState);
        }
        #endregion

        #region Events and states
        private void OnComponentData(object sender, ComponentDataEventArgs e)
        {
            var handler = ModuleEvent;
            if (handler != null)
                handler(this, e);
            var eventData = e.Data as LCEventData;
            if (eventData != null)
                OnModuleEventData(eventData);
            CreateConsolidatedStates();
        }

        /// <summary>Logs the module's events, except the numbers the driver filters out.</summary>
        protected virtual void OnModuleEventData(LCEventData eventData)
        {
            if (eventData.ModuleSerial == m_ModuleIdent.ModuleSerial && !m_LogModuleEventFilterNumbers.Contains(eventData.CodeNumber))
                FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum.Info, eventData.CodeNumber + " " + eventData.Param, eventData.CodeNumber + " " + eventData.Param);
        }

        /// <summary>Puts the connection and run state into the module's status.</summary>
        protected virtual void CreateConsolidatedStates()
        {
            DeviceStatus.ConnectionState = ConnectionState;
            DeviceStatus.RunState = GetRunState();
        }

        protected virtual DeviceRunStates GetRunState()
        {
            if (ConnectionState != DeviceConnectionStates.Online)
                return DeviceRunStates.Unknown;
            switch (m_LCDevDrv.AnalysisState)
            {
                case LC1100AnalysisSTM.RUNREADY: return DeviceRunStates.Ready;
                case LC1100AnalysisSTM.PRERUN: return DeviceRunStates.PreRun;
                case LC1100AnalysisSTM.RUN: return DeviceRunStates.Run;
                case LC1100AnalysisSTM.POSTRUN: return DeviceRunStates.PostRun;
                default: return DeviceRunStates.NotReady;
            }
        }

        protected abstract string GetConfigurationChangedText();

        protected abstract string GetProtocolErrorText();

        protected virtual void OnEnterRunState()
        {
        }

        protected virtual void OnExitRunState()
        {
        }
        #endregion

        #region Connection
        /// <summary>The firmware control units the module must hold.</summary>
        protected abstract IList<string> RequiredCUs { get; }

        protected virtual bool OnConnectDevice()
        {
            return RequiredCUs.Count > 0;
        }

        protected virtual void OnDisconnectDevice()
        {
        }

        protected virtual void OnEnterOnlineState()
        {
        }

        protected virtual void OnExitOnlineState()
        {
        }

        public bool Connect()
        {
            if (!OnConnectDevice())
                return false;
            ConnectionState = DeviceConnectionStates.Online;
            OnEnterOnlineState();
            CreateConsolidatedStates();
            return true;
        }

        public void Disconnect()
        {
            OnExitOnlineState();
            OnDisconnectDevice();
            ConnectionState = DeviceConnectionStates.Offline;
            CreateConsolidatedStates();
        }
        #endregion

        #region Configuration
        protected virtual void OnUploadDeviceConfig(ILCConfiguration config, List<string> options)
        {
        }

        protected virtual void OnDownloadConfig(ILCConfiguration config)
        {
        }

        /// <summary>The configuration first sent to the module: a copy of the software configuration.</summary>
        protected virtual ILCConfiguration OnCreateInitialDownloadConfig(ILCConfiguration softwareConfig, ILCConfiguration deviceConfig)
        {
            var source = (LCConfigBaseType)softwareConfig;
            var copy = source.ConfigurationCapability.CreateConfiguration();
            copy.CopyFrom(source);
            return (ILCConfiguration)copy;
        }

        protected virtual void OnCompareAndAdaptConfigurations(IConfigComparisonContext context, ILCConfiguration conf1, ILCConfiguration conf2)
        {
            if (conf1.SerialNumber != conf2.SerialNumber)
                context.RegisterSingleResult(CompareConfigResultEnum.ReconnectionNecessary);
        }

        /// <summary>Reads the module's configuration into the device configuration.</summary>
        public ILCConfiguration UploadDeviceConfig()
        {
            OnUploadDeviceConfig(DeviceConfig, new List<string>());
            return DeviceConfig;
        }

        public void DownloadConfig(ILCConfiguration config)
        {
            OnDownloadConfig(config);
            DeviceConfig.CopyFrom(config);
        }

        public ILCConfiguration CreateInitialDownloadConfig()
        {
            return OnCreateInitialDownloadConfig(SoftwareConfig, DeviceConfig);
        }

        /// <summary>Compares a reference (software) configuration with the module's, adapting them; the results registered.</summary>
        public IList<CompareConfigResultEnum> CompareAndAdaptConfigurations(ILCConfiguration reference, ILCConfiguration device)
        {
            var context = new ConfigComparisonContext();
            OnCompareAndAdaptConfigurations(context, reference, device);
            return context.Results;
        }
        #endregion

        #region Method and settings
        public abstract void InitPreviewRun();

        protected abstract List<string> CreateFWMethodCommands(ILCMethod method);

        protected virtual bool IsValidMethodDownload(ILCMethod method, out string enMessage, out string localizedMessage)
        {
            enMessage = string.Empty;
            localizedMessage = string.Empty;
            return ConnectionState == DeviceConnectionStates.Online;
        }

        protected abstract void OnUploadMethod(LCMethodBaseType method, List<string> methodCmds);

        protected abstract bool UploadDeviceSettings(out ILCDeviceSettings deviceSettings);

        protected abstract void DownloadDeviceSettings(ILCDeviceSettings deviceSettings);

        /// <summary>Sends a method to the module; false (and the reason) when the module cannot take it now.</summary>
        public bool DownloadMethod(ILCMethod method, out string message)
        {
            string localized;
            if (!IsValidMethodDownload(method, out message, out localized))
                return false;
            MultiSend(CreateFWMethodCommands(method));
            IsNextMethodDownloadForced = false;
            DeviceMethod.CopyFrom(method);
            return true;
        }

        /// <summary>Makes the module's method from its replies ("NAME parameters").</summary>
        public ILCMethod UploadMethod(IEnumerable<string> firmwareReplies)
        {
            OnUploadMethod(DeviceMethod, new List<string>(firmwareReplies));
            return DeviceMethod;
        }

        public ILCDeviceSettings ReadDeviceSettings()
        {
            ILCDeviceSettings settings;
            return UploadDeviceSettings(out settings) ? settings : null;
        }

        public void WriteDeviceSettings(ILCDeviceSettings settings)
        {
            DownloadDeviceSettings(settings);
        }
        #endregion

        #region Commands
        public virtual void SendDirectControlCommand(ICommand commandObj)
        {
            string message = "Command not supported by this module: " + commandObj.GetType().Name;
            FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum.Error, message, message);
        }

        public abstract void GetSystemReady();

        public abstract void GetSystemStandby();
        #endregion
    }
}
