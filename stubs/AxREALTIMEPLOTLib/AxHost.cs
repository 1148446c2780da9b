// Stand-in for Windows Forms' ActiveX hosting (System.Windows.Forms.AxHost, which Mono leaves unimplemented): it creates
// the control registered under the wrapper's CLSID (the class of this assembly carrying that Guid, where COM would look
// in the registry), shows it filling the host when it is a window, and gives the wrapper AxHost's hooks and event cookie.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace AxREALTIMEPLOTLib
{
    public abstract class AxHost : Control, ISupportInitialize
    {
        readonly object instance;

        protected AxHost(string clsid)
        {
            Guid id = new Guid(clsid);
            Type server = typeof(AxHost).Assembly.GetTypes().FirstOrDefault(t =>
                Attribute.GetCustomAttribute(t, typeof(GuidAttribute)) is GuidAttribute g && new Guid(g.Value) == id);
            if (server == null)
                throw new COMException("Class not registered: {" + clsid + "}", unchecked((int)0x80040154));
            instance = Activator.CreateInstance(server);
            Control window = instance as Control;
            if (window != null)
            {
                window.Dock = DockStyle.Fill;
                Controls.Add(window);
            }
            AttachInterfaces();
            CreateSink();
        }

        /// <summary>The persisted state of the control; the stand-in controls keep none, so it is only held.</summary>
        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        public object GetOcx() { return instance; }

        protected virtual void AttachInterfaces() { }

        protected virtual void CreateSink() { }

        protected virtual void DetachSink() { }

        public void BeginInit() { SuspendLayout(); }

        public void EndInit() { ResumeLayout(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DetachSink();
            base.Dispose(disposing);
        }

        /// <summary>Connects an event sink to the control's connection point for the event interface.</summary>
        public class ConnectionPointCookie
        {
            readonly IConnectionPoint point;
            readonly int cookie;

            public ConnectionPointCookie(object source, object sink, Type eventInterface)
            {
                Guid iid = eventInterface.GUID;
                ((IConnectionPointContainer)source).FindConnectionPoint(ref iid, out point);
                point.Advise(sink, out cookie);
            }

            public void Disconnect() { point.Unadvise(cookie); }
        }
    }
}
