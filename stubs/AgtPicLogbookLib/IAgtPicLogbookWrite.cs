// Stand-in for the system logbook's writer interface (COM): appends one entry to the system logbook.
namespace AgtPicLogbookLib
{
    public interface IAgtPicLogbookWrite
    {
        /// <summary>Type, source and category are the callers' own enum values (passed as VARIANTs).</summary>
        void AppendSystemLog(object logType, string message, object logSource, object logCategory, int helpId, string user);
    }
}
