// Stand-in for the LC driver framework's automation result (outside code).
namespace Agilent.DriverBase.DriverItems
{
    public class AutomationItemResult : IAutomationItemResult
    {
        public AutomationItemResult(AutomationItemResultEnum result, string message)
        {
            Result = result;
            Message = message;
        }

        public AutomationItemResultEnum Result { get; private set; }
        public string Message { get; private set; }

        public static AutomationItemResult Ok()
        {
            return new AutomationItemResult(AutomationItemResultEnum.Ok, string.Empty);
        }
    }
}
