// Stand-in for the native spectrum plot ActiveX control (the renderer behind the evvaNia type library): a window that
// draws the spectrum streams it is handed (through AddSpectrumXYData or a connected signal buffer's spectra), zooms onto
// peaks, writes its picture for reports and raises the line-peak selection event to its advised sinks.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using RTCSpecificationsLib;
using SIGNALBUFFERSERVICELib;

namespace evvaNiaOcx
{
    [Guid("2B80321D-40B3-4C7A-8CFE-5E2771A57141")]
    public class SpectrumPlot : Control, evvaNia._SpectrumPlot, SpectrumControl.IChemSpectrumPlotContainer, SpectrumControl.IChemSpectrumPlotConfig, IConnectionPointContainer, IConnectionPoint
    {
        /// <summary>One stream's live and frozen points, keyed by device and stream ID.</summary>
        class Stream { public string Title; public double[] X = new double[0], Y = new double[0], FrozenX = new double[0], FrozenY = new double[0]; }

        readonly SortedDictionary<Tuple<int, short>, Stream> streams = new SortedDictionary<Tuple<int, short>, Stream>();
        readonly Dictionary<int, evvaNia.__SpectrumPlot> sinks = new Dictionary<int, evvaNia.__SpectrumPlot>();
        SignalBuffer buffer;
        int lastCookie;
        bool enablePlot = true, helpEnabled = true;
        int decimalPrecision = 4;
        double zoomLow = double.NaN, zoomHigh = double.NaN;
        ERTC_XAXIS_MODE xAxisMode;
        ERTC_SPECTRUM_TYPE spectrumType;
        ERTC_STREAM_DATA_TYPE streamType;

        public SpectrumPlot()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        /// <summary>The X range shown: the zoom window, else the range of the data.</summary>
        public double XMin { get { return double.IsNaN(zoomLow) ? AllX().DefaultIfEmpty(0).Min() : zoomLow; } }

        public double XMax { get { return double.IsNaN(zoomHigh) ? AllX().DefaultIfEmpty(1).Max() : zoomHigh; } }

        IEnumerable<double> AllX() { return streams.Values.SelectMany(s => s.X.Concat(s.FrozenX)); }

        #region _SpectrumPlot

        public void NotifyEnableSpectrumPlot() { EnablePlot = true; }

        public evvaNia.CSpectrumStream GetSpectrumStream(ref string szStreamKey) { throw new NotSupportedException("The stand-in plot keeps no stream objects."); }

        public evvaNia.CSpectrumStream GetSpectrumStream1(int lDeviceId, int sStreamId) { throw new NotSupportedException("The stand-in plot keeps no stream objects."); }

        public int GetHWnd() { return Handle.ToInt32(); }

        public int GetHWndContainer() { return Parent == null ? 0 : Parent.Handle.ToInt32(); }

        public void AddSpectrumXYData(int lDeviceId, short sStreamId, object dataXArray, object dataYArray, object notesArray, IRTCPeakList pPeakList, int numRawDataPoints)
        {
            Stream s = GetStream(lDeviceId, sStreamId, null);
            s.X = ToDoubles(dataXArray);
            s.Y = ToDoubles(dataYArray);
            Invalidate();
        }

        public void SetFrozenData(int lDeviceId, short sStreamId, object dataXArray, object dataYArray, object notesArray, IRTCPeakList pPeakList, int numRawDataPoints)
        {
            Stream s = GetStream(lDeviceId, sStreamId, null);
            s.FrozenX = ToDoubles(dataXArray);
            s.FrozenY = ToDoubles(dataYArray);
            Invalidate();
        }

        public void EnableHelpForControl() { helpEnabled = true; }

        public void DisableHelpForControl() { helpEnabled = false; }

        public bool WindowValuesWithinWindowSelection(double dblXLow, double dblXHigh) { return AllX().Any(x => x >= dblXLow && x <= dblXHigh); }

        public void UpdateFilterSelection(int lDeviceId) { Invalidate(); }

        #endregion

        #region IChemSpectrumPlotContainer, IChemSpectrumPlotConfig

        public ERTC_XAXIS_MODE DefaultXAxisMode { get { return xAxisMode; } set { xAxisMode = value; Invalidate(); } }

        public bool EnablePlot { get { return enablePlot; } set { enablePlot = value; Invalidate(); } }

        public int DecimalPrecision { get { return decimalPrecision; } set { decimalPrecision = value; Invalidate(); } }

        public void SetDefaultSpectrumType(ERTC_SPECTRUM_TYPE eSpectrumType, ERTC_STREAM_DATA_TYPE eStreamDataType)
        {
            spectrumType = eSpectrumType;
            streamType = eStreamDataType;
        }

