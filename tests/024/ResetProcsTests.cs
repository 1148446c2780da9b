/*
 * Runs the resetProcs killer's entry point while an AgtQQQAutotune sleeper is alive, and expects
 * that process to end within five seconds.
 */
using Xunit;

namespace Tests.P024
{
    public class ResetProcsTests
    {
        [Fact]
        public void EndsEveryAutotuneProcess()
        {
            var autotune = Tests.P003.KillProcessTests.StartSleeper(TestUtil.TempDir(), "AgtQQQAutotune");
            TestUtil.RunMain("resetProcs.AutotuneProcessKiller, resetProcs");
            Assert.True(autotune.WaitForExit(5000));
        }
    }
}
