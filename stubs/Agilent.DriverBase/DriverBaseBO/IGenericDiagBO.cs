// Stand-in for the LC driver framework's business object contract IGenericDiagBO (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface IGenericDiagBO
    {
        IDiag Diag { get; }
    }
}
