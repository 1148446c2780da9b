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
	}
}
