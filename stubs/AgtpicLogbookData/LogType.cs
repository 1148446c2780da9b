// Stand-in for the system logbook's data type library (COM): the type of a logbook entry, by the values its writers pass.
namespace AgtpicLogbookData
{
    public enum LogType
    {
        EVT_NORMAL = 0x0010,
        EVT_ERROR = 0x0020,
        EVT_WARNING = 0x0040,
        EVT_AUDIT = 0x0080,
        EVT_SUMMARY = 0x0100
    }
}
