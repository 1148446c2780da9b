// Stand-in for the device-control framework's resources (outside code): the batch calls of a resource container, as callers make them on
// IRCResources; answered by the container when it implements IRCResourcesBatch.
using System;
using Agilent.RapidControl.KeyValueInterfaces;

namespace Agilent.RapidControl.ResourceInterfaces
{
    public static class RCResourcesExtensions
    {
        public static void GetResourceProperties(this IRCResources resources, string[] propertyIDs, out IRCKeyValue[] values, out IRCResourceResult[] results)
        {
            Batch(resources).GetResourceProperties(propertyIDs, out values, out results);
        }

        public static bool SetResourceProperties(this IRCResources resources, IRCKeyValue[] values, bool stopOnError, out IRCResourceResult[] results)
        {
            return Batch(resources).SetResourceProperties(values, stopOnError, out results);
        }

        static IRCResourcesBatch Batch(IRCResources resources)
        {
            var batch = resources as IRCResourcesBatch;
            if (batch == null)
                throw new NotSupportedException("The resource container reads and writes one property at a time");
            return batch;
        }
    }
}
