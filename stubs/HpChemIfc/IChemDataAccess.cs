// Stand-in for the instrument data-access interface of the chemistry interface type library (COM): values read and written by location string.
namespace HpChemIfc
{
    public interface IChemDataAccess
    {
        /// <summary>The value at the location, in the given format.</summary>
        object Get(string location, string format, int wait);

        void Set(int cookie, string location, string format, int wait, ref object pValue);

        /// <summary>Adds an entry of the given type at the location (after it when bAfter is not 0).</summary>
        void Add(int cookie, string location, string type, int bAfter);

        /// <summary>The keywords that the location can be followed by.</summary>
        IChemLocKeywords LocKeywords(string location);
    }
}
