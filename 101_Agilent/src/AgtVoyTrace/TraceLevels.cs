using System;
using System.Runtime.CompilerServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace
{
    // Trace levels the part's files pass to TraceMe (which takes an int level).

    internal static class TRACE_LEVEL
    {
        public const int TR_INFO = 3, TR_VERBOSE = 5;
    }

    internal static class TraceLevel
    {
        public const int Err = 1, Notice = 3, Low = 5, Register = 7;
    }

    /// <summary>
    /// Traces a method's entry when made and its exit when disposed, under the calling method's name, and lines
    /// written between them.
    /// </summary>
    internal sealed class TraceMethodLevel : IDisposable
    {
        private readonly int _level;
        private readonly string _method;

        public TraceMethodLevel(int level = 3, [CallerMemberName] string method = null)
        {
            _level = level;
            _method = method;
            TraceMe.Entry(_level, _method);
        }

        public void Line(string format, params object[] args)
        {
            TraceMe.TracePrint(_level, _method, string.Format(format, args));
        }

        public void Dispose()
        {
            TraceMe.Exit(_level, _method);
        }
    }
}
