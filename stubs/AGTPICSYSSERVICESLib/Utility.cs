// Stand-in for the system services COM type library's Utility coclass (outside code): the object callers create with `new Utility()`.
namespace AGTPICSYSSERVICESLib
{
    public class Utility : UtilityClass
    {
    }
}
