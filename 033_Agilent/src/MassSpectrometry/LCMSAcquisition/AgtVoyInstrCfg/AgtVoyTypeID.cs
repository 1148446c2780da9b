namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyInstrCfg
{
    /// <summary>
    /// Type IDs of the devices the instrument configuration sets up (each member's number is its ID).
    /// </summary>
    enum AgtVoyTypeID
    {
        SCIC_ADC_402 = 402,
        SCIC_LC_407 = 407,
        SCIC_CECLUSTER_408 = 408,
        SCIC_TOF_427 = 427,
        SCIC_QTOF_442 = 442,
        SCIC_QQQ_443 = 443,
        SCIC_TELBEZO_446 = 446,
    }
}
