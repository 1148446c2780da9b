// Stand-in for the titer plate ActiveX control (the CLSID its wrapper, 046, creates): draws a plate or tray of
// NumberOfRows x NumberOfColumns wells with their labels; a click selects a well, a drag selects the wells of a rectangle
// (Ctrl adds to the selection), unless the control is read-only; at the end of a selection it tells its advised sinks
// (OnSelectionStop, OnSelectionStopVoid). getSelectionByStrings returns the selected wells' labels ordered from the start
// corner (setSelectionXYDirection) by rows, by columns or serpentine (SelectionReturnPolicy 0, 1, 2). Labels are a row
// letter and a column number, or (LabelingScheme 3) the well's number counted by columns from the label origin.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using TITERPLATELib;

namespace TITERPLATEOcx
{
    [Guid("c41cd952-c921-11d5-bd42-0090278fb3ce")]
    public partial class TiterPlateControl : Control, ITiterPlateControl, IConnectionPointContainer, IConnectionPoint
    {
        readonly Dictionary<string, object> settings = new Dictionary<string, object>();
        readonly HashSet<Point> selected = new HashSet<Point>();
        readonly Dictionary<int, _ITiterPlateControlEvents> sinks = new Dictionary<int, _ITiterPlateControlEvents>();
        int lastCookie, xDirection = -1, yDirection = -1;
        bool readOnly, redraw = true;
        Point? dragStart;

        public TiterPlateControl()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            settings["DefaultSurfaceColor"] = AxHost.GetOleColorFromColor(Color.Gainsboro);
        }

        T Get<T>(string name) { object value; return settings.TryGetValue(name, out value) ? (T)value : default(T); }

        void Set(string name, object value)
        {
            settings[name] = value;
            if (redraw)
                Invalidate();
        }

        static Exception NotOffered(string name) { return new NotSupportedException("The plate control stand-in does not offer " + name + "."); }

        int Rows { get { return Math.Max((int)Get<short>("NumberOfRows"), 0); } }

        int Columns { get { return Math.Max((int)Get<short>("NumberOfColumns"), 0); } }

        /// <summary>The label of the well at column x, row y (both from the top left).</summary>
        public string Label(int x, int y)
        {
            if (Get<short>("LabelingScheme") != 3)
                return ((char)('A' + y)).ToString() + (x + 1);
            // Numbered by columns from the label origin: 0 top left, 1 top right, 2 bottom left, 3 bottom right.
            short origin = Get<short>("LabelOrigin");
            int column = origin == 1 || origin == 3 ? Columns - 1 - x : x, row = origin >= 2 ? Rows - 1 - y : y;
            return (column * Rows + row + 1).ToString();
        }

        /// <summary>The wells selected now, as (column, row) from the top left.</summary>
        public IEnumerable<Point> Selection { get { return selected; } }

        /// <summary>Selects the wells of the rectangle between two wells (as a drag over them does) and ends the selection.</summary>
        public void SelectWells(Point from, Point to, bool add)
        {
            if (readOnly)
                return;
            if (!add)
                selected.Clear();
            for (int x = Math.Min(from.X, to.X); x <= Math.Max(from.X, to.X); x++)
                for (int y = Math.Min(from.Y, to.Y); y <= Math.Max(from.Y, to.Y); y++)
                    if (x >= 0 && y >= 0 && x < Columns && y < Rows)
                        selected.Add(new Point(x, y));
            Invalidate();
            foreach (_ITiterPlateControlEvents sink in sinks.Values.ToArray())
            {
                sink.OnSelectionStop(-1, null);
                sink.OnSelectionStopVoid();
            }
        }

        public void setSelectionXYDirection(int lXDirection, int lYDirection)
        {
            xDirection = lXDirection;
            yDirection = lYDirection;
        }

        public void clearSelection()
        {
            selected.Clear();
            Invalidate();
        }

        public void getSelectionByStrings(ref object sTRING)
        {
            short policy = Get<short>("SelectionReturnPolicy");
            Func<Point, int> col = p => xDirection == -1 ? p.X : Columns - 1 - p.X, row = p => yDirection == -1 ? p.Y : Rows - 1 - p.Y;
            IEnumerable<Point> ordered;
            if (policy == 1)
                ordered = selected.OrderBy(col).ThenBy(row);
            else if (policy == 2)
                ordered = selected.OrderBy(row).ThenBy(p => row(p) % 2 == 0 ? col(p) : -col(p));
            else
                ordered = selected.OrderBy(row).ThenBy(col);
            sTRING = ordered.Select(p => Label(p.X, p.Y)).ToArray();
        }

        public void setRedrawFlag(int newVal)
        {
            redraw = newVal != 0;
            if (redraw)
                Invalidate();
        }

        public void setReadOnlyMode(int newVal) { readOnly = newVal != 0; }

        Rectangle Well(int x, int y)
        {
            int w = Math.Max(Width / Math.Max(Columns, 1), 1), h = Math.Max(Height / Math.Max(Rows, 1), 1);
            return new Rectangle(x * w, y * h, w - 2, h - 2);
        }

        Point? WellAt(Point location)
        {
            for (int x = 0; x < Columns; x++)
                for (int y = 0; y < Rows; y++)
                    if (Well(x, y).Contains(location))
                        return new Point(x, y);
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragStart = WellAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Point? end = WellAt(e.Location) ?? dragStart;
            if (dragStart.HasValue && end.HasValue)
                SelectWells(dragStart.Value, end.Value, (ModifierKeys & Keys.Control) != 0);
            dragStart = null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var plate = new SolidBrush(GetColor("PlateColor", Color.Gainsboro)))
            using (var font = new Font(FontFamily.GenericSansSerif, 7f))
                for (int x = 0; x < Columns; x++)
                    for (int y = 0; y < Rows; y++)
                    {
                        Rectangle well = Well(x, y);
                        e.Graphics.FillEllipse(selected.Contains(new Point(x, y)) ? SystemBrushes.Highlight : plate, well);
                        e.Graphics.DrawEllipse(Pens.Gray, well);
                        e.Graphics.DrawString(Label(x, y), font, Brushes.Black, well.X + 2, well.Y + 2);
                    }
        }

        Color GetColor(string name, Color fallback)
        {
            object value;
            return settings.TryGetValue(name, out value) ? AxHost.GetColorFromOleColor((uint)value) : fallback;
        }

        #region IConnectionPointContainer, IConnectionPoint (the control's one event interface, _ITiterPlateControlEvents)

        void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_ITiterPlateControlEvents).GUID)
                throw new COMException("No such connection point.", unchecked((int)0x80040200));
            ppCP = this;
        }

        void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }

        void IConnectionPoint.GetConnectionInterface(out Guid pIID) { pIID = typeof(_ITiterPlateControlEvents).GUID; }

        void IConnectionPoint.GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }

        void IConnectionPoint.Advise(object pUnkSink, out int pdwCookie) { sinks.Add(pdwCookie = ++lastCookie, (_ITiterPlateControlEvents)pUnkSink); }

        void IConnectionPoint.Unadvise(int dwCookie) { sinks.Remove(dwCookie); }

        void IConnectionPoint.EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

        #endregion
    }
}
