// Stand-in for the third-party UI suite's page of controls shown on every tab (none here): not shown as a tab.
namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }
}
