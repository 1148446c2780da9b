// Stand-in for the third-party UI suite's grid setting AllowColSwapping.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
}
