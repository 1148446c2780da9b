// Stand-in for the signal buffer service's (COM server) notification: new points in a device's signal.
namespace SIGNALBUFFERSERVICELib
{
    public delegate void SignalBuffer_OnSignalDataEventHandler(int lDeviceId, short sSignalId);
}
