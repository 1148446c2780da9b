 

/*
 * Exposes where the customer home and the Acq, Qual and Quant components live, whether each is
 * installed, and Quant's version and build as numbers and strings.
 */
namespace Agilent.MassSpectrometry.Workflow.Utility
{
   public  interface IEnvironment
    {
        string CustomerHome { get; }

        bool IsAcqInstalled { get; }
        string AcqHome { get; }
        string AcqMSDevice { get; }

        bool IsQualInstalled { get; }
        string QualHome { get; }


        bool IsQuantInstalled { get; }
        string QuantHome { get; }
        int QuantVersion { get; }
        int QuantBuild { get; }
        string QuantVersionString { get; }
        string QuantBuildString { get; }

    }
}
