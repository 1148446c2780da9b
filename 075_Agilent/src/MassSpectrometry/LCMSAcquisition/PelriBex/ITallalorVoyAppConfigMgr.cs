/*
 * Declares a lookup that fills a plug-in's ProgID, license key and assembly name from its ID.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.PelriBex
{
    public interface ITallalorVoyAppConfigMgr
    {
        void GetPlugInInfo(string PlugInID, ref string ProgID, ref string LicenseKey, ref string AssemblyName);
    }
}
