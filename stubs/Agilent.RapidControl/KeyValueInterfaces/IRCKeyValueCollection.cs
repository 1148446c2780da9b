// Stand-in for the device-control framework's key value interfaces (outside code): a value made of entries (a time table, a table row), each a key value.
namespace Agilent.RapidControl.KeyValueInterfaces
{
    public interface IRCKeyValueCollection : IRCKeyValue
    {
        /// <summary>The entries, in the order they were added.</summary>
        IRCKeyValue[] Entries { get; }

        /// <summary>Adds a new entry of the named kind (for a time table: a row, itself a collection of its columns) and returns it.</summary>
        IRCKeyValue AddNewEntry(string entryID);
    }
}
