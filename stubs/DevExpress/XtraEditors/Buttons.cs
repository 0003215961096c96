// Stand-in for DevExpress (not the real library): labels and buttons, built on WinForms Label and Button.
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
    public class LabelControl : Label
    {
        private LabelAutoSizeMode autoSizeMode = LabelAutoSizeMode.Default;
        private BorderStyles borderStyle;
        private string toolTip;
        private SuperToolTip superTip;

        public LabelControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance.Changed += (s, e) => ApplyAppearance();
            AutoSize = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; private set; }
        public bool LineVisible { get; set; }
        public LineLocation LineLocation { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }
        public LineStyle LineStyle { get; set; }
        public bool AllowHtmlString { get; set; }
        public ImageAlignToText ImageAlignToText { get; set; }
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public bool ShowLineShadow { get; set; }
        public Padding Indent { get; set; }
        public string ToolTip { get => toolTip; set { toolTip = value; ToolTipController.DefaultController.SetToolTip(this, value); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; ToolTipController.DefaultController.SetSuperTip(this, value); } }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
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

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitHeight();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            FitHeight();
        }

        /// <summary>Vertical auto-size: keeps the width and grows to the wrapped text's height.</summary>
        private void FitHeight()
        {
            if (autoSizeMode == LabelAutoSizeMode.Vertical && Width > 0)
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
        }
    }

    public class SimpleButtonImageOptions
    {
        private readonly Button button;

        internal SimpleButtonImageOptions(Button button)
        {
            this.button = button;
        }

        public Image Image { get => button.Image; set => button.Image = value; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public object ImageList { get => button.ImageList; set => button.ImageList = value as ImageList; }
        public int ImageIndex { get => button.ImageIndex; set => button.ImageIndex = value; }
        public ImageLocation Location { get; set; }
        public int ImageToTextIndent { get; set; }
        public ImageAlignToText ImageToTextAlignment { get; set; }
    }

    /// <summary>A push button with an appearance and image options.</summary>
    public class SimpleButton : Button
    {
        private ImageLocation imageLocation;
        private string toolTip;
        private SuperToolTip superTip;

        public SimpleButton()
        {
            LookAndFeel = new UserLookAndFeel(this);
            ImageOptions = new SimpleButtonImageOptions(this);
            Appearance.Changed += (s, e) => ApplyAppearance();
            UseVisualStyleBackColor = true;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; private set; }
        public SimpleButtonImageOptions ImageOptions { get; private set; }
        public BorderStyles ButtonStyle { get; set; }
        public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public bool AllowHtmlDraw { get; set; }
        public string ToolTip { get => toolTip; set { toolTip = value; (ToolTipController ?? ToolTipController.DefaultController).SetToolTip(this, ShowToolTips ? value : null); } }
        public SuperToolTip SuperTip { get => superTip; set { superTip = value; (ToolTipController ?? ToolTipController.DefaultController).SetSuperTip(this, ShowToolTips ? value : null); } }
        public ToolTipController ToolTipController { get; set; }
        public PaintStyles PaintStyle { get; set; }
        public bool ShowToolTips { get; set; } = true;

        /// <summary>The size that fits the caption and image.</summary>
        public Size CalcBestSize() => GetPreferredSize(Size.Empty);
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
