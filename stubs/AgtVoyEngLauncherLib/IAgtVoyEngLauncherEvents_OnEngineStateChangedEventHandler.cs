// Stand-in for the engine launcher's (COM server) state-change delegate: engine names and their states, index by index.
using System;

namespace AgtVoyEngLauncherLib
{
    public delegate void IAgtVoyEngLauncherEvents_OnEngineStateChangedEventHandler(ref Array engineNames, ref Array engineStates);
}
