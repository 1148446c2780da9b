using System;
using System.Collections.Generic;


namespace Agilent.MassSpectrometry.LCMSAcquisition.SelleDor
{
    public interface IModuleTracesProc
    {
        /// <summary>
        /// Get all trace name and data source info added to Module Traces Collection.
        /// </summary>       
        List<string> GetTraceInfoStringCollection();

        /// <summary>
        /// Initializes the object used to manage module traces
        /// </summary>        
        bool IInit(List<BralaLix.DeviceObj> deviceObject);

        /// <summary>
        /// Sets the path of the data file that the run writes to.
        /// </summary>
        void SetDataFilePath(string dataFilePath);

        /// <summary>
        /// For starting a run.
        /// </summary>        
        bool IStartRun(Agilent.MassSpectrometry.Acquisition.ILCDataWriter LCDataWriter);

        /// <summary>
        /// For stoping a run.
        /// </summary>        
        bool IStopRun();

        /// <summary>
        /// raises the sbs started event.
        /// </summary>        
        void SetSBSRunHasStarted();

        /// <summary>
        /// Gets the outgoing event handler.
        /// </summary> 
        OutgoingEvent GetOutgointEventHandler();

        /// <summary>
        /// Gets the signal buffer server instance.
        /// </summary>        
        Object GetSignalBufferObj();

        /// <summary>
        /// Enables logging; engines obtain the log writer through InteractSignalBuffer.GetLogObj.
        /// </summary>
        void EnableLog();

        ///// <summary>
        ///// terminate actions.
        ///// </summary>
        void Terminate();
    }
}
