// Stand-in for the LC driver framework's schema migration contract (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ISchemaResolutionEngine
    {
        /// <summary>Brings an XML document of an older schema version to the current one.</summary>
        string Resolve(string xml);
    }
}
