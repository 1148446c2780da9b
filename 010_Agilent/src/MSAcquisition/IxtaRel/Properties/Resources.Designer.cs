namespace Agilent.MSAcquisition.IxtaRel.Properties
{
    /// <summary>
    /// The strings of the comparison viewer form, read from its Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Agilent.MSAcquisition.IxtaRel.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string IDS_APP_TITLE
        {
            get { return ResourceManager.GetString("IDS_APP_TITLE"); }
        }
    }
}
