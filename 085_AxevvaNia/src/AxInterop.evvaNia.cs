/*
 * Wraps an ActiveX spectrum plot control as a Windows Forms control and passes calls and events
 * between the two. Method calls go straight to the ocx interface field, which AttachInterfaces
 * fills by casting GetOcx(); until that cast succeeds, each wrapper throws
 * InvalidActiveXStateException. Events travel the other way: CreateSink registers an
 * AxSpectrumPlotEventMulticaster with the control's event interface, the multicaster calls the
 * internal Raise methods here, and those fire the public events with this control as sender. The
 * three override hooks swallow every exception, so a failure shows up later as a null ocx or as
 * events that never arrive.
 */
#pragma warning disable 1591

namespace AxevvaNia {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Names OnSpectrumStreamSelected as the event a Windows Forms designer offers first for this
    /// control.
    /// </summary>
    [System.ComponentModel.DefaultEventAttribute("OnSpectrumStreamSelected")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{2b80321d-40b3-4c7a-8cfe-5e2771a57141}")]
    public class AxSpectrumPlot : evvaNiaOcx.AxHost {
        
        /// <summary>
        /// Typed interface of the hosted control. It stays null until AttachInterfaces succeeds,
        /// and every public method checks it before calling through.
        /// </summary>
        private evvaNia._SpectrumPlot ocx;

        /// <summary>
        /// Receives the control's event callbacks and routes them back to the Raise methods below;
        /// CreateSink creates it.
        /// </summary>
        private AxSpectrumPlotEventMulticaster eventMulticaster;

        /// <summary>
        /// Registration handle created in CreateSink and used by DetachSink to disconnect; it stays
        /// null if CreateSink threw.
        /// </summary>
        private evvaNiaOcx.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Passes the same class id as the ClsidAttribute above to the base constructor.
        /// </summary>
        public AxSpectrumPlot() : 
                base("2b80321d-40b3-4c7a-8cfe-5e2771a57141") {
        }
        
        /// <summary>
        /// Handlers may change sStreamId and lNumPixels on the event object, and the multicaster
        /// copies those back to the control; lDeviceId reaches the multicaster by value, so a
        /// change to it is dropped.
        /// </summary>
        public event __SpectrumPlot_OnSpectrumStreamSelectedEventHandler OnSpectrumStreamSelected;

        public event __SpectrumPlot_OnGraphPixelsChangeEventHandler OnGraphPixelsChange;

        public event __SpectrumPlot_OnFreezeSpectrumStreamEventHandler OnFreezeSpectrumStream;

        public event __SpectrumPlot_OnEnableSpectrumStreamEventHandler OnEnableSpectrumStream;

        public event __SpectrumPlot_OnDeviceAxisModeEventHandler OnDeviceAxisMode;

        /// <summary>
        /// Only eAxisMode is copied back to the control from this event's object.
        /// </summary>
        public event __SpectrumPlot_OnSelectTOFLinePeakEventHandler OnSelectTOFLinePeak;

        /// <summary>
        /// Nothing is copied back from this event; it only notifies.
        /// </summary>
        public event __SpectrumPlot_OnUpdateDynButtonStatusEventHandler OnUpdateDynButtonStatus;

        public event __SpectrumPlot_OnUpdateEditButtonStatusEventHandler OnUpdateEditButtonStatus;
        
        /// <summary>
        /// Pattern shared by every wrapper here: throw InvalidActiveXStateException naming the
        /// method when ocx is null, otherwise forward the arguments to the control unchanged.
        /// </summary>
        public virtual void NotifyEnableSpectrumPlot() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NotifyEnableSpectrumPlot", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NotifyEnableSpectrumPlot();
        }
        
        /// <summary>
        /// szStreamKey is passed by ref, so any value the control writes to it reaches the caller's
        /// variable.
        /// </summary>
        public virtual evvaNia.CSpectrumStream GetSpectrumStream(ref string szStreamKey) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSpectrumStream", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            evvaNia.CSpectrumStream _retval = default(evvaNia.CSpectrumStream);
            _retval = this.ocx.GetSpectrumStream(ref szStreamKey);
            return _retval;
        }
        
