// Stand-in for the method editor type library's (COM) run states that a host reports to the editor.
namespace AgtPicMethodEditorLib
{
    public enum RunState
    {
        noMethodRunning = 0
    }
}
