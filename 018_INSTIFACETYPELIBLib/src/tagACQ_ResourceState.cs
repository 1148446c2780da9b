/*
 * Resource states numbered 0 to 13. These numbers cross to the COM side as plain ints, so
 * renumbering them breaks the match.
 */
namespace INSTIFACETYPELIBLib {
    public enum tagACQ_ResourceState : int {
        ACQRS_BUSY = 0,

        ACQRS_IDLE = 1,

        ACQRS_PRERUN = 2,

        ACQRS_STANDBY = 3,

        ACQRS_OFFLINE = 4,

        ACQRS_POWER_OFF = 5,

        ACQRS_ABORTED = 6,

        ACQRS_WAITING = 7,

        ACQRS_PREPARING = 8,

        ACQRS_POSTRUN = 9,

        ACQRS_RUN = 10,

        ACQRS_INJECTING = 11,

        ACQRS_POWER_ON = 12,

        ACQRS_INITIALIZING = 13,
    }
}
