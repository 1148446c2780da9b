// Stand-in for the compliance library's asset data of a module: its duplicated serial numbers (what its licence names).
namespace agtpiccompliance
{
    public class AgtAssetInfo
    {
        public string DuplicatedSNs;
    }
}
