// Stand-in for the third-party UI suite's grid setting of whether and where the user may move columns.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColMoving
    {
        Default,
        NotAllowed,
        WithinBand,
        WithinGroup
    }
}
