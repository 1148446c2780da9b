// Stand-in for the native real-time plot ActiveX control (the renderer behind the REALTIMEPLOTLib type library): a window
// that draws the time traces (chromatograms) of a connected signal buffer in its signal colours and follows the points
// added to them, keeps its user configuration (grid, time window), offers its context menu when enabled and writes its
// picture for reports.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using REALTIMEPLOTLib;
using SIGNALBUFFERSERVICELib;

namespace AxREALTIMEPLOTLib
{
    [Guid("2EFFC0D6-C21A-11D1-BE61-0080AD109687")]
    public class RealtimePlotControl : Control, IChemDualRealtimePlot
    {
        /// <summary>One time trace: its title and points (minutes, abundance).</summary>
        class Trace { public string Title; public double[] X, Y; }

        readonly SortedDictionary<Tuple<int, short>, Trace> traces = new SortedDictionary<Tuple<int, short>, Trace>();
        readonly Dictionary<int, int> colors = new Dictionary<int, int>();
        /// <summary>The user configuration, slots 1 to 9: 1 the grid ("1" shown, "0" hidden), 2 the minutes shown up to the
        /// latest point ("0" the whole run); the other slots are kept as they are set.</summary>
        readonly string[] settings = { "1", "0", "", "", "", "", "", "", "" };
        readonly ContextMenuStrip menu = new ContextMenuStrip();
        SignalBuffer buffer;

        public RealtimePlotControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            menu.Items.Add("Grid", null, (s, e) => { settings[0] = Grid ? "0" : "1"; Invalidate(); });
        }

        /// <summary>The titles of the traces shown, in drawing (colour slot) order.</summary>
        public string[] SignalTitles { get { lock (traces) return traces.Values.Select(t => t.Title).ToArray(); } }

        bool Grid { get { return settings[0] != "0"; } }

        /// <summary>Shows every time trace the buffer holds (not its spectra) and follows the points added to them.</summary>
        public bool ConnectToSignalBuffer(object pSignalBuffer)
        {
            DisconnectFromCurrentSignalBuffer();
            buffer = pSignalBuffer as SignalBuffer;
            if (buffer == null)
                return false;
            buffer.OnSignalData += ReadSignal;
            Array deviceIds, signalIds;
            buffer.GetSignalIds(out deviceIds, out signalIds);
            for (int i = 0; i < deviceIds.Length; i++)
                ReadSignal((int)deviceIds.GetValue(i), (short)signalIds.GetValue(i));
            return true;
        }

        /// <summary>Stops following the buffer; the traces drawn stay.</summary>
        public bool DisconnectFromCurrentSignalBuffer()
        {
            if (buffer == null)
                return false;
            buffer.OnSignalData -= ReadSignal;
            buffer = null;
            return true;
        }

        void ReadSignal(int lDeviceId, short sSignalId)
        {
            SignalBuffer source = buffer;
            if (source == null || source.IsSpectrum(lDeviceId, sSignalId))
                return;
            Trace trace = new Trace { Title = (source.GetDeviceName(lDeviceId) ?? "Device " + lDeviceId) + " (" + sSignalId + ")" };
            source.GetSignalXYData(lDeviceId, sSignalId, out trace.X, out trace.Y);
            lock (traces)
                traces[Tuple.Create(lDeviceId, sSignalId)] = trace;
            Invalidate();
        }

        /// <summary>A 1 x 9 array of strings (row 1, slots 1 to 9), as the settings above.</summary>
        public object UserConfiguration
        {
            get
            {
                Array configuration = Array.CreateInstance(typeof(string), new[] { 1, settings.Length }, new[] { 1, 1 });
                for (int i = 0; i < settings.Length; i++)
                    configuration.SetValue(settings[i], 1, i + 1);
                return configuration;
            }
            set
            {
                Array configuration = (Array)value;
                for (int i = 0; i < settings.Length; i++)
                    settings[i] = Convert.ToString(configuration.GetValue(1, i + 1), CultureInfo.InvariantCulture) ?? "";
                Invalidate();
            }
        }

