// Stand-in for the engine launcher (a COM server that starts the instrument's engines and hands them out by name): one engine of each kind per process, created on first request; it reports engine states and shuts the engines down; its worklist engine runs samples through its acquisition engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AgtVoyEngLauncherLib
{
    public class AgtVoyEngLauncherClass : AgtVoyEngLauncher
    {
        static readonly Dictionary<string, object> engines = new Dictionary<string, object>();
        static readonly string[] engineNames = { "AcqEng", "WklsEng", "StudyEng" };
        static IAgtVoyEngLauncherEvents_OnEngineStateChangedEventHandler stateChanged;

        /// <summary>Every launcher tells its listeners of the one set of engines.</summary>
        public event IAgtVoyEngLauncherEvents_OnEngineStateChangedEventHandler OnEngineStateChanged
        {
            add { lock (engines) stateChanged += value; }
            remove { lock (engines) stateChanged -= value; }
        }

        /// <summary>Starts the engines: each is created (if not yet) and initialized.</summary>
        public void StartupEngines()
        {
            object engine = null;
            GetEngine("StudyEng", ref engine);
            ((TelriVio.ITallalorStudyEng)engine).Initialize();
            GetEngine("AcqEng", ref engine);
            GetEngine("WklsEng", ref engine);
            RaiseStateChanged();
        }

        /// <summary>Shuts the engines down; unless forced, only when they are ready to (see IsReadyToShutdown).</summary>
        public void ShutdownEngines(short bForce)
        {
            string message = null;
            if (bForce == 0 && !IsReadyToShutdown(ref message))
                throw new InvalidOperationException(message);
            object engine;
            lock (engines)
            {
                if (engines.TryGetValue("StudyEng", out engine))
                    ((TelriVio.ITallalorStudyEng)engine).Shutdown();
                engines.Clear();
            }
            RaiseStateChanged();
        }

        /// <summary>An engine that has been created is running; the others are not.</summary>
        public void GetEngineStates(out Array engineNames, out Array engineStates)
        {
            lock (engines)
            {
                engineNames = AgtVoyEngLauncherClass.engineNames.ToArray();
                engineStates = AgtVoyEngLauncherClass.engineNames.Select(n => engines.ContainsKey(n) ? EngineState.Running : EngineState.NotRunning).ToArray();
            }
        }

        /// <summary>Not ready while a worklist or the study queue runs; the message names which.</summary>
        public bool IsReadyToShutdown(ref string message)
        {
            object engine;
            List<string> busy = new List<string>();
            lock (engines)
            {
                if (engines.TryGetValue("WklsEng", out engine) && ((AgtVoyWklsEngLib.IAgtVoyWklsEng)engine).IsRunning())
                    busy.Add("A worklist is running.");
                if (engines.TryGetValue("StudyEng", out engine) && ((TelriVio.ITallalorStudyEng)engine).QueueStatus == TelriVio.EnumQueueStatus.QUEUESTATUS_RUNNING)
                    busy.Add("The study queue is running.");
            }
            message = string.Join(" ", busy);
            return busy.Count == 0;
        }

        void RaiseStateChanged()
        {
            Array names, states;
            GetEngineStates(out names, out states);
            IAgtVoyEngLauncherEvents_OnEngineStateChangedEventHandler handler = stateChanged;
            if (handler != null)
                handler(ref names, ref states);
        }

        public void GetEngine(string bstrEngineName, ref object ppEngine)
        {
            lock (engines)
            {
                if (!engines.TryGetValue(bstrEngineName, out ppEngine))
                    engines.Add(bstrEngineName, ppEngine = Create(bstrEngineName));
            }
        }

        static object Create(string engineName)
        {
            switch (engineName)
            {
                case "StudyEng":
                    return new StudyEng.StudyEngine();
                case "AcqEng":
                    return new AgtVoyAcgEngLib.AgtVoyAcqEngClass();
                case "WklsEng":
                    // The worklist engine runs its samples through the acquisition engine's devices, once it runs.
                    return new AgtVoyWklsEngLib.AgtVoyWklsEngClass { AcquireSample = (method, dataFile) =>
                    {
                        object acqEng;
                        lock (engines)
                            engines.TryGetValue("AcqEng", out acqEng);
                        return acqEng != null && ((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).RunSample(method, dataFile);
                    }, AbortSample = () =>
                    {
                        object acqEng;
                        lock (engines)
                            engines.TryGetValue("AcqEng", out acqEng);
                        if (acqEng != null)
                            ((AgtVoyAcgEngLib.AgtVoyAcqEngClass)acqEng).AbortRun();
                    }, AcquisitionEngine = () =>
                    {
                        object acqEng;
                        lock (engines)
                            engines.TryGetValue("AcqEng", out acqEng);
                        return acqEng;
                    } };
            }
            throw new ArgumentException("The launcher has no engine named " + engineName + ".", "bstrEngineName");
        }
    }
}
