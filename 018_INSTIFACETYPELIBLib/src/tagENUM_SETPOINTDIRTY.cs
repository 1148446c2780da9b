/*
 * Three int selector values 0 to 2: all, enabled or disabled devices.
 */
namespace INSTIFACETYPELIBLib {
    public enum tagENUM_SETPOINTDIRTY {
        ALLDEVICES = 0,

        ENABLED = 1,

        DISABLED = 2,
    }
}
