// Stand-in for the engine launcher (a COM server that starts the instrument's engines and hands them out by name): one engine of each kind per process, created on first request.
using System;
using System.Collections.Generic;

namespace AgtVoyEngLauncherLib
{
    public class AgtVoyEngLauncherClass : IAgtVoyEngLauncher
    {
        static readonly Dictionary<string, object> engines = new Dictionary<string, object>();

        /// <summary>Starts the engines: each is created (if not yet) and initialized.</summary>
        public void StartupEngines()
        {
            object engine = null;
            GetEngine("StudyEng", ref engine);
            ((TelriVio.ITallalorStudyEng)engine).Initialize();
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
            }
            throw new ArgumentException("The launcher has no engine named " + engineName + ".", "bstrEngineName");
        }
    }
}
