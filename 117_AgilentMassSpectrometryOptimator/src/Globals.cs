/*
 * Holds a settable fallback dwell time for MRM scan elements.
 */
namespace Agilent.MassSpectrometry.Optimator
{
    class Globals
    {
        public static int DwellTimeForQQQMethod = 200;
    }
}
