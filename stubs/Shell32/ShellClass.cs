// Stand-in for the shell automation library's creatable Shell class.
namespace Shell32
{
    public class ShellClass : Shell
    {
    }
}
