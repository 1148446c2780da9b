/*
 * Request names sent out and matched against each response's root element name.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    public class RequestCommandTable
    {
        public const string TELBEZO_VIEW_PLATE_ASSIGNEMTN = "ViewPlateAssignment";
        public const string TELBEZO_OVERALL_RUN_STATE = "RunState";
    }
}
