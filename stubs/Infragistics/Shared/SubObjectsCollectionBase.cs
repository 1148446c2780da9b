// Stand-in for the third-party UI suite's base of its item collections: all items as an array.
namespace Infragistics.Shared
{
    public abstract class SubObjectsCollectionBase
    {
        public object[] All { get { return AllItems; } }

        protected abstract object[] AllItems { get; }
    }
}
