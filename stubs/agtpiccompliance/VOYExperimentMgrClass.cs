// Stand-in for the compliance library's experiment manager (a COM server the running acquisition system registers its
// modules with): the local instance answers the modules registered of a type. On this machine no acquisition system
// registers any, so it answers none.
namespace agtpiccompliance
{
    public class VOYExperimentMgrClass
    {
        static readonly VOYExperimentMgrClass local = new VOYExperimentMgrClass();

        public static VOYExperimentMgrClass GetLocalInstance() { return local; }

        /// <summary>The modules registered of a type, as an array of <see cref="AgtModuleInfo"/>: none here.</summary>
        public object get_ModuleInfo(AgtModuleType moduleType)
        {
            return new AgtModuleInfo[0];
        }
    }
}
