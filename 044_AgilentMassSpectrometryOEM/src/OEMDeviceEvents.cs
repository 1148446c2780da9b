/*
 * Defines the IDispatch event interface that OEMDeviceDriver names as its COM event source.
 */
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.OEM
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface OEMDeviceEvents
    {
        [DispId(1)]
        void OEMDeviceEvent(int nDeviceID, int nState, string message);
    }
}
