// Stand-in for DevExpress (not the real library): labels and buttons, base controls that draw and click as WinForms Label and Button do.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class LabelControlImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public ImageAlignToText Alignment { get; set; }
    }

    /// <summary>A label whose Appearance sets colours, font and text alignment.</summary>
    public class LabelControl : BaseControl
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles borderStyle;

        public LabelControl()
        {
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            TabStop = false;
            Appearance.Changed += (s, e) => ApplyAppearance();
            AutoSize = true;
        }

        private ContentAlignment TextAlign { get; set; } = ContentAlignment.TopLeft;
        public bool AutoEllipsis { get; set; }
        private Image Image { get; set; }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AppearanceDisabled, AppearanceHovered and AppearancePressed are only stored; painting
        /// always uses Appearance. DevExpress switches to each of these in its state.
        /// </summary>
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        /// <summary>
        /// LineVisible, LineLocation, LineOrientation, LineStyle and ShowLineShadow are never
        /// drawn. DevExpress draws a line beside or through the text when LineVisible is set.
        /// </summary>
        public bool LineVisible { get; set; }
        public LineLocation LineLocation { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public LineStyle LineStyle { get; set; }
        /// <summary>
        /// AllowHtmlString has no effect here, so tags in Text are drawn literally. DevExpress
        /// renders them as formatting when it is on.
        /// </summary>
        public bool AllowHtmlString { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        /// <summary>
        /// ImageOptions and ImageAlignToText are never read; only Appearance.Image is drawn, always
        /// centred under the text. DevExpress draws ImageOptions.Image beside the text as
        /// ImageAlignToText sets.
        /// </summary>
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public bool ShowLineShadow { get; set; }
        public Padding Indent { get; set; }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Invalidate(); }
        }

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return autoSizeMode; }
            set
            {
                autoSizeMode = value;
                AutoSize = value == LabelAutoSizeMode.Default || value == LabelAutoSizeMode.Horizontal;
                FitHeight();
            }
        }

        public override bool AutoSize { get => base.AutoSize; set { base.AutoSize = value; FitHeight(); } }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        /// <summary>The size of the text (a line per line break), 3 pixels under it as a WinForms Label on Mono, and the padding.</summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            Size text = TextRenderer.MeasureText(Text ?? string.Empty, Font);
            return new Size(text.Width + Padding.Horizontal, Math.Max(text.Height, Font.Height) + 3 + Padding.Vertical);
        }

        /// <summary>Auto-size fits the text on the sides the dock does not stretch, as a WinForms Label does.</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSize)
            {
                Size size = GetPreferredSize(Size.Empty);
                width = Dock == DockStyle.None || Dock == DockStyle.Left || Dock == DockStyle.Right ? size.Width : width;
                height = Dock == DockStyle.None || Dock == DockStyle.Top || Dock == DockStyle.Bottom ? size.Height : height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, SimpleButton.Align(Image.Size, bounds, ContentAlignment.MiddleCenter));
            }
            SimpleButton.DrawText(e.Graphics, this, bounds, SimpleButton.Flags(TextAlign)
                | (AutoSize ? TextFormatFlags.Default : TextFormatFlags.WordBreak) | (AutoEllipsis ? TextFormatFlags.EndEllipsis : TextFormatFlags.Default));
            if (borderStyle == BorderStyles.Style3D)
            {
                ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            }
            else if (borderStyle != BorderStyles.NoBorder && borderStyle != BorderStyles.Default)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
            }
            base.OnPaint(e);
        }

        /// <summary>Auto-size fits the text; vertical auto-size keeps the width and grows to the wrapped text's height.</summary>
        private void FitHeight()
        {
            if (AutoSize)
            {
                SetBoundsCore(Left, Top, Width, Height, BoundsSpecified.Size);
            }
            else if (autoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
            {
                int height = TextRenderer.MeasureText(Text ?? string.Empty, Font, new Size(Width, int.MaxValue), TextFormatFlags.WordBreak).Height + Padding.Vertical;
                if (Height != height)
                {
                    Height = height;
                }
            }
        }

        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseTextOptions || Appearance.TextOptions.HAlignment != HorzAlignment.Default || Appearance.TextOptions.VAlignment != VertAlignment.Default)
            {
                TextAlign = Appearance.TextOptions.ToContentAlignment();
            }
            if (Appearance.TextOptions.Trimming == Trimming.EllipsisCharacter || Appearance.TextOptions.Trimming == Trimming.EllipsisWord)
            {
                AutoEllipsis = true;
            }
            if (Appearance.Image != null)
            {
                Image = Appearance.Image;
            }
            Invalidate();
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly SimpleButton button;

        internal SimpleButtonImageOptions(SimpleButton button)
        {
            this.button = button;
        }

        public Image Image { get => button.Image; set => button.Image = value; }
        /// <summary>
        /// SvgImage and SvgImageSize are only stored and never drawn. DevExpress renders the vector
        /// image on the button.
        /// </summary>
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public object ImageList { get => button.ImageList; set => button.ImageList = value as ImageList; }
        public int ImageIndex { get => button.ImageIndex; set => button.ImageIndex = value; }
        /// <summary>
        /// Location, ImageToTextIndent and ImageToTextAlignment are only stored; Location does not
        /// reach the button's ImageLocation. DevExpress places the image by ImageOptions.Location.
        /// </summary>
        public ImageLocation Location { get; set; }
        public int ImageToTextIndent { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    /// <summary>A push button with an appearance and image options; clicks with the mouse, Space, Enter or PerformClick, and closes a form with its DialogResult.</summary>
    public class SimpleButton : BaseControl, IButtonControl
    {
        private ImageLocation imageLocation;
        private string toolTip;
        private SuperToolTip superTip;
        private Image image;
        private ImageList imageList;
        private int imageIndex = -1;
        private bool mouseDown;

        public SimpleButton()
        {
            SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            ImageOptions = new SimpleButtonImageOptions(this);
            Appearance.Changed += (s, e) => ApplyAppearance();
            UseVisualStyleBackColor = true;
        }

        protected override Size DefaultSize => new Size(75, 23);
        private ContentAlignment ImageAlign { get; set; } = ContentAlignment.MiddleCenter;
        private TextImageRelation TextImageRelation { get; set; }
        private ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleCenter;
        private bool UseVisualStyleBackColor { get; set; }
        internal FlatStyle FlatStyle { get; set; }
        public DialogResult DialogResult { get; set; }
        public Image Image { get => image ?? (imageList != null && imageIndex >= 0 && imageIndex < imageList.Images.Count ? imageList.Images[imageIndex] : null); set { image = value; Invalidate(); } }
        public ImageList ImageList { get => imageList; set { imageList = value; Invalidate(); } }
        public int ImageIndex { get => imageIndex; set { imageIndex = value; Invalidate(); } }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// As on LabelControl, these state appearances are only stored and painting never uses
        /// them.
        /// </summary>
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; private set; }
        public BorderStyles ButtonStyle { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        /// <summary>
        /// AllowHtmlDraw has no effect, so tags in the caption are drawn as plain text. DevExpress
        /// renders them as formatting.
        /// </summary>
        public bool AllowHtmlDraw { get; set; }
        public new string ToolTip { get => toolTip; set { toolTip = value; (ToolTipController ?? ToolTipController.DefaultController).SetToolTip(this, ShowToolTips ? value : null); } }
        public new SuperToolTip SuperTip { get => superTip; set { superTip = value; (ToolTipController ?? ToolTipController.DefaultController).SetSuperTip(this, ShowToolTips ? value : null); } }
        public new ToolTipController ToolTipController { get; set; }
        /// <summary>
        /// PaintStyle is never read, so a Light button is painted with a full face and frame.
        /// DevExpress draws a Light button without its background until it is hovered.
        /// </summary>
        public PaintStyles PaintStyle { get; set; }
        public bool ShowToolTips { get; set; } = true;

        /// <summary>The size that fits the caption and image.</summary>
        public Size CalcBestSize() => GetPreferredSize(Size.Empty);

        /// <summary>The default button looks as the others until it has the focus, as a WinForms Button does on Mono.</summary>
        public void NotifyDefault(bool value) { }

        public void PerformClick()
        {
            if (CanSelect)
            {
                OnClick(EventArgs.Empty);
            }
        }

        /// <summary>Sets the form's DialogResult (a modal form then closes), then raises Click.</summary>
        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (DialogResult != DialogResult.None && form != null)
            {
                form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDown = true;
                if (CanSelect) Focus();
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mouseDown) Invalidate();
            base.OnMouseMove(e);
        }

        /// <summary>A left button released over the button clicks it.</summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && mouseDown)
            {
                mouseDown = false;
                Invalidate();
                if (ClientRectangle.Contains(e.Location))
                {
                    OnClick(e);
                    OnMouseClick(e);
                }
            }
            base.OnMouseUp(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space) PerformClick();
            base.OnKeyUp(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                PerformClick();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        /// <summary>The face (pushed while the mouse is held over it, flat when checked), image and caption; a black frame when focused.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            Rectangle face = Focused ? Rectangle.Inflate(bounds, -1, -1) : bounds;
            bool pressed = mouseDown && bounds.Contains(PointToClient(MousePosition));
            using (Brush back = new SolidBrush(UseVisualStyleBackColor ? SystemColors.Control : BackColor))
            {
                if (FlatStyle == FlatStyle.Flat)
                {
                    e.Graphics.FillRectangle(back, face);
                    ControlPaint.DrawBorder(e.Graphics, face, SystemColors.ControlDarkDark, ButtonBorderStyle.Solid);
                }
                else
                {
                    ControlPaint.DrawButton(e.Graphics, face, pressed ? ButtonState.Pushed : ButtonState.Normal);
                    e.Graphics.FillRectangle(back, Rectangle.Inflate(face, -2, -2));
                }
            }
            if (Focused)
                ControlPaint.DrawBorder(e.Graphics, bounds, Color.Black, ButtonBorderStyle.Solid);
            Rectangle content = Rectangle.Inflate(bounds, -4, -4);
            if (pressed) content.Offset(1, 1);
            Rectangle text = content;
            Image picture = Image;
            if (picture != null)
            {
                Size size = picture.Size;
                Rectangle place = content;
                switch (TextImageRelation)
                {
                    case TextImageRelation.ImageBeforeText: place.Width = size.Width; text = Rectangle.FromLTRB(place.Right, content.Top, content.Right, content.Bottom); break;
                    case TextImageRelation.TextBeforeImage: place = Rectangle.FromLTRB(content.Right - size.Width, content.Top, content.Right, content.Bottom); text.Width -= size.Width; break;
                    case TextImageRelation.ImageAboveText: place.Height = size.Height; text = Rectangle.FromLTRB(content.Left, place.Bottom, content.Right, content.Bottom); break;
                    case TextImageRelation.TextAboveImage: place = Rectangle.FromLTRB(content.Left, content.Bottom - size.Height, content.Right, content.Bottom); text.Height -= size.Height; break;
                }
                Rectangle imageBounds = Align(size, place, TextImageRelation == TextImageRelation.Overlay ? ImageAlign : ContentAlignment.MiddleCenter);
                if (Enabled) e.Graphics.DrawImage(picture, imageBounds);
                else ControlPaint.DrawImageDisabled(e.Graphics, picture, imageBounds.X, imageBounds.Y, BackColor);
            }
            DrawText(e.Graphics, this, text, Flags(TextAlign) | TextFormatFlags.WordBreak);
            base.OnPaint(e);
        }

        /// <summary>The control's text in its colour, or embossed grey when disabled.</summary>
        internal static void DrawText(Graphics graphics, Control control, Rectangle bounds, TextFormatFlags flags)
        {
            if (control.Enabled)
                TextRenderer.DrawText(graphics, control.Text, control.Font, bounds, control.ForeColor, flags);
            else
                ControlPaint.DrawStringDisabled(graphics, control.Text, control.Font, control.BackColor, bounds, flags);
        }

        /// <summary>The text flags of a content alignment.</summary>
        internal static TextFormatFlags Flags(ContentAlignment alignment)
        {
            int value = (int)alignment;
            return ((value & 0x222) != 0 ? TextFormatFlags.HorizontalCenter : (value & 0x444) != 0 ? TextFormatFlags.Right : TextFormatFlags.Left)
                | ((value & 0x070) != 0 ? TextFormatFlags.VerticalCenter : (value & 0x700) != 0 ? TextFormatFlags.Bottom : TextFormatFlags.Top);
        }

        /// <summary>A rectangle of the given size placed in area by alignment.</summary>
        internal static Rectangle Align(Size size, Rectangle area, ContentAlignment alignment)
        {
            int value = (int)alignment;
            int x = (value & 0x222) != 0 ? area.X + (area.Width - size.Width) / 2 : (value & 0x444) != 0 ? area.Right - size.Width : area.X;
            int y = (value & 0x070) != 0 ? area.Y + (area.Height - size.Height) / 2 : (value & 0x700) != 0 ? area.Bottom - size.Height : area.Y;
            return new Rectangle(new Point(x, y), size);
        }
        public Image PressedImage { get; set; }
        public Image HoverImage { get; set; }
        public Image DisabledImage { get; set; }

        public ImageLocation ImageLocation
        {
            get { return imageLocation; }
            set
            {
                imageLocation = value;
                switch (value)
                {
                    // Until ImageLocation is set, or for any other value, TextImageRelation stays
                    // Overlay and the image is centred under the caption. DevExpress places the
                    // image to the left of the caption by default.
                    case ImageLocation.MiddleCenter: ImageAlign = ContentAlignment.MiddleCenter; TextImageRelation = TextImageRelation.Overlay; break;
                    case ImageLocation.MiddleLeft: ImageAlign = ContentAlignment.MiddleLeft; TextImageRelation = TextImageRelation.ImageBeforeText; break;
                    case ImageLocation.MiddleRight: ImageAlign = ContentAlignment.MiddleRight; TextImageRelation = TextImageRelation.TextBeforeImage; break;
                    case ImageLocation.TopCenter: ImageAlign = ContentAlignment.TopCenter; TextImageRelation = TextImageRelation.ImageAboveText; break;
                    case ImageLocation.BottomCenter: ImageAlign = ContentAlignment.BottomCenter; TextImageRelation = TextImageRelation.TextAboveImage; break;
                }
            }
        }

        private void ApplyAppearance()
        {
            Appearance.ApplyTo(this);
            if (Appearance.Options.UseBackColor)
            {
                UseVisualStyleBackColor = false;
            }
            if (Appearance.Options.UseTextOptions)
            {
                TextAlign = Appearance.TextOptions.ToContentAlignment();
            }
            if (Appearance.Image != null)
            {
                Image = Appearance.Image;
            }
            Invalidate();
        }
    }

    public enum PaintStyles { Default, Light }

    /// <summary>A toggle button: a click flips Checked; buttons sharing a GroupIndex in one parent act as a radio group.</summary>
    public class CheckButton : SimpleButton
    {
        private bool isChecked;

        public event EventHandler CheckedChanged;

        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                if (value && GroupIndex >= 0 && Parent != null)
                {
                    foreach (Control sibling in Parent.Controls)
                    {
                        if (sibling != this && sibling is CheckButton other && other.GroupIndex == GroupIndex)
                        {
                            other.Checked = false;
                        }
                    }
                }
                FlatStyle = value ? FlatStyle.Flat : FlatStyle.Standard;
                Invalidate();
                OnCheckedChanged(EventArgs.Empty);
            }
        }

        protected virtual void OnCheckedChanged(EventArgs e)
        {
            CheckedChanged?.Invoke(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!isChecked || GroupIndex < 0 || AllowAllUnchecked)
            {
                Checked = !isChecked;
            }
            base.OnClick(e);
        }
    }

    public enum DropDownArrowStyle { Default, SplitButton, Show, Hide }

    public class ShowDropDownControlEventArgs : EventArgs
    {
        public ShowDropDownControlEventArgs(object dropDownControl) { DropDownControl = dropDownControl; }
        public object DropDownControl { get; set; }
    }

    public delegate void ShowDropDownControlEventHandler(object sender, ShowDropDownControlEventArgs e);

    /// <summary>A button with a drop-down (a context menu strip or any object with ShowPopup(Point)).</summary>
    public class DropDownButton : SimpleButton
    {
        public event EventHandler ArrowButtonClick;
        public event ShowDropDownControlEventHandler ShowDropDownControl;

        public object DropDownControl { get; set; }
        public bool ShowArrowButton { get; set; } = true;
        public bool ActAsDropDown { get; set; }
        /// <summary>
        /// DropDownArrowStyle is never read; only ShowArrowButton and a non-null DropDownControl
        /// decide whether the arrow is drawn and clicked. In DevExpress, Hide removes the arrow and
        /// SplitButton separates it.
        /// </summary>
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public object MenuManager { get; set; }

        public void ShowDropDown()
        {
            ShowDropDownControl?.Invoke(this, new ShowDropDownControlEventArgs(DropDownControl));
            var point = PointToScreen(new Point(0, Height));
            if (DropDownControl is ContextMenuStrip strip)
            {
                strip.Show(point);
            }
            else if (DropDownControl is Utils.Menu.DXPopupMenu menu)
            {
                menu.ToContextMenuStrip().Show(point);
            }
            else if (DropDownControl != null)
            {
                DropDownControl.GetType().GetMethod("ShowPopup", new[] { typeof(Point) })?.Invoke(DropDownControl, new object[] { point });
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ShowArrowButton && DropDownControl != null)
            {
                TextRenderer.DrawText(e.Graphics, "\u25BE", Font, new Rectangle(Width - 16, 0, 14, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (DropDownControl != null && (ActAsDropDown || (ShowArrowButton && PointToClient(Cursor.Position).X > Width - 16)))
            {
                ArrowButtonClick?.Invoke(this, EventArgs.Empty);
                ShowDropDown();
                return;
            }
            base.OnClick(e);
        }
    }
}
