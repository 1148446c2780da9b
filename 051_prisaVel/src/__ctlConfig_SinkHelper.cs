/*
 * Serves as the sink object the control calls for each ConfigError. It passes all six arguments
 * unchanged to the single delegate it holds, and does nothing while that delegate is null.
 */
namespace prisaVel
{
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute((short)0x10)]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __ctlConfig_SinkHelper : __ctlConfig
    {
        public __ctlConfig_ConfigErrorEventHandler m_ConfigErrorDelegate;

        /// <summary>
        /// Cookie returned by Advise, kept so the helper can later be unadvised.
        /// </summary>
        public int m_dwCookie;

        public void ConfigError(int Severity, string ErrorMessage, string SourceFile, string ErrorLocation, string ErrorSource, short EnabledSetting)
        {
            if (m_ConfigErrorDelegate == null)
            {
                return;
            }
            m_ConfigErrorDelegate(Severity, ErrorMessage, SourceFile, ErrorLocation, ErrorSource, EnabledSetting);
        }

        internal __ctlConfig_SinkHelper()
        {
            m_dwCookie = 0;
            m_ConfigErrorDelegate = null;
        }
    }
}
