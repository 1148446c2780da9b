using System.Runtime.InteropServices;
namespace Agilent.MSAcquisition.ScriptManager
{
    /// <summary>
    /// IAgtScriptManager Interface definition. This interface has all the function definitions that
    /// are to be exposed by the implemented class.
    /// </summary>
    [GuidAttribute("C88F52EF-459E-4720-8C1B-E7833E111844")]
    [ComVisible(true)]
    public interface IAgtScriptManager
    {
        /// <summary>
        /// This function sets the Script Driver ID field.
        /// </summary>
        /// <param name="DriverID">The driver ID</param>
        void SetScriptDriverID(string DriverID);

        /// <summary>
        /// This function executes the Script and passes the script arguments specified
        /// in the System info tool. It is able to determine the script timeout value
        /// from the scripts config file and waits untill the script completes execution.
        /// </summary>
        /// <param name="ScriptFilePath">The full path of the script file to execute</param>
        /// <param name="SelectedScript">The name of the script to run in case of user defined script
        /// files</param>
        /// <param name="Parameters">The arguments to pass to the script</param>
        /// <param name="ArrSampleInfo">The array of sample information to pass to the script</param>
        void ExecuteScript(string ScriptFilePath, string SelectedScript, 
                                string Parameters, string[,] ArrSampleInfo);
    }
}
