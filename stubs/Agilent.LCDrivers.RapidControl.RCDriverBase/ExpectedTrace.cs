// Stand-in for the RC driver framework's expected trace definitions (outside code): how the host scales an expected trace.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public static class ExpectedTrace
    {
        public enum ScaleType
        {
            Absolute = 0,
            RelativeToMainTrace = 1
        }
    }
}
