// Stand-in for DevExpress XtraBars (not the real library): the bar manager, its dock controls and popup menus on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    /// <summary>Something a drop-down button or context menu can show.</summary>
    public interface IPopupControl
    {
        void ShowPopup(Point screenPoint);
        void HidePopup();
    }

    public class BarManagerItems : Collection<BarItem>
    {
        private readonly BarManager m_manager;
        internal BarManagerItems(BarManager manager) { m_manager = manager; }
        public void AddRange(BarItem[] items) { foreach (var item in items) Add(item); }
        public new int Add(BarItem item) { base.Add(item); return IndexOf(item); }
        public BarButtonItem CreateButton(string caption) { var item = new BarButtonItem { Caption = caption, Id = m_manager.GetNewItemId() }; Add(item); return item; }
        public BarItem this[string name] { get { foreach (var i in this) if (i.Name == name) return i; return null; } }
        protected override void InsertItem(int index, BarItem item)
        {
            if (Contains(item)) return;
            base.InsertItem(index, item);
            item.Manager = m_manager;
            if (item.Id >= m_manager.MaxItemId) m_manager.MaxItemId = item.Id + 1;
        }
    }

    public class BarManagerBars : Collection<Bar>
    {
        public void AddRange(Bar[] bars) { foreach (var bar in bars) Add(bar); }
        public Bar this[string name] { get { foreach (var b in this) if (b.BarName == name) return b; return null; } }
    }

    public class BarDockControls : Collection<BarDockControl>
    {
        private readonly BarManager m_manager;
        internal BarDockControls(BarManager manager) { m_manager = manager; }
        protected override void InsertItem(int index, BarDockControl control) { base.InsertItem(index, control); control.Manager = m_manager; }
    }

    public class BarManagerAppearances
    {
        public DevExpress.Utils.AppearanceObject Bar { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject MainMenu { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject StatusBar { get; } = new DevExpress.Utils.AppearanceObject();
    }

    /// <summary>Holds the items of a form, raises ItemClick for any of them and binds context menus to controls.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private Control m_form;
        private readonly Dictionary<Control, PopupMenu> m_contextMenus = new Dictionary<Control, PopupMenu>();

        public BarManager() { Items = new BarManagerItems(this); Bars = new BarManagerBars(); DockControls = new BarDockControls(this); }
        public BarManager(IContainer container) : this() { container?.Add(this); }

        public BarManagerItems Items { get; private set; }
        public BarManagerBars Bars { get; private set; }
        public BarDockControls DockControls { get; private set; }
        public int MaxItemId { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        /// <summary>
        /// These switches are only stored here, so no customization, bar moving or toolbars popup
        /// happens. In DevExpress they turn those features on.
        /// </summary>
        public bool AllowCustomization { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool DockingEnabled { get; set; }
        public bool ShowFullMenus { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public BarAndDockingController Controller { get; set; }
        public BarManagerAppearances Appearance { get; } = new BarManagerAppearances();
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public Control Form { get { return m_form; } set { m_form = value; } }

        /// <summary>The ribbon this manager belongs to (for a RibbonBarManager).</summary>
        internal virtual DevExpress.XtraBars.Ribbon.RibbonControl Ribbon => null;

        public event ItemClickEventHandler ItemClick;
        public event ItemClickEventHandler ItemPress;
        public event ShortcutItemClickEventHandler ShortcutItemClick;
        public event EventHandler HighlightedLinkChanged;

        internal bool HasClickHandlers => ItemClick != null || ItemPress != null || (Ribbon != null && Ribbon.HasClickHandlers);

        internal void RaiseItemPress(ItemClickEventArgs e) { ItemPress?.Invoke(this, e); }
        internal void RaiseItemClick(ItemClickEventArgs e) { ItemClick?.Invoke(this, e); }

        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// BeginUpdate and EndUpdate are empty in this stub, so changes take effect at once.
        /// DevExpress holds back visual updates between the two calls.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void ForceInitialize() { }
        public void ForceLinkCreate() { }
        public int GetNewItemId() => MaxItemId++;
        public void CloseMenus() { foreach (var item in Items) foreach (var link in item.links) (link.Owner as PopupMenu)?.HidePopup(); }

        /// <summary>Shows <paramref name="menu"/> when <paramref name="control"/> is right-clicked.</summary>
        public void SetPopupContextMenu(Control control, PopupMenu menu)
        {
            if (control == null) return;
            if (m_contextMenus.ContainsKey(control)) control.MouseUp -= ContextMouseUp;
            m_contextMenus.Remove(control);
            if (menu == null) return;
            m_contextMenus[control] = menu;
            control.MouseUp += ContextMouseUp;
        }

        public PopupMenu GetPopupContextMenu(Control control)
        {
            PopupMenu menu;
            return control != null && m_contextMenus.TryGetValue(control, out menu) ? menu : null;
        }

        private void ContextMouseUp(object sender, MouseEventArgs e)
        {
            var control = (Control)sender;
            if (e.Button == MouseButtons.Right) m_contextMenus[control].ShowPopup(control.PointToScreen(e.Location));
        }

        /// <summary>Clicks the item bound to a key, as a toolbar shortcut does.</summary>
        internal bool ProcessShortcut(Keys keys)
        {
            foreach (var item in Items)
            {
                if (item.ItemShortcut != null && item.ItemShortcut.Key == keys && item.Enabled && item.IsShown)
                {
                    var args = new ShortcutItemClickEventArgs(item, item.ItemShortcut);
                    ShortcutItemClick?.Invoke(this, args);
                    if (!args.Cancel) item.PerformClick();
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) foreach (var c in m_contextMenus.Keys) c.MouseUp -= ContextMouseUp;
            m_contextMenus.Clear();
            base.Dispose(disposing);
        }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        public BarAndDockingController() { }
        public BarAndDockingController(IContainer container) { container?.Add(this); }
        public BarManagerProperties PropertiesBar { get; } = new BarManagerProperties();
    }

    public class BarManagerProperties
    {
        public bool AllowLinkLighting { get; set; } = true;
        public bool AllowDisabledItemHint { get; set; }
    }

    /// <summary>A strip of item links (toolbar, main menu or status bar).</summary>
    public class Bar
    {
        public Bar() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public Bar(BarManager manager, string name) : this() { BarName = name; Text = name; manager?.Bars.Add(this); }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public bool Visible { get; set; } = true;
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
    }

    /// <summary>The four strips around a form where bars dock; empty here (the parts dock no bars).</summary>
    [ToolboxItem(false)]
    public class BarDockControl : Panel
    {
        public BarDockControl() { Size = Size.Empty; AutoSize = true; }
        public BarManager Manager { get; set; }
    }

    /// <summary>A context menu of item links, shown as a ContextMenuStrip.</summary>
    public class PopupMenu : Component, IPopupControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private ContextMenuStrip m_strip;

        public PopupMenu() { ItemLinks = new BarItemLinkCollection(this); LinksPersistInfo = new LinksInfo(ItemLinks); }
        public PopupMenu(IContainer container) : this() { container?.Add(this); }
        public PopupMenu(BarManager manager) : this() { Manager = manager; }

        public string Name { get; set; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        /// <summary>
        /// MenuCaption and ShowCaption are only stored, and the ContextMenuStrip built here has no
        /// caption row. DevExpress draws MenuCaption as a header when ShowCaption is set.
        /// </summary>
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }
        public bool Visible => m_strip != null && m_strip.Visible;
        public bool Opened => Visible;

        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }
        public BarItemLink InsertItem(BarItemLink before, BarItem item) => ItemLinks.Insert(before, item);
        public void ClearLinks() { ItemLinks.Clear(); }

        public void ShowPopup(Point screenPoint) { ShowPopup(null, screenPoint); }

        /// <summary>
        /// The manager argument is ignored here and the menu is built from ItemLinks alone.
        /// DevExpress shows the menu through the given manager.
        /// </summary>
        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            var args = new CancelEventArgs();
            BeforePopup?.Invoke(this, args);
            if (args.Cancel) return;
            HidePopup();
            m_strip = new ContextMenuStrip();
            FillMenu(m_strip);
            m_strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            m_strip.Show(screenPoint);
        }

        internal virtual void FillMenu(ContextMenuStrip strip) { BarMenuBuilder.Fill(strip.Items, ItemLinks); }

        public void HidePopup()
        {
            if (m_strip == null) return;
            m_strip.Close();
            // A shown menu holds WinForms' keyboard capture until it is dismissed, which Close does
            // not do; released here, so that the next window's keys don't go to the disposed menu.
            typeof(ToolStrip).GetProperty("KeyboardActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.SetValue(m_strip, false);
            // Panes the menu hosts (the application menu's right and bottom panes) belong to their
            // owners and outlive the menu, so they are taken out before it is disposed.
            foreach (var host in System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<ToolStripControlHost>(m_strip.Items)))
            {
                m_strip.Items.Remove(host);
                host.Control.Parent?.Controls.Remove(host.Control);
            }
            m_strip.Dispose();
            m_strip = null;
        }

        protected override void Dispose(bool disposing) { if (disposing) HidePopup(); base.Dispose(disposing); }
    }

    /// <summary>A panel of controls dropped down under a button.</summary>
    public class PopupControlContainer : Panel, IPopupControl, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }

        private ToolStripDropDown m_dropDown;

        public PopupControlContainer() { Visible = false; base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle; }
        public PopupControlContainer(IContainer container) : this() { container?.Add(this); }

        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        /// <summary>
        /// ShowCloseButton and ShowSizeGrip are only stored, so the drop-down never shows a close
        /// button or size grip. DevExpress adds them to the popup when these are set.
        /// </summary>
        public bool ShowCloseButton { get; set; }
        public bool ShowSizeGrip { get; set; }
        /// <summary>
        /// Only stored: the ToolStripDropDown keeps its default AutoClose, so an outside click
        /// closes it even when this is false. DevExpress leaves the popup open in that case.
        /// </summary>
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
        /// <summary>
        /// This BorderStyle is only stored, and the panel always keeps the FixedSingle border set
        /// in the constructor. DevExpress draws the chosen style.
        /// </summary>
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public event EventHandler Popup;
        public event EventHandler CloseUp;

        public void ShowPopup(Point screenPoint) { ShowPopup(null, screenPoint); }

        public void ShowPopup(BarManager manager, Point screenPoint)
        {
            HidePopup();
            Parent?.Controls.Remove(this);
            Visible = true;
            m_dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            m_dropDown.Items.Add(new ToolStripControlHost(this) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = Size });
            m_dropDown.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            m_dropDown.Show(screenPoint);
        }

        public void HidePopup()
        {
            if (m_dropDown == null) return;
            var dropDown = m_dropDown;
            m_dropDown = null;
            dropDown.Close();
        }
    }

    /// <summary>Turns item links into menu entries whose clicks go through the items.</summary>
    internal static class BarMenuBuilder
    {
        public static void Fill(ToolStripItemCollection target, BarItemLinkCollection links)
        {
            foreach (var link in links)
            {
                var item = link.Item;
                if (!link.CanVisible) continue;
                if (link.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(CreateMenuItem(link));
            }
        }

        public static ToolStripItem CreateMenuItem(BarItemLink link)
        {
            var item = link.Item;
            var menuItem = new ToolStripMenuItem(item.Caption, item.Glyph) { Enabled = item.Enabled, ToolTipText = item.Hint };
            if (item.ItemShortcut != null && item.ItemShortcut.IsExist) menuItem.ShortcutKeyDisplayString = item.ItemShortcut.ToString();
            var button = item as BarBaseButtonItem;
            if (button != null && (button.IsCheckStyle || button is BarCheckItem)) menuItem.Checked = button.Down;
            var container = item as BarLinkContainerItem;
            var list = item as BarListItem;
            var popup = (item as BarButtonItem)?.DropDownControl as PopupMenu;
            if (container != null)
            {
                Fill(menuItem.DropDownItems, container.ItemLinks);
                (container as BarSubItem)?.RaisePopup();
            }
            else if (popup != null)
            {
                Fill(menuItem.DropDownItems, popup.ItemLinks);
            }
            else if (list != null)
            {
                for (int i = 0; i < list.Strings.Count; i++)
                {
                    int index = i;
                    menuItem.DropDownItems.Add(new ToolStripMenuItem(list.Strings[i], null, (s, e) => list.PerformListItemClick(index)) { Checked = list.ShowChecks && list.ItemIndex == i });
                }
            }
            else
            {
                menuItem.Click += (s, e) => item.PerformClick(link);
            }
            return menuItem;
        }
    }
}
