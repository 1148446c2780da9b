// Stand-in for the device-control framework's post-sequence phase of a unified driver (outside code).
namespace Agilent.RapidControl.UnifiedControlInterfaces
{
    public interface IRCUnifiedControlPostSequencePhase
    {
        void InitializeDeviceForPostSequencePhase();

        bool IsDeviceInitializedForPostSequencePhase();

        void PerformPostSequencePhase();

        bool IsPostSequencePhaseComplete();
    }
}
