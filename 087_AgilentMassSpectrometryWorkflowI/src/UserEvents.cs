namespace Agilent.MassSpectrometry.Workflow.Interface
{
    // Required for "Event driven" scripting languages like VBScript to work
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface UserEvents
    {
        // Event sent to update user of progress
        [System.Runtime.InteropServices.DispId(5)]
        void JobEvent(string message, int jobPercentage);
    }
}
