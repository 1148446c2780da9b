/*
 * Declares two COM-visible interfaces. IDravoViaRW creates, loads, checks and saves method
 * information by path and method type, and reads or sets single parameters chosen by
 * EnumMethodParam. IDravoViaUI is the contract for a pane that shows this information, reports
 * pending changes and run state, and passes it on as IDravoVia objects or script info references.
 */
namespace Agilent.MassSpectrometry.LCMSAcquisition.DravoVia
{
    using Agilent.MassSpectrometry.LCMSAcquisition.FenroMex;
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The fixed Guid is the interface identity that COM clients see, and COM lays members out in
    /// declaration order, so reordering, inserting or removing members breaks clients built against
    /// the current layout.
    /// </summary>
    [ComVisible(true), Guid("3FB3FBAF-8289-4f17-BE36-072B9A60E576")]
    public interface IDravoViaRW
    {
        void SelectScript(ref object scriptInfo);
        IDravoVia GetMethodInfo();
        void LoadMethodInfo(string methodPath);
        void SaveMethodInfo(string methodPath, ref object preRunScriptInfo, ref object postRunScriptInfo, string strDescription);
        object GetMethodParam(EnumMethodParam methodParam);
        void SetMethodParam(EnumMethodParam methodParam, object objMethodParam);
        void Save(string methodPath);
        /// <summary>
        /// COM has no overloading, so when this interface is exported to a type library, the later
        /// overloads of a name such as LoadMethodInfo2 get decorated names.
        /// </summary>
        void LoadMethodInfo2(string methodPath, EnumMethodType methodType);
        void LoadMethodInfoFromVersion(string methodPath, EnumMethodType methodType);
        void LoadMethodInfo2(string methodPath);
        void NewMethodInfo(EnumMethodType methodType);
        void NewMethodInfo();
        bool IsMethodValid(string methodPath, EnumMethodType methodType);
        bool IsMethodValid(string methodPath);
        string GetDefaultMethodDir(EnumMethodType methodType);
        string GetDefaultMethodDir();
        string GetMethodExt(EnumMethodType methodType);
        string GetMethodExt();
        bool IsMethodReadOnly(string methodName);
        void SaveMethodInfoEx(IDravoVia methodInfo);
    }

    [ComVisible(true), Guid("9F571E4E-6C56-4853-8E8F-9110E804363D")]
    public interface IDravoViaUI
    {
        void Init();
        bool IsDirty();
        void NotifyRunState(bool runState);
        void GetMethodInfo(ref ITallalorVoyScriptInfo preRunScriptInfo, ref ITallalorVoyScriptInfo postRunScriptInfo, ref string strDescription);
        void SetMethodInfo(ref string methodPath, ref ITallalorVoyScriptInfo preRunScriptInfo, ref ITallalorVoyScriptInfo postRunScriptInfo, string strDescription);
        void Activate(bool activate);
        int GetCurrentHelpTopicId();
        bool ApplyDirty();
        void ApplyDirty(bool applyDirty);
        bool SaveDirty();
        void SaveDirty(bool applyDirty);
        void SetMethodType();
        void SetMethodType(EnumMethodType methodType);
        IDravoVia GetMethodInfoEx();
        void SetMethodInfoEx(IDravoVia methodInfo);
    }
}
