// Stand-in for the third-party UI suite's tree column settings.
namespace Infragistics.Win.UltraWinTree
{
    public class UltraTreeColumnSettings
    {
        public DefaultableBoolean AllowSorting { get; set; }
    }
}
