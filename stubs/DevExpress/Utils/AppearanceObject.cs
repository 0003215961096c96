// Stand-in for DevExpress (not the real library): appearance settings (colours, font, text options).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DevExpress.Utils
{
    /// <summary>Which appearance settings are in use.</summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseImage { get; set; }
        public bool UseTextOptions { get; set; }

        public virtual void Assign(AppearanceOptions source)
        {
            UseBackColor = source.UseBackColor; UseForeColor = source.UseForeColor; UseBorderColor = source.UseBorderColor;
            UseFont = source.UseFont; UseImage = source.UseImage; UseTextOptions = source.UseTextOptions;
        }
    }

    /// <summary>Text alignment, wrapping and trimming.</summary>
    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }

        public void Assign(TextOptions source)
        {
            HAlignment = source.HAlignment; VAlignment = source.VAlignment; WordWrap = source.WordWrap;
            Trimming = source.Trimming; HotkeyPrefix = source.HotkeyPrefix;
        }

        /// <summary>A string format that follows these options.</summary>
        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            format.Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
            format.LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center;
            if (WordWrap == WordWrap.NoWrap)
            {
                format.FormatFlags |= StringFormatFlags.NoWrap;
            }
            format.Trimming = Trimming == Trimming.Character ? StringTrimming.Character : Trimming == Trimming.Word ? StringTrimming.Word
                : Trimming == Trimming.EllipsisWord ? StringTrimming.EllipsisWord : Trimming == Trimming.EllipsisPath ? StringTrimming.EllipsisPath
                : Trimming == Trimming.None ? StringTrimming.None : StringTrimming.EllipsisCharacter;
            return format;
        }

        public ContentAlignment ToContentAlignment()
        {
            int row = VAlignment == VertAlignment.Top ? 0 : VAlignment == VertAlignment.Bottom ? 2 : 1;
            int col = HAlignment == HorzAlignment.Center ? 1 : HAlignment == HorzAlignment.Far ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    /// <summary>Colours, font, image and text options of one element; raises Changed when a value is set.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AppearanceObject : IDisposable
    {
        private Color backColor = Color.Empty, backColor2 = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        private Font font;
        private Image image;

        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public AppearanceObject(string name) : this()
        {
            Name = name;
        }

        public event EventHandler Changed;

        public string Name { get; set; }
        public AppearanceOptions Options { get; private set; }
        public TextOptions TextOptions { get; private set; }
        public LinearGradientMode GradientMode { get; set; }
        public object Tag { get; set; }
        public Image PressedImage { get; set; }
        public Image HoverImage { get; set; }
        public Image DisabledImage { get; set; }

        public Color BackColor { get { return backColor; } set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; Options.UseBorderColor = true; OnChanged(); } }
        public Font Font { get { return font ?? System.Windows.Forms.Control.DefaultFont; } set { font = value; Options.UseFont = value != null; OnChanged(); } }
        public Image Image { get { return image; } set { image = value; Options.UseImage = value != null; OnChanged(); } }

        public static AppearanceObject ControlAppearance { get; } = new AppearanceObject("Control");

        public StringFormat GetStringFormat() { return TextOptions.GetStringFormat(); }
        public StringFormat GetStringFormat(TextOptions options) { return (options ?? TextOptions).GetStringFormat(); }
        public Font GetFont() { return Font; }
        public Color GetForeColor() { return foreColor.IsEmpty ? SystemColors.ControlText : foreColor; }
        public Color GetBackColor() { return backColor.IsEmpty ? SystemColors.Control : backColor; }
        /// <summary>
        /// The cache argument is ignored and a new SolidBrush is made on every call. DevExpress
        /// takes the brush from the GraphicsCache, which keeps it and frees it itself.
        /// </summary>
        public Brush GetForeBrush(object cache) { return new SolidBrush(GetForeColor()); }
        public Brush GetBackBrush(object cache) { return new SolidBrush(GetBackColor()); }
        public Brush GetForeBrush(object cache, Rectangle bounds) { return GetForeBrush(cache); }
        public Brush GetBackBrush(object cache, Rectangle bounds) { return GetBackBrush(cache); }

        public virtual void Assign(AppearanceObject source)
        {
            if (source == null)
            {
                return;
            }
            backColor = source.backColor; backColor2 = source.backColor2; foreColor = source.foreColor; borderColor = source.borderColor;
            font = source.font; image = source.image; GradientMode = source.GradientMode;
            Options.Assign(source.Options);
            TextOptions.Assign(source.TextOptions);
            OnChanged();
        }

        public void Reset()
        {
            Assign(new AppearanceObject());
        }

        /// <summary>
        /// BeginUpdate, EndUpdate and CancelUpdate do nothing here, so every setter raises Changed
        /// at once. In DevExpress, changes made between BeginUpdate and EndUpdate raise a single
        /// notification at the end.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void CancelUpdate() { }

        /// <summary>Copies the set colours and font onto a WinForms control.</summary>
        public void ApplyTo(System.Windows.Forms.Control control)
        {
            if (!backColor.IsEmpty) control.BackColor = backColor;
            if (!foreColor.IsEmpty) control.ForeColor = foreColor;
            if (font != null) control.Font = font;
        }

        protected virtual void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() { }
    }

    /// <summary>An appearance with extra options (used by views and bars).</summary>
    public class AppearanceObjectEx : AppearanceObject
    {
    }
}
