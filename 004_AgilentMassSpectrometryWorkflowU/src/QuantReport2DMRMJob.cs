/*
 * A job that rewrites a Dynamic MRM method from a quant report file. The constructor stores the
 * report path and the method. Execute passes both to UpdateDMRMMethod and writes the result back
 * into MethodPathOrXML, moving the progress from 0 to 100, or leaving it at 0 if an exception is
 * thrown.
 */
namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class QuantReport2DMRMJob : DMRMJobBase
    {
        private string _quantReportPath;

        public string QuantReportPath
        {
            set { _quantReportPath = value; }
            get { return _quantReportPath; }
        }
        public QuantReport2DMRMJob(string quantReportPath, string methodXml)
        {
            _quantReportPath = quantReportPath;
            MethodPathOrXML = methodXml;
            JobDescription = "Update Dynamic MRM method using quant report file.";
        }
        /// <summary>
        /// An exception from the update counts as failure. Otherwise success means that
        /// MethodPathOrXML is non-empty afterwards.
        /// </summary>
        public override bool Execute()
        {
            try
            {
                JobPercentage = 0;
                MethodPathOrXML = UpdateDMRMMethod(MethodPathOrXML, _quantReportPath);
                JobPercentage = 100;
            }
            catch { return false; }

            return (MethodPathOrXML.Length > 0);
        }

        /// <summary>
        /// No check is made on the report path or the method, so validation always succeeds.
        /// </summary>
        public override bool Validate()
        {
            return true;
        }
    }
}
