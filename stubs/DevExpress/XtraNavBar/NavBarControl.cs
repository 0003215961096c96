// Stand-in for DevExpress XtraNavBar (not the real library): an owner-drawn navigation bar of groups and item links on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, SmallIconsText, LargeIconsText, SmallIconsList, LargeIconsList, ControlContainer }
    public enum NavBarImage { Default, Small, Large }
    public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane }
    public enum SkinExplorerBarViewScrollStyle { Default, Buttons, ScrollBar }

    public static class NavBarViewNames
    {
        public const string NavigationPane = "NavigationPane";
        public const string ExplorerBar = "ExplorerBar";
    }

    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public delegate void CustomDrawNavBarElementEventHandler(object sender, CustomDrawNavBarElementEventArgs e);

    public class NavBarLinkEventArgs : EventArgs
    {
        public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; private set; }
    }

    /// <summary>Drawing of one link: handlers may paint first and set Handled to skip the default drawing.</summary>
    public class CustomDrawNavBarElementEventArgs : EventArgs
    {
        public CustomDrawNavBarElementEventArgs(DevExpress.Utils.Drawing.ObjectInfoArgs info, Rectangle bounds, Graphics graphics, NavBarItemLink link)
        {
            ObjectInfo = info; RealBounds = bounds; Graphics = graphics; Link = link;
        }
        public DevExpress.Utils.Drawing.ObjectInfoArgs ObjectInfo { get; private set; }
        public Rectangle RealBounds { get; private set; }
        public Graphics Graphics { get; private set; }
        public NavBarItemLink Link { get; private set; }
        public bool Handled { get; set; }
    }

    public class NavBarHitInfo
    {
        public NavBarGroup Group { get; internal set; }
        public NavBarItemLink Link { get; internal set; }
        public bool InGroupCaption { get; internal set; }
        public bool InLink => Link != null;
        public bool InGroup => Group != null;
    }

    public class NavBarAppearances
    {
        public AppearanceObject Background { get; } = new AppearanceObject();
        public AppearanceObject GroupBackground { get; } = new AppearanceObject();
        public AppearanceObject GroupHeader { get; } = new AppearanceObject();
        public AppearanceObject Item { get; } = new AppearanceObject();
        public AppearanceObject ItemHotTracked { get; } = new AppearanceObject();
        public AppearanceObject ItemPressed { get; } = new AppearanceObject();
    }

    public class OptionsNavPane
    {
        public int ExpandedWidth { get; set; }
        public bool ShowExpandButton { get; set; } = true;
        public bool ShowSplitter { get; set; } = true;
        public bool ShowOverflowPanel { get; set; } = true;
    }

    public class NavBarItem : Component
    {
        private string m_caption = string.Empty;
        private bool m_enabled = true, m_visible = true;

        public NavBarItem() { }
        public NavBarItem(string caption) { m_caption = caption; }

        internal NavBarControl NavBar { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; NavBar?.Invalidate(); } }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; NavBar?.Invalidate(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; NavBar?.LayoutChanged(); } }

        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;

        internal void RaiseLinkClicked(NavBarItemLink link)
        {
            var e = new NavBarLinkEventArgs(link);
            LinkPressed?.Invoke(this, e);
            LinkClicked?.Invoke(this, e);
        }
    }

    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; private set; }
        public NavBarGroup Group { get; internal set; }
        public string Caption => Item.Caption;
        public bool Visible => Item.Visible;
        public bool Enabled => Item.Enabled;
        public NavBarControl NavBar => Group?.NavBar;
        public void PerformClick() { NavBar?.ClickLink(this); }
    }

    public class NavLinkCollection : Collection<NavBarItemLink>
    {
        private readonly NavBarGroup m_group;
        internal NavLinkCollection(NavBarGroup group) { m_group = group; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) Add(l); }
        public NavBarItemLink Add(NavBarItem item) { var link = new NavBarItemLink(item); Add(link); return link; }
        protected override void InsertItem(int index, NavBarItemLink link)
        {
            base.InsertItem(index, link);
            link.Group = m_group;
            m_group.NavBar?.Items.Add(link.Item);
            m_group.NavBar?.LayoutChanged();
        }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_group.NavBar?.LayoutChanged(); }
        protected override void ClearItems() { base.ClearItems(); m_group.NavBar?.LayoutChanged(); }
    }

    public class NavBarGroup : Component
    {
        private string m_caption = string.Empty;
        private bool m_expanded, m_visible = true;

        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { m_caption = caption; }

        public NavBarControl NavBar { get; internal set; }
        public NavLinkCollection ItemLinks { get; private set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavBarImage GroupCaptionUseImage { get; set; }
        public int GroupClientHeight { get; set; } = 100;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceBackground { get; } = new AppearanceObject();
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; NavBar?.Invalidate(); } }
        public bool Visible { get { return m_visible; } set { m_visible = value; NavBar?.LayoutChanged(); } }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value) return;
                m_expanded = value;
                NavBar?.GroupExpandedChanged(this);
            }
        }

        public System.Collections.Generic.IEnumerable<NavBarItemLink> VisibleItemLinks => System.Linq.Enumerable.Where(ItemLinks, l => l.Visible);

        public NavBarItemLink AddItem()
        {
            var item = new NavBarItem();
            return ItemLinks.Add(item);
        }
    }

    public class NavGroupCollection : Collection<NavBarGroup>
    {
        private readonly NavBarControl m_navBar;
        internal NavGroupCollection(NavBarControl navBar) { m_navBar = navBar; }
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        public new NavBarGroup Add(NavBarGroup group) { base.Add(group); return group; }
        public NavBarGroup Add() => Add(new NavBarGroup());
        public NavBarGroup this[string name] { get { foreach (var g in this) if (g.Name == name || g.Caption == name) return g; return null; } }
        protected override void InsertItem(int index, NavBarGroup group)
        {
            base.InsertItem(index, group);
            group.NavBar = m_navBar;
            foreach (var link in group.ItemLinks) m_navBar.Items.Add(link.Item);
            m_navBar.LayoutChanged();
        }
        protected override void RemoveItem(int index) { this[index].NavBar = null; base.RemoveItem(index); m_navBar.LayoutChanged(); }
        protected override void ClearItems()
        {
            foreach (var g in this) { g.NavBar = null; if (g.ControlContainer != null) g.ControlContainer.Visible = false; }
            base.ClearItems();
            m_navBar.SelectedLink = null;
            m_navBar.LayoutChanged();
        }
    }

    public class NavItemCollection : Collection<NavBarItem>
    {
        private readonly NavBarControl m_navBar;
        internal NavItemCollection(NavBarControl navBar) { m_navBar = navBar; }
        public void AddRange(NavBarItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, NavBarItem item) { if (Contains(item)) return; base.InsertItem(index, item); item.NavBar = m_navBar; }
    }

    public class NavBarGroupControlContainer : Panel
    {
        public NavBarGroupControlContainer() { Visible = false; }
    }

    public class NavBarViewCollection : Collection<BaseViewInfoRegistrator>
    {
        public BaseViewInfoRegistrator this[string name] { get { foreach (var v in this) if (v.ViewName == name) return v; return null; } }
    }

    /// <summary>
    /// Groups with a caption bar each; an expanded group shows its item links (or its control container).
    /// A click on a link raises the item's and the bar's LinkClicked and selects it.
    /// </summary>
    public class NavBarControl : ScrollableControl, ISupportInitialize
    {
        private const int CaptionHeight = 26;
        private readonly List<KeyValuePair<Rectangle, object>> m_layout = new List<KeyValuePair<Rectangle, object>>();
        private readonly ToolTip m_toolTip = new ToolTip();
        private NavBarItemLink m_selectedLink, m_hotLink, m_pressedLink;
        private NavBarGroup m_activeGroup;
        private int m_init;

        public NavBarControl()
        {
            Groups = new NavGroupCollection(this);
            Items = new NavItemCollection(this);
            AvailableNavBarViews = new NavBarViewCollection();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);
            AutoScroll = true;
            RegisterAvailableNavBarViews();
        }

        public NavGroupCollection Groups { get; private set; }
        public NavItemCollection Items { get; private set; }
        public NavBarViewCollection AvailableNavBarViews { get; private set; }
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public NavBarViewKind PaintStyleKind { get; set; }
        public BaseViewInfoRegistrator View { get; set; }
        public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
        public bool AllowSelectedLink { get; set; }
        public bool ExplorerBarShowGroupButtons { get; set; } = true;
        public bool NavigationPaneOverflowPanelUseSmallImages { get; set; }
        public Cursor HotTrackedGroupCursor { get; set; }
        public Cursor HotTrackedItemCursor { get; set; }
        public string ContentButtonHint { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);

        public event NavBarLinkEventHandler LinkClicked;
        public event NavBarLinkEventHandler LinkPressed;
        public event NavBarLinkEventHandler SelectedLinkChanged;
        public event EventHandler ActiveGroupChanged;
        public event CustomDrawNavBarElementEventHandler CustomDrawLink;

        public NavBarGroup ActiveGroup
        {
            get { return m_activeGroup; }
            set
            {
                if (m_activeGroup == value) return;
                m_activeGroup = value;
                if (value != null) value.Expanded = true;
                ActiveGroupChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public NavBarItemLink SelectedLink
        {
            get { return m_selectedLink; }
            set
            {
                if (m_selectedLink == value) return;
                m_selectedLink = value;
                SelectedLinkChanged?.Invoke(this, new NavBarLinkEventArgs(value));
                Invalidate();
            }
        }

        protected virtual void RegisterAvailableNavBarViews()
        {
            AvailableNavBarViews.Add(new SkinNavigationPaneViewInfoRegistrator());
            AvailableNavBarViews.Add(new SkinExplorerBarViewInfoRegistrator());
        }

        protected virtual BaseViewInfoRegistrator GetNavigationPaneView(ActiveLookAndFeelStyle activeStyle) => AvailableNavBarViews[NavBarViewNames.NavigationPane];

        public void BeginInit() { m_init++; }
        public void EndInit() { if (--m_init <= 0) { m_init = 0; LayoutChanged(); } }
        public void BeginUpdate() { m_init++; }
        public void EndUpdate() { EndInit(); }

        internal void GroupExpandedChanged(NavBarGroup group)
        {
            if (group.Expanded && PaintStyleKind == NavBarViewKind.NavigationPane && View == null)
            {
                foreach (var g in Groups) if (g != group) g.Expanded = false;
            }
            LayoutChanged();
        }

        /// <summary>Recomputes where captions, links and group containers go.</summary>
        internal void LayoutChanged()
        {
            if (m_init > 0) return;
            m_layout.Clear();
            int y = AutoScrollPosition.Y, width = ClientSize.Width;
            foreach (var group in Groups)
            {
                if (!group.Visible) continue;
                m_layout.Add(new KeyValuePair<Rectangle, object>(new Rectangle(0, y, width, CaptionHeight), group));
                y += CaptionHeight;
                var container = group.ControlContainer;
                if (container != null)
                {
                    if (container.Parent != this) Controls.Add(container);
                    container.Visible = group.Expanded;
                }
                if (!group.Expanded) continue;
                if (group.GroupStyle == NavBarGroupStyle.ControlContainer && container != null)
                {
                    container.Bounds = new Rectangle(0, y, width, group.GroupClientHeight);
                    y += group.GroupClientHeight;
                    continue;
                }
                int linkHeight = LinkHeight(group);
                foreach (var link in group.ItemLinks)
                {
                    if (!link.Visible) continue;
                    m_layout.Add(new KeyValuePair<Rectangle, object>(new Rectangle(0, y, width, linkHeight), link));
                    y += linkHeight;
                }
            }
            AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
            Invalidate();
        }

        private static int LinkHeight(NavBarGroup group)
        {
            return group.GroupStyle == NavBarGroupStyle.LargeIconsText || group.GroupStyle == NavBarGroupStyle.LargeIconsList ? 44 : 26;
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); LayoutChanged(); }
        protected override void OnScroll(ScrollEventArgs se) { base.OnScroll(se); LayoutChanged(); }

        public NavBarHitInfo CalcHitInfo(Point point)
        {
            var hit = new NavBarHitInfo();
            foreach (var entry in m_layout)
            {
                if (!entry.Key.Contains(point)) continue;
                var group = entry.Value as NavBarGroup;
                if (group != null) { hit.Group = group; hit.InGroupCaption = true; }
                else { hit.Link = (NavBarItemLink)entry.Value; hit.Group = hit.Link.Group; }
                break;
            }
            return hit;
        }

        /// <summary>A click on a link: the item's LinkClicked, the bar's LinkClicked, then selection.</summary>
        internal void ClickLink(NavBarItemLink link)
        {
            if (link == null || !link.Enabled) return;
            link.Item.RaiseLinkClicked(link);
            var e = new NavBarLinkEventArgs(link);
            LinkPressed?.Invoke(this, e);
            LinkClicked?.Invoke(this, e);
            if (AllowSelectedLink) SelectedLink = link;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left) { m_pressedLink = CalcHitInfo(e.Location).Link; Invalidate(); }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                var hit = CalcHitInfo(e.Location);
                if (hit.InGroupCaption) hit.Group.Expanded = !hit.Group.Expanded;
                else if (hit.InLink && hit.Link == m_pressedLink) ClickLink(hit.Link);
            }
            m_pressedLink = null;
            base.OnMouseClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var hit = CalcHitInfo(e.Location);
            if (hit.Link != m_hotLink)
            {
                m_hotLink = hit.Link;
                m_toolTip.SetToolTip(this, m_hotLink?.Item.Hint);
                Invalidate();
            }
            Cursor = hit.InGroupCaption && HotTrackedGroupCursor != null ? HotTrackedGroupCursor : hit.InLink && HotTrackedItemCursor != null ? HotTrackedItemCursor : Cursors.Default;
        }

        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); m_hotLink = null; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            foreach (var entry in m_layout)
            {
                var r = entry.Key;
                var group = entry.Value as NavBarGroup;
                if (group != null)
                {
                    using (var brush = new SolidBrush(SystemColors.ControlDark)) g.FillRectangle(brush, r);
                    var image = group.GroupCaptionUseImage == NavBarImage.Large ? group.LargeImage ?? group.SmallImage : group.SmallImage ?? group.LargeImage;
                    int x = 4;
                    if (image != null) { g.DrawImage(image, new Rectangle(x, r.Y + 3, r.Height - 6, r.Height - 6)); x += r.Height; }
                    TextRenderer.DrawText(g, group.Caption, new Font(Font, FontStyle.Bold), new Rectangle(x, r.Y, r.Width - x, r.Height), SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                    continue;
                }
                var link = (NavBarItemLink)entry.Value;
                var state = !link.Enabled ? DevExpress.Utils.Drawing.ObjectState.Disabled
                    : link == m_pressedLink ? DevExpress.Utils.Drawing.ObjectState.Pressed
                    : link == m_hotLink ? DevExpress.Utils.Drawing.ObjectState.Hot
                    : link == m_selectedLink ? DevExpress.Utils.Drawing.ObjectState.Selected : DevExpress.Utils.Drawing.ObjectState.Normal;
                if (link == m_selectedLink) g.FillRectangle(SystemBrushes.GradientInactiveCaption, r);
                var args = new CustomDrawNavBarElementEventArgs(new DevExpress.Utils.Drawing.ObjectInfoArgs { State = state }, r, g, link);
                CustomDrawLink?.Invoke(this, args);
                if (args.Handled) continue;
                bool large = r.Height > 30;
                var img = large ? link.Item.LargeImage ?? link.Item.SmallImage : link.Item.SmallImage ?? link.Item.LargeImage;
                int left = 6;
                if (img != null)
                {
                    int size = large ? 32 : 16;
                    g.DrawImage(img, new Rectangle(left, r.Y + (r.Height - size) / 2, size, size));
                    left += size + 6;
                }
                TextRenderer.DrawText(g, link.Caption, Font, new Rectangle(left, r.Y, r.Width - left, r.Height), link.Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
