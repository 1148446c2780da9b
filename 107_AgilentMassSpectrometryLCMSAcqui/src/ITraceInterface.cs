/*
 * Contract for trace engines: register a device's signals, collect trace data into a writer, track
 * run completion, and clear state.
 */
using System;
using Agilent.MassSpectrometry.Acquisition;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public interface ITraceInterface
    {
        bool AddSignals(Int32 deviceIdx, BralaLix.DeviceObj deviceObj);

        bool CollectTraces(object [] ControlIFs,object [] ProcessIFs, ILCDataWriter lcwriter);

        void SetAllTraceRunComplete(bool isRunComplete);

        bool GetAllTraceRunComplete();
        void ClearData();
    }
}
