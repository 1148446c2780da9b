// Stand-in for the LC driver framework's schema migration step (outside code): brings a document from one schema version to the next.
using System.Xml.Linq;

namespace Agilent.DriverBase.DriverLibrary
{
    public abstract class SchemaResolutionStepBase
    {
        public abstract string TargetVersion { get; }

        public abstract void Apply(XDocument document);
    }
}
