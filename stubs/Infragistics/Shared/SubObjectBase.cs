// Stand-in for the third-party UI suite's base of its sub-objects (items, settings): a tag a caller may hang on one, and the properties its designer applies from resources.
namespace Infragistics.Shared
{
    public abstract class SubObjectBase
    {
        public object Tag { get; set; }

        /// <summary>The properties the designer applies from resources even when they hold their default.</summary>
        public string ForceApplyResources { get; set; }
    }
}
