// Stand-in for the system services COM type library's access modes of an instrument method object (IMO).
namespace AGTPICSYSSERVICESLib
{
    public enum IMO_ACCESS_MODE_ENUM
    {
        IMO_DEFAULT,
        IMO_ACCESS_MODE_NONE = IMO_DEFAULT,
        IMO_ACCESS_READ_ONLY,
        IMO_READ = IMO_ACCESS_READ_ONLY
    }
}
