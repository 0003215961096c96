// Stand-in for DevExpress (not the real library): forms, user controls, panels, group boxes and split containers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form form;

        internal FormIconOptions(Form form)
        {
            this.form = form;
        }

        public Icon Icon { get => form.Icon; set => form.Icon = value; }
        /// <summary>
        /// Only Icon and ShowIcon reach the form; Image and SvgImage are just stored here, while in
        /// DevExpress setting either one becomes the form's icon.
        /// </summary>
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
    }

    /// <summary>A form with a look and feel.</summary>
    public class XtraForm : Form
    {
        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
            IconOptions = new FormIconOptions(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormIconOptions IconOptions { get; private set; }
        public bool AllowFormGlass { get; set; }
        public DefaultBoolean AllowMdiBar { get; set; }
        /// <summary>
        /// XtraForm does nothing with FormBorderEffect or the glow colors, so no shadow or glow is
        /// drawn around the form, unlike DevExpress, which draws the chosen effect.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }
        /// <summary>
        /// Stored only: the stub adds nothing to the parent's title, while DevExpress puts the
        /// active MDI child's caption into the parent's title, formatted by
        /// MdiChildCaptionFormatString.
        /// </summary>
        public bool ShowMdiChildCaptionInParentTitle { get; set; }
        public string MdiChildCaptionFormatString { get; set; }
        public Color ActiveGlowColor { get; set; }
        public Color InactiveGlowColor { get; set; }
    }

    public enum FormBorderEffect { Default, None, Shadow, Glow }

    /// <summary>A user control with a look and feel.</summary>
    public class XtraUserControl : UserControl
    {
        public XtraUserControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    /// <summary>A scrolling panel.</summary>
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            AutoScroll = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(this);
        }

        public event XtraScrollEventHandler Scroll;

        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// FireScrollEventOnMouseWheel and ScrollBarSmallChange are stored only; Scroll is raised
        /// just from the WinForms OnScroll, and the arrow step stays the WinForms one. DevExpress
        /// uses them to raise Scroll on the mouse wheel and to set the arrow step.
        /// </summary>
        public bool FireScrollEventOnMouseWheel { get; set; }
        public int ScrollBarSmallChange { get; set; } = 5;
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;

        private Point? m_pendingScroll;

        /// <summary>
        /// Scrolls at once only while its window shows; before that the position is kept and taken
        /// when the window is shown. (Mono moves the scroll bars of a hidden window with an X copy
        /// and waits for its expose event, which the splash screen's UI thread can take first.)
        /// </summary>
        public new Point AutoScrollPosition
        {
            get { return m_pendingScroll.HasValue ? new Point(-m_pendingScroll.Value.X, -m_pendingScroll.Value.Y) : base.AutoScrollPosition; }
            set
            {
                Form form = FindForm();
                if (form != null && form.Visible)
                {
                    m_pendingScroll = null;
                    base.AutoScrollPosition = value;
                }
                else
                    m_pendingScroll = value;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            Form form = FindForm();
            if (m_pendingScroll.HasValue && form != null && form.Visible)
                AutoScrollPosition = m_pendingScroll.Value;
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            Scroll?.Invoke(this, new XtraScrollEventArgs(se.Type, se.OldValue, se.NewValue, se.ScrollOrientation));
        }
    }

    public class ScrollBarBase : Control
    {
    }

    public class XtraScrollEventArgs : ScrollEventArgs
    {
        public XtraScrollEventArgs(ScrollEventType type, int oldValue, int newValue, ScrollOrientation orientation) : base(type, oldValue, newValue, orientation) { }
    }

    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    /// <summary>A panel with a border style and an appearance.</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles borderStyle;

        public PanelControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            Appearance.Changed += (s, e) => { Appearance.ApplyTo(this); Invalidate(); };
            BorderStyle = BorderStyles.Default;
        }

        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AllowTouchScroll { get; set; }
        public bool ShowCaption { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        /// <summary>
        /// PanelControl never draws ContentImage or reads ContentImageAlignment, while DevExpress
        /// paints that image inside the panel.
        /// </summary>
        public Point ContentImageAlignment { get; set; }
        public Image ContentImage { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }

    /// <summary>A panel with a caption bar at its top.</summary>
    public class GroupControl : PanelControl
    {
        private bool showCaption = true;

        public GroupControl()
        {
            ResizeRedraw = true;
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            base.BorderStyle = BorderStyles.NoBorder;
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        /// <summary>
        /// OnPaint and DisplayRectangle always put the caption along the top, whatever
        /// CaptionLocation holds, while DevExpress can place the caption on any side.
        /// </summary>
        public Locations CaptionLocation { get; set; }
        public HorzAlignment CaptionImageLocation { get; set; }
        public Image CaptionImage { get; set; }
        public GroupCaptionImageOptions CaptionImageOptions { get; } = new GroupCaptionImageOptions();
        public bool CaptionImageVisible { get; set; }
        /// <summary>
        /// The caption painting draws none of these buttons, while DevExpress shows custom header
        /// buttons in the caption bar.
        /// </summary>
        public GroupControlCustomButtons CustomHeaderButtons { get; } = new GroupControlCustomButtons();

        public new bool ShowCaption
        {
            get { return showCaption; }
            set { showCaption = value; PerformLayout(); Invalidate(); }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        private int CaptionHeight => showCaption ? (AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font).Height + 8 : 0;

        public override Rectangle DisplayRectangle
        {
            get
            {
                var rect = base.DisplayRectangle;
                int top = CaptionHeight + 1;
                return new Rectangle(rect.X + 2, rect.Y + top, Math.Max(0, rect.Width - 4), Math.Max(0, rect.Height - top - 2));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var pen = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawRectangle(pen, bounds);
                if (showCaption)
                {
                    var caption = new Rectangle(1, 1, Width - 2, CaptionHeight);
                    using (var brush = new SolidBrush(AppearanceCaption.Options.UseBackColor ? AppearanceCaption.BackColor : SystemColors.ControlLight))
                    {
                        e.Graphics.FillRectangle(brush, caption);
                    }
                    e.Graphics.DrawLine(pen, 1, caption.Bottom, Width - 2, caption.Bottom);
                    int x = 6;
                    var image = CaptionImage ?? CaptionImageOptions.Image;
                    if (image != null)
                    {
                        e.Graphics.DrawImage(image, x, caption.Y + (caption.Height - image.Height) / 2, image.Width, image.Height);
                        x += image.Width + 4;
                    }
                    var font = AppearanceCaption.Options.UseFont ? AppearanceCaption.Font : Font;
                    var color = AppearanceCaption.Options.UseForeColor ? AppearanceCaption.ForeColor : ForeColor;
                    var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix
                        | (AppearanceCaption.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter
                           : AppearanceCaption.TextOptions.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left);
                    TextRenderer.DrawText(e.Graphics, Text, font, new Rectangle(x, caption.Y, caption.Width - x - 4, caption.Height), color, flags);
                }
            }
        }
    }

    public class GroupCaptionImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public GroupElementLocation Location { get; set; }
    }

    public class GroupControlCustomButtons : System.Collections.ObjectModel.Collection<object>
    {
        public void AddRange(object[] buttons)
        {
            foreach (var button in buttons)
            {
                Add(button);
            }
        }
    }

    /// <summary>One side of a <see cref="SplitContainerControl"/>.</summary>
    public class SplitGroupPanel : XtraScrollableControl
    {
        public SplitGroupPanel()
        {
            AutoScroll = false;
        }

        /// <summary>
        /// Nothing here draws a caption for a split panel, so ShowCaption and Caption change
        /// nothing on screen, while DevExpress shows a caption bar on the panel when ShowCaption is
        /// set.
        /// </summary>
        public bool ShowCaption { get; set; }
        public bool AllowTouchScroll { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public string Caption { get => Text; set => Text = value; }
    }

    /// <summary>Two panels with a movable splitter between them.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly Splitter splitter;
        private bool horizontal = true;
        private int splitterPosition = 100;
        private SplitFixedPanel fixedPanel = SplitFixedPanel.Panel1;
        private SplitPanelVisibility panelVisibility;

        public SplitContainerControl()
        {
            Panel1 = new SplitGroupPanel { Name = "Panel1" };
            Panel2 = new SplitGroupPanel { Name = "Panel2", Dock = DockStyle.Fill };
            splitter = new Splitter { Width = 5, Height = 5 };
            splitter.SplitterMoved += (s, e) =>
            {
                splitterPosition = fixedPanel == SplitFixedPanel.Panel2 ? (horizontal ? Panel2.Width : Panel2.Height) : (horizontal ? Panel1.Width : Panel1.Height);
                SplitterPositionChanged?.Invoke(this, EventArgs.Empty);
                SplitterMoved?.Invoke(this, EventArgs.Empty);
            };
            Controls.Add(Panel2);
            Controls.Add(splitter);
            Controls.Add(Panel1);
            LookAndFeel = new UserLookAndFeel(this);
            Arrange();
        }

        public event EventHandler SplitterPositionChanged;
        public event EventHandler SplitterMoved;
        public event EventHandler SplitGroupPanelCollapsed;

        public SplitGroupPanel Panel1 { get; private set; }
        public SplitGroupPanel Panel2 { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool IsSplitterFixed { get => !splitter.Enabled; set => splitter.Enabled = !value; }
        public bool ShowCaption { get; set; }
        public bool AllowTouchScroll { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public bool Collapsed { get => panelVisibility != SplitPanelVisibility.Both; set => PanelVisibility = value ? (CollapsePanel == SplitCollapsePanel.Panel2 ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Panel2) : SplitPanelVisibility.Both; }
        public SplitCollapsePanel CollapsePanel { get; set; }

        public bool Horizontal { get => horizontal; set { horizontal = value; Arrange(); } }
        public int SplitterPosition { get => splitterPosition; set { splitterPosition = value; Arrange(); } }
        public SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; Arrange(); } }

        public SplitPanelVisibility PanelVisibility
        {
            get { return panelVisibility; }
            set { panelVisibility = value; Arrange(); SplitGroupPanelCollapsed?.Invoke(this, EventArgs.Empty); }
        }

        public void SetPanelCollapsed(bool collapsed) { Collapsed = collapsed; }
        public void BeginInit() { }
        public void EndInit() { Arrange(); }

        private void Arrange()
        {
            if (splitter == null)
            {
                return;
            }
            SuspendLayout();
            var side = fixedPanel == SplitFixedPanel.Panel2 ? Panel2 : Panel1;
            var other = side == Panel1 ? Panel2 : Panel1;
            side.Dock = horizontal ? (side == Panel1 ? DockStyle.Left : DockStyle.Right) : (side == Panel1 ? DockStyle.Top : DockStyle.Bottom);
            other.Dock = DockStyle.Fill;
            splitter.Dock = side.Dock;
            if (horizontal) side.Width = Math.Max(0, splitterPosition); else side.Height = Math.Max(0, splitterPosition);
            Controls.SetChildIndex(other, 0);
            Controls.SetChildIndex(splitter, 1);
            Controls.SetChildIndex(side, 2);
            Panel1.Visible = panelVisibility != SplitPanelVisibility.Panel2;
            Panel2.Visible = panelVisibility != SplitPanelVisibility.Panel1;
            splitter.Visible = panelVisibility == SplitPanelVisibility.Both;
            ResumeLayout(true);
        }
    }

    public enum SplitCollapsePanel { None, Panel1, Panel2 }

    /// <summary>Message boxes: shows a WinForms message box and returns the button pressed.</summary>
    public static class XtraMessageBox
    {
        /// <summary>
        /// AllowHtmlText and SmartTextWrap are never read, so HTML tags in the text show as
        /// written, while DevExpress renders them when AllowHtmlText is on.
        /// </summary>
        public static bool AllowHtmlText { get; set; }
        public static bool SmartTextWrap { get; set; }

        /// <summary>
        /// Every overload forwards to the WinForms message box, whereas DevExpress shows its own
        /// skinned dialog.
        /// </summary>
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(text, caption, buttons, icon, defaultButton);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) => MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        /// <summary>
        /// The lookAndFeel argument is dropped, while DevExpress paints the dialog with that look
        /// and feel.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
    }
}