        /// <summary>Draws the plot at Dx x Dy into the file (as PNG, which Image.FromFile reads whatever the name).</summary>
        public void CreateWMF(string pFile, int Dx, int Dy)
        {
            using (Bitmap picture = new Bitmap(Dx, Dy))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    Draw(g, new Rectangle(0, 0, Dx, Dy));
                picture.Save(pFile, ImageFormat.Png);
            }
        }

        public void EnableContextMenu(bool Enable) { ContextMenuStrip = Enable ? menu : null; }

        /// <summary>The colour (a Windows COLORREF) of the trace in the slot, in drawing order.</summary>
        public int this[int Index]
        {
            get { int color; return colors.TryGetValue(Index, out color) ? color : 0; }
            set { colors[Index] = value; Invalidate(); }
        }

        public string HelpFile { get; set; }

        public int HelpID { get; set; }

        public int ConfigDialogHelpID { get; set; }

        public E_VIEW_STYLE ViewStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(Color.White);
            Rectangle area = Rectangle.FromLTRB(bounds.Left + 65, bounds.Top + 10, bounds.Right - 10, bounds.Bottom - 25);
            g.DrawRectangle(Pens.Gray, area);
            Trace[] shown;
            lock (traces)
                shown = traces.Values.Where(t => t.X.Length > 0).ToArray();
            if (shown.Length == 0)
            {
                g.DrawString("No signal", Font, Brushes.Gray, area.Left + 4, area.Top + 4);
                return;
            }
            double window;
            double xMax = shown.Max(t => t.X.Max());
            double xMin = double.TryParse(settings[1], NumberStyles.Float, CultureInfo.InvariantCulture, out window) && window > 0 ? xMax - window : shown.Min(t => t.X.Min());
            xMax = Math.Max(xMax, xMin + 1e-9);
            double yMax = shown.SelectMany(t => t.Y.Where((y, i) => t.X[i] >= xMin)).DefaultIfEmpty(0).Max();
            yMax = yMax > 0 ? yMax : 1;
            if (Grid)
                using (Pen pen = new Pen(Color.Gainsboro))
                    for (int i = 1; i < 5; i++)
                    {
                        g.DrawLine(pen, area.Left + area.Width * i / 5, area.Top, area.Left + area.Width * i / 5, area.Bottom);
                        g.DrawLine(pen, area.Left, area.Top + area.Height * i / 5, area.Right, area.Top + area.Height * i / 5);
                    }
            g.SetClip(area);
            for (int n = 0; n < shown.Length; n++)
            {
                Trace t = shown[n];
                Color color = ColorTranslator.FromWin32(this[n]);
                PointF[] points = t.X.Select((x, i) => new { x, y = t.Y[i] }).Where(p => p.x >= xMin)
                    .Select(p => new PointF((float)(area.Left + (p.x - xMin) / (xMax - xMin) * area.Width), (float)(area.Bottom - p.y / yMax * area.Height))).ToArray();
                using (Pen pen = new Pen(color))
                    if (points.Length > 1)
                        g.DrawLines(pen, points);
                using (Brush brush = new SolidBrush(color))
                    g.DrawString(t.Title, Font, brush, area.Left + 4, area.Top + 4 + n * Font.Height);
            }
            g.ResetClip();
            g.DrawString(xMin.ToString("F2"), Font, Brushes.Black, area.Left, area.Bottom + 2);
            string right = xMax.ToString("F2");
            g.DrawString(right, Font, Brushes.Black, area.Right - g.MeasureString(right, Font).Width, area.Bottom + 2);
            g.DrawString("min", Font, Brushes.Black, (area.Left + area.Right) / 2, area.Bottom + 2);
            g.DrawString(yMax.ToString("G4"), Font, Brushes.Black, bounds.Left + 2, area.Top);
        }

        #region Members the stand-in does not serve: it takes its signals from the signal buffer

        static NotSupportedException Unserved() { return new NotSupportedException("The stand-in plot takes its signals from the signal buffer."); }

        void IChemDualRealtimePlot.StartInstrumentRun(double MarkerPosition) { throw Unserved(); }
        void IChemDualRealtimePlot.StartNextSignalInjection(string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition) { throw Unserved(); }
        void IChemDualRealtimePlot.SignalOnline(string DeviceName, short ModuleNumber, short SignalId) { throw Unserved(); }
        void IChemDualRealtimePlot.SignalOffline(string DeviceName, short ModuleNumber, short SignalId) { throw Unserved(); }
        void IChemDualRealtimePlot.DefineSignal(string DeviceName, short ModuleNumber, short SignalId, string SignalTitle, string SignalUnit, int SignalType, double YMinOrOffset, double YMaxOrRange, string ButtonText, int EnableButton, int ShowButton, int AutoAddValue, int SignalColor) { throw Unserved(); }
        void IChemDualRealtimePlot.RemoveSignal(string DeviceName, short ModuleNumber, short SignalId) { throw Unserved(); }
        void IChemDualRealtimePlot.AddSignalXYData(string DeviceName, short ModuleNumber, short SignalId, object DataXArray, object DataYArray) { throw Unserved(); }
        void IChemDualRealtimePlot.CorrectXAxis(double AdjustValue) { throw Unserved(); }
        void IChemDualRealtimePlot.StopInstrumentRun() { throw Unserved(); }
        void IChemDualRealtimePlot.SetMaxSignalSelections(string DeviceName, short ModuleNumber, short MaxSignalSelections) { throw Unserved(); }
        void IChemDualRealtimePlot.AddDevice(string DeviceName, short ModuleNumber) { throw Unserved(); }
        void IChemDualRealtimePlot.GiveSignOfLife() { throw Unserved(); }
        void IChemDualRealtimePlot.ClearSignal(string DeviceName, short ModuleNumber, short SignalId) { throw Unserved(); }
        void IChemDualRealtimePlot.CreatePrinterWMF(int hPrintDC, string pFile, int Dx, int Dy) { throw Unserved(); }
        void IChemDualRealtimePlot.UserConfigurationDialog() { throw Unserved(); }
        void IChemDualRealtimePlot.AdjustCurrentSignal() { throw Unserved(); }
        void IChemDualRealtimePlot.ZoomOut() { throw Unserved(); }
        void IChemDualRealtimePlot.SuspendSignals(int Enable) { throw Unserved(); }
        void IChemDualRealtimePlot.ScaleYAxis(E_SCALE_MODE ScaleMode) { throw Unserved(); }
        void IChemDualRealtimePlot.ScaleXAxis(E_SCALE_MODE ScaleMode) { throw Unserved(); }
        void IChemDualRealtimePlot.StartNextSignalInjection2(string DeviceName, short ModuleNumber, short SignalId, double MarkerPosition, string MarkerText) { throw Unserved(); }
        void IChemDualRealtimePlot.SetZoomRange(double XStart, double XEnd, double YPercentStart, double YPercentEnd) { throw Unserved(); }
        void IChemDualRealtimePlot.GetZoomRange(out double XStart, out double XEnd, out double YPercentStart, out double YPercentEnd) { throw Unserved(); }
        void IChemDualRealtimePlot.StartInstrumentRun2(double MarkerPosition, string MarkerText) { throw Unserved(); }
        void IChemDualRealtimePlot.AboutBox() { throw Unserved(); }

        #endregion
    }
}
