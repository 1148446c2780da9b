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

        public ToolsCollection Tools { get; private set; }
        public Ribbon Ribbon { get; } = new Ribbon();
        public int DesignerFlags { get; set; }
        public ContainerControl DockWithinContainer { get; set; }
        public Type DockWithinContainerBaseType { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public void BeginInit() { }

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
                TextBox box = new TextBox { Width = 150 };
                box.Validating += (s, e) =>
                {
                    BeforeToolExitEditModeEventArgs args = new BeforeToolExitEditModeEventArgs(tool);
                    BeforeToolExitEditMode?.Invoke(this, args);
                    e.Cancel = args.Cancel;
                    if (!args.Cancel)
                        ((TextBoxTool)tool).Text = box.Text;
                };
                view = box;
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
                EventHandler show = (s, e) => { view.Text = props.Caption ?? tool.Key; view.Enabled = props.Enabled; view.Visible = props.Visible; };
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
    }
}
