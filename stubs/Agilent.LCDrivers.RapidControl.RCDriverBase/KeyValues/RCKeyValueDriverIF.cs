// Stand-in for the RC driver framework's resource provider of a module driver (outside code): hands out the driver's resource containers
// by name ("config", "method", "pretreatment"), whose keys the module driver declares.
using System;
using System.Collections.Generic;
using Agilent.RapidControl.ResourceInterfaces;

namespace Agilent.LCDrivers.RapidControl.RCDriverBase
{
    public abstract class RCKeyValueDriverIF : IRCResourcesProvider
    {
        public const string ConfigContainer = "config";
        public const string MethodContainer = "method";
        public const string PretreatmentContainer = "pretreatment";
        /// <summary>The keys each sample may set (a worklist's device columns), with their defaults.</summary>
        public const string SampleContainer = "sample";

        private readonly Dictionary<string, RCKeyValueContainer> m_containers = new Dictionary<string, RCKeyValueContainer>();

        /// <summary>The keys (with their defaults) of the named container; null when the driver holds no such container.</summary>
        protected abstract RCKeyValueBase[] DefineKeys(string containerID);

        /// <summary>The chromatogram traces the module records in a run (trace number n is element n - 1).</summary>
        protected virtual RCTraceDescription[] DefineTraces()
        {
            return new RCTraceDescription[0];
        }

        /// <summary>A container at its defaults, not the one the driver holds.</summary>
        protected RCKeyValueContainer NewContainer(string containerID)
        {
            RCKeyValueBase[] keys = DefineKeys(containerID);
            if (keys == null)
                throw new ArgumentException("The driver holds no resources named " + containerID, "containerID");
            return new RCKeyValueContainer(keys);
        }

        protected RCKeyValueContainer Container(string containerID)
        {
            RCKeyValueContainer container;
            if (!m_containers.TryGetValue(containerID, out container))
                m_containers[containerID] = container = NewContainer(containerID);
            return container;
        }

        public void GetResourceInterface(string resourceID, out IRCResources resources)
        {
            resources = Container(resourceID);
        }
    }
}
