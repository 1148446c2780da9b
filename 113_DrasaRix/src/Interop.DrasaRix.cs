/*
 * Declares managed bindings for COM objects that set a quadrupole stage's scan range and profile
 * masses, hold a tune parameter set with ramps and mass-axis calibrations, and manage tune
 * parameter sets per polarity with XML load and save. ITallalorQqQTune leads to the other two: it
 * returns a parameter set from create and copy, and a quad setup for each mass filter stage. Every
 * call goes through a runtime callable wrapper, which turns System.Array into a SAFEARRAY and
 * string into a BSTR. Because no member uses PreserveSig, a failing HRESULT comes back as an
 * exception. Property getters and setters share a DispId.
 */
namespace DrasaRix {
    using System;
    using System.Runtime.InteropServices;
    // The tune parameter set's coclass interface, named by its class in Interop.DrasaRix.CoClassAndEventInterfaces.cs.
    using TallalorQqQTuneParamSet = AgtQqQTuneParamSet;
    
    
    /// <summary>
    /// These attributes mark the interface as defined in COM. Its Guid is the IID that
    /// QueryInterface uses when a wrapper is cast to this type, so it must match the native
    /// registration exactly.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("60E22A28-38EB-4128-9CD7-380E31DC6612")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface ITallalorQuadSetup {
        
        /// <summary>
        /// The ScanRange getter and setter share DispId 4 because IDispatch tells a property get
        /// from a put by invoke kind, not by id. The SteppedRange comes back as the call's retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        AGTQQQSHAREDTYPESLib.SteppedRange get_ScanRange();
        
        /// <summary>
        /// The range is passed by reference but marked [In], so the COM object treats it as input
        /// only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void set_ScanRange([System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.SteppedRange pVal);
        
        /// <summary>
        /// Both arrays cross as SAFEARRAYs. They are passed by reference but marked [In], so the
        /// caller's array references are not replaced on return.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void SetProfileMasses([System.Runtime.InteropServices.In()] ref System.Array ppsaMzArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzWindowArray);
        
        /// <summary>
        /// The COM object allocates the out arrays and they come back as new managed arrays. The
        /// element type is only known at run time, since System.Array is untyped.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void GetProfileMasses(out System.Array ppsaMzArray, out System.Array ppsaMzWindowArray);
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void IsDirty();
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void ClearDirty();
        
        /// <summary>
        /// Enum arguments cross as their underlying integers, so the AGTQQQSHAREDTYPESLib enums
        /// must keep the same numeric values as the type library.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void SetDefault([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage stage);
        
        /// <summary>
        /// Both bounds come back through out floats. This form takes no polarity, while
        /// GetActiveProfileMassRange2 at DispId 24 takes one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void GetActiveProfileMassRange(out float pLowMz, out float pHighMz);
        
        /// <summary>
        /// The polarity-aware form adds an is-active array ahead of the m/z and window arrays.
        /// SetProfileMasses at DispId 7 remains the form without polarity.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        void SetProfileMasses2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] ref System.Array ppsaIsActiveArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzWindowArray);
        
        /// <summary>
        /// Reverses SetProfileMasses2 for one polarity: all three arrays are out parameters that
        /// the COM object fills.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void GetProfileMasses2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out System.Array ppsaIsActiveArray, out System.Array ppsaMzArray, out System.Array ppsaMzWindowArray);
        
        /// <summary>
        /// Reads one profile-mass entry for a polarity. The active flag comes back as an int, not a
        /// bool, and is passed through without conversion.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void GetProfileMass([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int index, out int pIsActive, out float pMz, out float pMzWindow);
        
        /// <summary>
        /// Checking the index range is left to the COM object; any failing HRESULT it returns is
        /// raised as an exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        void GetProfileMassRange([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int index, out float pLowMz, out float pHighMz);
        
