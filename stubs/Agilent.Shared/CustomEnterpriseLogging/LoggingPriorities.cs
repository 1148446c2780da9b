// Stand-in for the shared logging library's priority levels (outside code).
namespace Agilent.Shared.CustomEnterpriseLogging
{
    public enum LoggingPriorities
    {
        Low,
        LOW = Low,
        Medium,
        High
    }
}
