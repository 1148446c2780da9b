// Stand-in for the engine launcher's interface (a COM server that starts the instrument's engines and hands them out by name).
namespace AgtVoyEngLauncherLib
{
    public interface IAgtVoyEngLauncher
    {
        void StartupEngines();

        void GetEngine(string bstrEngineName, ref object ppEngine);

        void ShutdownEngines(short bForce);

        void GetEngineStates(out System.Array engineNames, out System.Array engineStates);

        bool IsReadyToShutdown(ref string message);
    }
}
