// Stand-in for DevExpress XtraBars.Docking (not the real library): dock panels hosting controls at the edges of a form, on WinForms panels.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public enum DockPanelState { Regular, Hidden, AutoHidden, Float }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);

    public class DockPanelEventArgs : EventArgs
    {
        public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
        public DockPanel Panel { get; private set; }
    }

    public class VisibilityChangedEventArgs : DockPanelEventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility) : base(panel) { Visibility = visibility; OldVisibility = oldVisibility; }
        public DockVisibility Visibility { get; private set; }
        public DockVisibility OldVisibility { get; private set; }
    }

    public class DockingOptions
    {
        public bool FloatOnDblClick { get; set; } = true;
        public bool HideImmediatelyOnAutoHide { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowMaximizeButton { get; set; } = true;
        public bool ShowAutoHideButton { get; set; } = true;
        public bool AllowDockBottom { get; set; } = true;
        public bool AllowDockFill { get; set; } = true;
        public bool AllowDockLeft { get; set; } = true;
        public bool AllowDockRight { get; set; } = true;
        public bool AllowDockTop { get; set; } = true;
        public bool AllowFloating { get; set; } = true;
    }

    public class DockPanelCollection : Collection<DockPanel>
    {
        private readonly DockManager m_manager;
        internal DockPanelCollection(DockManager manager) { m_manager = manager; }
        public void AddRange(DockPanel[] panels) { foreach (var p in panels) Add(p); }
        public DockPanel this[string name] { get { foreach (var p in this) if (p.Name == name) return p; return null; } }
        protected override void InsertItem(int index, DockPanel panel)
        {
            base.InsertItem(index, panel);
            if (m_manager != null) { panel.DockManager = m_manager; m_manager.PlacePanels(); }
        }
    }

    public class AutoHideContainerCollection : Collection<AutoHideContainer>
    {
        public void AddRange(AutoHideContainer[] containers) { foreach (var c in containers) Add(c); }
    }

    /// <summary>Owns the dock panels of a form and puts the root panels on it, inside the ribbon and status bar.</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private int m_init;

        public DockManager() { RootPanels = new DockPanelCollection(this); Panels = new DockPanelCollection(null); }
        public DockManager(IContainer container) : this() { container?.Add(this); }

        public ContainerControl Form { get; set; }
        public DockPanelCollection RootPanels { get; private set; }
        public DockPanelCollection Panels { get; private set; }
        public AutoHideContainerCollection AutoHideContainers { get; } = new AutoHideContainerCollection();
        public StringCollection TopZIndexControls { get; } = new StringCollection();
        public DockingOptions DockingOptions { get; } = new DockingOptions();
        public BarAndDockingController Controller { get; set; }
        public DockPanel ActivePanel { get; set; }
        public int Count => Panels.Count;
        public DockPanel this[int index] => Panels[index];

        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;

        internal void RaiseVisibilityChanged(VisibilityChangedEventArgs e) { VisibilityChanged?.Invoke(this, e); }

        public void BeginInit() { m_init++; }
        public void EndInit() { if (--m_init <= 0) { m_init = 0; PlacePanels(); } }
        public void BeginUpdate() { }
        public void EndUpdate() { }

        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel { Dock = dock };
            RootPanels.Add(panel);
            return panel;
        }

        /// <summary>
        /// Adds root panels not yet on the form, in front of the ribbon and bars and behind fill controls.
        /// Until the form has its handle its designer code may still add them itself, in its own order.
        /// </summary>
        internal void PlacePanels()
        {
            if (m_init > 0 || Form == null) return;
            foreach (var panel in RootPanels) if (!Panels.Contains(panel)) Panels.Add(panel);
            if (!Form.IsHandleCreated)
            {
                Form.HandleCreated -= Form_HandleCreated;
                Form.HandleCreated += Form_HandleCreated;
                return;
            }
            foreach (var panel in RootPanels)
            {
                if (panel.Parent != null) continue;
                Form.Controls.Add(panel);
                int fill = 0;
                foreach (Control c in Form.Controls) if (c != panel && c.Dock == DockStyle.Fill) fill++;
                Form.Controls.SetChildIndex(panel, fill);
            }
        }

        private void Form_HandleCreated(object sender, EventArgs e)
        {
            ((Control)sender).HandleCreated -= Form_HandleCreated;
            if (sender == Form) PlacePanels();
        }
    }

    /// <summary>A panel docked at one edge of a form, with a caption, holding a ControlContainer, sized by dragging its inner edge.</summary>
    public class DockPanel : Panel
    {
        private DockVisibility m_visibility = DockVisibility.Visible;
        private DockingStyle m_dock = DockingStyle.Left;
        private const int CaptionHeight = 20;
        private const int SizingEdge = 4;
        private const int MinSize = 40;
        private int m_sizing = -1;

        public DockPanel()
        {
            Dock = DockingStyle.Left;
            Width = 200;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public DockManager DockManager { get; internal set; }
        public Guid ID { get; set; }
        public DockingOptions Options { get; } = new DockingOptions();
        public Size OriginalSize { get; set; }
        public DockingStyle SavedDock { get; set; }
        public int SavedIndex { get; set; }
        public Size FloatSize { get; set; }
        public Point FloatLocation { get; set; }
        public int TabsPosition { get; set; }
        public Image Image { get; set; }
        public string Hint { get; set; }

        public ControlContainer ControlContainer
        {
            get { foreach (Control c in Controls) if (c is ControlContainer) return (ControlContainer)c; return null; }
        }

        public DockPanelState State => m_visibility == DockVisibility.Hidden ? DockPanelState.Hidden : m_visibility == DockVisibility.AutoHide ? DockPanelState.AutoHidden : DockPanelState.Regular;

        /// <summary>The edge the panel docks to.</summary>
        public new DockingStyle Dock
        {
            get { return m_dock; }
            set
            {
                m_dock = value;
                switch (value)
                {
                    case DockingStyle.Top: base.Dock = DockStyle.Top; break;
                    case DockingStyle.Bottom: base.Dock = DockStyle.Bottom; break;
                    case DockingStyle.Right: base.Dock = DockStyle.Right; break;
                    case DockingStyle.Fill: base.Dock = DockStyle.Fill; break;
                    case DockingStyle.Float: base.Dock = DockStyle.None; break;
                    default: base.Dock = DockStyle.Left; break;
                }
                // the sizing edge faces the middle; at the bottom it is the caption's top
                Padding = new Padding(base.Dock == DockStyle.Right ? SizingEdge : 0, CaptionHeight, base.Dock == DockStyle.Left ? SizingEdge : 0, base.Dock == DockStyle.Top ? SizingEdge : 0);
            }
        }

        private bool Across => base.Dock == DockStyle.Left || base.Dock == DockStyle.Right;

        /// <summary>The width (at the left or right, else the height) the panel takes with its inner edge at the point; -1 floating or filling.</summary>
        private int Reach(Point p)
        {
            switch (base.Dock)
            {
                case DockStyle.Left: return p.X;
                case DockStyle.Right: return Width - p.X;
                case DockStyle.Top: return p.Y;
                case DockStyle.Bottom: return Height - p.Y;
                default: return -1;
            }
        }

        private bool OnSizingEdge(Point p) { int off = (Across ? Width : Height) - Reach(p); return Reach(p) >= 0 && off >= 0 && off <= SizingEdge; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && OnSizingEdge(e.Location)) { m_sizing = (Across ? Width : Height) - Reach(e.Location); Capture = true; }
        }

        /// <summary>Over the sizing edge the cursor shows the way it sizes; dragging it sizes the panel, leaving the middle (the site's fill control) at least MinSize.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Mono keeps Cursor.Current over every window until it is cleared (Windows drops it at the next move), so a Default the program set after its hourglass would hide the edge's cursor
            if (Cursor.Current == Cursors.Default) Cursor.Current = null;
            if (m_sizing < 0) { Cursor = OnSizingEdge(e.Location) ? (Across ? Cursors.SizeWE : Cursors.SizeNS) : null; return; }
            int max = int.MaxValue;
            Control site = Parent is AutoHideContainer ? Parent : this;
            if (site.Parent != null) foreach (Control c in site.Parent.Controls) if (c.Dock == DockStyle.Fill && c.Visible) max = (Across ? Width + c.Width : Height + c.Height) - MinSize;
            int size = Math.Max(MinSize, Math.Min(Reach(e.Location) + m_sizing, max));
            if (Across) Width = size; else Height = size;
        }

        protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); m_sizing = -1; Capture = false; }
        protected override void OnMouseLeave(EventArgs e) { base.OnMouseLeave(e); if (m_sizing < 0) Cursor = null; }

        /// <summary>Shown, hidden or auto-hidden (shown as a docked panel here); a change raises VisibilityChanged.</summary>
        public DockVisibility Visibility
        {
            get { return m_visibility; }
            set
            {
                if (m_visibility == value) return;
                var old = m_visibility;
                m_visibility = value;
                Visible = value != DockVisibility.Hidden;
                var args = new VisibilityChangedEventArgs(this, value, old);
                VisibilityChanged?.Invoke(this, args);
                DockManager?.RaiseVisibilityChanged(args);
            }
        }

        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelEventHandler ClosingPanel;
        public event DockPanelEventHandler ClosedPanel;

        public new void Show() { Visibility = DockVisibility.Visible; base.Show(); }
        public new void Hide() { Visibility = DockVisibility.Hidden; }
        public void Close() { Visibility = DockVisibility.Hidden; ClosedPanel?.Invoke(this, new DockPanelEventArgs(this)); }
        public void HideImmediately() { Hide(); }
        public void ShowSliding() { Show(); }
        public void HideSliding() { }

        public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

        /// <summary>A size set from code on a docked panel keeps its dock site's height at the left or right (its width at the top or bottom).</summary>
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (Parent != null && (specified & BoundsSpecified.Height) != 0 && Across) height = Height;
            if (Parent != null && (specified & BoundsSpecified.Width) != 0 && (base.Dock == DockStyle.Top || base.Dock == DockStyle.Bottom)) width = Width;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var caption = new Rectangle(0, 0, Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, caption);
            TextRenderer.DrawText(e.Graphics, Text, Font, caption, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>The client area of a dock panel.</summary>
    public class ControlContainer : Panel
    {
        public ControlContainer() { base.Dock = DockStyle.Fill; }
    }

    /// <summary>Holds auto-hidden panels at an edge of a form.</summary>
    public class AutoHideContainer : Panel
    {
        public AutoHideContainer() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
    }
}
