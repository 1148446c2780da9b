/*
 * Wraps a COM ActiveX configuration control so it can sit on a Windows Forms surface. AxHost calls
 * AttachInterfaces to store the control's interface in ocx. Each property and get_Config then
 * forward through ocx, and they throw InvalidActiveXStateException while it is null. CreateSink
 * connects an event multicaster to the control's event interface. When the control fires
 * ConfigError, the multicaster packs the arguments into one object and hands it to
 * RaiseOnConfigError, which calls subscribers with the wrapper as sender; DetachSink disconnects
 * that link.
 */
namespace AxprisaVel
{
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.ComponentModel.DefaultEvent("ConfigError")]
    [System.Windows.Forms.AxHost.ClsidAttribute("{bc9ba022-545e-449f-9fae-4d33b7ead730}")]
    public class AxctlConfig : System.Windows.Forms.AxHost
    {
        /// <summary>
        /// Null until AttachInterfaces succeeds, so every member checks it and throws a descriptive
        /// state exception instead of a null reference error.
        /// </summary>
        private prisaVel._ctlConfig ocx;
        /// <summary>
        /// Held in a field so the sink object stays referenced for as long as the connection in
        /// cookie exists.
        /// </summary>
        private AxctlConfigEventMulticaster eventMulticaster;
        /// <summary>
        /// Created in CreateSink and used by DetachSink to end the event connection.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        /// <summary>
        /// Combined delegate of all ConfigError subscribers; it is null when nobody has subscribed.
        /// </summary>
        private __ctlConfig_ConfigErrorEventHandler configErrorHandler;
        /// <summary>
        /// The class id passed to the base constructor matches the ClsidAttribute, and AxHost uses
        /// it to create the control.
        /// </summary>
        public AxctlConfig() : base("bc9ba022-545e-449f-9fae-4d33b7ead730")
        {
        }

        /// <summary>
        /// Has a getter only, and is hidden from both the property grid and designer serialization.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispId(1745027074)]
        [System.ComponentModel.Browsable(false)]
        public virtual bool ConfigChanged
        {
            get
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ConfigChanged", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ConfigChanged;
            }
        }

        [System.Runtime.InteropServices.DispId(1745027072)]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string DestPathName
        {
            get
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DestPathName", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.DestPathName;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DestPathName", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.DestPathName = value;
            }
        }

        /// <summary>
        /// Has a setter only, so the current value cannot be read back through this wrapper.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Runtime.InteropServices.DispId(1745027075)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual bool ReadOnly
        {
            set
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReadOnly", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ReadOnly = value;
            }
        }

        /// <summary>
        /// Unlike the other properties it has no Browsable(false), so it appears in the property
        /// grid, though designer serialization is still hidden.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1745027076)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int ComPort
        {
            get
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ComPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ComPort;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ComPort", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ComPort = value;
            }
        }

        /// <summary>
        /// Synchronized accessors lock on the instance, so concurrent add and remove calls cannot
        /// lose a handler while combining delegates.
        /// </summary>
        public event __ctlConfig_ConfigErrorEventHandler ConfigError
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.configErrorHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.configErrorHandler -= value;
            }
        }

        /// <summary>
        /// Returns the control's MSXML document object unchanged once the interface has been
        /// attached.
        /// </summary>
        public virtual MSXML2.IXMLDOMDocument2 get_Config()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_Config", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            MSXML2.IXMLDOMDocument2 ret = this.ocx.get_Config();
            return ret;
        }

        /// <summary>
        /// Any exception while connecting is caught, which leaves cookie unset and means
        /// ConfigError is never raised.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxctlConfigEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(prisaVel.__ctlConfig));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// If CreateSink did not set cookie, this call fails and the catch absorbs the exception.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// A failed cast is caught as well, leaving ocx null, so later member calls throw
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((prisaVel._ctlConfig)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Called by the multicaster; the null check skips the call when there are no subscribers.
        /// </summary>
        internal void RaiseOnConfigError(object sender, __ctlConfig_ConfigErrorEvent e)
        {
            if ((this.configErrorHandler != null))
            {
                this.configErrorHandler(sender, e);
            }
        }
    }

    /// <summary>
    /// Carries the six ConfigError arguments as public fields, in the same order the control passes
    /// them.
    /// </summary>
    public class __ctlConfig_ConfigErrorEvent
    {
        public int lngError;
        public string strError;
        public string strApplication;
        public string strModule;
        public string strProcedure;
        public short intLineNumber;
        public __ctlConfig_ConfigErrorEvent(int lngError, string strError, string strApplication, string strModule, string strProcedure, short intLineNumber)
        {
            this.lngError = lngError;
            this.strError = strError;
            this.strApplication = strApplication;
            this.strModule = strModule;
            this.strProcedure = strProcedure;
            this.intLineNumber = intLineNumber;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented __ctlConfig event interface to COM,
    /// which is the interface the connection point binds to.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxctlConfigEventMulticaster : prisaVel.__ctlConfig
    {
        private AxctlConfig parent;
        public AxctlConfigEventMulticaster(AxctlConfig parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// COM invokes this when the control fires ConfigError; the arguments are copied into one
        /// event object and raised on the parent with the parent as sender.
        /// </summary>
        public virtual void ConfigError(int lngError, string strError, string strApplication, string strModule, string strProcedure, short intLineNumber)
        {
            __ctlConfig_ConfigErrorEvent e = new __ctlConfig_ConfigErrorEvent(lngError, strError, strApplication, strModule, strProcedure, intLineNumber);
            parent.RaiseOnConfigError(parent, e);
        }
    }

    /// <summary>
    /// Handlers receive the wrapper control as sender and the packed error details as e.
    /// </summary>
    public delegate void __ctlConfig_ConfigErrorEventHandler(object sender, __ctlConfig_ConfigErrorEvent e);
}
