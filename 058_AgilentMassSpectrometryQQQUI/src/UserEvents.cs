/*
 * COM clients reach JobEvent through IDispatch as DispId 5; its parameters match the JobEvent
 * delegate.
 */
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.QQQ.UI
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface UserEvents
    {
        
        [DispId(5)]
        void JobEvent(string message, int jobPercentage);
        
    }
}
