// Stand-in for the third-party UI suite's grid add-row settings.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowAddNew
    {
        Default,
        No,
        Yes,
        TemplateOnTop,
        TemplateOnBottom
    }
}