        /// <summary>
        /// Takes the stream id as an int, while AddSpectrumXYData and SetFrozenData take it as a
        /// short.
        /// </summary>
        public virtual evvaNia.CSpectrumStream GetSpectrumStream1(int lDeviceId, int sStreamId) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetSpectrumStream1", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            evvaNia.CSpectrumStream _retval = default(evvaNia.CSpectrumStream);
            _retval = this.ocx.GetSpectrumStream1(lDeviceId, sStreamId);
            return _retval;
        }
        
        public virtual int GetHWnd() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetHWnd", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = default(int);
            _retval = this.ocx.GetHWnd();
            return _retval;
        }
        
        public virtual int GetHWndContainer() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetHWndContainer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int _retval = default(int);
            _retval = this.ocx.GetHWndContainer();
            return _retval;
        }
        
        /// <summary>
        /// The X, Y and notes arrays are typed object and go to the control unchecked. Their
        /// element types and lengths, and how numRawDataPoints relates to them, are left to the
        /// control.
        /// </summary>
        public virtual void AddSpectrumXYData(int lDeviceId, short sStreamId, object dataXArray, object dataYArray, object notesArray, RTCSpecificationsLib.IRTCPeakList pPeakList, int numRawDataPoints) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddSpectrumXYData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AddSpectrumXYData(lDeviceId, sStreamId, dataXArray, dataYArray, notesArray, pPeakList, numRawDataPoints);
        }
        
        /// <summary>
        /// Takes the same arguments as AddSpectrumXYData but forwards them to the control's
        /// SetFrozenData.
        /// </summary>
        public virtual void SetFrozenData(int lDeviceId, short sStreamId, object dataXArray, object dataYArray, object notesArray, RTCSpecificationsLib.IRTCPeakList pPeakList, int numRawDataPoints) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetFrozenData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetFrozenData(lDeviceId, sStreamId, dataXArray, dataYArray, notesArray, pPeakList, numRawDataPoints);
        }
        
        public virtual void EnableHelpForControl() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnableHelpForControl", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnableHelpForControl();
        }
        
        public virtual void DisableHelpForControl() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisableHelpForControl", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DisableHelpForControl();
        }
        
        /// <summary>
        /// Forwards the X range and returns the control's answer; this wrapper does not check that
        /// dblXLow is below dblXHigh.
        /// </summary>
        public virtual bool WindowValuesWithinWindowSelection(double dblXLow, double dblXHigh) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("WindowValuesWithinWindowSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool _retval = default(bool);
            _retval = this.ocx.WindowValuesWithinWindowSelection(dblXLow, dblXHigh);
            return _retval;
        }
        
        public virtual void UpdateFilterSelection(int lDeviceId) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("UpdateFilterSelection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UpdateFilterSelection(lDeviceId);
        }
        
        /// <summary>
        /// Builds the multicaster first because the cookie needs it as the sink object, bound to
        /// the __SpectrumPlot event interface. It reads ocx, so a connection to the control needs
        /// AttachInterfaces to have set that field. Any exception is swallowed, which leaves the
        /// events unconnected.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxSpectrumPlotEventMulticaster(this);
                this.cookie = new evvaNiaOcx.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(evvaNia.__SpectrumPlot));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// If CreateSink failed, cookie is null; the NullReferenceException this raises is caught
        /// here, along with any error from Disconnect.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// A failed cast is swallowed and ocx stays null, so each later wrapper call throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((evvaNia._SpectrumPlot)(this.GetOcx()));
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// With no subscribers, nothing runs and the event object keeps the values the control
        /// sent, so the multicaster copies them back unchanged.
        /// </summary>
        internal void RaiseOnOnSpectrumStreamSelected(object sender, __SpectrumPlot_OnSpectrumStreamSelectedEvent e) {
            if ((this.OnSpectrumStreamSelected != null)) {
                this.OnSpectrumStreamSelected(sender, e);
            }
        }
        
        internal void RaiseOnOnGraphPixelsChange(object sender, __SpectrumPlot_OnGraphPixelsChangeEvent e) {
            if ((this.OnGraphPixelsChange != null)) {
                this.OnGraphPixelsChange(sender, e);
            }
        }
        
        internal void RaiseOnOnFreezeSpectrumStream(object sender, __SpectrumPlot_OnFreezeSpectrumStreamEvent e) {
            if ((this.OnFreezeSpectrumStream != null)) {
                this.OnFreezeSpectrumStream(sender, e);
            }
        }
        
        internal void RaiseOnOnEnableSpectrumStream(object sender, __SpectrumPlot_OnEnableSpectrumStreamEvent e) {
            if ((this.OnEnableSpectrumStream != null)) {
                this.OnEnableSpectrumStream(sender, e);
            }
        }
        
        internal void RaiseOnOnDeviceAxisMode(object sender, __SpectrumPlot_OnDeviceAxisModeEvent e) {
            if ((this.OnDeviceAxisMode != null)) {
                this.OnDeviceAxisMode(sender, e);
            }
        }
        
        internal void RaiseOnOnSelectTOFLinePeak(object sender, __SpectrumPlot_OnSelectTOFLinePeakEvent e) {
            if ((this.OnSelectTOFLinePeak != null)) {
                this.OnSelectTOFLinePeak(sender, e);
            }
        }
        
        internal void RaiseOnOnUpdateDynButtonStatus(object sender, __SpectrumPlot_OnUpdateDynButtonStatusEvent e) {
            if ((this.OnUpdateDynButtonStatus != null)) {
                this.OnUpdateDynButtonStatus(sender, e);
            }
        }
        
        /// <summary>
        /// A handler can assign a different array to e.psaButtonStatus, and the multicaster returns
        /// that array to the control.
        /// </summary>
        internal void RaiseOnOnUpdateEditButtonStatus(object sender, __SpectrumPlot_OnUpdateEditButtonStatusEvent e) {
            if ((this.OnUpdateEditButtonStatus != null)) {
                this.OnUpdateEditButtonStatus(sender, e);
            }
        }
    }
}

#pragma warning restore 1591
