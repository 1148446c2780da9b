namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// Run states a SCIC driver reports at actual.ndr[runstate].
    /// </summary>
    internal enum SCICRunStates
    {
        Offline = 0,
        Standby = 1,
        Waiting = 2,
        Preparing = 3,
        Prepared = 4,
        ReadyForInject = 5,
        Injecting = 6,
        Running = 7,
        Error = 8,
        Degraded = 9,
        Local = 10
    }

    /// <summary>
    /// Raw data states a SCIC driver reports for its data.
    /// </summary>
    internal enum SCICDataReadyStates
    {
        NotReady = 0,
        Starting = 1,
        Ready = 2
    }

    /// <summary>
    /// Result codes the adapter reports as log codes: success-class codes for device warnings and
    /// time-outs, a failure code for device errors.
    /// </summary>
    internal enum HRESULTS
    {
        AGILENT_S_DEVICE = 0x00040201,
        AGILENT_S_TIMEOUT = 0x00040202,
        AGILENT_E_DEVICE = unchecked((int)0x80040201)
    }

    /// <summary>
    /// Variant type codes passed with the values the adapter writes.
    /// </summary>
    internal enum VartypeConstants
    {
        VT_EMPTY = 0
    }

    /// <summary>
    /// Set-point types the adapter uploads.
    /// </summary>
    internal enum scicLoadSetpointType
    {
        LOAD_SET_POINT_RUN_TYPE = 1
    }
}