        /// <summary>
        /// The count comes back through an out int instead of a retval, so this is a plain method
        /// rather than a property accessor.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        void ProfileMassActiveCount([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out int pVal);

        /// <summary>
        /// ProfileMassActiveIndex is a property with a polarity parameter. C# cannot declare that
        /// as a property, so the getter and setter appear as get_ and set_ methods that share
        /// DispId 23.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        int get_ProfileMassActiveIndex([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);

        /// <summary>
        /// In this indexed setter the polarity comes first and the new value last, matching the
        /// argument order of the put accessor.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        void set_ProfileMassActiveIndex([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int pVal);

        /// <summary>
        /// The polarity-specific form of GetActiveProfileMassRange, placed in the interface's last
        /// vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void GetActiveProfileMassRange2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out float pLowMz, out float pHighMz);
    }

    /// <summary>
    /// A creatable COM class. Constructing it with new creates the object registered under this
    /// Guid as its CLSID, and each cast to a listed interface is answered by QueryInterface.
    /// ComSourceInterfaces names the event interface in a null-separated list ended by a double
    /// null, and that lets the _ITallalorQuadSetupEvents_Event members attach to connection points.
    /// ClassInterfaceType.None means no class interface is generated.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("DrasaRix._ITallalorQuadSetupEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.GuidAttribute("C09A045A-879D-4F9D-AA48-0A49F6D18800")]
    public class TallalorQuadSetupClass : ITallalorQuadSetup, TallalorQuadSetup, _ITallalorQuadSetupEvents_Event {

        /// <summary>
        /// Each member is an extern InternalCall stub that the runtime routes to the wrapped COM
        /// object. Signatures and DispIds therefore have to match ITallalorQuadSetup exactly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern AGTQQQSHAREDTYPESLib.SteppedRange get_ScanRange();

        /// <summary>
        /// This setter uses the getter's DispId and, as in the interface, takes the range as input
        /// only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_ScanRange([System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.SteppedRange pVal);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetProfileMasses([System.Runtime.InteropServices.In()] ref System.Array ppsaMzArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzWindowArray);

        /// <summary>
        /// The COM object allocates the out arrays, so the caller passes no preallocated arrays.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetProfileMasses(out System.Array ppsaMzArray, out System.Array ppsaMzWindowArray);

        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsDirty();

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ClearDirty();

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetDefault([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage stage);

        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetActiveProfileMassRange(out float pLowMz, out float pHighMz);

        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetProfileMasses2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] ref System.Array ppsaIsActiveArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzArray, [System.Runtime.InteropServices.In()] ref System.Array ppsaMzWindowArray);

        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetProfileMasses2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out System.Array ppsaIsActiveArray, out System.Array ppsaMzArray, out System.Array ppsaMzWindowArray);

        /// <summary>
        /// The int active flag and the two floats are written through out parameters for the entry
        /// at the given index.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetProfileMass([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int index, out int pIsActive, out float pMz, out float pMzWindow);

        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetProfileMassRange([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int index, out float pLowMz, out float pHighMz);

        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ProfileMassActiveCount([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out int pVal);

        /// <summary>
        /// An indexed property getter with the polarity as its index; the int result is the native
        /// call's retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern int get_ProfileMassActiveIndex([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);

        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void set_ProfileMassActiveIndex([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int pVal);

        /// <summary>
        /// The last member, matching the interface's final slot. Any new member goes after it in
        /// both the interface and this class, so that existing slots keep their places.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetActiveProfileMassRange2([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, out float pLowMz, out float pHighMz);
    }

    /// <summary>
    /// The tune parameter set interface is also dual by default, so its declaration order fixes the
    /// vtable slots and its Guid is the IID for QueryInterface.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F17F3AD2-D613-461D-A1C0-ADFE134F262D")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface ITallalorQqQTuneParamSet {

        /// <summary>
        /// No timestamp is passed in, so any time that is recorded has to come from the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void SetAutotuneDateTime();

        /// <summary>
        /// The active flags and m/z values travel as two SAFEARRAYs passed by reference as input.
        /// GetTuneMasses returns the same pair as out arrays.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void SetTuneMasses([System.Runtime.InteropServices.In()] ref System.Array psaIsActiveArray, [System.Runtime.InteropServices.In()] ref System.Array psaMzArray);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void GetTuneMasses(out System.Array psaIsActiveArray, out System.Array psaMzArray);

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void SetHWParamsToDefault();

        /// <summary>
        /// Parameters are set in bulk from an array of ids and an array of settings.
        /// GetAllParamSettings2 at DispId 32 adds a third out array of dynamic-ramp flags.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void SetAllParamSettings([System.Runtime.InteropServices.In()] ref System.Array psaIdArray, [System.Runtime.InteropServices.In()] ref System.Array psaSettingArray);

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void GetAllParamSettings(out System.Array psaIdArray, out System.Array psaSettingArray);

        /// <summary>
        /// ParamRamp is a property indexed by MSParameterType. The getter takes the id, and the
        /// setter takes the id followed by the new Ramp by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        AGTQQQSHAREDTYPESLib.Ramp get_ParamRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void set_ParamRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, [System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.Ramp pVal);

        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void DisableDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        /// <summary>
        /// Enabling a dynamic ramp takes m/z points and settings as two arrays. DisableDynamicRamp
        /// and ClearDynamicRamp take only the id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        void EnableDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, [System.Runtime.InteropServices.In()] ref System.Array psaMzArray, [System.Runtime.InteropServices.In()] ref System.Array psaSettingArray);

        /// <summary>
        /// A read-only indexed property: DispId 17 declares only a getter, and its int result is
        /// not converted to bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int get_IsDynRampEnabled([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        [System.Runtime.InteropServices.DispIdAttribute(18)]
        void GetDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, out System.Array psaMzArray, out System.Array psaSettingArray);

        /// <summary>
        /// The mass-axis calibration is indexed by both stage and resolution mode. The setter at
        /// the same DispId takes those two, followed by the calibration by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        AGTQQQSHAREDTYPESLib.MSQCalibration get_MassAxisCalibration([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage n, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode);

        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void set_MassAxisCalibration([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage n, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.MSQCalibration pVal);

        /// <summary>
        /// Returns an int for the stage and mode pair; no conversion to bool is applied.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        int get_IsResModeValid([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage n, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode);

        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void IsDirty();

        [System.Runtime.InteropServices.DispIdAttribute(25)]
        void ClearDirty();

        [System.Runtime.InteropServices.DispIdAttribute(27)]
        void CreateDefault([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);

        [System.Runtime.InteropServices.DispIdAttribute(28)]
        void ClearAutotuneDateTime();

        [System.Runtime.InteropServices.DispIdAttribute(30)]
        void ClearCollisionEnergyOffset();

        /// <summary>
        /// The ids for the given pair of resolution modes come back in one out array.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        void GetAllDynRampedParams([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode ms1Res, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode ms2Res, out System.Array psaIdArray);

        [System.Runtime.InteropServices.DispIdAttribute(32)]
        void GetAllParamSettings2(out System.Array psaIdArray, out System.Array psaSettingArray, out System.Array psaDynRampEnabledArray);

        /// <summary>
        /// The mass-axis ramp methods, from here through ClearMassAxisDynamicRamp, take the
        /// resolution mode before the parameter id. The tune-parameter ramp methods take only the
        /// id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        void DisableMassAxisDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        [System.Runtime.InteropServices.DispIdAttribute(34)]
        void EnableMassAxisDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, [System.Runtime.InteropServices.In()] ref System.Array psaMzArray, [System.Runtime.InteropServices.In()] ref System.Array psaSettingArray);

        [System.Runtime.InteropServices.DispIdAttribute(35)]
        int get_IsMassAxisDynRampEnabled([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        [System.Runtime.InteropServices.DispIdAttribute(36)]
        void GetMassAxisDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, out System.Array psaMzArray, out System.Array psaSettingArray);

        /// <summary>
        /// Returns a calibration struct for the given stage, mode and single m/z as the call's
        /// retval.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        AGTQQQSHAREDTYPESLib.MSQCalibration CalculateMassAxisCalibration([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MassFilterStage n, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] float mz);
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        void ClearDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        [System.Runtime.InteropServices.DispIdAttribute(39)]
        void ClearMassAxisDynamicRamp([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.QResolutionMode Mode, [System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id);

        /// <summary>
        /// Returns one float, as the call's retval, for a parameter id at one m/z.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(40)]
        float CalculateTuneParamDynamicRampSetting([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSParameterType id, [System.Runtime.InteropServices.In()] float mz);
    }

    /// <summary>
    /// The entry-point interface: it creates, copies and deletes parameter sets by polarity,
    /// returns a quad setup per mass filter stage, and holds the scan and profile settings along
    /// with XML load and save.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("90062E18-B09F-45F7-8742-6C9C63DADEA5")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(4160)]
    public interface ITallalorQqQTune {
        
        /// <summary>
        /// The set comes back through an out parameter marshalled as an interface pointer and
        /// wrapped as the aliased parameter-set type. noDelete is an int that is passed straight
        /// through.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void CreateTuneParamSet([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int noDelete, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out TallalorQqQTuneParamSet ppIQQQTuneParamSet);
        
        /// <summary>
        /// Has the same shape as CreateTuneParamSet and differs only in DispId. The COM object
        /// behind the returned wrapper is released when the wrapper is collected or passed to
        /// Marshal.ReleaseComObject.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void CopyTuneParamSet([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity, [System.Runtime.InteropServices.In()] int noDelete, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] out TallalorQqQTuneParamSet ppIQQQTuneParamSet);
        
        /// <summary>
        /// Takes only a polarity, so the set is selected by polarity rather than by an interface
        /// returned earlier.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void DeleteTuneParamSet([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);
        
        /// <summary>
        /// A quad setup is reached by MassFilterStage. The return is marshalled as an interface
        /// pointer and typed as the TallalorQuadSetup interface, which TallalorQuadSetupClass also
        /// implements.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        TallalorQuadSetup get_ITallalorQuadSetup(AGTQQQSHAREDTYPESLib.MassFilterStage n);
        
        /// <summary>
        /// ScanSettings and ProfileSettings are properties whose get and put share DispIds 11 and
        /// 12. Their setters pass the struct by reference as input.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        AGTQQQSHAREDTYPESLib.ScanSettings get_ScanSettings();
        
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void set_ScanSettings([System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.ScanSettings pVal);
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        AGTQQQSHAREDTYPESLib.ProfileSettings get_ProfileSettings();
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void set_ProfileSettings([System.Runtime.InteropServices.In()] ref AGTQQQSHAREDTYPESLib.ProfileSettings pVal);
        
        /// <summary>
        /// Takes only the polarity; ITallalorQqQTuneParamSet.CreateDefault at DispId 27 takes the
        /// same argument on a single set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void CreateDefaultTune([System.Runtime.InteropServices.In()] AGTQQQSHAREDTYPESLib.MSPolarityFlags polarity);

        /// <summary>
        /// The model string is marshalled as a BSTR and the two frequencies as floats. The int
        /// result is returned unconverted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        int get_IsTuneFileValid([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string MSModel, [System.Runtime.InteropServices.In()] float ms1Frequency, [System.Runtime.InteropServices.In()] float ms2Frequency);

        /// <summary>
        /// The filename crosses as a BSTR, and any failing HRESULT from the load is raised as an
        /// exception.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        void LoadXmlFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);
        
        /// <summary>
        /// The counterpart of LoadXmlFile, with the same BSTR marshalling for the filename.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        void SaveXmlFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string filename);
    }
}
