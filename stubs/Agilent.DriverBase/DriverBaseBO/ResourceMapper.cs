// Stand-in for the LC driver framework's resource mapper (outside code): looks up display names and texts in a driver's resources.
using System;
using System.Globalization;
using System.Resources;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class ResourceMapper
    {
        private readonly ResourceManager m_resourceManager;

        public ResourceMapper(ResourceManager resourceManager)
        {
            m_resourceManager = resourceManager;
        }

        public ResourceManager ResourceManager
        {
            get { return m_resourceManager; }
        }

        /// <summary>The resource text of that name; the name itself when the resources lack it.</summary>
        public virtual string GetString(string resourceName)
        {
            string text = null;
            try
            {
                if (m_resourceManager != null && !string.IsNullOrEmpty(resourceName))
                    text = m_resourceManager.GetString(resourceName);
            }
            catch (MissingManifestResourceException)
            {
            }
            return text ?? resourceName;
        }

        public virtual string GetPropertyName(string propertyName)
        {
            return GetString("Property_" + propertyName);
        }

        public virtual string GetTimetableFunction(string functionName)
        {
            return GetString("TT_" + functionName);
        }

        public virtual void GetPropertyStrings(string propertyName, object propertyValue, int rowIndex, string formatString, out string localizedName, out string localizedValue)
        {
            localizedName = GetPropertyName(propertyName);
            if (propertyValue == null)
            {
                localizedValue = string.Empty;
            }
            else if (propertyValue is Enum)
            {
                localizedValue = GetString("Enum_" + propertyValue.GetType().Name + "_" + propertyValue);
            }
            else if (propertyValue is IFormattable && !string.IsNullOrEmpty(formatString))
            {
                localizedValue = ((IFormattable)propertyValue).ToString(formatString, CultureInfo.CurrentCulture);
            }
            else
            {
                localizedValue = Convert.ToString(propertyValue, CultureInfo.CurrentCulture);
            }
        }
    }
}
