// Stand-in for the compliance library's module information: the module's configuration ID and its asset data.
namespace agtpiccompliance
{
    public class AgtModuleInfo
    {
        public string Config_ID;
        public AgtAssetInfo m_cssrAsset;
    }
}
