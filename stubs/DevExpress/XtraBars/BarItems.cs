// Stand-in for DevExpress XtraBars (not the real library): the kinds of bar items the parts create.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarBaseButtonItem : BarItem
    {
        private bool m_down;

        public int GroupIndex { get; set; }
        public bool AllowAllUp { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public bool CloseSubMenuOnClick { get; set; } = true;
        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>Pressed state of a check-style button; setting it raises DownChanged.</summary>
        public virtual bool Down
        {
            get { return m_down; }
            set
            {
                if (m_down == value) return;
                m_down = value;
                if (value && GroupIndex != 0 && Manager != null)
                {
                    foreach (BarItem other in Manager.Items)
                    {
                        var button = other as BarBaseButtonItem;
                        if (button != null && button != this && button.GroupIndex == GroupIndex) button.Down = false;
                    }
                }
                OnDownChanged();
                Changed();
            }
        }

        public event ItemClickEventHandler DownChanged;

        protected virtual void OnDownChanged() { DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); }

        internal bool IsCheckStyle => ButtonStyle == BarButtonStyle.Check || ButtonStyle == BarButtonStyle.CheckDropDown;

        protected override void OnClick(BarItemLink link)
        {
            if (IsCheckStyle)
            {
                if (!Down) Down = true;
                else if (GroupIndex == 0 || AllowAllUp) Down = false;
            }
        }
    }

    public class BarButtonItem : BarBaseButtonItem
    {
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonItem(BarManager manager, string caption, int imageIndex, BarShortcut shortcut) : this(manager, caption, imageIndex) { ItemShortcut = shortcut; }

        /// <summary>The menu or container dropped down by a DropDown-style button.</summary>
        public IPopupControl DropDownControl { get; set; }
    }

    public class BarLargeButtonItem : BarButtonItem { }

    public class BarCheckItem : BarBaseButtonItem
    {
        public BarCheckItem() { ButtonStyle = BarButtonStyle.Check; }
        public BarCheckItem(BarManager manager, bool check) : this() { manager?.Items.Add(this); Checked = check; }

        public bool Checked { get { return Down; } set { Down = value; } }
        public bool BindableChecked { get { return Down; } set { Down = value; } }
        public DevExpress.XtraBars.BarCheckStyles CheckBoxVisibility { get; set; }
        public event ItemClickEventHandler CheckedChanged;

        protected override void OnDownChanged()
        {
            base.OnDownChanged();
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null));
        }

        protected override void OnClick(BarItemLink link)
        {
            if (GroupIndex != 0 && !AllowAllUp) Down = true;
            else Down = !Down;
        }
    }

    public enum BarCheckStyles { Standard, Radio }

    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public bool ShowImageInToolbar { get; set; }
    }

    public class BarHeaderItem : BarItem { }

    /// <summary>An item that holds other links (a sub-menu).</summary>
    public class BarLinkContainerItem : BarItem
    {
        public BarLinkContainerItem()
        {
            ItemLinks = new BarItemLinkCollection(this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; private set; }
        public LinksInfo LinksPersistInfo { get; private set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public bool ShowMenuCaption { get; set; }
        public string MenuCaption { get; set; }
        public void RemoveLink(BarItemLink link) { ItemLinks.Remove(link); }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { ItemLinks.AddRange(items); }
        public void ClearLinks() { ItemLinks.Clear(); }
    }

    public class BarSubItem : BarLinkContainerItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) { Caption = caption; manager?.Items.Add(this); }
        /// <summary>
        /// Popup is raised when a parent menu builds this sub-menu's entry, not when the sub-menu
        /// opens, unlike DevExpress, which raises it as the sub-menu drops down.
        /// </summary>
        public event EventHandler Popup;
        public event EventHandler CloseUp;
        internal void RaisePopup() { Popup?.Invoke(this, EventArgs.Empty); }
        internal void RaiseCloseUp() { CloseUp?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>A ribbon group of buttons shown side by side.</summary>
    public class BarButtonGroup : BarLinkContainerItem
    {
        public ButtonGroupsLayout ButtonGroupsLayout { get; set; }
    }

    public enum ButtonGroupsLayout { Default, Auto, TwoRows, ThreeRows }

    /// <summary>An item holding an editor of a repository item; its value is EditValue.</summary>
    public class BarEditItem : BarItem
    {
        private object m_editValue;

        public BarEditItem() { }
        public BarEditItem(BarManager manager, RepositoryItem edit) { Edit = edit; manager?.Items.Add(this); }

        /// <summary>
        /// Menus built in this stub show the item as a plain clickable entry rather than hosting
        /// this repository editor, so ShownEditor and HiddenEditor do not fire from them.
        /// DevExpress shows the editor in the bar or menu.
        /// </summary>
        public RepositoryItem Edit { get; set; }
        public int EditWidth { get; set; }
        public int EditHeight { get; set; }
        public bool CanOpenEdit { get; set; } = true;

        public object EditValue
        {
            get { return m_editValue; }
            set
            {
                if (Equals(m_editValue, value)) return;
                m_editValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                Changed();
            }
        }

        public event EventHandler EditValueChanged;
        public event ItemClickEventHandler ShownEditor;
        public event ItemClickEventHandler HiddenEditor;
    }

    /// <summary>An item that lists strings; a click on one raises ListItemClick with its index.</summary>
    public class BarListItem : BarItem
    {
        public BarListItem() { Strings = new BarListStrings(); }
        public BarListStrings Strings { get; private set; }
        public int ItemIndex { get; set; } = -1;
        public bool ShowChecks { get; set; }
        public MenuDrawMode MenuDrawMode { get; set; }
        public event ListItemClickEventHandler ListItemClick;

        public void PerformListItemClick(int index)
        {
            ItemIndex = index;
            ListItemClick?.Invoke(this, new ListItemClickEventArgs(this, index));
        }
    }

    /// <summary>The entries of a list item; the designer adds them as objects.</summary>
    public class BarListStrings : System.Collections.ObjectModel.Collection<string>
    {
        public void AddRange(object[] items) { foreach (var i in items) Add(Convert.ToString(i)); }
    }

    public class BarToolbarsListItem : BarItem { }
    public class SkinBarSubItem : BarSubItem { }
}
