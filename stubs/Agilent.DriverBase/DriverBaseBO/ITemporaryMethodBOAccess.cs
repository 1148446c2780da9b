// Stand-in for the LC driver framework's access from a method configuration back to its method business object (outside code).
namespace Agilent.DriverBase.DriverBaseBO
{
    public interface ITemporaryMethodBOAccess
    {
        /// <summary>Fills a limit or default template from the driver's own method data, where it ships any.</summary>
        void LoadMethodTemplate(MethodBaseType template);
    }
}
