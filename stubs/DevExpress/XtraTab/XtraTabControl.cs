// Stand-in for DevExpress (not the real library): a tab control with a header strip; hidden pages keep their place.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public enum TabHeaderLocation { Top, Left, Right, Bottom }

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; private set; }
        public XtraTabPage Page { get; private set; }
    }

    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangingEventArgs : TabPageChangedEventArgs
    {
        public TabPageChangingEventArgs(XtraTabPage prevPage, XtraTabPage page) : base(prevPage, page) { }

        public bool Cancel { get; set; }
    }

    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);

    /// <summary>One page of an <see cref="XtraTabControl"/>.</summary>
    public class XtraTabPage : Panel
    {
        private bool pageVisible = true;
        private bool pageEnabled = true;

        public XtraTabControl TabControl => Parent?.Parent as XtraTabControl;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// ImageIndex and Tooltip are stored but never read here, so a header shows only Image.
        /// DevExpress draws the image that ImageIndex picks from the control's Images and shows the
        /// tooltip when the pointer is over the header.
        /// </summary>
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string Tooltip { get; set; }

        public bool PageVisible { get => pageVisible; set { pageVisible = value; TabControl?.UpdateHeaders(); } }
        public bool PageEnabled { get => pageEnabled; set { pageEnabled = value; TabControl?.UpdateHeaders(); } }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; TabControl?.UpdateHeaders(); }
        }
    }

    /// <summary>The pages of a tab control.</summary>
    public class XtraTabPageCollection : Collection<XtraTabPage>
    {
        private readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public XtraTabPage Add(string text)
        {
            var page = new XtraTabPage { Text = text };
            Add(page);
            return page;
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (var page in pages)
            {
                Add(page);
            }
        }

        protected override void InsertItem(int index, XtraTabPage item)
        {
            if (Contains(item))
            {
                return;
            }
            base.InsertItem(index, item);
            owner.OnPageAdded(item);
        }

        protected override void RemoveItem(int index)
        {
            var page = this[index];
            base.RemoveItem(index);
            owner.OnPageRemoved(page);
        }

        protected override void ClearItems()
        {
            var pages = this.ToList();
            base.ClearItems();
            pages.ForEach(owner.OnPageRemoved);
        }
    }

    /// <summary>A tab control: clicking a header shows its page and raises SelectedPageChanging/SelectedPageChanged.</summary>
    public class XtraTabControl : Control, ISupportInitialize
    {
        private readonly FlowLayoutPanel headers = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, WrapContents = true, Padding = new Padding(2, 2, 2, 0) };
        private readonly Panel pageArea = new Panel { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
        private XtraTabPage selectedPage;
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;
        private TabHeaderLocation headerLocation;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            LookAndFeel = new UserLookAndFeel(this);
            Controls.Add(pageArea);
            Controls.Add(headers);
            Size = new Size(300, 200);
        }

        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;

        public XtraTabPageCollection TabPages { get; private set; }
        public UserLookAndFeel LookAndFeel { get; private set; }
        /// <summary>
        /// Appearance and AppearancePage are never applied to headers or pages in this stub, while
        /// DevExpress paints with them.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearancePage { get; } = new AppearanceObject();
        /// <summary>
        /// Images, BorderStyle and MultiLine are only stored, and no code here reads them. Headers
        /// therefore always wrap through the FlowLayoutPanel's WrapContents and no border style
        /// applies. In DevExpress, MultiLine decides whether headers wrap into rows and BorderStyle
        /// sets the frame.
        /// </summary>
        public object Images { get; set; }
        public XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool MultiLine { get; set; }

        public DefaultBoolean ShowTabHeader { get => showTabHeader; set { showTabHeader = value; headers.Visible = value != DefaultBoolean.False; } }

        public TabHeaderLocation HeaderLocation
        {
            get { return headerLocation; }
            set
            {
                headerLocation = value;
                headers.Dock = value == TabHeaderLocation.Bottom ? DockStyle.Bottom : value == TabHeaderLocation.Left ? DockStyle.Left : value == TabHeaderLocation.Right ? DockStyle.Right : DockStyle.Top;
                headers.FlowDirection = value == TabHeaderLocation.Left || value == TabHeaderLocation.Right ? FlowDirection.TopDown : FlowDirection.LeftToRight;
            }
        }

        public XtraTabPage SelectedTabPage
        {
            get { return selectedPage; }
            set { SelectPage(value); }
        }

        public int SelectedTabPageIndex
        {
            get { return TabPages.IndexOf(selectedPage); }
            // An index outside the pages (-1) leaves the selected page: a control with pages shows one.
            set { if (value >= 0 && value < TabPages.Count) SelectPage(TabPages[value]); }
        }

        public void BeginInit() { }
        public void EndInit() { UpdateHeaders(); }

        internal void OnPageAdded(XtraTabPage page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = page == selectedPage;
            pageArea.Controls.Add(page);
            if (selectedPage == null && page.PageVisible)
            {
                SelectPage(page);
            }
            UpdateHeaders();
        }

        internal void OnPageRemoved(XtraTabPage page)
        {
            pageArea.Controls.Remove(page);
            if (page == selectedPage)
            {
                selectedPage = null;
                SelectPage(TabPages.FirstOrDefault(p => p.PageVisible));
            }
            UpdateHeaders();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is XtraTabPage page)
            {
                Controls.Remove(page);
                TabPages.Add(page);
            }
        }

        internal void UpdateHeaders()
        {
            headers.SuspendLayout();
            headers.Controls.Clear();
            foreach (var page in TabPages.Where(p => p.PageVisible))
            {
                var header = new CheckBox
                {
                    Appearance = System.Windows.Forms.Appearance.Button,
                    AutoSize = true,
                    Text = page.Text,
                    Image = page.Image,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    Checked = page == selectedPage,
                    Enabled = page.PageEnabled,
                    AutoCheck = false,
                    Margin = new Padding(0, 0, 2, 0),
                    Tag = page,
                };
                header.Click += (s, e) => SelectPage((XtraTabPage)((Control)s).Tag);
                headers.Controls.Add(header);
            }
            headers.ResumeLayout();
            if (selectedPage != null && !selectedPage.PageVisible)
            {
                SelectPage(TabPages.FirstOrDefault(p => p.PageVisible));
            }
        }

        private void SelectPage(XtraTabPage page)
        {
            // A hidden or disabled page can't be selected.
            if (page == selectedPage || (page != null && (!page.PageVisible || !page.PageEnabled) && TabPages.Contains(page)))
            {
                return;
            }
            var previous = selectedPage;
            var changing = new TabPageChangingEventArgs(previous, page);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                return;
            }
            selectedPage = page;
            foreach (var other in TabPages)
            {
                other.Visible = other == page;
            }
            foreach (Control header in headers.Controls)
            {
                ((CheckBox)header).Checked = header.Tag == page;
            }
            SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(previous, page));
        }
    }
}
