// Stand-in for the acquisition engine's (COM server) notification delegate: source ID and event XML.
namespace AgtVoyAcgEngLib
{
    public delegate void IAgtVoyAcqEngEvents_NotifyMsgChangesEventHandler(string sSourceID, string sMsgXML);
}
