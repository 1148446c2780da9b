/*
 * Describes a device and a combined instrument status to the rest of the acquisition code.
 * DeviceObj is a plain property bag implementing IDeviceObj: each property reads and writes one
 * backing field with no checks, so whatever a caller assigns, null included, is what later readers
 * get back. Most of its members are typed object, so users must cast them to the interface they
 * expect. CombinedInstrumentStatus and ICombinedInstrumentStatus are marked COM-visible with fixed
 * GUIDs so COM clients can use them.
 */
using System;
using System.Runtime.InteropServices;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BralaLix
{
    /// <summary>
    /// The empty constructor leaves every object reference and string null, OrderNumber and typeID
    /// at 0 and ISMSDevice false; only IsRCDevice starts true.
    /// </summary>
    public class DeviceObj : IDeviceObj
    {
        public DeviceObj()
        {
        }
        private int m_orderNumber;
        private string m_sDeviceName;
        /// <summary>
        /// These object-typed slots are not checked when set; a reader gets the assigned instance
        /// back and must cast it, and a cast to the wrong type throws at run time.
        /// </summary>
        private object m_StatusUIs;
        private object m_MethodUIs;
        private object m_ConfigUIs;
        private object m_ConfigIFs;
        private object m_ProcessIFs;
        private object m_UnifiedControlIFs;
        private object m_UnifiedStatusUIs;
        private object m_PretreatmentUIs;
        private object m_ControlIFs;
        private object m_ConfigOption; // for Ext Temp Editor option
        private string m_sResourceName;        
        private object m_IChemDastaAccess;
        private int m_typeID;
        private bool m_IsMSDevice;
        /// <summary>
        /// Because this defaults to true, a device counts as an RC device unless a caller sets it
        /// to false.
        /// </summary>
        private bool m_IsRCDevice = true;  // true for normal device

        public string sDeviceName
        {
            get{return m_sDeviceName;}
            set{this.m_sDeviceName = value;}
        }

        public object StatusUI
        {
            get {return m_StatusUIs;}
            set {this.m_StatusUIs = value;}
        }

        public object MethodUI
        {
            get {return m_MethodUIs;}
            set {this.m_MethodUIs = value;}
        }

        public object ConfigUI
        {
            get {return m_ConfigUIs;}
            set {this.m_ConfigUIs = value;}
        }

        public object ConfigIF
        {
            get {return m_ConfigIFs;}
            set {this.m_ConfigIFs = value;}
        }
        
        public object ProcessIF
        {
            get {return m_ProcessIFs;}
            set {this.m_ProcessIFs =  value;}
        }
        
        public object UnifiedControlIF
        {
            get {return m_UnifiedControlIFs;}
            set {this.m_UnifiedControlIFs = value;}
        }

        public object UnifiedStatusUI
        {
            get {return m_UnifiedStatusUIs;}
            set {this.m_UnifiedStatusUIs = value;}
        }
        
        public object PretreatmentUI
        {
            get {return m_PretreatmentUIs;}
            set {this.m_PretreatmentUIs = value;}
        }

        public object ControlIF
        {
            get {return m_ControlIFs;}
            set {this.m_ControlIFs = value;}
        }

        public bool IsRCDevice
        {
            get {return m_IsRCDevice;}
            set {this.m_IsRCDevice = value;}
        }

        public object ConfigOption
        {
            get { return this.m_ConfigOption; }
            set { this.m_ConfigOption = value;   }
        }

        public int OrderNumber
        {
            get{return m_orderNumber;}
            set{m_orderNumber = value;}
        }

        public string sResourceName
        {
            get { return m_sResourceName; }
            set { m_sResourceName = value; }
        }

        public object IChemDastaAccess
        {
            get { return m_IChemDastaAccess; }
            set { m_IChemDastaAccess = value; }
        }
        
        public int  typeID
        {
            get { return m_typeID; }
            set { m_typeID = value; }
        }

        public bool ISMSDevice
        {
            get { return m_IsMSDevice; }
            set { m_IsMSDevice = value; }
        }
    }


    /// <summary>
    /// The fixed GUID is the identity COM clients bind to, so changing it detaches callers
    /// registered against the old one.
    /// </summary>
    [ComVisible(true), Guid("E3FDE177-5A25-40d2-BB4B-CD5B7EA2DE08")]
    public interface ICombinedInstrumentStatus
    {
        CombinedInstrumentStatus StatusID { get; }
        string StatusName { get; }
        string StatusReason { get; }
        int StatusColor { get; }
    }

    /// <summary>
    /// offline starts at 1, so 0 has no name here and a default-initialized field of this type
    /// holds an unnamed value; the rest count up from there, e.g. error = 3, idle = 9, unknown =
    /// 10.
    /// </summary>
    [ComVisible(true), Guid("28814997-B9A2-44ba-94B0-CA4197A20A7B"	)]
    public enum CombinedInstrumentStatus
    {
        offline = 1,
        standby,
        error,
        notReady, 
        injecting,	//5
        running,		//6
        postrun,		//7 
        prerun,		//8
        idle,			//9
        unknown,		//10
        // The names the logical instrument (014) uses for these states.
        Offline = offline,
        Standby = standby,
        Error = error,
        NotReady = notReady,
        Injecting = injecting,
        Running = running,
        Postrun = postrun,
        Prerun = prerun,
        /// <summary>
        /// Preparing = 11 is the only alias with a new value; every other alias shares its number
        /// with a lowercase member, e.g. Error, ERROR_OCCURRED and error are all 3 and cannot be
        /// told apart at run time.
        /// </summary>
        Preparing = 11,
        Ready = idle,
        // The engine core's (006) name.
        ERROR_OCCURRED = error
    }

    /// <summary>
    /// Declares the same 17 properties DeviceObj implements, so code holding only this interface
    /// sees the same unchecked get/set behaviour.
    /// </summary>
    public interface IDeviceObj
    {
        string sDeviceName { get; set; }
        object StatusUI { get; set; }
        object MethodUI { get; set; }
        object ConfigUI { get; set; }
        object ConfigIF { get; set; }
        object ProcessIF { get; set; }
        object UnifiedControlIF { get; set; }
        object UnifiedStatusUI { get; set; }
        object PretreatmentUI { get; set; }
        object ControlIF { get; set; }
        bool IsRCDevice { get; set; }
        object ConfigOption { get; set; } //Added for Ext Temp editor option
        int OrderNumber { get; set; }
        string sResourceName { get; set; }
        object IChemDastaAccess { get; set; }
        int typeID { get; set; }
        bool ISMSDevice { get; set; }
    }

}
