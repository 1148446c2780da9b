// Stand-in for the third-party UI suite's details of an error in an operation on several cells, and what the grid does next.
namespace Infragistics.Win.UltraWinGrid
{
    public class MultiCellOperationErrorInfo
    {
        public MultiCellOperationErrorInfo(MultiCellOperation operation) { Operation = operation; }

        public MultiCellOperation Operation { get; private set; }

        /// <summary>The cell the operation failed on.</summary>
        public UltraGridCell ErrorCell { get; set; }

        public ErrorAction Action { get; set; }

        public enum ErrorAction
        {
            Stop,
            Continue,
            Revert,
            ClearCellAndContinue
        }
    }
}
