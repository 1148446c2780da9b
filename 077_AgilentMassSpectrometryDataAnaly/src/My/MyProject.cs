using System.IO;

// The part was converted from a VB project, whose compiler supplies the My namespace; this is the
// one corner of it the code calls (My.Computer.FileSystem), over System.IO.
namespace My
{
    internal static class MyProject
    {
        internal static class Computer
        {
            internal static class FileSystem
            {
                internal static bool DirectoryExists(string directory)
                {
                    return Directory.Exists(directory);
                }

                internal static void WriteAllText(string file, string text, bool append)
                {
                    if (append)
                        File.AppendAllText(file, text);
                    else
                        File.WriteAllText(file, text);
                }
            }
        }
    }
}
