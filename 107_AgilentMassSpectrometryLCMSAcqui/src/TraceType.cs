/*
 * Trace kinds whose values fill the low bits of signal ids.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    enum TraceType
    {
        MonitorTrace = 0,
        AuxTrace=1,
        ChromTrace=2,
        UVSpectrumTrace=3,
        MonitorUVSpectrumTrace=4
    };
}
