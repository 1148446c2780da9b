/*
 * Holds numeric help-topic IDs; METHOD_VIEWER is what F1 opens.
 */
namespace Agilent.MSAcquisition.AgtAuditTrailViewer
{
    class AuditTrailViewerHelpID
    {
        public const long METHOD_AUDIT_TRAIL_VIEWER = 57120;
        public const long METHOD_VIEWER = 57121;
    }
}
