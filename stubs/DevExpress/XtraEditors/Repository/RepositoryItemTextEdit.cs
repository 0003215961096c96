// Stand-in for DevExpress (not the real library): settings of the text-based editors.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        private int maxLength;
        private char passwordChar;
        private CharacterCasing characterCasing;

        public MaskProperties Mask { get; } = new MaskProperties();
        public string NullValuePrompt { get; set; }
        public bool NullValuePromptShowForEmptyValue { get; set; }
        public bool ShowNullValuePromptWhenFocused { get; set; }
        public bool HideSelection { get; set; } = true;
        public bool ValidateOnEnterKey { get; set; }
        public DefaultBoolean AllowNullInput { get; set; }
        public bool UseSystemPasswordChar { get; set; }
        public HorzAlignment HorizontalAlignment { get; set; }
        public override string EditorTypeName => "TextEdit";

        /// <summary>The mask text (the same as Mask.EditMask).</summary>
        public string EditMask { get => Mask.EditMask; set => Mask.EditMask = value; }

        public int MaxLength { get => maxLength; set { maxLength = value; OnPropertiesChanged(); } }
        public char PasswordChar { get => passwordChar; set { passwordChar = value; OnPropertiesChanged(); } }
        public CharacterCasing CharacterCasing { get => characterCasing; set { characterCasing = value; OnPropertiesChanged(); } }

        protected override BaseEdit NewEditor() => new TextEdit();

        /// <summary>Numeric and date values are shown through the display format, else through the numeric/date mask (text set into a numeric mask is read as its number, as the mask does).</summary>
        protected override string FormatValue(FormatInfo format, object value)
        {
            if (value is string text && Mask.MaskType == MaskType.Numeric && decimal.TryParse(text, System.Globalization.NumberStyles.Any, Mask.Culture, out decimal number))
                value = number;
            if (format.IsEmpty && Mask.UseMaskAsDisplayFormat && !string.IsNullOrEmpty(Mask.EditMask)
                && (Mask.MaskType == MaskType.Numeric || Mask.MaskType == MaskType.DateTime) && value is IFormattable formattable)
            {
                try
                {
                    return formattable.ToString(Mask.EditMask, Mask.Culture);
                }
                catch (FormatException)
                {
                }
            }
            return base.FormatValue(format, value);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemTextEdit source)
            {
                Mask.Assign(source.Mask);
                maxLength = source.maxLength; passwordChar = source.passwordChar; characterCasing = source.characterCasing;
                NullValuePrompt = source.NullValuePrompt;
            }
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
            CreateDefaultButton();
            Buttons.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        /// <summary>The button a new editor has: an ellipsis (popup editors a drop-down arrow, hyperlinks none).</summary>
        public virtual void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton());
        }

        public override void BeginInit()
        {
            base.BeginInit();
            Buttons.Loading = true;
        }

        public override void EndInit()
        {
            Buttons.Loading = false;
            base.EndInit();
        }

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonPressedEventHandler ButtonPressed;

        public EditorButtonCollection Buttons { get; private set; }
        public TextEditStyles TextEditStyle { get => textEditStyle; set { textEditStyle = value; OnPropertiesChanged(); } }
        public bool ButtonsStyleIsDefault => true;
        public BorderStyles ButtonsStyle { get; set; }
        public override string EditorTypeName => "ButtonEdit";

        protected override BaseEdit NewEditor() => new ButtonEdit();

        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            var e = new ButtonPressedEventArgs(button);
            ButtonPressed?.Invoke(sender, e);
            ButtonClick?.Invoke(sender, e);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemButtonEdit source)
            {
                textEditStyle = source.textEditStyle;
                ButtonClick = source.ButtonClick;
                ButtonPressed = source.ButtonPressed;
                Buttons.Clear();
                foreach (var button in source.Buttons)
                {
                    Buttons.Add(button);
                }
            }
        }
    }

    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public event CloseUpEventHandler CloseUp;
        public event ClosedEventHandler Closed;
        public event System.ComponentModel.CancelEventHandler QueryPopUp;
        public event System.ComponentModel.CancelEventHandler QueryCloseUp;
        public event EventHandler Popup;

        public ShowDropDown ShowDropDown { get; set; }
        public bool PopupSizeable { get; set; }
        public Size PopupFormSize { get; set; }
        public Size PopupFormMinSize { get; set; }
        public bool CloseOnOuterMouseClick { get; set; } = true;
        public bool CloseOnLostFocus { get; set; } = true;
        public bool ShowPopupShadow { get; set; }
        public bool ImmediatePopup { get; set; }
        public AppearanceObject AppearanceDropDown { get; } = new AppearanceObject();
        public ResizeMode PopupResizeMode { get; set; }

        public override void CreateDefaultButton()
        {
            Buttons.Add(new EditorButton(ButtonPredefines.Combo));
        }

        internal bool RaiseQueryPopUp(object sender)
        {
            var e = new System.ComponentModel.CancelEventArgs();
            QueryPopUp?.Invoke(sender, e);
            return !e.Cancel;
        }

        internal void RaisePopup(object sender) { Popup?.Invoke(sender, EventArgs.Empty); }

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemPopupBase source)
            {
                CloseUp = source.CloseUp; Closed = source.Closed; QueryPopUp = source.QueryPopUp; QueryCloseUp = source.QueryCloseUp; Popup = source.Popup;
                ShowDropDown = source.ShowDropDown; PopupFormSize = source.PopupFormSize;
            }
            base.Assign(item);
        }

        internal void RaiseClosed(object sender, CloseUpEventArgs closeUp, PopupCloseMode mode)
        {
            CloseUp?.Invoke(sender, closeUp);
            Closed?.Invoke(sender, new ClosedEventArgs(mode));
        }
    }

    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        private bool sorted;

        public RepositoryItemComboBox()
        {
            Items = CreateItems();
            Items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        public event EventHandler SelectedIndexChanged;
        public event EventHandler SelectedValueChanged;
        public event ListBoxDrawItemEventHandler DrawItem
        {
            add { drawItem += value; OnPropertiesChanged(); }
            remove { drawItem -= value; OnPropertiesChanged(); }
        }

        private ListBoxDrawItemEventHandler drawItem;

        internal bool HasDrawItem => drawItem != null;

        internal void RaiseDrawItem(object sender, ListBoxDrawItemEventArgs e) { drawItem?.Invoke(sender, e); }

        public ComboBoxItemCollection Items { get; private set; }
        /// <summary>
        /// In this stub, Sorted only raises OnPropertiesChanged, and ComboBoxEdit fills its list in
        /// the order of Items. DevExpress shows the items in sorted order when Sorted is true.
        /// </summary>
        public bool Sorted { get => sorted; set { sorted = value; OnPropertiesChanged(); } }
        public int DropDownRows { get; set; } = 7;
        public int DropDownItemHeight { get; set; }
        public bool CaseSensitiveSearch { get; set; }
        /// <summary>
        /// The combo editors here never read AutoComplete, so typed text is not completed from the
        /// items in this stub. DevExpress's combo box completes typed text from the matching item
        /// when AutoComplete is true.
        /// </summary>
        public bool AutoComplete { get; set; } = true;
        public bool UseCtrlScroll { get; set; }
        public bool CycleOnDblClick { get; set; } = true;
        public HighlightStyle HighlightedItemStyle { get; set; }
        public HotTrackSelectMode HotTrackSelectMode { get; set; }
        public bool HotTrackDropDownItems { get; set; }
        public override string EditorTypeName => "ComboBoxEdit";

        protected virtual ComboBoxItemCollection CreateItems() => new ComboBoxItemCollection();

        protected override BaseEdit NewEditor() => new ComboBoxEdit();

        internal void RaiseSelectedIndexChanged(object sender)
        {
            SelectedIndexChanged?.Invoke(sender, EventArgs.Empty);
            SelectedValueChanged?.Invoke(sender, EventArgs.Empty);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemComboBox source)
            {
                Items.Clear();
                Items.AddRange(source.Items.ToArray());
                sorted = source.sorted;
                SelectedIndexChanged = source.SelectedIndexChanged;
                SelectedValueChanged = source.SelectedValueChanged;
                drawItem = source.drawItem;
            }
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public new ImageComboBoxItemCollection Items => (ImageComboBoxItemCollection)base.Items;
        /// <summary>
        /// These images are stored but never drawn in this stub, where each item shows only its
        /// description. DevExpress's image combo box shows each item's image from these lists.
        /// </summary>
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public override string EditorTypeName => "ImageComboBoxEdit";

        protected override ComboBoxItemCollection CreateItems() => new ImageComboBoxItemCollection();

        protected override BaseEdit NewEditor() => new ImageComboBoxEdit();

        protected override string FormatValue(FormatInfo format, object value)
        {
            var item = Items.GetItem(value);
            return item != null ? item.Description : base.FormatValue(format, value);
        }
    }

    public class RepositoryItemMRUEdit : RepositoryItemComboBox
    {
        /// <summary>
        /// MRUEdit here adds no entered value to Items and never reads MaxItemCount. DevExpress's
        /// MRUEdit adds new entries to its list and keeps at most this many.
        /// </summary>
        public int MaxItemCount { get; set; } = 10;
        public override string EditorTypeName => "MRUEdit";
    }

    /// <summary>Settings of a font editor; its items are the installed font family names.</summary>
    public class RepositoryItemFontEdit : RepositoryItemComboBox
    {
        public RepositoryItemFontEdit()
        {
            Items.AddRange(FontFamily.Families.Select(f => (object)f.Name).ToArray());
        }

        /// <summary>
        /// Both filters are only stored, and the constructor lists every installed family.
        /// DevExpress leaves out the fonts that fail a filter that is set.
        /// </summary>
        public bool ShowOnlyRegularStyleFonts { get; set; }
        public bool ShowOnlyTrueTypeFonts { get; set; }
        public override string EditorTypeName => "FontEdit";

        protected override BaseEdit NewEditor() => new FontEdit();
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal minValue, maxValue, increment = 1;
        private bool isFloatValue = true;

        public decimal MinValue { get => minValue; set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get => maxValue; set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get => increment; set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get => isFloatValue; set { isFloatValue = value; OnPropertiesChanged(); } }
        public SpinStyles SpinStyle { get; set; }
        public override string EditorTypeName => "SpinEdit";

        protected override BaseEdit NewEditor() => new SpinEdit();

        /// <summary>Keeps <paramref name="value"/> within MinValue..MaxValue (no limits when both are 0).</summary>
        public decimal CheckValue(decimal value)
        {
            if (minValue == 0 && maxValue == 0)
            {
                return value;
            }
            return Math.Max(minValue, Math.Min(maxValue, value));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            if (item is RepositoryItemSpinEdit source)
            {
                minValue = source.minValue; maxValue = source.maxValue; increment = source.increment; isFloatValue = source.isFloatValue;
            }
        }
    }

    public enum SpinStyles { Vertical, Horizontal }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        /// <summary>
        /// Nothing in these editors applies MinValue or MaxValue to the date picker, so any date
        /// the picker allows can be chosen in this stub. DevExpress's DateEdit keeps the date
        /// within these limits.
        /// </summary>
        public DateTime MinValue { get; set; } = DateTime.MinValue;
        public DateTime MaxValue { get; set; } = DateTime.MaxValue;
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        public CalendarView CalendarView { get; set; }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean ShowToday { get; set; }
        public RepositoryItemTimeEdit CalendarTimeProperties { get; } = new RepositoryItemTimeEdit();
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public bool ShowClear { get; set; }
        public override string EditorTypeName => "DateEdit";

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemDateEdit source)
            {
                MinValue = source.MinValue; MaxValue = source.MaxValue; NullDate = source.NullDate;
            }
            base.Assign(item);
        }

        protected override BaseEdit NewEditor() => new DateEdit();
    }

    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
        public TimeEditStyle TimeEditStyle { get; set; }
        public override string EditorTypeName => "TimeEdit";

        protected override BaseEdit NewEditor() => new TimeEdit();
    }

    public enum TimeEditStyle { SpinButtons, TouchUI }

    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public bool StoreColorAsInteger { get; set; }
        public bool ShowSystemColors { get; set; } = true;
        public bool ShowWebColors { get; set; } = true;
        public bool ShowCustomColors { get; set; } = true;
        public HorzAlignment ColorAlignment { get; set; }
        public override string EditorTypeName => "ColorEdit";

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemColorEdit source)
            {
                StoreColorAsInteger = source.StoreColorAsInteger;
            }
            base.Assign(item);
        }

        protected override BaseEdit NewEditor() => new ColorEdit();

        protected override string FormatValue(FormatInfo format, object value)
        {
            if (value is int argb)
            {
                value = Color.FromArgb(argb);
            }
            return value is Color color ? (color.IsKnownColor || color.IsNamedColor ? color.Name : string.Format("{0}, {1}, {2}", color.R, color.G, color.B)) : base.FormatValue(format, value);
        }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemColorEdit
    {
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public ScrollBars ScrollBars { get; set; } = ScrollBars.Vertical;
        public bool WordWrap { get; set; } = true;
        public bool AcceptsReturn { get; set; } = true;
        public bool AcceptsTab { get; set; }
        public int LinesCount { get; set; }
        public override string EditorTypeName => "MemoEdit";

        protected override BaseEdit NewEditor() => new MemoEdit();
    }

    public class RepositoryItemHyperLinkEdit : RepositoryItemButtonEdit
    {
        public event OpenLinkEventHandler OpenLink;

        public string Caption { get; set; }
        public Color LinkColor { get; set; }
        public bool SingleClick { get; set; } = true;
        public System.Diagnostics.ProcessWindowStyle BrowserWindowStyle { get; set; }
        public Image Image { get; set; }
        public override string EditorTypeName => "HyperLinkEdit";

        public override void CreateDefaultButton()
        {
        }

        protected override BaseEdit NewEditor() => new HyperLinkEdit();

        internal void RaiseOpenLink(object sender, OpenLinkEventArgs e) { OpenLink?.Invoke(sender, e); }

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemHyperLinkEdit source)
            {
                OpenLink = source.OpenLink; Caption = source.Caption;
            }
            base.Assign(item);
        }
    }

    public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
    {
        public PopupContainerControl PopupControl { get; set; }
        public bool ShowPopupCloseButton { get; set; } = true;
        public event QueryResultValueEventHandler QueryResultValue;
        public event QueryDisplayTextEventHandler QueryDisplayText;
        public override string EditorTypeName => "PopupContainerEdit";

        protected override BaseEdit NewEditor() => new PopupContainerEdit();

        public override void Assign(RepositoryItem item)
        {
            if (item is RepositoryItemPopupContainerEdit source)
            {
                PopupControl = source.PopupControl; QueryResultValue = source.QueryResultValue; QueryDisplayText = source.QueryDisplayText;
            }
            base.Assign(item);
        }

        internal object RaiseQueryResultValue(object sender, object value)
        {
            if (QueryResultValue == null)
            {
                return value;
            }
            var e = new QueryResultValueEventArgs { Value = value };
            QueryResultValue(sender, e);
            return e.Value;
        }

        protected override string FormatValue(FormatInfo format, object value)
        {
            string text = base.FormatValue(format, value);
            if (QueryDisplayText != null)
            {
                var e = new QueryDisplayTextEventArgs(value, text);
                QueryDisplayText(OwnerEdit ?? (object)this, e);
                text = e.DisplayText;
            }
            return text;
        }
    }
}
