/*
 * Carries the spectrum plot's event callbacks into .NET events. Each event class is a mutable
 * holder for one callback's arguments. AxSpectrumPlotEventMulticaster implements the control's
 * __SpectrumPlot event interface: it packs the arguments into a new holder, calls the matching
 * Raise method on its AxSpectrumPlot, and then writes the holder's fields back into the callback's
 * ref parameters. That round trip lets handlers answer the control by editing fields, but only for
 * parameters declared ref.
 */
#pragma warning disable 1591

namespace AxevvaNia {
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// The fields are public and writable, so handlers can change sStreamId and lNumPixels, which
    /// go back to the control; a change to lDeviceId is dropped.
    /// </summary>
    public class __SpectrumPlot_OnSpectrumStreamSelectedEvent {
        
        public int lDeviceId;
        
        public short sStreamId;
        
        public int lNumPixels;

        public __SpectrumPlot_OnSpectrumStreamSelectedEvent(int lDeviceId
                    , short sStreamId
                    , int lNumPixels) {
            this.lDeviceId = lDeviceId;
            this.sStreamId = sStreamId;
            this.lNumPixels = lNumPixels;
        }
    }
    
    /// <summary>
    /// Every field except lDeviceId is returned. For example, a handler that sets dblXMin to 100
    /// and dblXMax to 200 makes the control's ref arguments hold 100 and 200 after the callback.
    /// </summary>
    public class __SpectrumPlot_OnGraphPixelsChangeEvent {
        
        public int lDeviceId;
        
        public short sStreamId;
        
        public double dblXMin;
        
        public double dblXMax;
        
        public int lNumPixels;

        public __SpectrumPlot_OnGraphPixelsChangeEvent(int lDeviceId
                    , short sStreamId
                    , double dblXMin
                    , double dblXMax
                    , int lNumPixels) {
            this.lDeviceId = lDeviceId;
            this.sStreamId = sStreamId;
            this.dblXMin = dblXMin;
            this.dblXMax = dblXMax;
            this.lNumPixels = lNumPixels;
        }
    }
    
    /// <summary>
    /// Every field, lDeviceId included, is copied back, so a handler can turn bFreeze from true to
    /// false before the control sees the result.
    /// </summary>
    public class __SpectrumPlot_OnFreezeSpectrumStreamEvent {
        
        public int lDeviceId;
        
        public short sStreamId;
        
        public bool bFreeze;

        public __SpectrumPlot_OnFreezeSpectrumStreamEvent(int lDeviceId
                    , short sStreamId
                    , bool bFreeze) {
            this.lDeviceId = lDeviceId;
            this.sStreamId = sStreamId;
            this.bFreeze = bFreeze;
        }
    }
    
    /// <summary>
    /// As with the freeze event, all three fields go back to the control.
    /// </summary>
    public class __SpectrumPlot_OnEnableSpectrumStreamEvent {
        
        public int lDeviceId;
        
        public short sStreamId;
        
        public bool bEnable;

        public __SpectrumPlot_OnEnableSpectrumStreamEvent(int lDeviceId
                    , short sStreamId
                    , bool bEnable) {
            this.lDeviceId = lDeviceId;
            this.sStreamId = sStreamId;
            this.bEnable = bEnable;
        }
    }
    
    /// <summary>
    /// Both lDeviceId and eMode are copied back to the control.
    /// </summary>
    public class __SpectrumPlot_OnDeviceAxisModeEvent {
        
        public int lDeviceId;
        
        public RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eMode;

        public __SpectrumPlot_OnDeviceAxisModeEvent(int lDeviceId
                    , RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eMode) {
            this.lDeviceId = lDeviceId;
            this.eMode = eMode;
        }
    }
    
    /// <summary>
    /// Only eAxisMode goes back to the control; lDeviceId, sStreamId and dblXVal are inputs only.
    /// </summary>
    public class __SpectrumPlot_OnSelectTOFLinePeakEvent {
        
        public int lDeviceId;
        
        public short sStreamId;
        
        public double dblXVal;
        
        public RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eAxisMode;

        public __SpectrumPlot_OnSelectTOFLinePeakEvent(int lDeviceId
                    , short sStreamId
                    , double dblXVal
                    , RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eAxisMode) {
            this.lDeviceId = lDeviceId;
            this.sStreamId = sStreamId;
            this.dblXVal = dblXVal;
            this.eAxisMode = eAxisMode;
        }
    }
    
    /// <summary>
    /// Notification only: the multicaster copies nothing back from this object.
    /// </summary>
    public class __SpectrumPlot_OnUpdateDynButtonStatusEvent {
        
        public int m_buttonID;
        
        public int nStatus;

        public __SpectrumPlot_OnUpdateDynButtonStatusEvent(int m_buttonID
                    , int nStatus) {
            this.m_buttonID = m_buttonID;
            this.nStatus = nStatus;
        }
    }
    
    /// <summary>
    /// The multicaster returns psaButtonStatus through its ref parameter, so assigning a new array
    /// here replaces the one the control receives.
    /// </summary>
    public class __SpectrumPlot_OnUpdateEditButtonStatusEvent {

        public System.Array psaButtonStatus;

        public __SpectrumPlot_OnUpdateEditButtonStatusEvent(System.Array psaButtonStatus) {
            this.psaButtonStatus = psaButtonStatus;
        }
    }
    
    
    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so the object
    /// is reached only through the interfaces it implements, here the control's event interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxSpectrumPlotEventMulticaster : evvaNia.__SpectrumPlot {
        
