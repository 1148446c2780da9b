/*
 * Registry access flags for querying, setting, creating, enumerating, notifying, linking and
 * choosing the 32- or 64-bit view, plus combined masks. Read and Execute share one value.
 */
namespace Agilent.MassSpectrometry.Workflow.Utility
{
    public enum RegSAM
    {
        QueryValue = 0x0001,
        SetValue = 0x000002,
        CreateSubKey = 0x000004,
        EnumerateSubKeys = 0x000008,
        Notify = 0x000010,
        CreateLink = 0x00020,
        WOW64_32Key = 0x0200,
        WOW64_64Key = 0x0100,
        WOW64_Res = 0x0300,
        Read = 0x00020019,
        Write = 0x00020006,
        Execute = 0x00020019,
        AllAccess = 0x000f003f,
    }
}
