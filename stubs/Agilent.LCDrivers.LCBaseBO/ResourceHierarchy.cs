// Stand-in for the LC base business objects' schema resource list (outside code): the LC base schemas a driver schema includes (none are shipped here).
using System.Collections.Generic;
using System.Resources;

namespace Agilent.LCDrivers.LCBaseBO
{
    public static class ResourceHierarchy
    {
        public static List<ResourceManager> GetXmlSchemaResources()
        {
            return new List<ResourceManager>();
        }
    }
}
