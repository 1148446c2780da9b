// The configuration control's event delegate, which the type library's import holds and the first commit's files lack.
namespace prisaVel
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void __ctlConfig_ConfigErrorEventHandler(int Severity, string ErrorMessage, string SourceFile, string ErrorLocation, string ErrorSource, short EnabledSetting);
}
