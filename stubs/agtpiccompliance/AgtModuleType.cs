// Stand-in for the compliance library's module types (the role a module plays in an experiment).
namespace agtpiccompliance
{
    public enum AgtModuleType
    {
        AGT_RESULT_CONSUMER
    }
}
