// Stand-in for the application plug-in type library's (COM) context interface, which a pane or control implements so
// that its host can hand it the context it runs in.
namespace AGTPICAPPPLUGINIFCLib
{
    public interface IAgtPicContext
    {
        void SetContext(IApplicationContextInfo pContextInfo);
        void IsReadyToSwitch(IApplicationContextInfo pNextContextInfo, ref bool pbReady, ref string pbstrReason);
        void PreSetContext(IApplicationContextInfo pNextContextInfo);
    }
}
