// Stand-in for the shell automation library's Shell object: opens folders of this machine's file system and the shell's virtual places.
namespace Shell32
{
    public class Shell
    {
        /// <summary>A path string or a special folder number (CSIDL); null when there is no such folder.</summary>
        public Folder NameSpace(object vDir)
        {
            string path = vDir as string;
            return path != null ? Folder.FromPath(path) : Folder.FromSpecial(System.Convert.ToInt32(vDir));
        }
    }
}
