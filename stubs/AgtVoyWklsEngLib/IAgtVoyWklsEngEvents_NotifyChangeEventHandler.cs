// Stand-in for the worklist engine's (COM server) notification delegate: client cookie and event XML.
namespace AgtVoyWklsEngLib
{
    public delegate void IAgtVoyWklsEngEvents_NotifyChangeEventHandler(string bstrClientCookie, string bstrMsgXML);
}
