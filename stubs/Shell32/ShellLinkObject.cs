// Stand-in for the shell automation library's shortcut object; this file system has no shell shortcuts, so none is handed out.
namespace Shell32
{
    public class ShellLinkObject
    {
        public string Path { get; internal set; }
    }
}
