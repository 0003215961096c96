// Stand-in for DevExpress (not the real library): a layout control placing each item's control where its Location/Size say.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }

    public class LayoutGroupEventArgs : EventArgs
    {
        public LayoutGroupEventArgs(LayoutGroup group)
        {
            Group = group;
        }

        public LayoutGroup Group { get; private set; }
    }

    public delegate void LayoutGroupEventHandler(object sender, LayoutGroupEventArgs e);

    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }
}

namespace DevExpress.XtraLayout
{
    /// <summary>An item of a layout: a place (Location/Size) and a caption.</summary>
    public class BaseLayoutItem : Component
    {
        private LayoutVisibility visibility;
        private string text;
        private bool textVisible = true;

        public string Name { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Locations TextLocation { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public XtraLayout.Utils.Padding Padding { get; set; } = new XtraLayout.Utils.Padding(2);
        public XtraLayout.Utils.Padding Spacing { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutGroup Parent { get; internal set; }
        public object Tag { get; set; }
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public Rectangle Bounds => new Rectangle(Location, Size);

        public string Text { get => text; set { text = value; Owner?.Arrange(); } }
        public bool TextVisible { get => textVisible; set { textVisible = value; Owner?.Arrange(); } }
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Owner?.Arrange(); } }
        public bool IsHidden => visibility == LayoutVisibility.Never || visibility == LayoutVisibility.OnlyInCustomization;

        internal LayoutControl Owner => Parent?.Owner ?? (this as LayoutControlGroup)?.OwnerControl;

        public void BeginInit() { }
        public void EndInit() { }
    }

    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    /// <summary>An item holding one control.</summary>
    public class LayoutControlItem : BaseLayoutItem, ISupportInitialize
    {
        private Control control;

        public LayoutControlItem() { }

        public LayoutControlItem(LayoutControl layoutControl, Control control)
        {
            Control = control;
            layoutControl.Root.Items.Add(this);
        }

        public Control Control { get => control; set { control = value; Owner?.Arrange(); } }
        public bool ContentVisible { get; set; } = true;
        /// <summary>
        /// This is ignored here, because captions go into a plain Label exactly as written. In
        /// DevExpress, setting it to true makes the caption's HTML-like tags render as formatting.
        /// </summary>
        public bool AllowHtmlStringInCaption { get; set; }
        /// <summary>
        /// The image is never shown here, since only the caption text and the control are placed.
        /// DevExpress draws this image in the item.
        /// </summary>
        public ImageOptions ImageOptions { get; } = new ImageOptions();
    }

    public class ImageOptions
    {
        public Image Image { get; set; }
    }

    /// <summary>Blank space in a layout.</summary>
    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    public class SimpleSeparator : BaseLayoutItem
    {
    }

    /// <summary>
    /// This has no behavior in this stub: nothing draws it or lets it be dragged. In DevExpress the
    /// user drags a splitter to resize the items beside it.
    /// </summary>
    public class SplitterItem : BaseLayoutItem
    {
    }

    /// <summary>
    /// Its Text is never drawn, because caption labels are created only for control items.
    /// DevExpress shows the text of a label item.
    /// </summary>
    public class SimpleLabelItem : BaseLayoutItem
    {
    }

    /// <summary>The items of a group.</summary>
    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutGroup owner;

