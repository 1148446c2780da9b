/*
 * Raw data acquisition states, numbered 0 to 2.
 */
namespace INSTIFACETYPELIBLib {
    public enum tagACQ_RawDataState : int {
        RAWDATA_NOTACQUIRING = 0,

        RAWDATA_ACQUIRING = 1,

        RAWDATA_PENDING = 2,
    }
}
