/*
 * Drives a chip-cube module over a text command protocol and keeps its configuration, method,
 * device settings, status and chip tag in step with the firmware. Periodic actuals arrive through
 * ModuleEvent and update DeviceStatus, while event codes go to OnModuleEventData, which can flag a
 * configuration change or re-read the chip tag. Connecting starts a background helper that reads
 * the chip tag into m_chipTag, and CreateConsolidatedStates copies that tag into the status under
 * a shared lock. Config, method and settings are translated to and from firmware commands by
 * FWInstructionBuilder, using mapping resources for each kind of object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Agilent.LCDrivers.LCBaseBO;
using System.Globalization;
using Agilent.LCDrivers.Common.ModuleAccess;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;

namespace Agilent.LCDrivers.ChipCube.ModuleAccess
{
    /// <summary>
    /// Chip-cube specialisation of the generic module access, which fixes the config, method,
    /// status, settings, command, capability and diagnostics types that the typed properties below
    /// cast to.
    /// </summary>
    public class ChipCubeModuleAccess : ModuleAccess<ChipCubeConfigBO,
        ChipCubeMethodBO,
        ChipCubeStatusBO,
        ChipCubeDeviceSettingsBO,
        ChipCubeCommandBO,
        ChipCubeDeviceCapabilityType,
        ChipCubeDiagBO,
        ChipCubeMethod>
    {
        /// <summary>
        /// Exists only while connected: created in OnConnectDevice and disposed and nulled in
        /// OnDisconnectDevice, so null means no chip-tag upload can be scheduled.
        /// </summary>
        private AsyncExecutionHelper m_uploadChipTagAsyncHelper = null;
        /// <summary>
        /// Guards m_chipTag between the helper thread in PrivateUploadChipTag and
        /// CreateConsolidatedStates.
        /// </summary>
        private readonly object m_chipTagLockObj = new object();
        /// <summary>
        /// Last chip tag read from the module, or null when no chip is present or any tag read
        /// failed.
        /// </summary>
        private ChipTagType m_chipTag = null;

        public ChipCubeModuleAccess(LabDeviceToolkit.IO.AgilentLCDevDrv lcDevDrv, ChipCubeConfigBO configBO)
            : base(lcDevDrv, configBO.Config)
        {
            // Adds code 1194 to the base list of module event filter numbers.
            m_LogModuleEventFilterNumbers.AddRange(new int[] { 1194 });

            // Routes every module data event to the actuals parser below, which ignores data from
            // other modules by serial.
            ModuleEvent += new EventHandler<LabDeviceToolkit.IO.ComponentDataEventArgs>(ChipCubeModuleAccess_ModuleEvent);
        }

        /// <summary>
        /// Each typed property casts the base object to its chip-cube type, so an object of another
        /// type in the base throws InvalidCastException on access.
        /// </summary>
        private ChipCubeConfig DeviceConfig
        {
            get { return (ChipCubeConfig)base.DeviceConfig; }
        }

        private ChipCubeConfig SoftwareConfig
        {
            get { return (ChipCubeConfig)base.SoftwareConfig; }
        }

        private ChipCubeStatus DeviceStatus
        {
            get { return (ChipCubeStatus)base.DeviceStatus; }
        }

        private ChipCubeMethod DeviceMethod
        {
            get { return (ChipCubeMethod)base.DeviceMethod; }
        }

        private ChipCubeDeviceCapabilityType CurrentDeviceCapability
        {
            get { return (ChipCubeDeviceCapabilityType)base.CurrentDeviceCapability; }
        }

        private ChipCubeDiag DeviceDiag
        {
            get { return (ChipCubeDiag)base.DeviceDiag; }
        }

        private ChipCubeMethod MasterMethod
        {
            get { return (ChipCubeMethod)base.MasterMethod; }
        }

        protected override void CreateConsolidatedStates()
        {
            base.CreateConsolidatedStates();
            // Takes the lock so the tag is not replaced by the upload thread halfway through the
            // copy.
            lock (m_chipTagLockObj)
            {
                // The cached tag is shown only while the module reports a chip, so a stale tag is
                // not copied in after the chip-absent state.
                if (m_chipTag != null && DeviceStatus.ChipLoadState != StatusChipLoadStateEnum.No_chip)
                {
                    DeviceStatus.ChipTag.CopyFrom(m_chipTag);
                }
            }
        }

        protected override string GetConfigurationChangedText()
        {
            return Resource.String_ConfigurationChanged;
        }

        protected override string GetProtocolErrorText()
        {
            return Resource.String_ProtocolError;
        }

        protected override DeviceRunStates GetRunState()
        {
            // A loaded chip while online counts as Ready and overrides the base run state, and
            // every other case is left to the base.
            if (ConnectionState == DeviceConnectionStates.Online &&
                DeviceStatus.ChipLoadState == StatusChipLoadStateEnum.Chip_Loaded)
                return DeviceRunStates.Ready;

            return base.GetRunState();
        }

        protected override void OnEnterRunState()
        {
            base.OnEnterRunState();
            // Stamps the current chip id into the run-start diagnostics before notifying, so each
            // run record names the chip it ran on.
            DeviceDiag.RunStart.ChipId = DeviceStatus.ChipId;
            DeviceDiag.NotifyRunStart();
        }

        protected override void OnExitRunState()
        {
            base.OnExitRunState();
            // Same stamping for run stop, using the chip id known at that moment.
            DeviceDiag.RunStop.ChipId = DeviceStatus.ChipId;
            DeviceDiag.NotifyRunStop();
        }

        private void ChipCubeModuleAccess_ModuleEvent(object sender, LabDeviceToolkit.IO.ComponentDataEventArgs e)
        {
            // Only actuals payloads are handled, and other event data fall through with no effect.
            var LCActualsData = e.Data as LabDeviceToolkit.IO.LCActualsData;
            if (LCActualsData != null)
            {
                // Data from other modules sharing the event source are skipped by comparing serial
                // numbers.
                if (m_ModuleIdent.ModuleSerial.CompareTo(LCActualsData.ModuleSerial) == 0)
                {
                    ActualsData actualsData;
                    // Each string is one reply parsed into a command name and arguments, and every
                    // query listed in the MONI:STRT string of OnEnterOnlineState has a case here.
                    // Unknown commands are ignored, and an unparsable argument makes Convert
                    // throw.
                    foreach (string data in LCActualsData.Data)
                    {
                        actualsData = new Common.ModuleAccess.ActualsData(data);

                        //since the moni-send has a limit to 120chars we do 2-3 seperate moni:send
                        switch (actualsData.Cmd)
                        {
                            //this is the moni-send part 1... Runtime, PostTime, InnerValvePosition and ChipLoadState

                            case "ACT:STPT":
                                //StatusRunningTimeType:StatusRunTimeInCurrentOrLastRun:double
                                DeviceStatus.Runtime = Convert.ToDouble(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;
                            case "ACT:POST":
                                //StatusRunningTimeType:StatusPostTime:double
                                DeviceStatus.Posttime = Convert.ToDouble(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;

                            case "ACT:NRDY":
                                // Only triggers a refresh of the not-ready text; the argument
                                // value itself is not used.
                                UpdateCurrentNotReadyDescription();
                                break;

                            case "ACT:LOAD":
                                // The raw integer is mapped to a load-state enum by
                                // ChipCubeStatus.GetChipStateEnum, the same mapping UploadChipTag
                                // uses.
                                DeviceStatus.ChipLoadState = ChipCubeStatus.GetChipStateEnum(Convert.ToInt32(actualsData.Args[0], CultureInfo.InvariantCulture));
                                break;

                            case "ACT:VIP":
                                //this is the moni-send part 2
                                DeviceStatus.InnerValvePosition = Convert.ToInt32(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;
                            case "ACT:VOP":
                                DeviceStatus.OuterValvePosition = Convert.ToInt32(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;
                            case "ACT:ACHP":
                                // The chip id arrives quoted, so the surrounding double quotes are
                                // stripped.
                                DeviceStatus.ChipId = actualsData.Args[0].Trim('"');
                                break;

                            case "ACT:LTME":
                                // Chip position counter expires after 60 seconds. Module reports value in seconds and we convert into minutes
                                DeviceStatus.ChipPositionDuration = Convert.ToInt32(actualsData.Args[1], CultureInfo.InvariantCulture) / 60.0;
                                break;
                            case "ACT:TOPT":
                                // Scales the raw integer by a tenth, e.g. 1234 becomes 123.4.
                                DeviceStatus.TotalOperationTimeOfChip = 0.1 * Convert.ToInt32(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;
                            case "ACT:TRAP":
                                int isTrapping = Convert.ToInt32(actualsData.Args[0], CultureInfo.InvariantCulture);
                                // Any nonzero value counts as trapping, e.g. 0 gives false and 1
                                // or 2 give true.
                                DeviceStatus.IsTrappingInProgress = isTrapping != 0 ? true : false;
                                break;

                            case "ACT:TVOL":
                                DeviceStatus.ActualTrapVolume = Convert.ToDouble(actualsData.Args[0], CultureInfo.InvariantCulture);
                                break;

                        }
                    }
                }
            }
        }

        protected override void OnModuleEventData(LabDeviceToolkit.IO.LCEventData eventData)
        {
            // The base handler runs first for every event, and the chip-cube handling below
            // applies only to this module's serial.
            base.OnModuleEventData(eventData);

            if (m_ModuleIdent.ModuleSerial.CompareTo(eventData.ModuleSerial) == 0)
            {
                switch (eventData.CodeNumber)
                {
                    case 5406: // LC1100Events.MANUAL_IGNITION_ON
                    case 5409: // required pressure Error
                    case 5410: // required pressure Error
                    case 5411: // required temperature Error
                    case 5412: // required temperature Error
                    case 5413: // required voltage Error
                    case 5414: // required voltage Error
                    case 5415: // required current Error
                    case 5416: // required current Error
                    case 5417: // required PROCTRACE Error
                    case 5418: // parameter exceed maximum run time
                    case 5458:
                    case 5459:
                    case 5460:
                        // These codes are handled by the base alone and need nothing extra here.
                        break;

                    case 5403: /*trapping pump changed */
                        // Asks the firmware which trapping pump it now uses, and flags a
                        // configuration change only if it differs from the configured one.
                        var consultedAvailablePumpResult = Send("TRP?");
                        if (consultedAvailablePumpResult.Reply == DeviceConfig.SelectedTrappingPump.ModuleIdentifier) break;

                        DeviceConfigurationChangeDetected();
                        break;
                    case 5404: /*analytical pump changed */
                        // Same check for the analytical pump.
                        var availableAnalyticalPumpResult = Send("GRP?");
                        if (availableAnalyticalPumpResult.Reply == DeviceConfig.SelectedAnalyticalPump.ModuleIdentifier) break;

                        DeviceConfigurationChangeDetected();
                        break;
                    case 5405: /*chip-id changed */
                        // With no helper (not connected) the event is ignored entirely, including
                        // the chip id comparison below.
                        if (m_uploadChipTagAsyncHelper == null) break;

                        // Re-reads the chip tag on the helper thread, so the synchronous chip id
                        // query below does not wait for the full tag upload.
                        m_uploadChipTagAsyncHelper.AsyncExecute();

                        var actChipResult = Send("ACT:ACHP?");
                        // An unchanged chip id means the config still matches and no change is
                        // flagged.
                        if (actChipResult.Reply == DeviceConfig.ChipType.ChipId) break;

                        DeviceConfigurationChangeDetected();
                        break;

                    case 5407:/*tip-position-x-offset changed */
                        // The event parameter carries the new offset; a non-integer parameter
                        // makes Convert throw.
                        DeviceStatus.TipPositionOffset.X = Convert.ToInt32(eventData.Param, CultureInfo.InvariantCulture);
                        break;
                    case 5408: /*tip-position-y-offset changed */
                        DeviceStatus.TipPositionOffset.Y = Convert.ToInt32(eventData.Param, CultureInfo.InvariantCulture);
                        break;
                    case 5419: /*trapping column volumes invalid*/ /*analytical column volumes invalid*/
                        DeviceConfigurationChangeDetected();
                        break;

                    // electronic chip events -----------------------------------------------

                    case 5455: // LC1100Events.No_chip
                        DeviceStatus.ChipLoadState = StatusChipLoadStateEnum.No_chip;
                        // Dropping the cached tag stops CreateConsolidatedStates from copying it
                        // into the status.
                        m_chipTag = null;
                        break;

                    case 5456: // LC1100Events.Chip_Loaded
                        DeviceStatus.ChipLoadState = StatusChipLoadStateEnum.Chip_Loaded;
                        break;

                    case 5457: // LC1100Events.Chip_Tag_Upload_in_progress
                        DeviceStatus.ChipLoadState = StatusChipLoadStateEnum.Chip_Tag_Upload_in_progress;
                        // chip is inserted, if the outer valve faces injector position read tip offset from firmware
                        ReadTipPosition();
                        break;

                    default:
                        break;
                }
            }
        }

        protected override void OnUploadDeviceConfig(ILCConfiguration config, List<string> options)
        {
            base.OnUploadDeviceConfig(config, options);
            // Queries the seven config values in one multi-send, and the builder maps the parsed
            // replies onto the config through the config mapping resource.
            List<string> udc_cmds = MultiSendParsed(new List<string> { "PGRP?", "PTRP?", "GRP?", "TRP?", "TVOL?", "ACT:ACHP?", "CORT?" });
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeConfig>(this, Resource.ChipCubeConfig2FW);
            instructionBuilder.FirmwareToMethod((ChipCubeConfig)config, udc_cmds);
        }

        //with the chip-cube we download the Method part of the Config
        protected override void OnDownloadConfig(ILCConfiguration config)
        {
            base.OnDownloadConfig(config);
            List<string> downloadConfigCmds = new List<string>();
            // The builder turns the target config into firmware commands, given the current
            // DeviceConfig, and collects them into the list, which is then sent in one multi-send.
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeConfig>(this, Resource.ChipCubeConfig2FW);
            instructionBuilder.MethodToFirmware((ChipCubeConfig)config, DeviceConfig, false, downloadConfigCmds);
            MultiSend(downloadConfigCmds);
        }

        protected override ILCConfiguration OnCreateInitialDownloadConfig(ILCConfiguration softwareConfig, ILCConfiguration deviceConfig)
        {
            var initialDownloadConfig = (ChipCubeConfig)base.OnCreateInitialDownloadConfig(softwareConfig, deviceConfig);
            var deviceSideConfig = (ChipCubeConfig)deviceConfig;

            // The pump selection comes from the device side, so the initial download keeps the
            // pumps the firmware already uses instead of the software's choice.
            initialDownloadConfig.SelectedAnalyticalPump.CopyFrom(deviceSideConfig.SelectedAnalyticalPump);
            initialDownloadConfig.SelectedTrappingPump.CopyFrom(deviceSideConfig.SelectedTrappingPump);

            return initialDownloadConfig;
        }

        protected override void OnCompareAndAdaptConfigurations(ModuleAccessBase.IConfigComparisonContext context, ILCConfiguration conf1, ILCConfiguration conf2)
        {
            base.OnCompareAndAdaptConfigurations(context, conf1, conf2);

            // conf1 is the reference and conf2 is the device config, and both are adapted in
            // place.
            IChipCubeConfiguration refconf = (ChipCubeConfig)conf1;
            IChipCubeConfiguration devconf = (ChipCubeConfig)conf2;

            // CheckSelectedPumpLists always returns the reference pump, so the device config ends
            // up with the reference selection, and a mismatch also registers
            // ReconnectionNecessary.
            devconf.SelectedAnalyticalPump.CopyFrom(CheckSelectedPumpLists(context, refconf.SelectedAnalyticalPump, devconf.SelectedAnalyticalPump));
            devconf.SelectedTrappingPump.CopyFrom(CheckSelectedPumpLists(context, refconf.SelectedTrappingPump, devconf.SelectedTrappingPump));

            // Both calls pass the same module identifier, and a mismatch empties both lists.
            CheckAvailablePumpLists(context, refconf.AvailableAnalyticalPumps, devconf.AvailableAnalyticalPumps, m_ModuleIdent.ModuleUniqueIdentifier);
            CheckAvailablePumpLists(context, refconf.AvailableTrappingPumps, devconf.AvailableTrappingPumps, m_ModuleIdent.ModuleUniqueIdentifier);

            if (refconf.ChipType.ChipId != devconf.ChipType.ChipId)
            {
                // The reference takes the device's chip, and a reconnection is requested.
                refconf.SetNewChip(devconf.ChipType.ChipId);
                context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary);

                Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                    string.Format("Module:[{0}]: chipId is different, config change is necessary",
                                  m_ModuleIdent.ModuleUniqueIdentifier), Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
            }

            // A mismatch in whether carry-over reduction is specified at all already counts as a
            // change; CycleTime and Overhead are compared only when both sides specify it.
            if (refconf.CarryOverReductionTimeSpecified != devconf.CarryOverReductionTimeSpecified)
            {
                context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ConfigurationChanged);

                Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                    string.Format("Module:[{0}]: CarryOverReductionTimeSpecified, config change is necessary",
                                  m_ModuleIdent.ModuleUniqueIdentifier), Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
            }
            else if (refconf.CarryOverReductionTimeSpecified)
            {
                if (refconf.CarryOverReductionTime.CycleTime != devconf.CarryOverReductionTime.CycleTime ||
                    refconf.CarryOverReductionTime.Overhead != devconf.CarryOverReductionTime.Overhead)
                {
                    context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ConfigurationChanged);

                    Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                        string.Format("Module:[{0}]: CycleTime or Overhead is different, config change is necessary",
                                      m_ModuleIdent.ModuleUniqueIdentifier), Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
                }
            }

            // Runs whatever the results above, so after any comparison the reference chip type
            // matches the device.
            refconf.ChipType.CopyFrom(devconf.ChipType);
        }

        private ILCDeviceType CheckSelectedPumpLists(ModuleAccessBase.IConfigComparisonContext context, ILCDeviceType selectedPump1, ILCDeviceType selectedPump2)
        {
            // Only module identifiers are compared; the returned pump is always the reference one,
            // whether or not they differ.
            if (selectedPump2.ModuleIdentifier != selectedPump1.ModuleIdentifier)
            {
                context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary);
                Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                    string.Format("Module:[{0}]: difference in selected pump", m_ModuleIdent.ModuleUniqueIdentifier),
                    Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
            }
            return selectedPump1;
        }

        private static void CheckAvailablePumpLists(ModuleAccessBase.IConfigComparisonContext context, ICollection<ILCDeviceType> pumpList1, ICollection<ILCDeviceType> pumpList2, string moduleIdentifier)
        {
            // Lists of different sizes are emptied on both sides and reconnection is requested,
            // with no per-item check.
            if (pumpList1.Count != pumpList2.Count)
            {
                pumpList1.Clear();
                pumpList2.Clear();
                context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary);

                Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                    string.Format("Module:[{0}]: AvailableAnalyticalPumps count is different, config change is necessary",
                                  moduleIdentifier), Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
                return;
            }

            // when we are here, the list counts are the same
            List<string> pumpIdList2 = new List<ILCDeviceType>(pumpList2).ConvertAll<string>(deviceType => deviceType.ModuleIdentifier);
            foreach (ILCDeviceType deviceType in pumpList1)
            {
                if (!pumpIdList2.Contains(deviceType.ModuleIdentifier))
                {
                    pumpList1.Clear();
                    pumpList2.Clear();
                    context.RegisterSingleResult(ModuleAccessBase.CompareConfigResultEnum.ReconnectionNecessary);

                    Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(string.Format("Module:[{0}]: different pumps in AvailableAnalyticalPumps, config change is necessary",
                                  moduleIdentifier), Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
                    // One missing identifier is enough, so the loop stops after the first result
                    // is registered.
                    break;
                }
            }
        }

        protected override IList<string> RequiredCUs
        {
            get
            {
                // Only the modular firmware platform has a set of required units; any other
                // platform throws when this property is read.
                var firmwarePlatform = CurrentDeviceCapability.FirmwarePlatform;

                switch (firmwarePlatform)
                {
                    // Modular firmware platform
                    case FirmwarePlatformEnum.Modular:
                        return new List<string> { "MO", "RD" };

                    default:
                        throw new Exception("Not supported firmware platform");
                }
            }
        }

        protected override bool OnConnectDevice()
        {
            // Module is considered to be online
            if (!base.OnConnectDevice())
            {
                return false;
            }

            if (m_uploadChipTagAsyncHelper != null)
            {
                // Disposes an earlier helper first, so repeated connects do not leave two helpers
                // uploading the tag.
                m_uploadChipTagAsyncHelper.Dispose();
            }
            m_uploadChipTagAsyncHelper = new AsyncExecutionHelper(PrivateUploadChipTag);
            // Reads the chip tag straight away, so a chip already inserted at connect time gets a
            // tag without waiting for event 5405.
            m_uploadChipTagAsyncHelper.AsyncExecute();
            return true;
        }

        protected override void OnDisconnectDevice()
        {
            base.OnDisconnectDevice();
            if (m_uploadChipTagAsyncHelper != null) { m_uploadChipTagAsyncHelper.Dispose(); }
            // Nulling the field makes the chip-id-changed event ignore later events until the next
            // connect.
            m_uploadChipTagAsyncHelper = null;
        }

        protected override void OnEnterOnlineState()
        {
            base.OnEnterOnlineState();

            // cyclic status message for fine interval update
            // MONI:STRT  2, “ACTuals2”
            string moniStr = string.Format(CultureInfo.InvariantCulture, "MONI:STRT 2,\"{0}\"",
                "ACT:STPT?;ACT:POST?;" +
                "ACT:NRDY?;ACT:LOAD?;" +
                "ACT:VIP?;ACT:VOP?;ACT:ACHP?;" +
                "ACT:LTME?;ACT:TOPT?;ACT:TRAP?;ACT:TVOL?");

            Send(moniStr);
            // Tip offsets are not in the monitoring list, so they are read once on entering the
            // online state.
            ReadTipPosition();
        }

        protected override void OnExitOnlineState()
        {
            base.OnExitOnlineState();
            // TrySend is used for the stop request while leaving the online state.
            TrySend("moni:stop");
        }

        public override void InitPreviewRun()
        {
            // Both instructions go in a single send separated by a semicolon, so one reply covers
            // them.
            LabDeviceToolkit.IO.LCReplyData lcdatRep = Send("STPT 0; AT:DEL");
            CheckForReplyError(lcdatRep); // send any error messages
        }

        protected override List<string> CreateFWMethodCommands(ILCMethod method)
        {
            List<string> downloadMethodCmds = new List<string>();
            // The method mapping resource drives the translation; IsNextMethodDownloadForced is
            // passed on so the builder can include values that would otherwise be skipped against
            // DeviceMethod.
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeMethod>(this, Resource.ChipCubeMethod2FW);
            if (!instructionBuilder.MethodToFirmware((ChipCubeMethod)method, DeviceMethod, IsNextMethodDownloadForced, downloadMethodCmds))
            {
                // A builder failure is raised as an exception instead of returning a partial
                // command list.
                throw new Exception("FWInstructionBuilder.MethodToFirmware() failed");
            }
            return downloadMethodCmds;
        }

        protected override bool IsValidMethodDownload(ILCMethod method, out string enMessage, out string localizedMessage)
        {
            // A base rejection returns its messages unchanged.
            if (!base.IsValidMethodDownload(method, out enMessage, out localizedMessage))
            {
                return false;
            }

            return GetCommonStateMachines().AnalysisSTM == LabDeviceToolkit.IO.LC1100AnalysisSTM.RUNREADY || true;
        }

        protected override void OnUploadMethod(LCMethodBaseType method, List<string> methodCmds)
        {
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeMethod>(this, Resource.ChipCubeMethod2FW);
            // Fills the given method from the uploaded firmware replies, and a failed mapping
            // throws.
            if (!instructionBuilder.FirmwareToMethod((ChipCubeMethod)method, methodCmds))
            {
                throw new Exception("FWInstructionBuilder.FirmwareToMethod() failed");
            }
        }

        protected override bool UploadDeviceSettings(out ILCDeviceSettings deviceSettings)
        {
            var cmdList = new List<string>();
            // The three queries are sent one at a time, and a rejected or null reply simply leaves
            // its value out of the list passed to the builder.
            var firmwareCmdList = new List<string> { "D2ON?" };
            firmwareCmdList.Add("ATON?");
            firmwareCmdList.Add("ACT:ATON?");

            foreach (string fwCommand in firmwareCmdList)
            {
                var lcDevData = Send(fwCommand);
                if (lcDevData != null && lcDevData.IsAcceptedCommand)
                {
                    // The first eight characters of the raw reply and any leading whitespace are
                    // dropped before the text is given to the builder.
                    cmdList.Add(lcDevData.UnParsed.Substring(8).TrimStart());
                }
            }

            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeDeviceSettings>(this, Resource.ChipCubeDeviceSettings2FW);
            // The settings object comes from a new service whose config is filled from
            // DeviceConfig, and that settings object is the one the builder fills.
            var copyConfig = Services.Service.Create(DeviceConfig.ServiceProvider);
            copyConfig.Config.CopyFrom(DeviceConfig);
            deviceSettings = (ILCDeviceSettings)Services.Service.Create(copyConfig).DeviceSettings;

            // The out parameter is assigned even when the mapping fails, so callers must check the
            // return value.
            return instructionBuilder.FirmwareToMethod((ChipCubeDeviceSettings)deviceSettings, cmdList);
        }

        protected override void DownloadDeviceSettings(ILCDeviceSettings deviceSettings)
        {
            var cmdlist = new List<string>();
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeDeviceSettings>(this, Resource.ChipCubeDeviceSettings2FW);
            instructionBuilder.MethodToFirmware((ChipCubeDeviceSettings)deviceSettings, cmdlist);
            // Sends commands one by one and stops at the first null or rejected reply, so later
            // settings are not sent and no error is raised here.
            foreach (var cmd in cmdlist)
            {
                var lcdev = Send(cmd);
                if (lcdev == null || !lcdev.IsAcceptedCommand)
                {
                    break;
                }
            }
        }

        public override void SendDirectControlCommand(ICommand commandObj)
        {
            // A null command does nothing and sends nothing.
            if (commandObj == null)
                return;

            List<string> firwareCommands = new List<string>();

            if (commandObj is ChipCubeCommand_ChangeChipLoadStateType)
            {
                ChipCubeCommand_ChangeChipLoadStateType changeChipLoadStateCmd = (ChipCubeCommand_ChangeChipLoadStateType)commandObj;
                // Upload in progress maps to LOAD 2, loaded maps to LOAD 1, and any other state,
                // including no chip, maps to LOAD 0.
                switch (changeChipLoadStateCmd.NewChipState)
                {
                    case StatusChipLoadStateEnum.Chip_Tag_Upload_in_progress:
                        firwareCommands.Add("LOAD 2");
                        break;
                    case StatusChipLoadStateEnum.Chip_Loaded:
                        firwareCommands.Add("LOAD 1");
                        break;
                    default:
                        firwareCommands.Add("LOAD 0");
                        break;
                }
            }
            else if (commandObj is ChipCubeCommand_AdjustChipTipType)
            {
                ChipCubeCommand_AdjustChipTipType adjustChipTipCmd = (ChipCubeCommand_AdjustChipTipType)commandObj;
                if (adjustChipTipCmd.XSpecified)
                {
                    // Simple moving mode uses the ADXS form and every other mode uses ADXR, with
                    // the value formatted by the current culture.
                    firwareCommands.Add((adjustChipTipCmd.X.MovingMode == MovingModeEnum.Simple) ? string.Format("ADXS {0}", adjustChipTipCmd.X.Value) : string.Format("ADXR {0}", adjustChipTipCmd.X.Value));
                }

                if (adjustChipTipCmd.YSpecified)
                {
                    // Same choice for the Y axis; when neither axis is specified, the list stays
                    // empty.
                    firwareCommands.Add((adjustChipTipCmd.Y.MovingMode == MovingModeEnum.Simple) ? string.Format("ADYS {0}", adjustChipTipCmd.Y.Value) : string.Format("ADYR {0}", adjustChipTipCmd.Y.Value));
                }
            }
            else if (commandObj is ChipCubeCommand_EditChipCommentType)
            {
                ChipCubeCommand_EditChipCommentType editChipCommentCmd = (ChipCubeCommand_EditChipCommentType)commandObj;
                if (editChipCommentCmd.IsCommentValid)
                {
                    // The comment is wrapped in double quotes and sent as it is, and an invalid
                    // comment only produces a debug log and no command.
                    firwareCommands.Add(string.Format("CTAG:CMNT \"{0}\" ", editChipCommentCmd.Comment));
                }
                else
                    Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog("Failed to download the Chip Comment, since it is invalid. Reason: {0}", Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
            }
            else if (commandObj is ChipCubeCommand_ResetChipCube)
            {
                // Clears faults before the reset, and both go in the one multi-send below.
                firwareCommands.Add("CLER");
                firwareCommands.Add("RSET");
            }
            else
                base.SendDirectControlCommand(commandObj);

            var replies = MultiSendRaw(firwareCommands);

            // Rejected replies are reported as error log events and do not throw, so the remaining
            // replies are still checked.
            foreach (var reply in replies)
            {
                if (!reply.IsAcceptedCommand)
                {
                    FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum.Error, reply.CodeDescription, reply.CodeDescriptionLocalized);
                }
            }
        }

        public override void GetSystemReady()
        {
            // A loaded chip is moved to the LOAD 2 state, the same command the direct command
            // sends for the upload-in-progress state; faults are cleared in every case.
            if (DeviceStatus.ChipLoadState == StatusChipLoadStateEnum.Chip_Loaded)
            {
                SendAndCheck("LOAD 2");
            }
            SendAndCheck("CLER");   // clear faults
        }

        public override void GetSystemStandby()
        {
            // Reverses GetSystemReady: the upload-in-progress state goes back to LOAD 1. The lamp
            // command uses plain Send, so its reply is not checked.
            if (DeviceStatus.ChipLoadState == StatusChipLoadStateEnum.Chip_Tag_Upload_in_progress)
            {
                SendAndCheck("LOAD 1");
            }
            Send("LAMP 0"); // switch off lamp
        }

        /// <summary>
        /// Maps already-fetched query replies onto a config without a module instance, using the
        /// same config mapping resource as OnUploadDeviceConfig, and returns the builder's result.
        /// </summary>
        public static bool ProcessConfigQueryResults(IEnumerable<string> queryResults, IChipCubeConfiguration chipCubeConfig)
        {
            var instructionBuilder = new FWInstructionBuilder.FWInstructionBuilder<ChipCubeConfig>(null, Resource.ChipCubeConfig2FW);
            return instructionBuilder.FirmwareToMethod((ChipCubeConfig)chipCubeConfig, new List<string>(queryResults));
        }

        //--------- ReadTipPosition - Start ---------------
        private void ReadTipPosition()
        {
            // Each axis is updated only if its query is accepted, so a rejected query keeps the
            // old offset. Y is read before X.
            var replyTipPosY = Send("ADYR?");
            if (replyTipPosY != null && replyTipPosY.IsAcceptedCommand)
                DeviceStatus.TipPositionOffset.Y = Convert.ToInt32(replyTipPosY.GetDoubleParam(0), CultureInfo.InvariantCulture);

            var replyTipPosX = Send("ADXR?");
            if (replyTipPosX != null && replyTipPosX.IsAcceptedCommand)
                DeviceStatus.TipPositionOffset.X = Convert.ToInt32(replyTipPosX.GetDoubleParam(0), CultureInfo.InvariantCulture);
        }

        //--------- Reading chip tag content ---------

        private void EjectChip()
        {
            // LOAD 0 is the same command the direct chip-load command sends for the no-chip state.
            SendAndCheck("LOAD 0");
        }

        /// <summary>
        /// Runs on the async helper thread. It swaps m_chipTag under the lock, so
        /// CreateConsolidatedStates never sees a half-built tag. The check after the lock uses a
        /// local copy of the tag taken under the lock.
        /// </summary>
        private void PrivateUploadChipTag()
        {
            string previousChipId;
            ChipTagType chipTag;
            lock (m_chipTagLockObj)
            {
                // An empty string stands for no earlier tag, so the first unknown chip after a
                // clear always produces the message below.
                previousChipId = (m_chipTag != null) ? m_chipTag.ChipId : string.Empty;
                // If UploadChipTag throws, the assignment is skipped and m_chipTag keeps its
                // earlier tag.
                m_chipTag = UploadChipTag();
                chipTag = m_chipTag;
            }

            // A chip whose id is not in the configured chip type definitions resolves to the
            // unknown id and is ejected.
            if (chipTag != null && ChipTypeDefinitionType.GetCurrentChipType(DeviceConfig.ChipTypeDefinitions, chipTag.ChipId).ChipId == ChipTypeDefinitionType.UnknownId)
            {
                EjectChip();
                // The message is raised only when the id differs from the previously cached one,
                // so repeated uploads of the same unknown chip eject it without repeating the
                // event.
                if (previousChipId != chipTag.ChipId)
                {
                    string enMessage = string.Format(Resource.String_EjectUnknownChip, chipTag.ChipId);
                    string localizedMessage = string.Empty;
                    // The message text is looked up by resource key with invariant culture, and it
                    // is formatted only when the lookup returns text.
                    string locMessageFormat = Resource.ResourceManager.GetString("String_EjectUnknownChip",
                        System.Globalization.CultureInfo.InvariantCulture);
                    if (!string.IsNullOrEmpty(locMessageFormat))
                        localizedMessage = string.Format(locMessageFormat, chipTag.ChipId);

                    FireLogModuleEvent(LogModuleEventEventArgs.ModuleEventTypeEnum.Info, localizedMessage, enMessage, true, true);
                }
            }
        }

        private ChipTagType UploadChipTag()
        {
            StatusChipLoadStateEnum statusChipLoadState = StatusChipLoadStateEnum.No_chip;
            // If the load-state query fails, the state stays no chip and the method returns null
            // without reading the tag.
            var replyLoadState = Send("ACT:LOAD?");

            if (replyLoadState != null && replyLoadState.IsAcceptedCommand)
                statusChipLoadState = ChipCubeStatus.GetChipStateEnum(Convert.ToInt32(replyLoadState.GetDoubleParam(0), CultureInfo.InvariantCulture));
            if (statusChipLoadState == StatusChipLoadStateEnum.No_chip)
                return null;

            var chipTag = new ChipTagType(DeviceStatus);

            // The four tag sections are read in this order, and any section that the firmware
            // rejects makes the whole tag null, so a partly read tag is never returned.
            if (!ReadChipId(ref chipTag))
                return null;

            if (!ReadOperationalInfo(ref chipTag))
                return null;

            if (!ReadHistory(ref chipTag))
                return null;

            if (!ReadComment(ref chipTag))
                return null;

            return chipTag;
        }

        private bool ReadComment(ref ChipTagType chipTag)
        {
            // The comment is one field; the surrounding spaces have already been trimmed by
            // ReadChipData and are trimmed again here.
            string[] data = ReadChipData("CTAG:CMNT?", 1);
            if (data == null) return false;
            chipTag.Comment = data[0].Trim();
            return true;
        }

        private bool ReadHistory(ref ChipTagType chipTag)
        {
            string[] data = ReadChipData("CTAG:HIST?", 3);
            if (data == null) return false;
            // Field order is number of injections, then first load time, then last load time.
            chipTag.NumberOfInjections = Convert.ToInt32(data[0].Trim(), CultureInfo.InvariantCulture);
            chipTag.TimeOfFirstLoad = new DateTime(1970, 1, 1);
            // Each time is read as seconds and added to the fixed base DateTime built just above,
            // e.g. 3600 gives one hour after that base. double.Parse uses the current culture
            // here, while the other fields use invariant culture.
            chipTag.TimeOfFirstLoad = chipTag.TimeOfFirstLoad.AddSeconds(double.Parse(data[1].Trim()));
            chipTag.TimeOfLastLoad = new DateTime(1970, 1, 1);
            chipTag.TimeOfLastLoad = chipTag.TimeOfLastLoad.AddSeconds(double.Parse(data[2].Trim()));
            return true;
        }

        private bool ReadOperationalInfo(ref ChipTagType chipTag)
        {
            // Field order is application key, tips, trapping columns, analytical columns, then
            // maximum pressure, and a malformed number makes Convert throw.
            string[] data = ReadChipData("CTAG:OP?", 5);
            if (data == null) return false;
            chipTag.ApplicationKey = Convert.ToInt32(data[0].Trim(), CultureInfo.InvariantCulture);
            chipTag.NumberOfTips = Convert.ToInt32(data[1].Trim(), CultureInfo.InvariantCulture);
            chipTag.NumberOfTrappingColumns = Convert.ToInt32(data[2].Trim(), CultureInfo.InvariantCulture);
            chipTag.NumberOfAnalyticalColumns = Convert.ToInt32(data[3].Trim(), CultureInfo.InvariantCulture);
            chipTag.MaximumPressure = Convert.ToDouble(data[4].Trim(), CultureInfo.InvariantCulture);
            return true;
        }

        private bool ReadChipId(ref ChipTagType chipTag)
        {
            // Field order is chip id, serial number, then revision.
            string[] data = ReadChipData("CTAG:ID?", 3);
            if (data == null) return false;
            chipTag.ChipId = data[0].Trim();
            chipTag.SerialNumber = data[1].Trim();
            chipTag.Revision = data[2].Trim();
            return true;
        }

        private string[] ReadChipData(string command, int expectedNumberOfParameters)
        {
            var lcDevData = SendAndCheck(command);
            // A rejected reply, or code 610, returns null so the caller treats the tag as
            // unreadable instead of failing.
            if (!lcDevData.IsAcceptedCommand || lcDevData.CodeNumber == 610)
            {
                // loaded chip may have an empty chip tag (e.g. when check chip tag command was not executed.
                Shared.CustomEnterpriseLogging.CustomLogger.AddDebugLog(
                    string.Format("Module:[{0}]: Failed to read tag information {1}. Firmware reply {2}",
                                  m_ModuleIdent.ModuleUniqueIdentifier, command, lcDevData.UnParsed), 
                                  Shared.CustomEnterpriseLogging.LoggingPriorities.Medium);
                return null;
            }

            // Outer quotes and spaces are trimmed, then the reply is split on commas, e.g. "AB,
            // 12, C" gives AB, 12 and C after trimming each field.
            string strData = lcDevData.Reply.Trim('\"', ' ');
            var parameters = strData.Split(new char[] { ',' });
            // A wrong field count throws instead of returning null, so a comma inside a field,
            // which changes the count, ends the tag upload with an exception.
            if (parameters.Length != expectedNumberOfParameters)
                throw new Exception(string.Format("Invalid cell tag response string. Firmware reply {0}", lcDevData.UnParsed));

            for (int i = 0; i < expectedNumberOfParameters; i++)
                parameters[i] = parameters[i].Trim('\"', ' ');
            return parameters;
        }
    }
}
