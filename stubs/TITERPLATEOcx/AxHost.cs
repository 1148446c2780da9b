// Stand-in for Windows Forms' ActiveX hosting (System.Windows.Forms.AxHost, which Mono leaves unimplemented): it creates
// the control registered under the wrapper's CLSID (the class of this assembly carrying that Guid, where COM would look
// in the registry), shows it filling the host when it is a window, and gives the wrapper AxHost's hooks and event cookie.
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;

namespace TITERPLATEOcx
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

        /// <summary>An OLE colour (0x00BBGGRR) as a colour, and back (Mono's AxHost leaves these unimplemented).</summary>
        public static System.Drawing.Color GetColorFromOleColor(uint color) { return System.Drawing.ColorTranslator.FromOle(unchecked((int)color)); }

        public static uint GetOleColorFromColor(System.Drawing.Color color) { return unchecked((uint)System.Drawing.ColorTranslator.ToOle(color)); }

        /// <summary>A font as the font object a control is handed, and back.</summary>
        public static object GetIFontFromFont(System.Drawing.Font font) { return font == null ? null : new FontDisp { Font = font }; }

        public static System.Drawing.Font GetFontFromIFont(object font) { FontDisp disp = font as FontDisp; return disp == null ? null : disp.Font; }

        /// <summary>The font object: its properties read the font (a change makes the font anew).</summary>
        class FontDisp : stdole.IFontDisp
        {
            public System.Drawing.Font Font;

            System.Drawing.Font With(System.Drawing.FontStyle style, bool on) { return new System.Drawing.Font(Font, on ? Font.Style | style : Font.Style & ~style); }

            public string Name { get { return Font.Name; } set { Font = new System.Drawing.Font(value, Font.Size, Font.Style); } }
            public decimal Size { get { return (decimal)Font.SizeInPoints; } set { Font = new System.Drawing.Font(Font.FontFamily, (float)value, Font.Style); } }
            public bool Bold { get { return Font.Bold; } set { Font = With(System.Drawing.FontStyle.Bold, value); } }
            public bool Italic { get { return Font.Italic; } set { Font = With(System.Drawing.FontStyle.Italic, value); } }
            public bool Underline { get { return Font.Underline; } set { Font = With(System.Drawing.FontStyle.Underline, value); } }
            public bool Strikethrough { get { return Font.Strikeout; } set { Font = With(System.Drawing.FontStyle.Strikeout, value); } }
            public short Weight { get { return (short)(Font.Bold ? 700 : 400); } set { Font = With(System.Drawing.FontStyle.Bold, value >= 600); } }
            public short Charset { get { return Font.GdiCharSet; } set { Font = new System.Drawing.Font(Font.FontFamily, Font.Size, Font.Style, Font.Unit, (byte)value); } }
        }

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
