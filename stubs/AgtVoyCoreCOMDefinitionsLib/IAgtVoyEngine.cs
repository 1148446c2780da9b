// Stand-in for the engine contract of the core COM definitions type library (outside code): what every engine the launcher starts implements.
namespace AgtVoyCoreCOMDefinitionsLib
{
    public interface IAgtVoyEngine
    {
        void Initialize();

        bool IsReadyToShutdown(out string message);

        void Shutdown();

        void GetPId(out int processId);
    }
}
