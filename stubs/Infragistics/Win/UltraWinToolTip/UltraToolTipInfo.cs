// Stand-in for the third-party UI suite's per-control tooltip settings.
namespace Infragistics.Win.UltraWinToolTip
{
    public class UltraToolTipInfo
    {
        public string ToolTipText { get; set; }
    }
}
