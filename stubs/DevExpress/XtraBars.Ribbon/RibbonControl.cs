// Stand-in for DevExpress XtraBars.Ribbon (not the real library): a ribbon of pages, groups and item links on a WinForms TabControl.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.ViewInfo;

namespace DevExpress.XtraBars.Ribbon
{
    [Flags]
    public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, Office2019, OfficeUniversal, TabletOffice }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
    public enum RibbonVisibility { Auto, Visible, Hidden }
    public enum RibbonMergeStyle { Default, Always, OnlyWhenMaximized }

    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

    public class RibbonCustomizationMenuEventArgs : EventArgs
    {
        public RibbonCustomizationMenuEventArgs(RibbonHitInfo hitInfo, PopupMenu menu) { HitInfo = hitInfo; CustomizationMenu = menu; }
        public RibbonHitInfo HitInfo { get; private set; }
        public PopupMenu CustomizationMenu { get; private set; }
        public bool ShowCustomizationMenu { get; set; } = true;
        public BarItemLink Link => HitInfo?.Item;
    }

    /// <summary>The bar manager built into a ribbon: its items and their clicks.</summary>
    public class RibbonBarManager : BarManager
    {
        private readonly RibbonControl m_ribbon;
        internal RibbonBarManager(RibbonControl ribbon) { m_ribbon = ribbon; }
        internal override RibbonControl Ribbon => m_ribbon;
    }

    public class RibbonExpandCollapseItem : BarButtonItem { }

    public class RibbonQuickAccessToolbar
    {
        internal RibbonQuickAccessToolbar(RibbonControl ribbon) { ItemLinks = new BarItemLinkCollection(ribbon); }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public bool ShowCustomizeItem { get; set; } = true;
    }

    public class RibbonPageCollection : Collection<RibbonPage>
    {
        private readonly RibbonControl m_ribbon;
        internal RibbonPageCollection(RibbonControl ribbon) { m_ribbon = ribbon; }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
        public RibbonPage this[string text] { get { foreach (var p in this) if (p.Text == text) return p; return null; } }
        public RibbonPage GetPageByName(string name) { foreach (var p in this) if (p.Name == name) return p; return null; }
        protected override void InsertItem(int index, RibbonPage page) { base.InsertItem(index, page); page.Ribbon = m_ribbon; m_ribbon.LayoutChanged(); }
        protected override void RemoveItem(int index) { this[index].Ribbon = null; base.RemoveItem(index); m_ribbon.LayoutChanged(); }
        protected override void ClearItems() { foreach (var p in this) p.Ribbon = null; base.ClearItems(); m_ribbon.LayoutChanged(); }
    }

    /// <summary>
    /// A ribbon: pages shown as tabs, each page's groups as boxes of buttons that click their items.
    /// A merged child ribbon (MergeRibbon) adds its pages to this one until UnMergeRibbon.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly RibbonBarManager m_manager;
        private readonly TabControl m_tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ToolStrip m_header = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly List<KeyValuePair<BarItem, EventHandler>> m_bindings = new List<KeyValuePair<BarItem, EventHandler>>();
        private readonly Dictionary<TabPage, RibbonPage> m_tabPages = new Dictionary<TabPage, RibbonPage>();
        private RibbonPage m_selectedPage;
        private RibbonControl m_mergedRibbon;
        private int m_initCount;
        private bool m_rebuildPosted, m_building;
        // the height of the header strip, the tabs and the groups: the ribbon sizes itself, as the real one does
        private const int OwnHeight = 150;

        public RibbonControl()
        {
            m_manager = new RibbonBarManager(this);
            Pages = new RibbonPageCollection(this);
            ExpandCollapseItem = new RibbonExpandCollapseItem();
            PageHeaderItemLinks = new BarItemLinkCollection(this);
            Toolbar = new RibbonQuickAccessToolbar(this);
            Dock = DockStyle.Top;
            Height = OwnHeight;
            Controls.Add(m_tabs);
            Controls.Add(m_header);
            m_tabs.SelectedIndexChanged += (s, e) =>
            {
                if (m_building) return;
                RibbonPage page;
                if (m_tabs.SelectedTab != null && m_tabPages.TryGetValue(m_tabs.SelectedTab, out page)) SetSelectedPage(page);
            };
            PageHeaderItemLinks_Changed();
        }

        public RibbonBarManager Manager => m_manager;
        public BarManagerItems Items => m_manager.Items;
        public RibbonPageCollection Pages { get; private set; }
        public RibbonExpandCollapseItem ExpandCollapseItem { get; private set; }
        public BarItemLinkCollection PageHeaderItemLinks { get; private set; }
        public RibbonQuickAccessToolbar Toolbar { get; private set; }
        public BarItemLinkCollection QuickToolbarItemLinks => Toolbar.ItemLinks;
        public int MaxItemId { get { return m_manager.MaxItemId; } set { m_manager.MaxItemId = value; } }
        public RibbonStatusBar StatusBar { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public Image ApplicationIcon { get; set; }
        public string ApplicationButtonText { get; set; }
        public string ApplicationButtonAccessibleName { get; set; }
        public string ApplicationButtonAccessibleDescription { get; set; }
        public string ApplicationCaption { get; set; }
        public string ApplicationDocumentCaption { get; set; }
        /// <summary>
        /// Stored only and never read when Rebuild lays out the tabs and groups, so the ribbon
        /// looks the same for every style; in DevExpress this property changes how the ribbon is
        /// drawn.
        /// </summary>
        public RibbonControlStyle RibbonStyle { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public bool ShowCategoryInCaption { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowPageHeadersInFormCaption { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowMoreCommandsButton { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public bool AllowMdiChildButtons { get; set; }
        public bool AllowTrimPageText { get; set; }
        public DevExpress.Utils.VertAlignment ItemsVertAlign { get; set; }
        public string ApplicationButtonKeyTip { get; set; }
        public int ApplicationButtonAnimationLength { get; set; }
        public bool ShowSearchItem { get; set; }
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AllowCustomization { get; set; }
        public bool Minimized { get; set; }
        public bool AutoSizeItems { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowApplicationButton { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowItemCaptionsInPageHeader { get; set; }
        public DevExpress.Utils.DefaultBoolean ShowItemCaptionsInQAT { get; set; }
        /// <summary>
        /// Stored only and never read here, so hints for ribbon items do not go through this
        /// controller; DevExpress uses it to show the ribbon's item tool tips.
        /// </summary>
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public BarEditItem SearchEditItem { get; } = new BarEditItem();
        public RibbonMergeStyle MdiMergeStyle { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        /// <summary>
        /// Each read builds a new RibbonViewInfo, so bounds worked out by CalcViewInfo on one read
        /// are gone on the next; DevExpress keeps one view info object for the ribbon.
        /// </summary>
        public RibbonViewInfo ViewInfo => new RibbonViewInfo(this);

        /// <summary>The child ribbon merged into this one, or null.</summary>
        public RibbonControl MergedRibbon => m_mergedRibbon;
        /// <summary>The ribbon this one is merged into, or null.</summary>
        public RibbonControl MergeOwner { get; private set; }

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event EventHandler SelectedPageChanged;
        /// <summary>
        /// Nothing in this stub raises this event, so a right click never opens a customization
        /// menu; DevExpress raises it before showing the ribbon's context menu.
        /// </summary>
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        public event EventHandler ApplicationButtonClick;
        public event EventHandler Merge;
        public event EventHandler UnMerge;

        internal bool HasClickHandlers => ItemClick != null || ItemPress != null || (MergeOwner != null && MergeOwner.HasClickHandlers);

        internal void RaiseItemPress(ItemClickEventArgs e)
        {
            ItemPress?.Invoke(this, e);
            // a merged child's presses and clicks also reach the parent ribbon's handlers
            MergeOwner?.RaiseItemPress(e);
        }

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
            MergeOwner?.RaiseItemClick(e);
        }

        public RibbonPage SelectedPage
        {
            get { return m_selectedPage ?? FirstVisiblePage(); }
            set
            {
                SetSelectedPage(value);
                foreach (var entry in m_tabPages)
                {
                    if (entry.Value == value) { m_building = true; m_tabs.SelectedTab = entry.Key; m_building = false; return; }
                }
                LayoutChanged();
            }
        }

        private RibbonPage FirstVisiblePage()
        {
            foreach (var p in AllPages()) if (p.Visible) return p;
            return null;
        }

        private void SetSelectedPage(RibbonPage page)
        {
            if (m_selectedPage == page) return;
            m_selectedPage = page;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>This ribbon's pages followed by those of the merged ribbon.</summary>
        internal IEnumerable<RibbonPage> AllPages()
        {
            foreach (var p in Pages) yield return p;
            if (m_mergedRibbon != null) foreach (var p in m_mergedRibbon.Pages) yield return p;
        }

        /// <summary>Shows the pages of <paramref name="ribbon"/> in this ribbon (pages of equal caption share a tab).</summary>
        public void MergeRibbon(RibbonControl ribbon)
        {
            if (ribbon == m_mergedRibbon) return;
            if (m_mergedRibbon != null) UnMergeRibbon();
            if (ribbon == null || ribbon == this) return;
            m_mergedRibbon = ribbon;
            ribbon.MergeOwner = this;
            var childPage = ribbon.m_selectedPage;
            if (childPage != null && childPage.Visible) m_selectedPage = childPage;
            LayoutChanged();
            Merge?.Invoke(this, EventArgs.Empty);
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UnMergeRibbon()
        {
            if (m_mergedRibbon == null) return;
            if (m_selectedPage != null && m_mergedRibbon.Pages.Contains(m_selectedPage)) m_selectedPage = null;
            m_mergedRibbon.MergeOwner = null;
            m_mergedRibbon = null;
            LayoutChanged();
            UnMerge?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports only the application button, header strip items and the page headers; a point
        /// over a group or a button inside a page gives None. DevExpress also reports page groups
        /// and the items inside them.
        /// </summary>
        public RibbonHitInfo CalcHitInfo(Point point)
        {
            var hit = new RibbonHitInfo();
            var child = GetChildAtPoint(point);
            if (child == m_header)
            {
                var toolItem = m_header.GetItemAt(m_header.PointToClient(PointToScreen(point)));
                if (toolItem != null && toolItem.Tag == (object)this) hit.HitTest = RibbonHitTest.ApplicationButton;
                else if (toolItem?.Tag is BarItemLink) { hit.HitTest = RibbonHitTest.Item; hit.Item = (BarItemLink)toolItem.Tag; }
                else hit.HitTest = RibbonHitTest.PageHeader;
            }
            else if (child == m_tabs) hit.HitTest = RibbonHitTest.PageHeader;
            return hit;
        }

        public void BeginInit() { m_initCount++; }
        public void EndInit() { if (--m_initCount <= 0) { m_initCount = 0; LayoutChanged(); } }
        public void ForceInitialize() { Rebuild(); }
        public void Refresh(bool all) { Rebuild(); }
        public override void Refresh() { Rebuild(); base.Refresh(); }
        /// <summary>
        /// Only sets the flag, and Rebuild never reads it, so the groups stay visible; a minimized
        /// DevExpress ribbon collapses to its page headers.
        /// </summary>
        public void Minimize() { Minimized = true; }
        public void HideApplicationButtonContentControl() { (ApplicationButtonDropDownControl as IPopupControl)?.HidePopup(); }
        public void ShowApplicationButtonContentControl() { ShowApplicationMenu(); }

        public BarItem GetItemById(int id) { foreach (var i in Items) if (i.Id == id) return i; return null; }

        internal void LayoutChanged()
        {
            if (m_initCount > 0) return;
            if (MergeOwner != null) { MergeOwner.LayoutChanged(); return; }
            if (!IsHandleCreated) { Rebuild(); return; }
            if (m_rebuildPosted) return;
            m_rebuildPosted = true;
            BeginInvoke(new MethodInvoker(() => { m_rebuildPosted = false; Rebuild(); }));
        }

        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Rebuild(); }
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) { base.SetBoundsCore(x, y, width, OwnHeight, specified); }

        private void PageHeaderItemLinks_Changed() { PageHeaderItemLinks.CollectionChanged += (s, e) => LayoutChanged(); Toolbar.ItemLinks.CollectionChanged += (s, e) => LayoutChanged(); }

        private void Unbind()
        {
            foreach (var b in m_bindings) b.Key.StateChanged -= b.Value;
            m_bindings.Clear();
        }

        /// <summary>Watches an item and refreshes its control when its state changes.</summary>
        internal void Bind(BarItem item, EventHandler refresh)
        {
            item.StateChanged += refresh;
            m_bindings.Add(new KeyValuePair<BarItem, EventHandler>(item, refresh));
            refresh(item, EventArgs.Empty);
        }

        /// <summary>Rebuilds the tabs and the header strip from pages, groups and links.</summary>
        private void Rebuild()
        {
            if (m_building) return;
            m_building = true;
            SuspendLayout();
            try
            {
                Unbind();
                m_tabPages.Clear();
                foreach (var tab in m_tabs.TabPages.Cast<TabPage>().ToList()) tab.Dispose();
                m_tabs.TabPages.Clear();
                var tabsByText = new Dictionary<string, TabPage>();
                TabPage selected = null;
                foreach (var page in AllPages())
                {
                    if (!page.Visible) continue;
                    TabPage tab;
                    if (!tabsByText.TryGetValue(page.Text ?? string.Empty, out tab))
                    {
                        tab = new TabPage(page.Text) { Tag = page };
                        tab.Controls.Add(new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true });
                        tabsByText[page.Text ?? string.Empty] = tab;
                        m_tabPages[tab] = page;
                        m_tabs.TabPages.Add(tab);
                    }
                    var flow = (FlowLayoutPanel)tab.Controls[0];
                    foreach (var group in page.Groups)
                    {
                        if (group.Visible) flow.Controls.Add(RibbonItemViews.CreateGroupBox(this, group));
                    }
                    if (page == SelectedPage) selected = tab;
                }
                if (selected != null) m_tabs.SelectedTab = selected;
                BuildHeader();
            }
            finally
            {
                ResumeLayout();
                m_building = false;
            }
        }

        private void BuildHeader()
        {
            foreach (var i in m_header.Items.Cast<ToolStripItem>().ToList()) i.Dispose();
            m_header.Items.Clear();
            if (ShowApplicationButton != DevExpress.Utils.DefaultBoolean.False)
            {
                var appButton = new ToolStripButton(string.IsNullOrEmpty(ApplicationButtonText) ? "File" : ApplicationButtonText, ApplicationIcon) { Tag = this };
                appButton.Click += (s, e) => ShowApplicationMenu();
                m_header.Items.Add(appButton);
            }
            foreach (var link in Toolbar.ItemLinks) AddHeaderItem(link, ToolStripItemAlignment.Left);
            foreach (var link in PageHeaderItemLinks) AddHeaderItem(link, ToolStripItemAlignment.Right);
        }

        private void AddHeaderItem(BarItemLink link, ToolStripItemAlignment alignment)
        {
            if (link.Item is RibbonExpandCollapseItem) return;
            var item = link.Item;
            var button = BarMenuBuilder.CreateMenuItem(link);
            var strip = new ToolStripDropDownButton(item.Caption, item.Glyph) { Alignment = alignment, Tag = link, ShowDropDownArrow = false };
            var menu = button as ToolStripMenuItem;
            if (menu != null && menu.DropDownItems.Count > 0)
            {
                var items = new ToolStripItem[menu.DropDownItems.Count];
                menu.DropDownItems.CopyTo(items, 0);
                strip.DropDownItems.AddRange(items);
                strip.ShowDropDownArrow = true;
            }
            else
            {
                strip.Click += (s, e) => item.PerformClick(link);
            }
            m_header.Items.Add(strip);
            Bind(item, (s, e) => { strip.Text = item.Caption; strip.Image = item.Glyph; strip.Enabled = item.Enabled; strip.Visible = link.CanVisible; });
        }

        private void ShowApplicationMenu()
        {
            ApplicationButtonClick?.Invoke(this, EventArgs.Empty);
            var popup = ApplicationButtonDropDownControl as IPopupControl;
            if (popup != null) popup.ShowPopup(m_header.PointToScreen(new Point(0, m_header.Height)));
        }

        /// <summary>Clicks the item (of this or the merged ribbon) bound to a key.</summary>
        internal bool ProcessShortcut(Keys keys)
        {
            if (m_mergedRibbon != null && m_mergedRibbon.ProcessShortcut(keys)) return true;
            return m_manager.ProcessShortcut(keys);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { Unbind(); UnMergeRibbon(); }
            base.Dispose(disposing);
        }
    }
}
