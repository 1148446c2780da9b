// Stand-in for the third-party docking library's dock manager: docks keyed panes, each hosting a WinForms control,
// at the sides of a host control (one tabbed panel with a splitter a side) or in floating windows; panes close and
// show again; the layout (area, order, closed state, floating bounds of each pane) is saved to and loaded from XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Infragistics.Win.UltraWinDock
{
    public class UltraDockManager : Component, ISupportInitialize
    {
        readonly Dictionary<DockedLocation, Panel> sidePanels = new Dictionary<DockedLocation, Panel>();
        readonly Dictionary<DockableControlPane, Form> floatingForms = new Dictionary<DockableControlPane, Form>();
        DockAreaPane floatingArea;
        int layoutSuspended;
        bool initializing;

        public UltraDockManager(IContainer container)
        {
            if (container != null)
                container.Add(this);
            DockAreas = new DockAreasCollection(this);
            ControlPanes = new DockableControlPanesCollection();
            DefaultPaneSettings = new PaneSettings();
        }

        public event PaneDisplayedEventHandler PaneDisplayed;
        public event PaneHiddenEventHandler PaneHidden;
        public event PaneButtonEventHandler AfterPaneButtonClick;
        public event PropertyChangedEventHandler PropertyChanged;
        public event PanesEventHandler AfterSplitterDrag;
        public event PaneEventHandler AfterDockChange;

        public DockAreasCollection DockAreas { get; private set; }
        public DockableControlPanesCollection ControlPanes { get; private set; }
        public PaneSettings DefaultPaneSettings { get; private set; }
        public Control HostControl { get; set; }
        /// <summary>
        /// AnimationEnabled, the drag and window styles and the Show settings are only stored in
        /// this stub, and nothing here reads them, unlike the dock manager, which draws its panes
        /// and pane buttons by them; this stub draws no pin, close, maximize, minimize or menu
        /// buttons and no unpinned tab areas.
        /// </summary>
        public bool AnimationEnabled { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public WindowStyle WindowStyle { get; set; }
        public bool ShowPinButton { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowMaximizeButton { get; set; }
        public bool ShowMinimizeButton { get; set; }
        public DefaultableBoolean ShowMenuButton { get; set; }
        public DefaultableBoolean ShowUnpinnedTabAreas { get; set; }

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            Arrange();
        }

        public void SuspendLayout() { layoutSuspended++; }

        public void ResumeLayout()
        {
            if (layoutSuspended > 0)
                layoutSuspended--;
            Arrange();
        }

        /// <summary>Writes each control pane's key, dock area, order, closed state and floating bounds.</summary>
        public void SaveAsXML(string fileName) { Layout().Save(fileName); }

        public void SaveAsXML(Stream stream) { Layout().Save(stream); }

        XElement Layout()
        {
            XNamespace a1 = "http://schemas.microsoft.com/clr/nsassem/Infragistics.Win.UltraWinDock/" + GetType().Assembly.GetName().Name;
            XElement root = new XElement("DockLayout", new XAttribute(XNamespace.Xmlns + "a1", a1));
            foreach (DockAreaPane area in DockAreas)
                foreach (DockableControlPane pane in area.Panes.All.OfType<DockableControlPane>())
                {
                    Rectangle b = pane.FloatingBounds;
                    root.Add(new XElement("Pane", new XAttribute("Key", pane.Key), new XAttribute("Location", area.DockedLocation),
                        new XAttribute("Closed", pane.Closed), new XAttribute("Bounds", b.X + "," + b.Y + "," + b.Width + "," + b.Height)));
                }
            return root;
        }

        /// <summary>Places the registered panes named in the file as the file says; other panes stay where they are.</summary>
        public void LoadFromXML(string fileName) { LoadFromXML(XElement.Load(fileName)); }

        public void LoadFromXML(Stream stream) { LoadFromXML(XElement.Load(stream)); }

        void LoadFromXML(XElement root)
        {
            layoutSuspended++;
            try
            {
                foreach (XElement item in root.Elements("Pane"))
                {
                    DockableControlPane pane = ControlPanes[(string)item.Attribute("Key")];
                    DockedLocation location = (DockedLocation)Enum.Parse(typeof(DockedLocation), (string)item.Attribute("Location"));
                    DockAreaPane area = DockAreas.FirstOrDefault(a => a.DockedLocation == location);
                    if (pane == null || area == null)
                        continue;
                    int[] b = ((string)item.Attribute("Bounds")).Split(',').Select(int.Parse).ToArray();
                    pane.FloatingBounds = new Rectangle(b[0], b[1], b[2], b[3]);
                    area.Panes.Add(pane);
                    pane.Closed = (bool)item.Attribute("Closed");
                }
            }
            finally
            {
                layoutSuspended--;
            }
            Arrange();
        }

        internal DockAreaPane FloatingArea
        {
            get
            {
                if (floatingArea == null)
                {
                    floatingArea = DockAreas.FirstOrDefault(a => a.DockedLocation == DockedLocation.Floating);
                    if (floatingArea == null)
                        DockAreas.AddRange(new[] { floatingArea = new DockAreaPane(DockedLocation.Floating) });
                }
                return floatingArea;
            }
        }

        internal void OnPanePlaced(DockablePaneBase pane)
        {
            DockableControlPane controlPane = pane as DockableControlPane;
            if (controlPane != null)
                ControlPanes.Register(controlPane);
            Arrange();
        }

        internal void OnPaneHidden(DockablePaneBase pane)
        {
            Arrange();
            if (PaneHidden != null)
                PaneHidden(this, new PaneHiddenEventArgs(pane));
        }

        internal void OnPaneDisplayed(DockablePaneBase pane)
        {
            Arrange();
            if (PaneDisplayed != null)
                PaneDisplayed(this, new PaneDisplayedEventArgs(pane));
        }

        internal void OnDockChanged(DockablePaneBase pane)
        {
            Arrange();
            if (AfterDockChange != null)
                AfterDockChange(this, new PaneEventArgs(pane));
        }

        /// <summary>Shows the open panes: a tab a pane in the panel of each side, a window each for floating panes.</summary>
        internal void Arrange()
        {
            if (initializing || layoutSuspended > 0 || HostControl == null)
                return;
            HostControl.SuspendLayout();
            try
            {
                List<Panel> shown = new List<Panel>();
                foreach (DockAreaPane area in DockAreas)
                {
                    DockableControlPane[] open = area.Panes.All.OfType<DockableControlPane>().Where(p => !p.Closed && p.Shown && p.Control != null).ToArray();
                    if (area.DockedLocation == DockedLocation.Floating)
                        ArrangeFloating(open);
                    else
                    {
                        Panel panel = SidePanel(area.DockedLocation);
                        TabControl tabs = (TabControl)panel.Controls[0];
                        if (open.Length == 0)
                        {
                            panel.Visible = false;
                            ((Splitter)panel.Tag).Visible = false;
                        }
                        // The tab pages of panes no longer open go, one by one (the tab control keeps its selection
                        // in range that way); the open panes keep their page or get a new one, in the area's order.
                        foreach (TabPage page in tabs.TabPages.Cast<TabPage>().Where(p => !open.Any(o => o.Key == p.Name)).ToArray())
                            tabs.TabPages.Remove(page);
                        for (int i = 0; i < open.Length; i++)
                        {
                            DockableControlPane pane = open[i];
                            TabPage page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Name == pane.Key);
                            if (page != null && tabs.TabPages.IndexOf(page) != i)
                            {
                                tabs.TabPages.Remove(page);
                                page = null;
                            }
                            if (page == null)
                            {
                                page = new TabPage(pane.Text) { ToolTipText = pane.ToolTipTab, Name = pane.Key };
                                tabs.TabPages.Insert(i, page);
                            }
                            if (pane.Control.Parent != page)
                            {
                                pane.Control.Dock = DockStyle.Fill;
                                page.Controls.Add(pane.Control);
                            }
                        }
                        panel.Visible = open.Length > 0;
                        ((Splitter)panel.Tag).Visible = open.Length > 0;
                        if (open.Length > 0)
                            shown.Add(panel);
                    }
                }
                // One shown side fills the host when the areas are to fill it; the others keep their sides.
                bool fill = LayoutStyle == DockAreaLayoutStyle.FillContainer && shown.Count == 1;
                foreach (KeyValuePair<DockedLocation, Panel> side in sidePanels)
                {
                    side.Value.Dock = fill && shown.Contains(side.Value) ? DockStyle.Fill : SideDock(side.Key);
                    ((Splitter)side.Value.Tag).Visible = side.Value.Visible && side.Value.Dock != DockStyle.Fill;
                }
            }
            finally
            {
                HostControl.ResumeLayout(true);
            }
        }

        Panel SidePanel(DockedLocation location)
        {
            Panel panel;
            if (sidePanels.TryGetValue(location, out panel))
                return panel;
            DockStyle dock = SideDock(location);
            Size size = HostControl.ClientSize;
            panel = new Panel { Dock = dock, Width = Math.Max(200, size.Width / 3), Height = Math.Max(150, size.Height / 3) };
            panel.Controls.Add(new TabControl { Dock = DockStyle.Fill, ShowToolTips = true });
            Splitter splitter = new Splitter { Dock = dock };
            splitter.SplitterMoved += (s, e) =>
            {
                if (AfterSplitterDrag != null)
                    AfterSplitterDrag(this, new PanesEventArgs(DockAreas.Where(a => a.DockedLocation == location).Cast<DockablePaneBase>().ToArray()));
            };
            panel.Tag = splitter;
            HostControl.Controls.Add(panel);
            HostControl.Controls.Add(splitter);
            // Docked after the host's own bars: the panel inside them, its splitter inside the panel.
            panel.BringToFront();
            splitter.BringToFront();
            sidePanels.Add(location, panel);
            return panel;
        }

        static DockStyle SideDock(DockedLocation location)
        {
            switch (location)
            {
                case DockedLocation.DockedLeft: return DockStyle.Left;
                case DockedLocation.DockedTop: return DockStyle.Top;
                case DockedLocation.DockedBottom: return DockStyle.Bottom;
                default: return DockStyle.Right;
            }
        }

        void ArrangeFloating(DockableControlPane[] open)
        {
            foreach (DockableControlPane pane in floatingForms.Keys.Except(open).ToArray())
            {
                floatingForms[pane].Controls.Clear();
                floatingForms[pane].Close();
                floatingForms.Remove(pane);
            }
            foreach (DockableControlPane pane in open.Where(p => !floatingForms.ContainsKey(p)))
            {
                Form form = new Form { Text = pane.Text, StartPosition = FormStartPosition.Manual, ShowInTaskbar = false, Owner = HostControl.FindForm() };
                if (!pane.FloatingBounds.IsEmpty)
                    form.Bounds = pane.FloatingBounds;
                pane.Control.Dock = DockStyle.Fill;
                form.Controls.Add(pane.Control);
                form.FormClosing += (s, e) =>
                {
                    if (e.CloseReason != CloseReason.UserClosing)
                        return;
                    e.Cancel = true;
                    if (AfterPaneButtonClick != null)
                        AfterPaneButtonClick(this, new PaneButtonEventArgs(pane));
                    pane.Close();
                };
                floatingForms.Add(pane, form);
                if (HostControl.Visible)
                    form.Show();
                else
                    HostControl.FindForm().Shown += (s, e) => { if (floatingForms.ContainsKey(pane)) form.Show(); };
            }
        }
    }
}
