// Stand-in for the third-party UI suite's toolbars manager: holds the tools (by key) and the ribbon, and when its
// initialization ends shows the ribbon in the form's top dock area as WinForms controls: an application menu button,
// one tab a ribbon tab, one group box a visible ribbon group, a button, check button, drop-down button, text box or
// hosted control a tool. Clicking a tool raises ToolClick with that tool; the drawn tools follow their shared
// properties (caption, enabled, checked).
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        public UltraToolbarsManager() { Tools = new ToolsCollection(this); }

        public UltraToolbarsManager(IContainer container) : this() { container?.Add(this); }

        public event ToolClickEventHandler ToolClick;
        public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode;
        public event ToolEventHandler ToolValueChanged;

        public ToolsCollection Tools { get; private set; }
        public Ribbon Ribbon { get; } = new Ribbon();
        public int DesignerFlags { get; set; }
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int ShowFullMenusDelay { get; set; }
        /// <summary>
        /// UseFlatMode, UseOsThemes and ShowFullMenusDelay are only stored here, while the real
        /// manager styles its toolbars and menus by them.
        /// </summary>
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public void BeginInit() { }

        /// <summary>
        /// The ribbon is built once, here, and only when one of this manager's top dock areas is
        /// among DockWithinContainer's controls. Tabs, groups or tools added later never appear,
        /// and a second EndInit adds a second copy. The real manager redraws the ribbon whenever
        /// its tabs and tools change.
        /// </summary>
        public void EndInit()
        {
            UltraToolbarsDockArea top = DockWithinContainer == null ? null : DockWithinContainer.Controls.OfType<UltraToolbarsDockArea>()
                .FirstOrDefault(a => a.ToolbarsManager == this && a.DockedPosition == DockedPosition.Top);
            if (top != null && Ribbon.Visible)
                ShowRibbon(top);
        }

        /// <summary>Raises ToolClick for a tool the user clicked.</summary>
        protected virtual void OnToolClick(ToolBase tool)
        {
            ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        internal void OnToolValueChanged(ToolBase tool)
        {
            ToolValueChanged?.Invoke(this, new ToolEventArgs(tool));
        }

        void ShowRibbon(UltraToolbarsDockArea area)
        {
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (RibbonTab tab in Ribbon.NonInheritedRibbonTabs)
            {
                TabPage page = new TabPage(tab.Caption) { Tag = tab, Name = tab.Key };
                FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                foreach (RibbonGroup group in tab.Groups.Where(g => g.Visible))
                {
                    FlowLayoutPanel tools = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true };
                    foreach (ToolBase tool in group.Tools)
                        tools.Controls.Add(View(tool));
                    GroupBox box = new GroupBox { Text = group.Caption, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Name = group.Key };
                    box.Controls.Add(tools);
                    groups.Controls.Add(box);
                }
                page.Controls.Add(groups);
                tabs.TabPages.Add(page);
            }
            ToolStrip menuBar = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            ToolStripDropDownButton appMenu = new ToolStripDropDownButton(Ribbon.Caption ?? "Menu") { Name = "ApplicationMenu" };
            foreach (ToolBase tool in Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.Concat(Ribbon.ApplicationMenu.FooterToolbar.NonInheritedTools))
                appMenu.DropDownItems.Add(MenuItem(tool));
            menuBar.Items.Add(appMenu);
            area.Controls.Add(tabs);
            area.Controls.Add(menuBar);
            // The dock area gets a fixed height of 150 pixels here rather than one fitted to the
            // ribbon's contents.
            area.Height = 150;
            tabs.Tag = area.Height;
            Ribbon.View = tabs;
        }

        /// <summary>A placed tool takes on the shared properties of the manager's tool of its key.</summary>
        ToolBase Join(ToolBase tool)
        {
            ToolBase root = Tools.Find(tool.Key);
            if (root != null && root != tool)
                tool.Share(root);
            tool.Manager = this;
            return tool;
        }

        Control View(ToolBase tool)
        {
            Join(tool);
            SharedProps props = tool.SharedProps;
            Control view;
            if (tool is ControlContainerTool)
                view = tool.Control ?? new Label();
            else if (tool is TextBoxTool)
            {
                TextBoxTool root = (TextBoxTool)(Tools.Find(tool.Key) ?? tool);
                TextBox box = new TextBox { Width = 150, Text = root.Text };
                root.ToolValueChanged += (s, e) => box.Text = root.Text;
                box.Validating += (s, e) =>
                {
                    BeforeToolExitEditModeEventArgs args = new BeforeToolExitEditModeEventArgs(tool);
                    BeforeToolExitEditMode?.Invoke(this, args);
                    e.Cancel = args.Cancel;
                    if (!args.Cancel)
                        root.Text = box.Text;
                };
                view = box;
            }
            else if (tool is ComboBoxTool)
            {
                ComboBoxTool root = (ComboBoxTool)(Tools.Find(tool.Key) ?? tool);
                ComboBox list = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
                // the value list is usually given after the ribbon is shown: the items are read when the list opens or the
                // value changes, and the chosen one is shown
                EventHandler fill = (s, e) =>
                {
                    list.Items.Clear();
                    if (root.ValueList != null)
                        foreach (ValueListItem item in root.ValueList.ValueListItems)
                            list.Items.Add(item);
                    list.SelectedItem = list.Items.Cast<ValueListItem>().FirstOrDefault(i => Equals(i.DataValue, root.Value));
                };
                list.DropDown += fill;
                ToolValueChanged += (s, e) => { if (e.Tool == root) fill(s, e); };
                list.SelectionChangeCommitted += (s, e) => root.Value = ((ValueListItem)list.SelectedItem).DataValue;
                view = list;
            }
            else if (tool is StateButtonTool)
            {
                StateButtonTool state = (StateButtonTool)tool;
                CheckBox check = new CheckBox { Appearance = System.Windows.Forms.Appearance.Button, AutoCheck = false, AutoSize = true };
                check.Click += (s, e) => { state.Checked = !state.Checked; OnToolClick(tool); };
                props.Changed += (s, e) => check.Checked = state.Checked;
                check.Checked = state.Checked;
                view = check;
            }
            else
            {
                Button button = new Button { AutoSize = true };
                PopupMenuTool popup = tool as PopupMenuTool;
                if (popup != null)
                {
                    ContextMenuStrip menu = new ContextMenuStrip();
                    foreach (ToolBase item in popup.Tools)
                        menu.Items.Add(MenuItem(item));
                    button.Click += (s, e) => menu.Show(button, 0, button.Height);
                    button.Tag = menu;
                }
                else
                    button.Click += (s, e) => OnToolClick(tool);
                view = button;
            }
            view.Name = tool.Key;
            if (!(tool is ControlContainerTool))
            {
                EventHandler show = (s, e) => { if (!(view is ComboBox || view is TextBox)) view.Text = props.Caption ?? tool.Key; view.Enabled = props.Enabled; view.Visible = props.Visible; };
                props.Changed += show;
                show(null, null);
            }
            return view;
        }

        ToolStripItem MenuItem(ToolBase tool)
        {
            Join(tool);
            SharedProps props = tool.SharedProps;
            ToolStripMenuItem item = new ToolStripMenuItem { Name = tool.Key };
            PopupMenuTool popup = tool as PopupMenuTool;
            if (popup != null)
                foreach (ToolBase child in popup.Tools)
                    item.DropDownItems.Add(MenuItem(child));
            else
                item.Click += (s, e) =>
                {
                    StateButtonTool state = tool as StateButtonTool;
                    if (state != null)
                        state.Checked = !state.Checked;
                    OnToolClick(tool);
                };
            EventHandler show = (s, e) =>
            {
                item.Text = props.Caption ?? tool.Key;
                item.Enabled = props.Enabled;
                item.Visible = props.Visible;
                item.Checked = tool is StateButtonTool && ((StateButtonTool)tool).Checked;
            };
            props.Changed += show;
            show(null, null);
            return item;
        }

        /// <summary>The toolbars (rows of tools) the manager holds.</summary>
        public UltraToolbarsCollection Toolbars { get { return toolbars ?? (toolbars = new UltraToolbarsCollection(this)); } }
        UltraToolbarsCollection toolbars;
        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
        /// <summary>
        /// LockToolbars, ImageTransparentColor, UseLargeImagesOnToolbar, Style and
        /// RuntimeCustomizationOptions are only stored: nothing here locks, styles or resizes by
        /// them.
        /// </summary>
        public bool LockToolbars { get; set; }
        public System.Drawing.Color ImageTransparentColor { get; set; }
        public bool UseLargeImagesOnToolbar { get; set; }
        public ToolbarStyle Style { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }

        /// <summary>Shows a toolbar as a tool strip in the form's top dock area, one button a tool (a click raises ToolClick),
        /// kept in step with the tools placed on it; returns the strip (null without a top dock area).</summary>
        internal ToolStrip ShowToolbar(UltraToolbar toolbar)
        {
            UltraToolbarsDockArea top = DockWithinContainer == null ? null : DockWithinContainer.Controls.OfType<UltraToolbarsDockArea>()
                .FirstOrDefault(a => a.ToolbarsManager == this && a.DockedPosition == DockedPosition.Top);
            if (top == null)
                return null;
            ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Name = toolbar.Key };
            EventHandler fill = (s, e) =>
            {
                strip.Items.Clear();
                foreach (ToolBase tool in toolbar.Tools)
                    strip.Items.Add(ToolButton(tool));
            };
            toolbar.Tools.Added += fill;
            fill(null, null);
            top.Controls.Add(strip);
            return strip;
        }

        ToolStripItem ToolButton(ToolBase tool)
        {
            Join(tool);
            SharedProps props = tool.SharedProps;
            // Every tool on a toolbar becomes a plain button that only raises ToolClick. State
            // buttons therefore do not toggle, and text box or combo box tools show no editor,
            // unlike the real toolbar, which draws each tool as its own kind.
            ToolStripButton button = new ToolStripButton { Name = tool.Key };
            button.Click += (s, e) => OnToolClick(tool);
            EventHandler show = (s, e) => { button.Text = props.Caption ?? tool.Key; button.Enabled = props.Enabled; button.Visible = props.Visible; };
            props.Changed += show;
            show(null, null);
            return button;
        }
    }
}
