/*
 * Bundles five strings (an id, a menu name, a path, command arguments and time-outs) into one
 * object. The constructor stores each argument unchanged in a public field, with no checks or
 * parsing.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.AgtMassHunterAcquisition.Classes
{
    class ThreadParams
    {
        public string proccessID;
        public string proccessMenuName;
        public string processPath;
        public string proccessCommandArgs;
        public string proccessTimeOuts;  

        public ThreadParams(string Id, string menuName, string path, string commandArgs, string timeOuts)
        {
            proccessID = Id;
            proccessMenuName = menuName;
            processPath = path;
            proccessCommandArgs = commandArgs;  
            proccessTimeOuts = timeOuts;
        }
    }
}
