using System.Resources;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Mapper for chip cube method properties
    /// </summary>
    public class ChipCubeMethodResourceMapper : ResourceMapper
    {
        readonly ChipCubeConfig m_config;

        /// <summary> 
        /// Constructor
        /// </summary>
        public ChipCubeMethodResourceMapper(System.Resources.ResourceManager resourceManager,
            ChipCubeConfig config)
            : base(resourceManager)
        {
            m_config = config;
        }

        /// <summary>
        /// Create localized strings for params
        /// </summary>
        /// <param name="propertyName">property name</param>
        /// <param name="propertyValue">value</param>
        /// <param name="rowIndex">channel index</param>
        /// <param name="formatString">If not null or empty, the string used to format the value of the property</param>
        /// <param name="localizedName">Returned name</param>
        /// <param name="localizedValue">Returned value</param>
        public override void GetPropertyStrings(string propertyName, object propertyValue, int rowIndex, string formatString, out string localizedName, out string localizedValue)
        {
            // Only solvent composition elements get the custom audit text; every other property
            // goes to the base mapper.
            if (propertyValue is SolventCompositionElement)
            {
                localizedName = Resources.ChipCubeMethodResources.Property_CarryOverReduction_SolventComposition;

                // rowIndex names the channel being described, while the element's own Channel
                // names the solvent it draws from.
                localizedValue = GetSolventString(propertyValue as SolventCompositionElement, rowIndex);
                // Returning here keeps the base call from overwriting the out values just set.
                return;
            }

            base.GetPropertyStrings(propertyName, propertyValue, rowIndex, formatString, out localizedName, out localizedValue);
        }

        private static string GetSolventString(SolventCompositionElement solventCompositionElement, int rowIndex)
        {
            // Placeholder order in the resource string must match: {0} is the row's channel name,
            // {1} the chosen solvent channel's name, {2} the percentage. The caller's formatString
            // is not applied, so the percentage uses default formatting.
            return string.Format(Resources.ChipCubeMethodResources.AuditTrail_CarryOverReduction_SolventComposition,
                SolventCompositionElement.GetChannelName(rowIndex),
                SolventCompositionElement.GetChannelName(solventCompositionElement.Channel),
                solventCompositionElement.Percentage);
        }
    }
}
