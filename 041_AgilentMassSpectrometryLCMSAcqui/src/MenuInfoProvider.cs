/*
 * Separates looking up a menu item's details from running its action, both keyed by the same menu
 * id and application id.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    
    public interface IVoyMenuInfoProvider
    {
        IMenuInfo GetMenuInfo(string menuId, string applicationId);
    }

    public interface IVoyMenuInvoker
    {
        void InvokeMenuAction(string menuId, string applicationId);
    }
}
