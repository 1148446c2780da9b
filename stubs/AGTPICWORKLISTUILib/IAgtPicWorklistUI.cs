// Stand-in for the worklist editor control's (ActiveX) interface: it shows and edits one worklist, loads and saves it,
// checks it before a run and follows the run through the events its host forwards.
using System;

namespace AGTPICWORKLISTUILib
{
    public interface IAgtPicWorklistUI
    {
        void OfflineInit(object pAcqEngine);

        void Activate(bool bActivate);

        bool ValidateWDM(bool bShowMessage, ref string bstrMessage);

        void NewWorklistTemplate(string bstrTemplateFile);

        void New();

        object GetWorklistDataManager();

        void Shutdown();

        void Open(string bstrWorklistFile);

        void Save(string bstrWorklistFile);

        bool IsDirty();

        bool IsConsistent();

        bool PreRunValidate();

        void NotifyEvents(int lEventType, ref Array pParams);

        void Close();
    }
}
