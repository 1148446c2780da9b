// Written from its uses in LoginDialog, CTallalorSecurity and CTallalorCompliance. LOGIN is the
// default (0): a LoginDialog starts as a login dialog.
namespace Agilent.MSAcquisition.Compliance
{
    public enum DialogType
    {
        LOGIN,
        REAUTHENTICATION,
        UNLOCK
    }
}