        /// <summary>
        /// The owning wrapper; it is both the target of the Raise calls and the sender passed to
        /// handlers.
        /// </summary>
        private AxSpectrumPlot parent;

        public AxSpectrumPlotEventMulticaster(AxSpectrumPlot parent) {
            this.parent = parent;
        }

        /// <summary>
        /// Trace: the control sends sStreamId 2 and lNumPixels 1024, and a handler sets
        /// e.lNumPixels to 512. After the Raise call, lNumPixels is 512 and sStreamId is still 2
        /// when the callback returns to the control.
        /// </summary>
        public virtual void OnSpectrumStreamSelected(int lDeviceId, ref short sStreamId, ref int lNumPixels) {
            __SpectrumPlot_OnSpectrumStreamSelectedEvent _event = new __SpectrumPlot_OnSpectrumStreamSelectedEvent(lDeviceId, sStreamId, lNumPixels);
            this.parent.RaiseOnOnSpectrumStreamSelected(this.parent, _event);
            // The copy-back has to follow the Raise call because the handlers run inside it.
            sStreamId = _event.sStreamId;
            lNumPixels = _event.lNumPixels;
        }

        public virtual void OnGraphPixelsChange(int lDeviceId, ref short sStreamId, ref double dblXMin, ref double dblXMax, ref int lNumPixels) {
            __SpectrumPlot_OnGraphPixelsChangeEvent _event = new __SpectrumPlot_OnGraphPixelsChangeEvent(lDeviceId, sStreamId, dblXMin, dblXMax, lNumPixels);
            this.parent.RaiseOnOnGraphPixelsChange(this.parent, _event);
            sStreamId = _event.sStreamId;
            dblXMin = _event.dblXMin;
            dblXMax = _event.dblXMax;
            lNumPixels = _event.lNumPixels;
        }

        /// <summary>
        /// Unlike the two callbacks above, lDeviceId is by ref here, so a handler's change to it
        /// reaches the control.
        /// </summary>
        public virtual void OnFreezeSpectrumStream(ref int lDeviceId, ref short sStreamId, ref bool bFreeze) {
            __SpectrumPlot_OnFreezeSpectrumStreamEvent _event = new __SpectrumPlot_OnFreezeSpectrumStreamEvent(lDeviceId, sStreamId, bFreeze);
            this.parent.RaiseOnOnFreezeSpectrumStream(this.parent, _event);
            lDeviceId = _event.lDeviceId;
            sStreamId = _event.sStreamId;
            bFreeze = _event.bFreeze;
        }

        public virtual void OnEnableSpectrumStream(ref int lDeviceId, ref short sStreamId, ref bool bEnable) {
            __SpectrumPlot_OnEnableSpectrumStreamEvent _event = new __SpectrumPlot_OnEnableSpectrumStreamEvent(lDeviceId, sStreamId, bEnable);
            this.parent.RaiseOnOnEnableSpectrumStream(this.parent, _event);
            lDeviceId = _event.lDeviceId;
            sStreamId = _event.sStreamId;
            bEnable = _event.bEnable;
        }

        public virtual void OnDeviceAxisMode(ref int lDeviceId, ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eMode) {
            __SpectrumPlot_OnDeviceAxisModeEvent _event = new __SpectrumPlot_OnDeviceAxisModeEvent(lDeviceId, eMode);
            this.parent.RaiseOnOnDeviceAxisMode(this.parent, _event);
            lDeviceId = _event.lDeviceId;
            eMode = _event.eMode;
        }

        /// <summary>
        /// The ids and dblXVal are passed by value, so only eAxisMode is written back.
        /// </summary>
        public virtual void OnSelectTOFLinePeak(int lDeviceId, short sStreamId, double dblXVal, ref RTCSpecificationsLib.__MIDL___MIDL_itf_RealtimePlugins_0000_0003 eAxisMode) {
            __SpectrumPlot_OnSelectTOFLinePeakEvent _event = new __SpectrumPlot_OnSelectTOFLinePeakEvent(lDeviceId, sStreamId, dblXVal, eAxisMode);
            this.parent.RaiseOnOnSelectTOFLinePeak(this.parent, _event);
            eAxisMode = _event.eAxisMode;
        }

        /// <summary>
        /// Both arguments are by value, so there is nothing to copy back.
        /// </summary>
        public virtual void OnUpdateDynButtonStatus(int m_buttonID, int nStatus) {
            __SpectrumPlot_OnUpdateDynButtonStatusEvent _event = new __SpectrumPlot_OnUpdateDynButtonStatusEvent(m_buttonID, nStatus);
            this.parent.RaiseOnOnUpdateDynButtonStatus(this.parent, _event);
        }
        
        /// <summary>
        /// The array reference is handed to the event object as is, and whatever the field holds
        /// after the handlers run is returned.
        /// </summary>
        public virtual void OnUpdateEditButtonStatus(ref System.Array psaButtonStatus) {
            __SpectrumPlot_OnUpdateEditButtonStatusEvent _event = new __SpectrumPlot_OnUpdateEditButtonStatusEvent(psaButtonStatus);
            this.parent.RaiseOnOnUpdateEditButtonStatus(this.parent, _event);
            psaButtonStatus = _event.psaButtonStatus;
        }
    }
}

#pragma warning restore 1591