        /// <summary>Shows every signal the buffer holds and follows the points added to it.</summary>
        public void ConnectToSignalBuffer(object pIDispSBS)
        {
            Disconnect();
            buffer = (SignalBuffer)pIDispSBS;
            buffer.OnSignalData += ReadSignal;
            Array deviceIds, signalIds;
            buffer.GetSignalIds(out deviceIds, out signalIds);
            for (int i = 0; i < deviceIds.Length; i++)
                ReadSignal((int)deviceIds.GetValue(i), (short)signalIds.GetValue(i));
        }

        public void Disconnect()
        {
            if (buffer != null)
                buffer.OnSignalData -= ReadSignal;
            buffer = null;
        }

        public void ZoomPeak(int lDeviceId, short sStreamId, double dblXVal, ref ERTC_XAXIS_MODE pEMode, double dblXLow = -1d, double dblXHigh = -1d)
        {
            xAxisMode = pEMode;
            if (dblXLow != -1d && dblXHigh != -1d)
            {
                zoomLow = dblXLow;
                zoomHigh = dblXHigh;
            }
            else
            {
                double half = Math.Max((AllX().DefaultIfEmpty(1).Max() - AllX().DefaultIfEmpty(0).Min()) * 0.025, 0.5);
                zoomLow = dblXVal - half;
                zoomHigh = dblXVal + half;
            }
            Invalidate();
        }

        /// <summary>Draws the plot into both files (PNG) and returns title, technique and details in pvarWindowAnns.</summary>
        public void GetReportInfo(int lPrinterDC, string bstrDisplayMetafile, string bstrPrinterMetafile, ref object pvarWindowAnns, ref object pvarSpectrumAnns, int lXExt = 600, int lYExt = 400)
        {
            using (Bitmap picture = new Bitmap(lXExt, lYExt))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    Draw(g, new Rectangle(0, 0, lXExt, lYExt));
                foreach (string file in new[] { bstrDisplayMetafile, bstrPrinterMetafile }.Where(f => !string.IsNullOrEmpty(f)))
                    picture.Save(file, ImageFormat.Png);
            }
            string[] peaks = streams.Values.SelectMany(s => Peaks(s).Take(3).Select(i => s.X[i].ToString("F" + decimalPrecision))).ToArray();
            pvarWindowAnns = new[] { string.Join(", ", streams.Values.Select(s => s.Title)), spectrumType + " " + streamType,
                "X " + XMin.ToString("F" + decimalPrecision) + " - " + XMax.ToString("F" + decimalPrecision) + "; peaks " + string.Join(", ", peaks) };
            pvarSpectrumAnns = peaks;
        }

        #endregion

        /// <summary>Selects the line peak at dblXVal: the plot zooms onto it and tells its sinks (OnSelectTOFLinePeak).</summary>
        public void SelectPeak(int lDeviceId, short sStreamId, double dblXVal)
        {
            ERTC_XAXIS_MODE mode = xAxisMode;
            ZoomPeak(lDeviceId, sStreamId, dblXVal, ref mode);
            foreach (evvaNia.__SpectrumPlot sink in sinks.Values.ToArray())
            {
                __MIDL___MIDL_itf_RealtimePlugins_0000_0003 eventMode = (__MIDL___MIDL_itf_RealtimePlugins_0000_0003)xAxisMode;
                sink.OnSelectTOFLinePeak(lDeviceId, sStreamId, dblXVal, ref eventMode);
                xAxisMode = (ERTC_XAXIS_MODE)eventMode;
            }
        }

