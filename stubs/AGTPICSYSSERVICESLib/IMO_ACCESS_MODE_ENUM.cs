// Stand-in for the system services COM type library's access modes of an instrument method object (IMO).
namespace AGTPICSYSSERVICESLib
{
    public enum IMO_ACCESS_MODE_ENUM
    {
        IMO_DEFAULT,
        IMO_ACCESS_MODE_NONE = IMO_DEFAULT,
        IMO_ACCESS_READ_ONLY,
        IMO_READ = IMO_ACCESS_READ_ONLY,
        IMO_ACCESS_TYPE_ONLINE = IMO_DEFAULT,
        IMO_CREATE_NEW_TYPE,
        // The names the method pane (120) asks for the instrument's own (primary) set-points, those of a method folder
        // (secondary, read), and set-points it writes into.
        dAccessPrimary = IMO_ACCESS_TYPE_ONLINE,
        dAccessSecondary = IMO_ACCESS_READ_ONLY,
        IMO_ACCESS_WRITE,
        // The name the method migrator (032) reads a method folder's set-points with.
        IMO_ACCESS_MODE_READONLY = IMO_ACCESS_READ_ONLY
    }
}
