// Stand-in for the device-control framework's pre-sequence phase of a unified driver (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlPreSequencePhase
    {
        void InitializeDeviceForPreSequencePhase();

        bool IsDeviceInitializedForPreSequencePhase();

        void PerformPreSequencePhase();

        bool IsPreSequencePhaseComplete();
    }
}
