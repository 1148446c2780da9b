// Stand-in for the protein tools' sequence data dictionary (outside code): the unit of a mass window: ppm or absolute (its users name each in several ways; each name of one unit is the same value).
namespace Agilent.ProteinTools.DataDictionary_Sequence
{
    public enum E_MASSWINDOWTYPE
    {
        PPM = 0,
        MatchPPM = PPM,
        AMU = 1,
        Absolute = AMU,
        MatchAbs = AMU,
        Da = AMU,
        Daltons = AMU
    }
}