        internal LayoutItemCollection(LayoutGroup owner)
        {
            this.owner = owner;
        }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.Owner?.Arrange();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.Owner?.Arrange();
        }
    }

    /// <summary>A group of layout items (its items' Locations are inside the group).</summary>
    public class LayoutGroup : BaseLayoutItem
    {
        private bool expanded = true;

        public LayoutGroup()
        {
            Items = new LayoutItemCollection(this);
        }

        public LayoutItemCollection Items { get; private set; }
        public bool GroupBordersVisible { get; set; } = true;
        public bool ExpandButtonVisible { get; set; }
        public bool AllowDrawBackground { get; set; }
        public bool EnableIndentsWithoutBorders { get; set; }
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();

        public bool Expanded
        {
            get { return expanded; }
            set { expanded = value; Owner?.Arrange(); Owner?.RaiseGroupExpandChanged(this); }
        }

        public LayoutControlItem AddItem(string text, Control control)
        {
            var item = new LayoutControlItem { Text = text, Control = control };
            Items.Add(item);
            return item;
        }

        public BaseLayoutItem AddItem(BaseLayoutItem item)
        {
            Items.Add(item);
            return item;
        }

        /// <summary>The size the group's shown items need.</summary>
        public new Size MinSize
        {
            get
            {
                var owner = Owner;
                owner?.Arrange();
                var bounds = owner?.PlacedBounds(this) ?? Items.Where(i => !i.IsHidden).Select(i => i.Bounds).ToList();
                return new Size(bounds.Count == 0 ? 0 : bounds.Max(b => b.Right), bounds.Count == 0 ? 0 : bounds.Max(b => b.Bottom));
            }
        }
    }

    public class LayoutControlGroup : LayoutGroup, ISupportInitialize
    {
        internal LayoutControl OwnerControl { get; set; }

        public LayoutControlGroup AddGroup(string text)
        {
            var group = new LayoutControlGroup { Text = text };
            Items.Add(group);
            return group;
        }
    }

    /// <summary>
    /// This is arranged like an ordinary group, with every item shown at once and no tabs. In
    /// DevExpress a tabbed group holds tab pages and shows one page at a time.
    /// </summary>
    public class TabbedControlGroup : LayoutGroup
    {
    }

    public class OptionsCustomizationForm
    {
        public bool AllowHandleDeleteKey { get; set; }
        public bool EnableUndoManager { get; set; }
        public bool ShowLayoutTreeView { get; set; }
        public bool ShowLoadButton { get; set; }
        public bool ShowRedoButton { get; set; }
        public bool ShowSaveButton { get; set; }
        public bool ShowUndoButton { get; set; }
        public bool ShowPropertyGrid { get; set; }
    }

    public class OptionsView
    {
        public bool UseDefaultDragAndDropRendering { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool EnableIndentsInGroupsWithoutBorders { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
    }

    /// <summary>
    /// Places the controls of its items at the items' Location/Size (caption beside or above the control). Hidden items
    /// (Visibility Never) give up their rows: the items below move up.
    /// </summary>
    public class LayoutControl : Control, ISupportInitialize
    {
        private readonly Dictionary<BaseLayoutItem, Label> captions = new Dictionary<BaseLayoutItem, Label>();
        private readonly Dictionary<BaseLayoutItem, Rectangle> placed = new Dictionary<BaseLayoutItem, Rectangle>();
        private LayoutControlGroup root;
        private int initializing;

        public LayoutControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Root = new LayoutControlGroup();
        }

        public event LayoutGroupEventHandler GroupExpandChanged;

        public UserLookAndFeel LookAndFeel { get; private set; }
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsView OptionsView { get; } = new OptionsView();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowCustomizationMenu { get; set; }
        public IEnumerable<BaseLayoutItem> Items => AllItems(root);

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                if (root != null) root.OwnerControl = null;
                root = value;
                if (root != null) root.OwnerControl = this;
                Arrange();
            }
        }

        public LayoutControlItem AddItem(string text, Control control) => (LayoutControlItem)root.AddItem(text, control);

        public void BeginInit() { initializing++; }

        public void EndInit()
        {
            if (initializing > 0) initializing--;
            Arrange();
        }

        public void BeginUpdate() { BeginInit(); }
        public void EndUpdate() { EndInit(); }

        public LayoutControlItem GetItemByControl(Control control) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);

        internal void RaiseGroupExpandChanged(LayoutGroup group)
        {
            GroupExpandChanged?.Invoke(this, new LayoutGroupEventArgs(group));
        }

        internal List<Rectangle> PlacedBounds(LayoutGroup group)
        {
            return group.Items.Where(placed.ContainsKey).Select(i => placed[i]).ToList();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (!(e.Control is Label label && captions.ContainsValue(label)))
            {
                Arrange();
            }
        }

        /// <summary>Places every item's caption and control.</summary>
        internal void Arrange()
        {
            if (initializing > 0 || root == null)
            {
                return;
            }
            placed.Clear();
            SuspendLayout();
            ArrangeGroup(root, Point.Empty, root.Expanded);
            ResumeLayout();
        }

        /// <summary>
        /// Positions come straight from each item's own Location and Size, so MinSize, MaxSize,
        /// Spacing and SizeConstraintsType have no effect in this stub. DevExpress computes
        /// positions itself from the item tree and the size constraints.
        /// </summary>
        private void ArrangeGroup(LayoutGroup group, Point origin, bool shown)
        {
            var items = group.Items.ToList();
            var hidden = items.Where(i => i.IsHidden || !shown).ToList();
            foreach (var item in items)
            {
                bool visible = shown && !item.IsHidden;
                var bounds = item.Bounds;
                if (visible)
                {
                    int shift = hidden.Where(h => h.Bounds.Bottom <= bounds.Top && !items.Any(o => !o.IsHidden && o != h && o.Bounds.Top < h.Bounds.Bottom && o.Bounds.Bottom > h.Bounds.Top))
                        .Sum(h => h.Bounds.Height);
                    bounds.Offset(0, -shift);
                    placed[item] = bounds;
                }
                bounds.Offset(origin);
                if (item is LayoutGroup inner)
                {
                    // The caption band is a fixed 20 pixels and the border indent a fixed 4
                    // pixels. DevExpress derives these sizes from the skin, the font and the
                    // group's padding.
                    int caption = inner.GroupBordersVisible && inner.TextVisible ? 20 : 0;
                    ArrangeGroup(inner, new Point(bounds.X + (inner.GroupBordersVisible ? 4 : 0), bounds.Y + caption), visible && inner.Expanded);
                }
                else if (item is LayoutControlItem controlItem)
                {
                    PlaceControl(controlItem, bounds, visible);
                }
            }
        }

        private void PlaceControl(LayoutControlItem item, Rectangle bounds, bool visible)
        {
            var inner = new Rectangle(bounds.X + item.Padding.Left, bounds.Y + item.Padding.Top,
                Math.Max(0, bounds.Width - item.Padding.Left - item.Padding.Right), Math.Max(0, bounds.Height - item.Padding.Top - item.Padding.Bottom));
            bool showText = visible && item.TextVisible && !string.IsNullOrEmpty(item.Text);
            if (!captions.TryGetValue(item, out var label) && showText)
            {
                label = new Label { AutoSize = false, AutoEllipsis = true, TextAlign = ContentAlignment.MiddleLeft };
                captions[item] = label;
                Controls.Add(label);
            }
            if (label != null)
            {
                label.Visible = showText;
                label.Text = item.Text;
            }
            if (showText)
            {
                bool top = item.TextLocation == Locations.Top;
                int size = top ? Math.Max(item.TextSize.Height, label.PreferredHeight) : Math.Max(item.TextSize.Width, label.PreferredWidth);
                if (top)
                {
                    label.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, size);
                    inner = new Rectangle(inner.X, inner.Y + size + 2, inner.Width, Math.Max(0, inner.Height - size - 2));
                }
                else
                {
                    label.Bounds = new Rectangle(inner.X, inner.Y, size, inner.Height);
                    int used = size + item.TextToControlDistance;
                    inner = new Rectangle(inner.X + used, inner.Y, Math.Max(0, inner.Width - used), inner.Height);
                }
            }
            var control = item.Control;
            if (control != null)
            {
                if (control.Parent != this)
                {
                    Controls.Add(control);
                }
                control.Visible = visible && item.ContentVisible;
                bool ownHeight = (control is XtraEditors.TextEdit && !(control is XtraEditors.MemoEdit)) || control is XtraEditors.CheckEdit;
                control.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, ownHeight ? Math.Min(inner.Height, control.Height) : inner.Height);
            }
        }

        private static IEnumerable<BaseLayoutItem> AllItems(LayoutGroup group)
        {
            if (group == null)
            {
                yield break;
            }
            foreach (var item in group.Items)
            {
                yield return item;
                if (item is LayoutGroup inner)
                {
                    foreach (var nested in AllItems(inner))
                    {
                        yield return nested;
                    }
                }
            }
        }
    }
}

namespace DevExpress.XtraLayout.Converter
{
    /// <summary>The design-time converter component; does nothing at run time.</summary>
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }

        public LayoutConverter(IContainer container)
        {
            container?.Add(this);
        }
    }
}
