/*
 * Extended command ids are grouped into ranges by start and end markers. The first range runs 0 to
 * 200. The second runs 500 to 999 and holds the general commands 501 to 509. Device-specific ids
 * start at 1000, with no end marker.
 */
namespace INSTIFACETYPELIBLib {
    public enum tagSCIC_EXTENDED_COMMAND_IDS : int {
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
    }
}
