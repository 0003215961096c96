// Stand-in for DevExpress (not the real library): settings of the check, radio, track bar, progress and picture editors.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string caption = string.Empty;
        private CheckStyles checkStyle;

        public event EventHandler CheckedChanged;
        public event EventHandler CheckStateChanged;
        public event QueryCheckStateByValueEventHandler QueryCheckStateByValue;

        public string Caption { get => caption; set { caption = value; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get => checkStyle; set { checkStyle = value; OnPropertiesChanged(); } }
        public int RadioGroupIndex { get; set; } = -1;
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public object ValueGrayed { get; set; }
        public bool AllowGrayed { get; set; }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public StyleIndeterminate NullStyle { get; set; }
        public Image PictureChecked { get; set; }
        public Image PictureUnchecked { get; set; }
        public Image PictureGrayed { get; set; }
        public bool FullFocusRect { get; set; }
        public bool AutoWidth { get; set; }
        public override string EditorTypeName => "CheckEdit";

        protected override BaseEdit NewEditor() => new CheckEdit();

        /// <summary>The check state a value stands for.</summary>
        public CheckState GetStateByValue(object value)
        {
            // QueryCheckStateByValue handlers are never consulted, so a custom edit value maps to
            // a state only through ValueChecked, ValueUnchecked and the bool rules below.
            // DevExpress raises that event so a handler can supply the check state for such
            // values.
            if (Equals(value, ValueChecked) || (ValueChecked is bool && value is bool b && b))
            {
                return CheckState.Checked;
            }
            if (Equals(value, ValueUnchecked) || value is bool)
            {
                return CheckState.Unchecked;
            }
            return AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        public object GetValueByState(CheckState state)
        {
            return state == CheckState.Checked ? ValueChecked : state == CheckState.Unchecked ? ValueUnchecked : ValueGrayed;
        }

        protected override string FormatValue(FormatInfo format, object value)
        {
            switch (GetStateByValue(value))
            {
                case CheckState.Checked: return DisplayValueChecked ?? "Checked";
                case CheckState.Unchecked: return DisplayValueUnchecked ?? "Unchecked";
                default: return DisplayValueGrayed ?? string.Empty;
            }
        }

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemCheckEdit source)
            {
                caption = source.caption; checkStyle = source.checkStyle; RadioGroupIndex = source.RadioGroupIndex;
                ValueChecked = source.ValueChecked; ValueUnchecked = source.ValueUnchecked; ValueGrayed = source.ValueGrayed; AllowGrayed = source.AllowGrayed;
                DisplayValueChecked = source.DisplayValueChecked; DisplayValueUnchecked = source.DisplayValueUnchecked; DisplayValueGrayed = source.DisplayValueGrayed;
                CheckedChanged = source.CheckedChanged; CheckStateChanged = source.CheckStateChanged;
            }
            base.Assign(item);
        }

        internal void RaiseCheckedChanged(object sender)
        {
            CheckedChanged?.Invoke(sender, EventArgs.Empty);
            CheckStateChanged?.Invoke(sender, EventArgs.Empty);
        }
    }

    public enum StyleIndeterminate { Unchecked, Checked, Grayed, Inactive }

    public class QueryCheckStateByValueEventArgs : EventArgs
    {
        public object Value { get; set; }
        public CheckState CheckState { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void QueryCheckStateByValueEventHandler(object sender, QueryCheckStateByValueEventArgs e);

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        private int columns;

        public RepositoryItemRadioGroup()
        {
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;

        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public int Columns { get => columns; set { columns = value; OnPropertiesChanged(); } }
        public DefaultBoolean EnableFocusRect { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public HorzAlignment GlyphAlignment { get; set; }
        public override string EditorTypeName => "RadioGroup";

        protected override BaseEdit NewEditor() => new RadioGroup();

        protected override string FormatValue(FormatInfo format, object value)
        {
            var item = Items.GetItemByValue(value);
            return item != null ? item.Description : base.FormatValue(format, value);
        }

        internal void RaiseSelectedIndexChanged(object sender) { SelectedIndexChanged?.Invoke(sender, EventArgs.Empty); }

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemRadioGroup source)
            {
                Items.Clear();
                Items.AddRange(source.Items.ToArray());
                columns = source.columns;
                SelectedIndexChanged = source.SelectedIndexChanged;
            }
            base.Assign(item);
        }
    }

    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private int minimum, maximum = 10, tickFrequency = 1, smallChange = 1, largeChange = 5;
        private Orientation orientation = Orientation.Horizontal;
        private TickStyle tickStyle = TickStyle.BottomRight;

        public event EventHandler ValueChanged;

        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int TickFrequency { get => tickFrequency; set { tickFrequency = value; OnPropertiesChanged(); } }
        public int SmallChange { get => smallChange; set { smallChange = value; OnPropertiesChanged(); } }
        public int LargeChange { get => largeChange; set { largeChange = value; OnPropertiesChanged(); } }
        public Orientation Orientation { get => orientation; set { orientation = value; OnPropertiesChanged(); } }
        public TickStyle TickStyle { get => tickStyle; set { tickStyle = value; OnPropertiesChanged(); } }
        public bool ShowValueToolTip { get; set; }
        public bool ShowLabels { get; set; }
        public bool HighlightSelectedRange { get; set; }
        public int DistanceFromTickToLabel { get; set; }
        public AppearanceObject LabelAppearance { get; } = new AppearanceObject();
        public VertAlignment Alignment { get; set; }
        public override string EditorTypeName => "TrackBarControl";

        protected override BaseEdit NewEditor() => new TrackBarControl();

        internal void RaiseValueChanged(object sender) { ValueChanged?.Invoke(sender, EventArgs.Empty); }

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemTrackBar source)
            {
                minimum = source.minimum; maximum = source.maximum; tickFrequency = source.tickFrequency;
                smallChange = source.smallChange; largeChange = source.largeChange; orientation = source.orientation; tickStyle = source.tickStyle;
                ValueChanged = source.ValueChanged;
            }
            base.Assign(item);
        }
    }

    /// <summary>
    /// Inherits NewEditor from RepositoryItemTrackBar, so CreateEditor builds an ordinary
    /// TrackBarControl. DevExpress creates a RangeTrackBarControl for this item.
    /// </summary>
    public class RepositoryItemRangeTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "RangeTrackBarControl";
    }

    /// <summary>
    /// Inherits NewEditor from RepositoryItemTrackBar, so CreateEditor builds an ordinary
    /// TrackBarControl. DevExpress creates a ZoomTrackBarControl for this item.
    /// </summary>
    public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
    {
        public override string EditorTypeName => "ZoomTrackBarControl";
    }

    public class RepositoryItemBaseProgressBar : RepositoryItem
    {
        public bool ShowTitle { get; set; }
        public bool PercentView { get; set; } = true;
        public ProgressViewStyle ProgressViewStyle { get; set; }
        public Color StartColor { get; set; }
        public Color EndColor { get; set; }
        public ProgressKind ProgressKind { get; set; }
        public bool FlowAnimationEnabled { get; set; }
    }

    public enum ProgressKind { Horizontal, Vertical }

    public class RepositoryItemProgressBar : RepositoryItemBaseProgressBar
    {
        private int minimum, maximum = 100, step = 10;

        public int Minimum { get => minimum; set { minimum = value; OnPropertiesChanged(); } }
        public int Maximum { get => maximum; set { maximum = value; OnPropertiesChanged(); } }
        public int Step { get => step; set { step = value; OnPropertiesChanged(); } }
        public override string EditorTypeName => "ProgressBarControl";

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemProgressBar source)
            {
                minimum = source.minimum; maximum = source.maximum; step = source.step;
            }
            base.Assign(item);
        }

        protected override BaseEdit NewEditor() => new ProgressBarControl();
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItemBaseProgressBar
    {
        public int MarqueeAnimationSpeed { get; set; } = 100;
        public bool Stopped { get; set; }
        public override string EditorTypeName => "MarqueeProgressBarControl";

        protected override BaseEdit NewEditor() => new MarqueeProgressBarControl();
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        private PictureSizeMode sizeMode;

        public PictureSizeMode SizeMode { get => sizeMode; set { sizeMode = value; OnPropertiesChanged(); } }
        public bool ShowMenu { get; set; } = true;
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public PictureStoreMode PictureStoreMode { get; set; }
        public bool ShowCameraMenuItem { get; set; }
        public int ZoomPercent { get; set; } = 100;
        public int CustomHeight { get; set; }
        public override string EditorTypeName => "PictureEdit";

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemPictureEdit source)
            {
                sizeMode = source.sizeMode; PictureStoreMode = source.PictureStoreMode;
            }
            base.Assign(item);
        }

        protected override BaseEdit NewEditor() => new PictureEdit();

        protected override string FormatValue(FormatInfo format, object value) => value == null ? NullText : string.Empty;
    }

    public class RepositoryItemImageEdit : RepositoryItemPopupBase
    {
        public PictureSizeMode SizeMode { get; set; }
        public bool ShowMenu { get; set; } = true;
        public PictureStoreMode PictureStoreMode { get; set; }
        public override string EditorTypeName => "ImageEdit";

        protected override BaseEdit NewEditor() => new ImageEdit();

        protected override string FormatValue(FormatInfo format, object value) => value == null ? NullText : string.Empty;
    }
}
