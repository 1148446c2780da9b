/*
 * Checks that VelveZa's entry point copies a source file over a read-only destination when it gets
 * both paths, and leaves the destination alone when it gets only one.
 */
using System.IO;
using Xunit;

namespace Tests.P025
{
    public class CopyOverTests
    {
        [Fact]
        public void CopiesOverAReadOnlyDestinationAndNeedsTwoArguments()
        {
            string dir = TestUtil.TempDir();
            string source = Path.Combine(dir, "a.txt"), dest = Path.Combine(dir, "b.txt");
            File.WriteAllText(source, "new");
            File.WriteAllText(dest, "old");
            File.SetAttributes(dest, FileAttributes.ReadOnly);

            // With only the source given, the destination must still read "old", so one argument
            // never overwrites anything.
            TestUtil.RunMain("VelveZa.Program, VelveZa", source);
            Assert.Equal("old", File.ReadAllText(dest));

            // The destination is still read-only at this point, so the "new" text shows the copy
            // gets past that attribute.
            TestUtil.RunMain("VelveZa.Program, VelveZa", source, dest);
            Assert.Equal("new", File.ReadAllText(dest));
        }
    }
}
