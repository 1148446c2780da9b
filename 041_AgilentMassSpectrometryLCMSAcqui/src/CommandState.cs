/*
 * Holds a command's reported status (execution state, completion percentage, error text and
 * result) as independent read-write properties behind IVoyCommandState, with nothing checked or
 * derived between them.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.FenroMex
{
    public class CommandState : IVoyCommandState
    {
        private string m_errorInfo;
        private ExecutionState m_executionState;
        private double m_percentCompleted;
        private object m_result;

        public string ErrorInfo
        {
            get { return m_errorInfo; }
            set { m_errorInfo = value; }
        }

        public ExecutionState ExecutionState
        {
            get { return m_executionState; }
            set { m_executionState = value; }
        }

        /// <summary>
        /// No range is enforced, so any double, including values outside 0 to 100 or NaN, is stored
        /// and returned unchanged.
        /// </summary>
        public double PercentCompleted
        {
            get { return m_percentCompleted; }
            set { m_percentCompleted = value; }
        }

        public object Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

    }

}
