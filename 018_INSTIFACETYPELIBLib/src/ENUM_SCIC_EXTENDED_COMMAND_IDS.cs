/*
 * Numeric ids for extended commands, grouped in ranges: 0–200, general commands 500–999 with ids
 * 501–509 defined, and device-specific commands from 1000.
 */
namespace INSTIFACETYPELIBLib
{
	public enum ENUM_SCIC_EXTENDED_COMMAND_IDS
	{
		HP_XCMD_1100GEN_RANGE_STARTID = 0,
		HP_XCMD_1100GEN_RANGE_ENDID = 200,

		HP_XCMD_GEN_RANGE_STARTID = 500,

		HP_XCMD_GEN_ReadActuals_Table = 501,
		HP_XCMD_GEN_Initialize_SBS = 502,
		HP_XCMD_GEN_LockDeviceKeyboard = 503,
		HP_XCMD_GEN_UnlockDeviceKeyboard = 504,
		HP_XCMD_GEN_ApplicationRunBegins = 505,
		HP_XCMD_GEN_ApplicationRunEnds = 506,
		HP_XCMD_GEN_LockDeviceSetpoints = 507,
		HP_XCMD_GEN_UnlockDeviceSetpoints = 508,
		HP_XCMD_GEN_CleanUp = 509,
		HP_XCMD_GEN_RANGE_ENDID = 999,

		HP_XCMD_DEVICESPECIFIC_RANGE_STARTID = 1000,
		// Device-specific commands the SCIC driver adapter (116) sends.
		XCMD_On = 1001,
		/// <summary>
		/// Members without a value count up from XCMD_On = 1001, so XCMD_Standby is 1002 and
		/// XCMD_UpdatePlateAssignment is 1018; inserting or reordering a member here shifts every
		/// later id.
		/// </summary>
		XCMD_Standby,
		XCMD_MSOff,
		XCMD_Vent,
		XCMD_PumpDown,
		XCMD_UVLampOn,
		XCMD_UVLampOff,
		XCMD_DiverterValveState_MS,
		XCMD_DiverterValveState_Waste,
		XCMD_MSCalibValveOn,
		XCMD_MSCalibValveOff,
		XCMD_CollisionGasState_On,
		XCMD_CollisionGasState_Off,
		XCMD_ResetIonSourceType,
		XCMD_AcquireCalibrantData,
		XCMD_CalTOFMassAxisInBothPolarities,
		XCMD_Cap_Get_Success_AsIs,
		XCMD_UpdatePlateAssignment,
	}
}
