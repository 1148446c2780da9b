namespace Agilent.MassSpectrometry.LCMSAcquisition.SCICDriverAdapter
{
    /// <summary>
    /// Defines the list of constants that drivers may send to system application.
    /// Driver implementer can send any number of extended commands to system application, based on the situation
    /// </summary>
    public class ExtendedCommandTable
    {
        /// <summary>
        /// Negative code, so it cannot collide with the positive extended command codes below; the
        /// prefix marks it as specific to that instrument family.
        /// </summary>
        public const int QQQ_XCMD_PrepareRun = -1000;
        /// <summary>
        /// Driver sends the command to generate Plate Assignemnt row
        /// </summary>
        public const int XCMD_UPDATE_PLATEASSIGNMENT = 1003;
        /// <summary>
        /// Codes must stay unique within this table, since the host tells commands apart by value
        /// alone.
        /// </summary>
        public const int XCMD_Online = 1004;
    }

    /// <summary>
    /// Defines the list of request queries that drivers may send to system application.
    /// Driver implementer can send any number of extended requests to  driver adapter, based on the situation
    /// </summary>
    public class RequestCommandTable
    {
        /// <summary>
        /// Driver sends the request to query plate assignment file path
        /// </summary>
        public const string TELBEZO_VIEW_PLATE_ASSIGNEMTN = "ViewPlateAssignment";

        /// <summary>
        /// Request keys are matched as exact strings, so changing this text breaks drivers that
        /// send it.
        /// </summary>
        public const string TELBEZO_OVERALL_RUN_STATE = "RunState";
    }

}
