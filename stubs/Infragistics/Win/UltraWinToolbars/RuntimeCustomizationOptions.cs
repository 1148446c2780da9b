// Stand-in for the third-party UI suite's toolbar setting: what the user may customize at run time.
namespace Infragistics.Win.UltraWinToolbars
{
    public enum RuntimeCustomizationOptions
    {
        None,
        All
    }
}
