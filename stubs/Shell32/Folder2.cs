// Stand-in for the shell automation library's Folder2: a folder that also reports its own item.
namespace Shell32
{
    public class Folder2 : Folder
    {
        internal Folder2(string path, string title, int csidl) : base(path, title, csidl)
        {
        }

        public FolderItem Self
        {
            get { return new FolderItem(ParentFolder, FsPath, this); }
        }
    }
}
