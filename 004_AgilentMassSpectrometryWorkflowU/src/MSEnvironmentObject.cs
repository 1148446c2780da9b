/*
 * Wraps the static MSEnvironment members in an instance that implements IEnvironment, so code
 * holding the interface reads the same installation and version values. Each getter forwards to
 * the same-named static member on every read. The class holds no fields and caches nothing, so any
 * two instances return identical results.
 */
using Agilent.MassSpectrometry.GlobalInterfaces;
using System;
using System.Xml.XPath;

namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public class MSEnvironmentObject : IEnvironment
    {
        public Boolean IsQualInstalled
        {
            get { return MSEnvironment.IsQualInstalled; }
        }

        public String QualHome
        {
            get { return MSEnvironment.QualHome; }
        }

        public Boolean IsQuantInstalled
        {
            get { return MSEnvironment.IsQuantInstalled; }
        }

        public String QuantHome
        {
            get { return MSEnvironment.QuantHome; }
        }

        public String CustomerHome
        {
            get { return MSEnvironment.CustomerHome; }
        }

        public Boolean IsAcqInstalled
        {
            get { return MSEnvironment.IsAcqInstalled; }
        }

        public String AcqHome
        {
            get { return MSEnvironment.AcqHome; }
        }

        public String AcqMSDevice
        {
            get { return MSEnvironment.AcqMSDevice; }
        }

        /// <summary>
        /// The numeric and string forms of the quant version and build are separate static members
        /// read independently, and nothing here converts one into the other.
        /// </summary>
        public Int32 QuantVersion
        {
            get { return MSEnvironment.QuantVersion; }
        }

        public Int32 QuantBuild
        {
            get { return MSEnvironment.QuantBuild; }
        }

        public String QuantVersionString
        {
            get { return MSEnvironment.QuantVersionString; }
        }

        public String QuantBuildString
        {
            get { return MSEnvironment.QuantBuildString; }
        }
         
    }
}
