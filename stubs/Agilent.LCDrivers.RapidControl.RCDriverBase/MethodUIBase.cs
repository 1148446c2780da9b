// Stand-in for the RC driver framework's method editor base (outside code): a user control editing a module's method.
namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class MethodUIBase : DriverUIBase
    {
        protected MethodUIBase(string moduleType)
            : base(moduleType)
        {
        }
    }
}
