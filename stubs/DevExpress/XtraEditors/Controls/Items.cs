// Stand-in for DevExpress (not the real library): item classes and item collections of the editors.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list that tells its owner when it changes (batched between BeginUpdate and EndUpdate).</summary>
    public class ItemCollectionBase<T> : Collection<T>
    {
        private int updating;
        private bool changed;

        public event EventHandler CollectionChanged;

        public new int Add(T item)
        {
            base.Add(item);
            return Count - 1;
        }

        public void AddRange(T[] items)
        {
            BeginUpdate();
            foreach (var item in items)
            {
                Add(item);
            }
            EndUpdate();
        }

        public void AddRange(IEnumerable<T> items)
        {
            AddRange(items.ToArray());
        }

        public void BeginUpdate() { updating++; }

        public void EndUpdate()
        {
            if (updating > 0 && --updating == 0 && changed)
            {
                OnChanged();
            }
        }

        public T[] ToArray() => Items.ToArray();

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        protected void OnChanged()
        {
            if (updating > 0)
            {
                changed = true;
                return;
            }
            changed = false;
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>The items of a combo box.</summary>
    public class ComboBoxItemCollection : ItemCollectionBase<object>
    {
        public void AddRange(System.Collections.ICollection items)
        {
            base.AddRange(items.Cast<object>().ToArray());
        }
    }

    /// <summary>One choice of a radio group.</summary>
    public class RadioGroupItem
    {
        public RadioGroupItem() : this(null, string.Empty) { }

        public RadioGroupItem(object value, string description) : this(value, description, true) { }

        public RadioGroupItem(object value, string description, bool enabled)
        {
            Value = value;
            Description = description;
            Enabled = enabled;
        }

        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description, enabled)
        {
            Tag = tag;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }

        public override string ToString() => Description;
    }

    public class RadioGroupItemCollection : ItemCollectionBase<RadioGroupItem>
    {
        public int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++)
            {
                if (Equals(this[i].Value, value))
                {
                    return i;
                }
            }
            return -1;
        }

        public RadioGroupItem GetItemByValue(object value)
        {
            int index = GetItemIndexByValue(value);
            return index < 0 ? null : this[index];
        }
    }

    /// <summary>An item of an image combo box: a shown description, a value and an image index.</summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this(string.Empty, null, -1) { }
        public ImageComboBoxItem(object value) : this(value?.ToString(), value, -1) { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
        public ImageComboBoxItem(object value, int imageIndex) : this(value?.ToString(), value, imageIndex) { }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }

        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() => Description;
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public void Add(string description, object value, int imageIndex)
        {
            Add(new ImageComboBoxItem(description, value, imageIndex));
        }

        public ImageComboBoxItem GetItem(object value) => this.OfType<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, value));
    }

    /// <summary>An item of a list box with a value and a description.</summary>
    public class ListBoxItem
    {
        public ListBoxItem() { }

        public ListBoxItem(object value)
        {
            Value = value;
        }

        public ListBoxItem(object value, string description) : this(value)
        {
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public object Tag { get; set; }

        public override string ToString() => Description ?? Value?.ToString() ?? string.Empty;
    }

    public class ListBoxItemCollection : ComboBoxItemCollection
    {
    }

    /// <summary>An item of an image list box.</summary>
    public class ImageListBoxItem : ListBoxItem
    {
        public ImageListBoxItem() { ImageIndex = -1; }
        public ImageListBoxItem(object value) : base(value) { ImageIndex = -1; }
        public ImageListBoxItem(object value, int imageIndex) : base(value) { ImageIndex = imageIndex; }
        public ImageListBoxItem(object value, string description, int imageIndex) : base(value, description) { ImageIndex = imageIndex; }

        public int ImageIndex { get; set; }
    }

    public class ImageListBoxItemCollection : ListBoxItemCollection
    {
        public void Add(object value, int imageIndex)
        {
            Add(new ImageListBoxItem(value, imageIndex));
        }

        public new ImageListBoxItem this[int index] { get { return (ImageListBoxItem)base[index]; } set { base[index] = value; } }

        /// <summary>A value added as it is becomes the Value of a new item.</summary>
        protected override void InsertItem(int index, object item) { base.InsertItem(index, item as ImageListBoxItem ?? new ImageListBoxItem(item)); }
    }

    /// <summary>An item of a checked list box.</summary>
    public class CheckedListBoxItem : ListBoxItem
    {
        public CheckedListBoxItem() { Enabled = true; }
        public CheckedListBoxItem(object value) : base(value) { Enabled = true; }
        public CheckedListBoxItem(object value, bool isChecked) : this(value) { CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, string description) : base(value, description) { Enabled = true; }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : this(value, description) { CheckState = checkState; }
        public CheckedListBoxItem(object value, CheckState checkState) : this(value) { CheckState = checkState; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) : this(value, description, checkState) { Enabled = enabled; }

        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }
    }

    public class CheckedListBoxItemCollection : ListBoxItemCollection
    {
        public new CheckedListBoxItem this[int index] => (CheckedListBoxItem)base[index];

        public void Add(object value, bool isChecked)
        {
            Add(new CheckedListBoxItem(value, isChecked));
        }

        public void Add(object value, string description, CheckState checkState, bool enabled)
        {
            Add(new CheckedListBoxItem(value, description, checkState, enabled));
        }
    }
}
