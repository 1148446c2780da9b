namespace VelveZa
{
    using System.IO;

    internal class Program
    {
        /// <summary>
        /// Checks to see that at least two arguments are given, copies file1 to file2.
        /// Supports overwriting of file2 if it exists.
        /// </summary>
        /// <param name="args">Arguments passed to the exe on command line.</param>
        private static void Main(string[] args)
        {
            // Any failure, such as a locked or missing directory, is reported on standard error
            // and ends the program with a non-zero exit code.
            try
            {
                // Check that both arguments are specified
                if (args.Length >= 2)
                {
                    // Store names of source and destination file paths
                    string sourceFileName = args[0];
                    // Arguments beyond the second are ignored.
                    string destFileName = args[1];

                    // If the source file exists
                    if (File.Exists(sourceFileName))
                    {
                        // If the destination file also exists
                        if (File.Exists(destFileName))
                        {
                            // Clear the readonly attribute and delete the file
                            FileInfo destFileInfo = new FileInfo(destFileName);
                            // Setting Normal clears ReadOnly, which Delete would otherwise refuse,
                            // and drops any other attributes on the old file.
                            destFileInfo.Attributes = FileAttributes.Normal;
                            // The old file is removed first, so if the copy then fails the
                            // destination is left missing.
                            destFileInfo.Delete();
                        }

                        // Copy source to destination
                        File.Copy(sourceFileName, destFileName, true);
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.Error.WriteLine(ex.Message);
                System.Environment.ExitCode = 1;
            }
        }
    }
}
