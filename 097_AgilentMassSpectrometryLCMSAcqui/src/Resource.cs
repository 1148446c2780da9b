using System.Resources;

namespace Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel
{
    /// <summary>
    /// The part's strings (Resource.resx beside this file).
    /// </summary>
    internal class Resource
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("Agilent.MassSpectrometry.LCMSAcquisition.VelmeVel.Resource", typeof(Resource).Assembly);

        internal static string IDS_ERR_INVALID_CONFIG_XML
        {
            get { return resourceManager.GetString("IDS_ERR_INVALID_CONFIG_XML"); }
        }
    }
}
