// Stand-in for the suite's checksum library (outside code): writes a SHA-256 checksum of every file below a folder.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Agilent.MSAcquisition.HashSignature
{
    public class CHashComponent : IHashComponent
    {
        public const string ChecksumFileName = "checksum.sha256";

        // Hashes the named file of the folder, or every file below it when no name is given (the checksum file itself left out),
        // and writes "<hash>  <relative path>" lines, sorted by path, to the folder's checksum file.
        public void GenerateHash(string folderPath, string fileName)
        {
            if (!Directory.Exists(folderPath))
            {
                throw new DirectoryNotFoundException(folderPath);
            }
            var files = string.IsNullOrEmpty(fileName)
                ? Directory.GetFiles(folderPath, "*", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != ChecksumFileName)
                : new[] { Path.Combine(folderPath, fileName) };
            using (var sha = SHA256.Create())
            {
                var lines = files.Select(f => f.Substring(folderPath.Length).TrimStart(Path.DirectorySeparatorChar))
                    .OrderBy(f => f, StringComparer.Ordinal)
                    .Select(f => BitConverter.ToString(sha.ComputeHash(File.ReadAllBytes(Path.Combine(folderPath, f)))).Replace("-", "").ToLowerInvariant() + "  " + f);
                File.WriteAllLines(Path.Combine(folderPath, ChecksumFileName), lines.ToArray());
            }
        }
    }
}