        /// <summary>A click selects the peak nearest to it.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Rectangle area = PlotArea(ClientRectangle);
            double x = XMin + (e.X - area.Left) * (XMax - XMin) / Math.Max(area.Width, 1);
            var nearest = streams.SelectMany(s => Peaks(s.Value).Select(i => new { s.Key, X = s.Value.X[i] })).OrderBy(p => Math.Abs(p.X - x)).FirstOrDefault();
            if (nearest != null)
                SelectPeak(nearest.Key.Item1, nearest.Key.Item2, nearest.X);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(enablePlot ? Color.White : SystemColors.Control);
            Rectangle area = PlotArea(bounds);
            g.DrawRectangle(Pens.Gray, area);
            if (!enablePlot || streams.Count == 0)
            {
                g.DrawString(enablePlot ? "No spectrum" : "Not connected", Font, Brushes.Gray, area.Left + 4, area.Top + 4);
                return;
            }
            double xMin = XMin, xMax = Math.Max(XMax, XMin + 1e-9);
            double yMax = streams.Values.SelectMany(s => s.Y.Where((y, i) => s.X[i] >= xMin && s.X[i] <= xMax)).DefaultIfEmpty(0).Max();
            yMax = yMax > 0 ? yMax : 1;
            Func<double, double, PointF> at = (x, y) => new PointF((float)(area.Left + (x - xMin) / (xMax - xMin) * area.Width), (float)(area.Bottom - y / yMax * area.Height));
            string format = "F" + decimalPrecision;
            Color[] colors = { Color.Blue, Color.Red, Color.Green, Color.Purple };
            int n = 0;
            g.SetClip(area);
            foreach (Stream s in streams.Values)
            {
                DrawLine(g, Pens.LightGray, s.FrozenX, s.FrozenY, at, xMin, xMax);
                using (Pen pen = new Pen(colors[n % colors.Length]))
                    DrawLine(g, pen, s.X, s.Y, at, xMin, xMax);
                foreach (int i in Peaks(s).Where(i => s.X[i] >= xMin && s.X[i] <= xMax).Take(3))
                    g.DrawString(s.X[i].ToString(format), Font, Brushes.Black, at(s.X[i], s.Y[i]).X + 2, Math.Max(at(s.X[i], s.Y[i]).Y - Font.Height, area.Top));
                g.DrawString(s.Title, Font, new SolidBrush(colors[n % colors.Length]), area.Left + 4, area.Top + 4 + n++ * Font.Height);
            }
            g.ResetClip();
            g.DrawString(xMin.ToString(format), Font, Brushes.Black, area.Left, area.Bottom + 2);
            string right = xMax.ToString(format);
            g.DrawString(right, Font, Brushes.Black, area.Right - g.MeasureString(right, Font).Width, area.Bottom + 2);
            g.DrawString(xAxisMode == ERTC_XAXIS_MODE.SCA_X_DISPLAY_MASS ? "m/z" : xAxisMode.ToString(), Font, Brushes.Black, (area.Left + area.Right) / 2, area.Bottom + 2);
            g.DrawString(yMax.ToString("G4"), Font, Brushes.Black, bounds.Left + 2, area.Top);
        }

        static void DrawLine(Graphics g, Pen pen, double[] xs, double[] ys, Func<double, double, PointF> at, double xMin, double xMax)
        {
            PointF[] points = xs.Select((x, i) => new { x, y = ys[i] }).Where(p => p.x >= xMin && p.x <= xMax).Select(p => at(p.x, p.y)).ToArray();
            if (points.Length > 1)
                g.DrawLines(pen, points);
        }

        static Rectangle PlotArea(Rectangle bounds) { return Rectangle.FromLTRB(bounds.Left + 65, bounds.Top + 10, bounds.Right - 10, bounds.Bottom - 25); }

        /// <summary>Indices of the local maxima of a stream, highest first.</summary>
        static IEnumerable<int> Peaks(Stream s)
        {
            return Enumerable.Range(0, s.Y.Length).Where(i => s.Y[i] > 0 && (i == 0 || s.Y[i] >= s.Y[i - 1]) && (i == s.Y.Length - 1 || s.Y[i] > s.Y[i + 1]))
                .OrderByDescending(i => s.Y[i]);
        }

        void ReadSignal(int lDeviceId, short sSignalId)
        {
            if (!buffer.IsSpectrum(lDeviceId, sSignalId))
                return;
            Stream s = GetStream(lDeviceId, sSignalId, buffer.GetDeviceName(lDeviceId));
            buffer.GetSignalXYData(lDeviceId, sSignalId, out s.X, out s.Y);
            Invalidate();
        }

        Stream GetStream(int lDeviceId, short sStreamId, string deviceName)
        {
            Stream s;
            Tuple<int, short> key = Tuple.Create(lDeviceId, sStreamId);
            if (!streams.TryGetValue(key, out s))
                streams.Add(key, s = new Stream());
            if (deviceName != null || s.Title == null)
                s.Title = (deviceName ?? "Device " + lDeviceId) + " (" + sStreamId + ")";
            return s;
        }

        static double[] ToDoubles(object array) { return ((Array)array).Cast<object>().Select(Convert.ToDouble).ToArray(); }

        #region IConnectionPointContainer, IConnectionPoint (the plot's one event interface, __SpectrumPlot)

        void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(evvaNia.__SpectrumPlot).GUID)
                throw new COMException("The plot has no connection point for {" + riid + "}.", unchecked((int)0x80040200));
            ppCP = this;
        }

        /// <summary>
        /// This stub throws here, while the COM contract requires a container to enumerate its
        /// connection points and does not allow E_NOTIMPL. The single point, for __SpectrumPlot,
        /// can be reached only through FindConnectionPoint.
        /// </summary>
        void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }

        void IConnectionPoint.GetConnectionInterface(out Guid pIID) { pIID = typeof(evvaNia.__SpectrumPlot).GUID; }

        void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }

        void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie)
        {
            // The sink is cast directly, so a sink without the __SpectrumPlot interface makes
            // Advise throw a cast exception. The COM connection-point contract answers that case
            // with CONNECT_E_CANNOTCONNECT instead.
            sinks.Add(pdwCookie = ++lastCookie, (evvaNia.__SpectrumPlot)pUnkSink);
        }

        /// <summary>
        /// An unknown cookie is silently ignored here, while the COM contract has Unadvise return
        /// CONNECT_E_NOCONNECTION for it.
        /// </summary>
        void IConnectionPoint.Unadvise(int dwCookie) { sinks.Remove(dwCookie); }

        void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

        #endregion
    }
}
