/*
 * Declares the contract for reading acquisition methods out of a file for a given set of device
 * objects and checking them. GetMethodFromFile returns an array of IMethodSet, each bundling a
 * method object with pretreatment and metadata strings, and ReleaseIMO accepts such an array back.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.QuareTra
{
    public interface IMethodSet
    {
        object Method { get; set; }
        string Pretreatment { get; set; }
        string MethodMetaData { get; set; }
    }

    public interface IVoyMethodFile
    {
        void Init();

        /*-------------------------------------------------------------------------
CLASS    IVoyMethodFile
METHOD   GetMethodFromFile

Returns the method which lives in the given file
------------------------------------------------------------*/
        void GetMethodFromFile(string path, BralaLix.IDeviceObj[] deviceObjs,
            bool allowDefaultsSettings,
            out bool missingMethodSettings, out bool inconsistent, 
            out IMethodSet[] methodSets, out FenroMex.IDravoVia methodInfo);

        void GetDevicesInconsistent(string sPath, BralaLix.IDeviceObj[] deviceObjs, out string[] psaDeviceIDs, out int[] plaMethodType, out int[] plaInconsistencyRes,
                        out string[] psaMethodSettings, out string[] psaInconsistencies);
        void GetDevicesWithNoMethod(string sPath, BralaLix.IDeviceObj[] devList, out string[] psaDevList, out int[] pslMethodType);

        void ReleaseIMO(IMethodSet[] methodSets);

        /// <summary>
        /// The xmlString is passed by ref, so an implementation can return a changed document along
        /// with the inconsistency text and the result code.
        /// </summary>
        void TestMethod(object processIF, string devName, ref string xmlString, out string inconsistencies, 
            out RapidControl.ProcessInterfaces.EConsistentMethod returnCode, bool bAllowToLog);

        void TestPretreatment(object processIF, string devName, ref string xmlString, out string inconsistencies,
            out RapidControl.ProcessInterfaces.EConsistentPretreat returnCode, bool bAllowToLog);
    }

}
