// A spectrum stream of the plot (a coclass the type library names as a return type), which the first commit's files
// lack; its interface ID is not known here and no caller uses a member.
namespace evvaNia
{
    public interface CSpectrumStream
    {
    }
}
