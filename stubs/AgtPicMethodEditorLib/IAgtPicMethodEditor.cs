// Stand-in for the method editor type library's (COM) editor interface: what a host asks of the method editor control (declarations only).
namespace AgtPicMethodEditorLib
{
    public interface IAgtPicMethodEditor
    {
        void LoadMethod(string methodPath);

        void NotifyRunState(int runState);

        void CloseMethod();
    }
}
