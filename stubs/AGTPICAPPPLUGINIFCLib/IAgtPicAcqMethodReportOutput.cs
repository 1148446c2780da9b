// Stand-in for the application plug-in type library's (COM) acquisition method report interface: a device's report plug-in turns its set-point into report XML.
namespace AGTPICAPPPLUGINIFCLib
{
    public interface IAgtPicAcqMethodReportOutput
    {
        string GenerateReportOutputXml(object setpointIMO);
    }
}
