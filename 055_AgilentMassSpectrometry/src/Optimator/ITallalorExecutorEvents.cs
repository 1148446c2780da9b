using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.Optimator
{
    /// <summary>
    /// ITallalorExecutorEvents is a COM interface which is used to capture
    /// the Events in OptExecutor.dll which happens and can be handled by
    /// the client when needed. To do this, the COM client implements this 
    /// COM interface and provide its own implementations of the defined methods.
    /// </summary>
    [ComVisible(true)]
    [Guid("1002EF6A-39B7-48d4-B907-C70EF5FD2C6A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITallalorExecutorEvents
    {
        /// <summary>
        /// COM client implements this method and called back by the
        /// Optimator when ever status changed.
        /// </summary>
        /// <param name="eventMsg">The status message in XML which can
        /// be handled by the client.</param>
        [DispId(1)]
        void NotifyChanged(string eventMsg);
    }
}
