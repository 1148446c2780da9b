// Stand-in for the acquisition engine's interface (a COM server that commands the instrument's devices and holds the loaded method).
using System;

namespace AgtVoyAcgEngLib
{
    public interface IAgtVoyAcqEng
    {
        void LoadMethod(string bstrMethodPath, bool bResolveRCMethods, ref bool pbRCMethodMigrated, ref bool pbPretreatMigrated);

        void GetMethodNameLoaded(ref string pbstrMethodPath);

        void GetMethodScriptInfo(ref object pMethodInfo);

        void SetMethodScriptInfo(object methodInfo);

        void GetMethodMetaDataSettings(Array deviceIds, ref Array metaDataSettings);

        void SetMethodMetaDataSettings(Array deviceIds, Array metaDataSettings);

        void DownloadMethodSettings(Array deviceIds, Array settingsTypes, Array methodSettings);

        void UploadMethodSettings(Array deviceIds, Array settingsTypes, out Array methodSettings);

        void GetDevicesInconsistent(string bstrMethodPath, out Array deviceIds, out Array settingsTypes, out Array inconsistencyResults, out Array methodSettings, out Array displayInfo);

        void GetDevicesWithNoMethodSetPoint(string bstrMethodPath, out Array deviceIds, out Array settingsTypes);

        void SetConfigSettings(Array deviceIds, Array configSettings);

        void DoDirectCommand(string bstrDeviceId, string bstrCommandXml);

        void DoRequestResponse(string bstrDeviceId, string bstrRequestXml, ref string pbstrResponseXml);

        void GetDeviceStatus(string bstrDeviceId, ref string pbstrStatusXml);

        void GetActualItems(string bstrDeviceId, out string pbstrActualInfoXml);

        Array GetActualValues(string bstrDeviceId, Array actualIds);

        Array GetDeviceResourceProperty(string bstrDeviceId, string bstrResourceName, ref Array propertyNames);

        void SetDeviceResourceProperty(string bstrDeviceId, string bstrResourceName, ref Array propertyNames, ref Array propertyValues);

        object GetSCICDDIMO(string bstrDeviceId);

        void GetSignalBufferService(ref object ppSignalBufferService);

        object GetInstrumentStatus();

        void GetPId(ref int plProcessId);
    }
}
