// Stand-in for DevExpress XtraBars.Ribbon (not the real library): ribbon pages, page groups, the status bar, the form and the application menu.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
    {
        private readonly RibbonPage m_page;
        internal RibbonPageGroupCollection(RibbonPage page) { m_page = page; }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
        public RibbonPageGroup this[string text] { get { foreach (var g in this) if (g.Text == text) return g; return null; } }
        public RibbonPageGroup GetGroupByName(string name) { foreach (var g in this) if (g.Name == name) return g; return null; }
        protected override void InsertItem(int index, RibbonPageGroup group) { base.InsertItem(index, group); group.Page = m_page; m_page.Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_page.Changed(); }
        protected override void ClearItems() { base.ClearItems(); m_page.Changed(); }
    }

    public class RibbonPage : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { m_text = text; }

        public RibbonControl Ribbon { get; internal set; }
        public RibbonPageGroupCollection Groups { get; private set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public Image Image { get; set; }
        /// <summary>
        /// KeyTip is stored only. No key tips appear on pressing Alt here, as they do for pages in
        /// DevExpress.
        /// </summary>
        public string KeyTip { get; set; }
        public int MergeOrder { get; set; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
        public string Text { get { return m_text; } set { m_text = value; Changed(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        public int PageIndex => Ribbon == null ? -1 : Ribbon.Pages.IndexOf(this);

        /// <summary>This page's groups followed by those of the merged ribbon's page of the same caption.</summary>
        public List<RibbonPageGroup> MergedGroups
        {
            get
            {
                var groups = new List<RibbonPageGroup>(Groups);
                var merged = Ribbon?.MergedRibbon;
                if (merged != null) foreach (var p in merged.Pages) if (p.Text == Text) groups.AddRange(p.Groups);
                return groups;
            }
        }

        internal void Changed() { Ribbon?.LayoutChanged(); }
    }

    public class RibbonPageGroupItemLinkCollection : BarItemLinkCollection
    {
        internal RibbonPageGroupItemLinkCollection(RibbonPageGroup group) : base(group) { }
    }

    public class RibbonPageGroup : Component
    {
        private string m_text = string.Empty;
        private bool m_visible = true;

        public RibbonPageGroup()
        {
            ItemLinks = new RibbonPageGroupItemLinkCollection(this);
            ItemLinks.CollectionChanged += (s, e) => Changed();
        }
        public RibbonPageGroup(string text) : this() { m_text = text; }

        public RibbonPage Page { get; internal set; }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; private set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool ShowCaptionButton { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public bool AllowMinimize { get; set; } = true;
        /// <summary>
        /// State and AllowMinimize are stored only, and a group is never collapsed in this stub.
        /// DevExpress collapses a group when the ribbon grows too narrow or when State is
        /// Collapsed.
        /// </summary>
        public RibbonPageGroupState State { get; set; }
        public Image Glyph { get; set; }
        public string KeyTip { get; set; }
        public int MergeOrder { get; set; }
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
        public string Text { get { return m_text; } set { m_text = value; Changed(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; Changed(); } }
        public RibbonControl Ribbon => Page?.Ribbon;

        public event RibbonPageGroupEventHandler CaptionButtonClick;
        internal void RaiseCaptionButtonClick() { CaptionButtonClick?.Invoke(this, new RibbonPageGroupEventArgs(this)); }

        internal void Changed() { Page?.Changed(); }
    }

    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);

    public class RibbonPageGroupEventArgs : EventArgs
    {
        public RibbonPageGroupEventArgs(RibbonPageGroup group) { PageGroup = group; }
        public RibbonPageGroup PageGroup { get; private set; }
    }

    /// <summary>A status bar of item links at the bottom of a ribbon form; can show a merged child's links.</summary>
    public class RibbonStatusBar : Control
    {
        private readonly FlowLayoutPanel m_flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
        private readonly List<KeyValuePair<BarItem, EventHandler>> m_bindings = new List<KeyValuePair<BarItem, EventHandler>>();
        private RibbonStatusBar m_merged;

        public RibbonStatusBar()
        {
            Dock = DockStyle.Bottom;
            Height = 24;
            Controls.Add(m_flow);
            ItemLinks = new BarItemLinkCollection(this);
            ItemLinks.CollectionChanged += (s, e) => Rebuild();
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar MergedStatusBar => m_merged;
        public RibbonStatusBar MergeOwner { get; private set; }
        /// <summary>
        /// ShowSizeGrip is stored only, and this status bar never draws a size grip. The DevExpress
        /// status bar shows one while the property is true.
        /// </summary>
        public bool ShowSizeGrip { get; set; } = true;

        public void MergeStatusBar(RibbonStatusBar statusBar)
        {
            if (m_merged != null) UnMergeStatusBar();
            if (statusBar == null || statusBar == this) return;
            m_merged = statusBar;
            statusBar.MergeOwner = this;
            Rebuild();
        }

        public void UnMergeStatusBar()
        {
            if (m_merged == null) return;
            m_merged.MergeOwner = null;
            m_merged = null;
            Rebuild();
        }

        internal void Rebuild()
        {
            if (MergeOwner != null) { MergeOwner.Rebuild(); return; }
            foreach (var b in m_bindings) b.Key.StateChanged -= b.Value;
            m_bindings.Clear();
            foreach (var c in m_flow.Controls.Cast<Control>().ToList()) c.Dispose();
            m_flow.Controls.Clear();
            var links = new List<BarItemLink>(ItemLinks);
            if (m_merged != null) links.AddRange(m_merged.ItemLinks);
            foreach (var link in links)
            {
                var item = link.Item;
                var control = RibbonItemViews.CreateSmall(link);
                EventHandler refresh = (s, e) => RibbonItemViews.Refresh(control, link);
                item.StateChanged += refresh;
                m_bindings.Add(new KeyValuePair<BarItem, EventHandler>(item, refresh));
                refresh(item, EventArgs.Empty);
                m_flow.Controls.Add(control);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var b in m_bindings) b.Key.StateChanged -= b.Value;
            base.Dispose(disposing);
        }
    }

    /// <summary>A form with a ribbon on top and a status bar at the bottom; item shortcuts work from anywhere in it.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>
        /// AllowFormGlass, AutoHideRibbon and RibbonVisibility are stored only and change nothing
        /// in this form. In DevExpress they change the form's frame and when the ribbon is shown.
        /// </summary>
        public bool AllowFormGlass { get; set; }
        public bool AutoHideRibbon { get; set; }
        public bool AllowMdiBar { get; set; }
        public RibbonVisibility RibbonVisibility { get; set; }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Ribbon != null && Ribbon.ProcessShortcut(keyData)) return true;
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }

    /// <summary>The menu under the ribbon's application button, with optional right and bottom panes.</summary>
    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }

        public PopupControlContainer RightPaneControlContainer { get; set; }
        public PopupControlContainer BottomPaneControlContainer { get; set; }
        public bool ShowRightPane { get; set; }
        /// <summary>
        /// RightPaneWidth and MinWidth are stored only. The right pane keeps its own Size and the
        /// menu its natural width, whereas DevExpress sizes the application menu by them.
        /// </summary>
        public int RightPaneWidth { get; set; }
        public int MinWidth { get; set; }
        public DevExpress.XtraBars.Ribbon.ApplicationMenuButtonHeight ButtonHeight { get; set; }

        internal override void FillMenu(ContextMenuStrip strip)
        {
            base.FillMenu(strip);
            AddPane(strip, RightPaneControlContainer, ShowRightPane);
            AddPane(strip, BottomPaneControlContainer, true);
        }

        private static void AddPane(ContextMenuStrip strip, PopupControlContainer pane, bool show)
        {
            if (pane == null || !show) return;
            pane.Parent?.Controls.Remove(pane);
            pane.Visible = true;
            strip.Items.Add(new ToolStripSeparator());
            strip.Items.Add(new ToolStripControlHost(pane) { AutoSize = false, Size = pane.Size });
        }
    }

    public enum ApplicationMenuButtonHeight { Default, Small, Large }
}
