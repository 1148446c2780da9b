/*
 * Declares two contracts with no behavior of their own. ITallalorVoyControl drives a device
 * through initialize and terminate, method and pretreatment transfer, run preparation, injection,
 * abort and completion polling. IOpcodeParser runs an opcode against a named resource and exposes
 * an OutGoingEvent object.
 */
using Agilent.MassSpectrometry.LCMSAcquisition.BralaLix;
using Agilent.RapidControl.DataInterfaces;
 

namespace Agilent.MassSpectrometry.LCMSAcquisition.LanvoLin
{
    public interface ITallalorVoyControl
    {
        void Initialize();
        
        void Terminate();
        
        void DownloadMethod(object method, object getSystemReadyAfterDownload);
        
        void DownloadPretreatment(string pretreatment);
        
        /// <summary>
        /// The uploaded method comes back through the by-reference method argument rather than a
        /// return value.
        /// </summary>
        void UploadMethod(ref object method, object setPointTypeID);
        
        string UploadPretreatment();
        
        void InitializeForRun();
        
        bool IsInitializedForRun();
        
        bool IsReadyForInjection();
        
        void AbortRun();
        
        void PerformInjection(IRCInjectionInfo injectionInfo);
        
        void PerformPretreatInjection(IRCInjectionInfo injectionInfo);
        
        bool IsRunComplete();
    }

    public interface IOpcodeParser
    {
        /// <summary>
        /// The four by-reference parameters let the implementer both read inputs and write results
        /// back to the caller, alongside the int it returns.
        /// </summary>
        int DoOperation(string resourceName, CommonEnum.OpCode opcode, ref object param1, ref object param2, ref object param3, ref object param4);
        
        OutGoingEvent GetOutGoingEventObj();
    }
}
