// Stand-in for the third-party UI suite's tab control view styles.
namespace Infragistics.Win.UltraWinTabControl
{
    public enum ViewStyle { Default, Standard, Office2003, Office2007, VisualStudio2005, OneNote }
}
