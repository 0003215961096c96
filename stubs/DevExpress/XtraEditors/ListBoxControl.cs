// Stand-in for DevExpress (not the real library): list boxes built on the WinForms ListBox and CheckedListBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(GraphicsCache cache, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        {
            Cache = cache;
            Appearance = appearance;
            Bounds = bounds;
            Item = item;
            Index = index;
            State = state;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics => Cache.Graphics;
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public DrawItemState State { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>A list box: its Items (or DataSource), the selection, and owner drawing through DrawItem.</summary>
    public class BaseListBoxControl : BaseControl
    {
        private object dataSource;

        public BaseListBoxControl()
        {
            ListBox = CreateListBox();
            ListBox.Dock = DockStyle.Fill;
            ListBox.IntegralHeight = false;
            ListBox.DrawMode = DrawMode.OwnerDrawFixed;
            ListBox.DrawItem += OnDrawListItem;
            // Rows are high enough for their font from the start, as the editor's are.
            ListBox.ItemHeight = ListBox.Font.Height + 2;
            ListBox.FontChanged += (s, e) => ListBox.ItemHeight = Math.Max(ListBox.ItemHeight, ListBox.Font.Height + 2);
            ListBox.SelectedIndexChanged += (s, e) => { OnSelectedIndexChanged(e); SelectedValueChanged?.Invoke(this, e); };
            // Mono's list scrolls a selection made before it has any height one row past it; once
            // sized it shows the selection again, as the editor does.
            ListBox.SizeChanged += (s, e) => MakeItemVisible(ListBox.SelectedIndex);
            ListBox.Click += (s, e) => OnClick(e);
            ListBox.DoubleClick += (s, e) => OnDoubleClick(e);
            ListBox.MouseDown += (s, e) => OnMouseDown(e);
            ListBox.MouseUp += (s, e) => OnMouseUp(e);
            ListBox.MouseMove += (s, e) => OnMouseMove(e);
            ListBox.KeyDown += (s, e) => OnKeyDown(e);
            Controls.Add(ListBox);
            Items = CreateItems();
            Items.CollectionChanged += (s, e) => FillItems();
            Appearance.Changed += (s, e) => Appearance.ApplyTo(ListBox);
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem;

        protected ListBox ListBox { get; private set; }

        public ListBoxItemCollection Items { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// BorderStyle, HotTrackSelectMode, HotTrackItems, HighlightedItemStyle, AllowHtmlDraw and
        /// IncrementalSearch are only stored in this stub and nothing here reads them, so rows are
        /// not hot-tracked and HTML tags in item text are not rendered; DevExpress uses each of
        /// them in how the list draws or answers the user.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
        public bool HotTrackItems { get; set; }
        public HighlightStyle HighlightedItemStyle { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public SortOrder SortOrder { get; set; }
        public bool IncrementalSearch { get; set; }
        public bool MultiColumn { get => ListBox.MultiColumn; set => ListBox.MultiColumn = value; }
        public int ColumnWidth { get => ListBox.ColumnWidth; set => ListBox.ColumnWidth = value; }
        public bool HorizontalScrollbar { get => ListBox.HorizontalScrollbar; set => ListBox.HorizontalScrollbar = value; }
        public int ItemHeight { get => ListBox.ItemHeight; set => ListBox.ItemHeight = value; }
        public int TopIndex { get => ListBox.TopIndex; set => ListBox.TopIndex = value; }
        public SelectionMode SelectionMode { get => ListBox.SelectionMode; set => ListBox.SelectionMode = value; }
        public string DisplayMember { get => ListBox.DisplayMember; set => ListBox.DisplayMember = value; }
        public string ValueMember { get => ListBox.ValueMember; set => ListBox.ValueMember = value; }
        public int ItemCount => ListBox.Items.Count;
        public int SelectedIndex { get => ListBox.SelectedIndex; set => ListBox.SelectedIndex = value < ListBox.Items.Count ? value : -1; }
        public IList SelectedIndices => ListBox.SelectedIndices;
        public IList SelectedItems => ListBox.SelectedItems;

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                ListBox.DataSource = value;
                if (value == null)
                {
                    FillItems();
                }
            }
        }

        public object SelectedItem
        {
            get { return ListBox.SelectedItem; }
            set { int index = IndexOfItem(value); if (index >= 0 || value == null) ListBox.SelectedIndex = index; }
        }

        public object SelectedValue
        {
            get { return SelectedIndex >= 0 ? GetItemValue(SelectedIndex) : null; }
            set { SelectedIndex = FindItemByValue(value); }
        }

        public object GetItem(int index) => index >= 0 && index < ListBox.Items.Count ? ListBox.Items[index] : null;

        /// <summary>The value of an item: its ValueMember field, its Value (for list box items), or the item.</summary>
        public object GetItemValue(int index)
        {
            object item = GetItem(index);
            if (item != null && !string.IsNullOrEmpty(ValueMember))
            {
                var property = TypeDescriptor.GetProperties(item).Find(ValueMember, true);
                if (property != null)
                {
                    return property.GetValue(item);
                }
            }
            return item is ListBoxItem listItem ? listItem.Value : item;
        }

        public string GetItemText(int index) => index >= 0 && index < ListBox.Items.Count ? ListBox.GetItemText(ListBox.Items[index]) : string.Empty;

        public int FindItemByValue(object value)
        {
            for (int i = 0; i < ItemCount; i++)
            {
                if (Equals(GetItemValue(i), value))
                {
                    return i;
                }
            }
            return -1;
        }

        public int FindString(string text) => ListBox.FindString(text);

        public void MakeItemVisible(int index)
        {
            if (index >= 0 && index < ItemCount && (index < ListBox.TopIndex || index >= ListBox.TopIndex + Math.Max(1, ListBox.ClientSize.Height / Math.Max(1, ListBox.ItemHeight))))
            {
                ListBox.TopIndex = index;
            }
        }
        public int IndexFromPoint(Point point) => ListBox.IndexFromPoint(point);
        public Rectangle GetItemRectangle(int index) => ListBox.GetItemRectangle(index);
        public void SetSelected(int index, bool value) { ListBox.SetSelected(index, value); }
        public void SelectAll() { for (int i = 0; i < ItemCount; i++) ListBox.SetSelected(i, true); }
        public void UnSelectAll() { ListBox.ClearSelected(); }
        public void ClearSelected() { ListBox.ClearSelected(); }
        public void BeginUpdate() { Items.BeginUpdate(); }
        public void EndUpdate() { Items.EndUpdate(); }

        protected virtual ListBox CreateListBox() => new ListBox();
        protected virtual ListBoxItemCollection CreateItems() => new ListBoxItemCollection();

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        protected virtual void FillItems()
        {
            if (dataSource != null)
            {
                return;
            }
            var items = Items.ToArray();
            if (SortOrder != SortOrder.None)
            {
                items = (SortOrder == SortOrder.Ascending ? items.OrderBy(i => i?.ToString()) : items.OrderByDescending(i => i?.ToString())).ToArray();
                // Items keep the shown order, as the editor's do, so an index means one item in both;
                // putting them in order raises this again.
                if (!items.SequenceEqual(Items))
                {
                    Items.BeginUpdate();
                    Items.Clear();
                    Items.AddRange(items);
                    Items.EndUpdate();
                    return;
                }
            }
            object selected = ListBox.SelectedItem;
            ListBox.BeginUpdate();
            ListBox.Items.Clear();
            ListBox.Items.AddRange(items);
            ListBox.EndUpdate();
            if (selected != null)
            {
                ListBox.SelectedIndex = IndexOfItem(selected);
            }
        }

        private int IndexOfItem(object item)
        {
            for (int i = 0; i < ListBox.Items.Count; i++)
            {
                if (Equals(ListBox.Items[i], item) || ListBox.Items[i] is ListBoxItem listItem && Equals(listItem.Value, item))
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnDrawListItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= ListBox.Items.Count)
            {
                return;
            }
            var appearance = new AppearanceObject();
            appearance.Assign(Appearance);
            bool selected = (e.State & DrawItemState.Selected) != 0;
            appearance.BackColor = selected ? SystemColors.Highlight : e.BackColor;
            appearance.ForeColor = selected ? SystemColors.HighlightText : e.ForeColor;
            appearance.Font = e.Font;
            var args = new ListBoxDrawItemEventArgs(new GraphicsCache(e.Graphics), appearance, e.Bounds, ListBox.Items[e.Index], e.Index, e.State);
            DrawItem?.Invoke(this, args);
            if (!args.Handled)
            {
                DrawDefaultItem(e, args);
            }
        }

        protected virtual void DrawDefaultItem(DrawItemEventArgs e, ListBoxDrawItemEventArgs args)
        {
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, GetItemText(e.Index), e.Font, e.Bounds, args.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }
    }

    public class ListBoxControl : BaseListBoxControl
    {
    }

    /// <summary>A list box whose items carry an image index into ImageList.</summary>
    public class ImageListBoxControl : BaseListBoxControl
    {
        public new ImageListBoxItemCollection Items => (ImageListBoxItemCollection)base.Items;
        public object ImageList { get; set; }
        /// <summary>
        /// ImageIndexMember is never read here: only ImageListBoxItem entries in Items get an
        /// image, while DevExpress takes each bound item's image index from this field of the
        /// DataSource.
        /// </summary>
        public string ImageIndexMember { get; set; }

        protected override ListBoxItemCollection CreateItems() => new ImageListBoxItemCollection();

        protected override void DrawDefaultItem(DrawItemEventArgs e, ListBoxDrawItemEventArgs args)
        {
            e.DrawBackground();
            var bounds = e.Bounds;
            if (ListBox.Items[e.Index] is ImageListBoxItem item && item.ImageIndex >= 0)
            {
                Image image = ImageList is ImageList list && item.ImageIndex < list.Images.Count ? list.Images[item.ImageIndex]
                    : ImageList is ImageCollection collection && item.ImageIndex < collection.Images.Count ? collection.Images[item.ImageIndex] : null;
                if (image != null)
                {
                    e.Graphics.DrawImage(image, bounds.X + 1, bounds.Y + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                    bounds = new Rectangle(bounds.X + image.Width + 4, bounds.Y, bounds.Width - image.Width - 4, bounds.Height);
                }
            }
            TextRenderer.DrawText(e.Graphics, GetItemText(e.Index), e.Font, bounds, args.Appearance.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            e.DrawFocusRectangle();
        }
    }

    public class DXItemCheckEventArgs : EventArgs
    {
        public DXItemCheckEventArgs(int index, CheckState state)
        {
            Index = index;
            State = state;
        }

        public int Index { get; private set; }
        public CheckState State { get; private set; }
    }

    public delegate void ItemCheckEventHandler(object sender, DXItemCheckEventArgs e);

    public class ItemCheckingEventArgs : CancelEventArgs
    {
        public ItemCheckingEventArgs(int index, CheckState newValue, CheckState oldValue)
        {
            Index = index;
            NewValue = newValue;
            OldValue = oldValue;
        }

        public int Index { get; private set; }
        public CheckState NewValue { get; set; }
        public CheckState OldValue { get; private set; }
    }

    public delegate void ItemCheckingEventHandler(object sender, ItemCheckingEventArgs e);

    /// <summary>A list box with a check box per item; the items' CheckState follows the user's clicks.</summary>
    public class CheckedListBoxControl : BaseListBoxControl
    {
        public CheckedListBoxControl()
        {
            var list = (CheckedListBox)ListBox;
            // The WinForms CheckedListBox paints its own rows, so OnDrawListItem is not reached
            // and this control's DrawItem event does not fire for them; DevExpress raises DrawItem
            // for checked list boxes too.
            list.DrawMode = DrawMode.Normal;
            list.ItemCheck += (s, e) =>
            {
                if (filling)
                {
                    return;
                }
                var checking = new ItemCheckingEventArgs(e.Index, e.NewValue, e.CurrentValue);
                ItemChecking?.Invoke(this, checking);
                if (checking.Cancel)
                {
                    e.NewValue = e.CurrentValue;
                    return;
                }
                if (list.Items[e.Index] is CheckedListBoxItem item)
                {
                    item.CheckState = e.NewValue;
                }
                BeginInvokeItemCheck(e.Index, e.NewValue);
            };
        }

        private bool filling;

        public event ItemCheckEventHandler ItemCheck;
        public event ItemCheckingEventHandler ItemChecking;

        public new CheckedListBoxItemCollection Items => (CheckedListBoxItemCollection)base.Items;
        public bool CheckOnClick { get => ((CheckedListBox)ListBox).CheckOnClick; set => ((CheckedListBox)ListBox).CheckOnClick = value; }
        public CheckStyles CheckStyle { get; set; }
        public string CheckMember { get; set; }

        public IList<object> CheckedItems => Enumerable.Range(0, ItemCount).Where(i => GetItemChecked(i)).Select(i => GetItem(i)).ToList();
        public IList<int> CheckedIndices => Enumerable.Range(0, ItemCount).Where(i => GetItemChecked(i)).ToList();

        public bool GetItemChecked(int index) => GetItemCheckState(index) == CheckState.Checked;
        public CheckState GetItemCheckState(int index) => ((CheckedListBox)ListBox).GetItemCheckState(index);
        public void SetItemChecked(int index, bool value) { SetItemCheckState(index, value ? CheckState.Checked : CheckState.Unchecked); }
        public void SetItemCheckState(int index, CheckState state) { ((CheckedListBox)ListBox).SetItemCheckState(index, state); }
        public void CheckAll() { for (int i = 0; i < ItemCount; i++) SetItemChecked(i, true); }
        public void UnCheckAll() { for (int i = 0; i < ItemCount; i++) SetItemChecked(i, false); }
        public void SetItemChecked(object value, bool isChecked) { int i = FindItemByValue(value); if (i >= 0) SetItemChecked(i, isChecked); }

        protected override ListBox CreateListBox() => new RowsCheckedListBox { CheckOnClick = true };

        /// <summary>Mono's checked list keeps rows lower than its font, which cuts an underscore, and takes no other height: rows high enough for their font inside the focus frame.</summary>
        private class RowsCheckedListBox : CheckedListBox { public override int ItemHeight { get => Font.Height + 4; set { } } }
        protected override ListBoxItemCollection CreateItems() => new CheckedListBoxItemCollection();

        protected override void FillItems()
        {
            filling = true;
            try
            {
                base.FillItems();
                var list = (CheckedListBox)ListBox;
                for (int i = 0; i < list.Items.Count; i++)
                {
                    if (list.Items[i] is CheckedListBoxItem item)
                    {
                        list.SetItemCheckState(i, item.CheckState);
                    }
                }
            }
            finally
            {
                filling = false;
            }
        }

        /// <summary>ItemCheck is raised once the new state is in place (WinForms reports it before).</summary>
        private void BeginInvokeItemCheck(int index, CheckState state)
        {
            if (IsHandleCreated)
            {
                BeginInvoke((Action)(() => ItemCheck?.Invoke(this, new DXItemCheckEventArgs(index, state))));
            }
            else
            {
                ItemCheck?.Invoke(this, new DXItemCheckEventArgs(index, state));
            }
        }
    }
}
