// Stand-in for the signal buffer service's type library (COM): the type of a signal.
namespace SIGNALBUFFERSERVICELib
{
    public enum SIGNAL_TYPE
    {
        ANALOG = 0
    }
}
