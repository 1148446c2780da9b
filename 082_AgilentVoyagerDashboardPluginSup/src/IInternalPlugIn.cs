namespace Agilent.Voyager.DashboardPluginSupport
{
    /// <summary>
    /// The provider's side of a dashboard plug-in: it hands the plug-in each status its device reports.
    /// </summary>
    public interface IInternalPlugIn
    {
        void UpdateStatus(string statusXml);
    }
}
