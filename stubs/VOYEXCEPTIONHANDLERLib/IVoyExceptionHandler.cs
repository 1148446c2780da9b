// Stand-in for the exception-handler COM type library (outside code): part 062 imports its namespace but calls none of its members.
namespace VOYEXCEPTIONHANDLERLib
{
    public interface IVoyExceptionHandler
    {
    }
}
