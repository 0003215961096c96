// Stand-in for DevExpress XtraBars (not the real library): bar items, links and their events, built on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarItemPaintStyle { Standard, Caption, CaptionGlyph, CaptionInMenu }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription, Large = LargeImagesText }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);
    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
    public delegate void ShortcutItemClickEventHandler(object sender, ShortcutItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; private set; }
        public BarItemLink Link { get; private set; }
    }

    public class ListItemClickEventArgs : EventArgs
    {
        public ListItemClickEventArgs(BarItem item, int index) { Item = item; Index = index; }
        public BarItem Item { get; private set; }
        public int Index { get; private set; }
    }

    public class ShortcutItemClickEventArgs : CancelEventArgs
    {
        public ShortcutItemClickEventArgs(BarItem item, BarShortcut shortcut) { Item = item; Shortcut = shortcut; }
        public BarItem Item { get; private set; }
        public BarShortcut Shortcut { get; private set; }
    }

    /// <summary>A key combination that clicks an item.</summary>
    public class BarShortcut
    {
        public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Shortcut shortcut) : this((Keys)shortcut) { }
        public Keys Key { get; private set; }
        public bool IsExist => Key != Keys.None;
        public override string ToString() => Key == Keys.None ? string.Empty : new KeysConverter().ConvertToString(Key);
    }

    public class BarItemImageOptions
    {
        private readonly BarItem m_item;
        internal BarItemImageOptions(BarItem item) { m_item = item; }
        public Image Image { get { return m_item.Glyph; } set { m_item.Glyph = value; } }
        public Image LargeImage { get { return m_item.LargeGlyph; } set { m_item.LargeGlyph = value; } }
        /// <summary>
        /// SvgImage is stored only, because views here draw Glyph and LargeGlyph alone. An item
        /// given only an SVG image therefore shows no image, unlike in DevExpress.
        /// </summary>
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowGlyphSkinning { get; set; }
        public int ImageIndex { get { return m_item.ImageIndex; } set { m_item.ImageIndex = value; } }
        public int LargeImageIndex { get { return m_item.LargeImageIndex; } set { m_item.LargeImageIndex = value; } }
    }

    /// <summary>Base of every bar/ribbon command: caption, images, state and the ItemClick event.</summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BarItem : Component
    {
        private string m_caption = string.Empty;
        private bool m_enabled = true;
        private BarItemVisibility m_visibility = BarItemVisibility.Always;
        private Image m_glyph, m_largeGlyph;
        internal readonly List<BarItemLink> links = new List<BarItemLink>();

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
            ItemShortcut = BarShortcut.Empty;
            ImageIndex = LargeImageIndex = -1;
        }

        public BarManager Manager { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string Hint { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Only Hint becomes a tooltip in this stub. A SuperTip, which DevExpress shows as the
        /// item's tooltip, is stored but never shown.
        /// </summary>
        public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        /// <summary>
        /// ImageIndex and LargeImageIndex are stored only, because images come from Glyph and
        /// LargeGlyph alone here. DevExpress instead takes the image at these indexes from the
        /// manager's image collection.
        /// </summary>
        public int ImageIndex { get; set; }
        public int LargeImageIndex { get; set; }
        public BarItemImageOptions ImageOptions { get; private set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        public int Width { get; set; }
        public Font Font => Appearance.Font ?? SystemFonts.MenuFont;
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public string ShortcutKeyDisplayString { get; set; }
        public bool AllowHtmlText { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowGlyphSkinning { get; set; }
        public int MergeOrder { get; set; }
        public BarItemLinkCollection Links => new BarItemLinkCollection(null, links);

        public virtual string Caption { get { return m_caption; } set { m_caption = value ?? string.Empty; Changed(); } }
        public Image Glyph { get { return m_glyph; } set { m_glyph = value; Changed(); } }
        public Image LargeGlyph { get { return m_largeGlyph; } set { m_largeGlyph = value; Changed(); } }
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; Changed(); } }
        public BarItemVisibility Visibility { get { return m_visibility; } set { m_visibility = value; Changed(); } }
        internal bool IsShown => m_visibility == BarItemVisibility.Always || m_visibility == BarItemVisibility.OnlyInRuntime;

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        /// <summary>
        /// ItemDoubleClick is never raised in this stub. DevExpress raises it when the item is
        /// double-clicked.
        /// </summary>
        public event ItemClickEventHandler ItemDoubleClick;

        /// <summary>Raised (inside the stand-in) when a shown state changes, so views refresh.</summary>
        internal event EventHandler StateChanged;

        internal bool HasClickHandlers => ItemClick != null || ItemPress != null || (Manager != null && Manager.HasClickHandlers);

        protected void Changed() { StateChanged?.Invoke(this, EventArgs.Empty); }

        public void PerformClick() { PerformClick(links.Count > 0 ? links[0] : null); }

        /// <summary>
        /// Clicks the item through one of its links: first the item's, its manager's and ribbon's ItemPress (the
        /// press comes before the click, as the mouse goes down before it comes up), then the same ItemClick handlers.
        /// </summary>
        internal virtual void PerformClick(BarItemLink link)
        {
            if (!Enabled) return;
            var args = new ItemClickEventArgs(this, link);
            var manager = Manager;
            var ribbon = manager?.Ribbon;
            ItemPress?.Invoke(this, args);
            manager?.RaiseItemPress(args);
            ribbon?.RaiseItemPress(args);
            OnClick(link);
            ItemClick?.Invoke(this, args);
            if (manager != null) manager.RaiseItemClick(args);
            if (ribbon != null) ribbon.RaiseItemClick(args);
        }

        /// <summary>What the item does itself on a click, before the handlers (toggle, drop down).</summary>
        protected virtual void OnClick(BarItemLink link) { }

        public void ResetSuperTip() { SuperTip = null; }

        public void Refresh() { Changed(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Manager != null) Manager.Items.Remove(this);
            base.Dispose(disposing);
        }
    }

    public class BarItemAppearances
    {
        public DevExpress.Utils.AppearanceObject Normal { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Hovered { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Pressed { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Disabled { get; } = new DevExpress.Utils.AppearanceObject();
    }

    /// <summary>One place an item is shown (a group, menu or sub-menu).</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; private set; }
        internal object Owner { get; set; }
        public bool BeginGroup { get; set; }
        public string Caption { get { return Item.Caption; } set { Item.Caption = value; } }
        public bool Visible { get; set; } = true;
        public object Data { get; set; }
        public int ImageIndex => Item.ImageIndex;
        public BarItemLinkAlignment Alignment { get; set; }
        public Rectangle Bounds { get; internal set; }
        /// <summary>
        /// ScreenBounds returns Bounds unchanged here, with no conversion to screen coordinates as
        /// DevExpress does for this property.
        /// </summary>
        public Rectangle ScreenBounds => Bounds;
        public bool CanVisible => Visible && Item.IsShown;
        /// <summary>
        /// Focus does nothing in this stub. In DevExpress it moves the keyboard focus to the link.
        /// </summary>
        public virtual void Focus() { }
        public void Dispose() { Item.links.Remove(this); }
    }

    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly List<BarItemLink> m_links;
        internal event EventHandler CollectionChanged;

        internal BarItemLinkCollection(object owner, List<BarItemLink> links = null) { Owner = owner; m_links = links ?? new List<BarItemLink>(); }

        public object Owner { get; private set; }
        public int Count => m_links.Count;
        public BarItemLink this[int index] => m_links[index];

        public BarItemLink Add(BarItem item) { return Insert(m_links.Count, item); }
        public BarItemLink Add(BarItem item, bool beginGroup) { var link = Add(item); link.BeginGroup = beginGroup; return link; }

        public BarItemLink Insert(int index, BarItem item)
        {
            var link = new BarItemLink(item) { Owner = Owner };
            item.links.Add(link);
            m_links.Insert(Math.Min(index, m_links.Count), link);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
            return link;
        }

        public BarItemLink Insert(BarItemLink before, BarItem item) { int i = m_links.IndexOf(before); return Insert(i < 0 ? m_links.Count : i, item); }

        public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }

        public void Remove(BarItemLink link)
        {
            if (link == null) return;
            link.Item.links.Remove(link);
            m_links.Remove(link);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(BarItem item) { Remove(m_links.Find(l => l.Item == item)); }
        public void RemoveAt(int index) { Remove(m_links[index]); }
        public int IndexOf(BarItemLink link) => m_links.IndexOf(link);
        public bool Contains(BarItem item) => m_links.Exists(l => l.Item == item);

        public void Clear()
        {
            foreach (var link in m_links) link.Item.links.Remove(link);
            m_links.Clear();
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<BarItemLink> GetEnumerator() => ((IEnumerable<BarItemLink>)m_links.ToArray()).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Designer form of a link: an item and whether a separator goes before it.</summary>
    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false) { }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// userDefines is ignored here, so nothing records which link settings were user-defined.
        /// DevExpress's LinkPersistInfo keeps the value.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, bool beginGroup) : this(item, beginGroup) { }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
    }

    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, PaintStyle = 2, Width = 4 }

    /// <summary>The LinksPersistInfo of a menu: each entry added becomes a link at once.</summary>
    public class LinksInfo : Collection<LinkPersistInfo>
    {
        private readonly BarItemLinkCollection m_links;
        internal LinksInfo(BarItemLinkCollection links) { m_links = links; }
        public void AddRange(LinkPersistInfo[] infos) { foreach (var info in infos) Add(info); }
        protected override void InsertItem(int index, LinkPersistInfo info)
        {
            base.InsertItem(index, info);
            if (info.Item != null) m_links.Add(info.Item, info.BeginGroup);
        }
        protected override void ClearItems() { base.ClearItems(); m_links.Clear(); }
    }
}
