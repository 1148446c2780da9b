// Stand-in for the data-analysis core libraries (outside code): the precursor isolation window of an MS/MS scan (no setting of it is read here).
namespace Agilent.MassSpectrometry.DataAnalysis
{
    public struct IsolationWindow
    {
    }
}
