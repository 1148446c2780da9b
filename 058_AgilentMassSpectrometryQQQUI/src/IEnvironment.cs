/*
 * Read-only view of installed components: flags and home paths for acquisition, qualitative and
 * quantitative parts, plus the quant version and build as numbers and strings.
 */
namespace Agilent.MassSpectrometry.QQQ.UI
{
    public interface IEnvironment
    {
        string CustomerHome { get; }

        bool IsAcqInstalled { get; }
        string AcqHome { get; }
        string AcqMSDevice { get; }

        bool IsQualInstalled { get; }
        string QualHome { get; }

        bool IsQuantInstalled { get; }
        string QuantHome { get; }

        int QuantVersion { get;}
        int QuantBuild { get; }

        string QuantVersionString { get; }
        string QuantBuildString { get;}
    }
}
