/*
 * Job that converts an MRM method, given as a path or as XML text, into a Dynamic MRM method.
 */
using System;
using System.IO.Compression;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class MRM2DMRMJob : DMRMJobBase
    {
        public MRM2DMRMJob(string methodPathOrXML)
        {
            MethodPathOrXML = methodPathOrXML;
            JobDescription = "Convert MRM method to Dynamic MRM method.";
        }

        public override bool Execute()
        {
            string method = MethodPathOrXML;
            // The conversion rewrites its ref argument, so the result is stored back into
            // MethodPathOrXML.
            bool bRet = ConvertMRM2DMRM(ref method);
            MethodPathOrXML = method;
            return bRet;
        }

        public override bool Validate()
        {
            return true;
        }        
    }
}
