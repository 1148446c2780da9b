/*
 * Groups three integer command codes as public constants for use by other code.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    public class ExtendedCommandTable
    {
        public const int QQQ_XCMD_PrepareRun = -1000;
        public const int XCMD_UPDATE_PLATEASSIGNMENT = 1003;
        public const int XCMD_Online = 1004;

    }
}
