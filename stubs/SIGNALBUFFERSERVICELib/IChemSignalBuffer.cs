// Stand-in for the signal buffer service's type library (COM): the service's base interface, handed out by the
// optimizer's adapter; no caller calls a member of it.
namespace SIGNALBUFFERSERVICELib
{
    public interface IChemSignalBuffer
    {
    }
}
