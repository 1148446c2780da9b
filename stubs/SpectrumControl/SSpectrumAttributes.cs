// Stand-in for the spectrum plot control's type library (COM): the record of a spectrum's annotations; no caller reads a field.
namespace SpectrumControl
{
    public struct SSpectrumAttributes
    {
    }
}
