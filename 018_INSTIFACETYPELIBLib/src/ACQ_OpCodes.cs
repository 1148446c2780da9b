namespace INSTIFACETYPELIBLib
{
	/// <summary>
	/// Values count up from zero in this order; inserting or reordering members changes every later
	/// code sent over COM.
	/// </summary>
	public enum ACQ_OpCodes
	{
		ACQO_Init = 0,
		ACQO_Offline,
		ACQO_Online,
		ACQO_LoadSetpoints,
		ACQO_InstallSetpoints,
		ACQO_SaveSetpoints,
		ACQO_Reset,
		ACQO_ArmRemoteStart,
		ACQO_DisarmRemoteStart,
		ACQO_StartRun,
		ACQO_StopRun,
		ACQO_PrepareRun,
		ACQO_GotoStandby,
		ACQO_SetIOItem,
		ACQO_Abort,
		ACQO_Pause,
		ACQO_Resume,
		ACQO_OverrideNotReady,
		ACQO_WaitForReady,
		ACQO_PostRun,
		ACQO_WriteModule,
		ACQO_SendModule,
		ACQO_ExtendedCommand,
		ACQO_TestMode,
		ACQO_ArmRun,
		ACQO_Ready,
		ACQO_StopPostRun,
		ACQO_VerifySetpoints,
		ACQO_CopyConfigToSP,
		kOpDeviceSpec,
		// The operations the SCIC driver adapter (116) hands its drivers, after the codes above.
		ACQO_Initialize,
		ACQO_InitializeRun,
		ACQO_LoadConfiguration,
		ACQO_LoadSetpoint,
		ACQO_UpdateSetpoint,
		ACQO_SendExtendedCommand,
		ACQO_SetDataFilePath,
		ACQO_AbortRun,
		ACQO_Terminate,
		// The injection parameter check the add-multiple-samples dialog (005) asks an autosampler for.
		ACQ_INSTR_ACQUISITION_CHECKPARAM_INJNUM,
		// The worklist engine's manager (072): a device hands back its set-point document (the report's settings).
		ACQ_GET_RESULT,
		// The engine core's (006) name: a device fills a set-point document with its settings.
		OPC_SaveMethod = ACQO_SaveSetpoints
	}
}
