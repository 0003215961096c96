// Stand-in for DevExpress (not the real library): a wizard showing one page at a time with Back/Next/Finish/Cancel buttons.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraWizard
{
    /// <summary>
    /// Imitates the wizard with a page area, a header for interior pages, a side picture for
    /// exterior pages and a button bar. A click raises its click event, then validation and commit
    /// or rollback. ChangePage then raises SelectedPageChanging, and ShowPage leaves only the
    /// chosen page visible, refreshes the header and buttons and raises SelectedPageChanged.
    /// WizardPageCollection owns the pages and makes each one docked and hidden. OnControlAdded
    /// moves a page placed straight on the control into that collection.
    /// </summary>
    public enum Direction { Forward, Backward }

    public enum WizardStyle { Wizard97, WizardAero }

    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; set; }
        public Direction Direction { get; private set; }
    }

    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);

    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(BaseWizardPage prevPage, BaseWizardPage page, Direction direction)
        {
            PrevPage = prevPage;
            Page = page;
            Direction = direction;
        }

        public BaseWizardPage PrevPage { get; private set; }
        public BaseWizardPage Page { get; private set; }
        public Direction Direction { get; private set; }
    }

    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);

    public class WizardCommandButtonClickEventArgs : EventArgs
    {
        public WizardCommandButtonClickEventArgs(BaseWizardPage page)
        {
            Page = page;
        }

        public BaseWizardPage Page { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);

    public class WizardPageValidatingEventArgs : EventArgs
    {
        public WizardPageValidatingEventArgs(Direction direction)
        {
            Direction = direction;
            Valid = true;
        }

        public Direction Direction { get; private set; }
        public bool Valid { get; set; }
        public string ErrorText { get; set; }
        public ErrorIconType ErrorIconType { get; set; }
    }

    public enum ErrorIconType { Error, Warning, Information, None }

    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);

    /// <summary>A wizard page: a panel holding the page's controls.</summary>
    public class BaseWizardPage : Panel
    {
        private bool allowNext = true, allowBack = true, allowCancel = true, allowFinish = true;

        public event WizardPageValidatingEventHandler PageValidating;
        public event EventHandler PageInit;
        public event EventHandler PageCommit;
        public event EventHandler PageRollback;

        public WizardControl Owner => Parent?.Parent as WizardControl;
        public bool AllowNext { get => allowNext; set { allowNext = value; Owner?.UpdateButtons(); } }
        public bool AllowBack { get => allowBack; set { allowBack = value; Owner?.UpdateButtons(); } }
        public bool AllowCancel { get => allowCancel; set { allowCancel = value; Owner?.UpdateButtons(); } }
        public bool AllowFinish { get => allowFinish; set { allowFinish = value; Owner?.UpdateButtons(); } }
        /// <summary>
        /// A page's own Appearance is never read in this stub, whereas DevExpress paints the page
        /// with it.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Owner?.UpdateHeader(); }
        }

        internal bool RaisePageValidating(Direction direction)
        {
            var e = new WizardPageValidatingEventArgs(direction);
            PageValidating?.Invoke(this, e);
            if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText))
            {
                // The box shows only ErrorText, with no caption or icon. ErrorIconType is ignored
                // here, whereas DevExpress takes the box's icon from it.
                MessageBox.Show(e.ErrorText);
            }
            return e.Valid;
        }

        internal void RaisePageInit() { PageInit?.Invoke(this, EventArgs.Empty); }
        internal void RaisePageCommit() { PageCommit?.Invoke(this, EventArgs.Empty); }
        internal void RaisePageRollback() { PageRollback?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>An interior page with a title and a description in the header.</summary>
    public class WizardPage : BaseWizardPage
    {
        private string descriptionText;

        public string DescriptionText { get => descriptionText; set { descriptionText = value; Owner?.UpdateHeader(); } }
    }

    /// <summary>A first or last page: its title and text are drawn at its top, its controls lie below.</summary>
    public abstract class ExteriorWizardPage : BaseWizardPage
    {
        private string proceedText;

        protected ExteriorWizardPage()
        {
            ResizeRedraw = true;
        }

        public string ProceedText { get => proceedText; set { proceedText = value; Invalidate(); } }

        protected abstract string BodyText { get; }

        /// <summary>Below the title and text, where docked controls lie.</summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = base.DisplayRectangle;
                int top;
                using (var titleFont = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold))
                    top = 12 + titleFont.Height * 2 + 8 + TextRenderer.MeasureText(BodyText ?? string.Empty, Font, new Size(Math.Max(1, Width - 24), 0), TextFormatFlags.WordBreak).Height + 8;
                return new Rectangle(rect.X, rect.Y + top, rect.Width, Math.Max(0, rect.Height - top));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var titleFont = new Font(Font.FontFamily, Font.Size * 1.5f, FontStyle.Bold))
            {
                var bounds = new Rectangle(12, 12, Math.Max(0, Width - 24), titleFont.Height * 2);
                TextRenderer.DrawText(e.Graphics, Text, titleFont, bounds, ForeColor, TextFormatFlags.WordBreak);
                var body = new Rectangle(12, bounds.Bottom + 8, bounds.Width, Math.Max(0, Height - bounds.Bottom - 16));
                TextRenderer.DrawText(e.Graphics, BodyText, Font, body, ForeColor, TextFormatFlags.WordBreak);
                if (!string.IsNullOrEmpty(proceedText))
                {
                    TextRenderer.DrawText(e.Graphics, proceedText, Font, new Rectangle(12, Height - Font.Height - 8, bounds.Width, Font.Height + 4), ForeColor, TextFormatFlags.Default);
                }
            }
        }
    }

    /// <summary>The first page: introduction text beside the side image.</summary>
    public class WelcomeWizardPage : ExteriorWizardPage
    {
        private string introductionText;

        public string IntroductionText { get => introductionText; set { introductionText = value; Invalidate(); } }

        protected override string BodyText => introductionText;
    }

    /// <summary>The last page: finish text beside the side image.</summary>
    public class CompletionWizardPage : ExteriorWizardPage
    {
        private string finishText;

        public string FinishText { get => finishText; set { finishText = value; Invalidate(); } }

        protected override string BodyText => finishText;
    }

    /// <summary>The pages of a wizard; adding a page adds it to the wizard's controls.</summary>
    public class WizardPageCollection : Collection<BaseWizardPage>
    {
        private readonly WizardControl owner;

        internal WizardPageCollection(WizardControl owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds the pages, or moves them to the end in the given order where they are already here.</summary>
        public void AddRange(BaseWizardPage[] pages)
        {
            foreach (var page in pages)
            {
                if (Items.Remove(page))
                {
                    Items.Add(page);
                }
                else
                {
                    Add(page);
                }
            }
            owner.ShowFirstPage();
        }

        protected override void InsertItem(int index, BaseWizardPage item)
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
    }

    /// <summary>
    /// A wizard: shows one page at a time. Next/Back raise NextClick/PrevClick, then SelectedPageChanging (the handler may
    /// cancel or pick another page) and SelectedPageChanged. Finish and Cancel raise FinishClick/CancelClick and, unless
    /// cancelled, close the form with OK/Cancel.
    /// </summary>
    public class WizardControl : Control, ISupportInitialize
    {
        private readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 58, BackColor = SystemColors.Window };
        private readonly Label titleLabel = new Label { AutoSize = false, Location = new Point(12, 8), Font = new Font(Control.DefaultFont, FontStyle.Bold), Height = 18 };
        private readonly Label descriptionLabel = new Label { AutoSize = false, Location = new Point(24, 28), Height = 26 };
        private readonly PictureBox headerPicture = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly PictureBox sidePicture = new PictureBox { Dock = DockStyle.Left, Width = 164 };
        private readonly Panel buttonBar = new Panel { Dock = DockStyle.Bottom, Height = 44 };
        private readonly Panel pageArea = new Panel { Dock = DockStyle.Fill };
        private readonly Button backButton = new Button(), nextButton = new Button(), finishButton = new Button(), cancelButton = new Button(), helpButton = new Button();
        private BaseWizardPage selectedPage;
        private bool initializing;
        private bool navigated;
        private string nextText = "&Next >", previousText = "< &Back", finishText = "&Finish", cancelText = "Cancel";

        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            LookAndFeel = new UserLookAndFeel(this);
            header.Controls.Add(headerPicture);
            header.Controls.Add(titleLabel);
            header.Controls.Add(descriptionLabel);
            header.Resize += (s, e) =>
            {
                titleLabel.Width = Math.Max(0, header.Width - headerPicture.Width - titleLabel.Left);
                descriptionLabel.Width = Math.Max(0, header.Width - headerPicture.Width - descriptionLabel.Left);
            };
            foreach (var button in new[] { helpButton, cancelButton, finishButton, nextButton, backButton })
            {
                button.Size = new Size(80, 24);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                buttonBar.Controls.Add(button);
            }
            helpButton.Text = "&Help";
            helpButton.Visible = false;
            buttonBar.Resize += (s, e) => LayoutButtons();
            backButton.Click += (s, e) => PreviousClicked();
            nextButton.Click += (s, e) => NextClicked();
            finishButton.Click += (s, e) => FinishClicked();
            cancelButton.Click += (s, e) => CancelClicked();
            helpButton.Click += (s, e) => HelpClick?.Invoke(this, new WizardButtonClickEventArgs(selectedPage));
            Controls.Add(pageArea);
            Controls.Add(sidePicture);
            Controls.Add(header);
            Controls.Add(buttonBar);
            Dock = DockStyle.Fill;
            UpdateTexts();
        }

        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick;
        public event WizardCommandButtonClickEventHandler PrevClick;
        public event CancelEventHandler FinishClick;
        public event CancelEventHandler CancelClick;
        public event WizardButtonClickEventHandler HelpClick;

        public WizardPageCollection Pages { get; private set; }
        /// <summary>
        /// LookAndFeel and every appearance except Page.BackColor change nothing here.
        /// Page.BackColor only reaches pages added after it is set, whereas DevExpress paints with
        /// all of them.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; private set; }
        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        /// <summary>
        /// WizardStyle is only stored: this stub always uses the Wizard97 header and side picture,
        /// whereas DevExpress draws another layout for WizardAero.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }
        /// <summary>
        /// Animation, page padding and auto scaling are only stored: pages switch at once and fill
        /// the page area, unlike DevExpress, which animates and pads when these are on.
        /// </summary>
        public bool AllowTransitionAnimation { get; set; }
        public bool AllowPagePadding { get; set; } = true;
        public bool AllowAutoScaling { get; set; }
        public bool UseAcceptButton { get; set; } = true;
        public bool UseCancelButton { get; set; } = true;
        public int ImageWidth { get => sidePicture.Width; set => sidePicture.Width = value; }
        public Image Image { get => sidePicture.Image; set { sidePicture.Image = value; UpdateHeader(); } }
        /// <summary>
        /// Tile and None both map to PictureBoxSizeMode.Normal, so Tile draws the image once at the
        /// top left instead of repeating it.
        /// </summary>
        public ImageLayout ImageLayout { get => sidePicture.BackgroundImageLayout; set { sidePicture.BackgroundImageLayout = value; sidePicture.SizeMode = value == ImageLayout.Zoom ? PictureBoxSizeMode.Zoom : value == ImageLayout.Stretch ? PictureBoxSizeMode.StretchImage : value == ImageLayout.Center ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Normal; } }
        public Image HeaderImage { get => headerPicture.Image; set => headerPicture.Image = value; }
        public bool ShowHelpButton { get => helpButton.Visible; set => helpButton.Visible = value; }
        public string NextText { get => nextText; set { nextText = value; UpdateTexts(); } }
        public string PreviousText { get => previousText; set { previousText = value; UpdateTexts(); } }
        public string FinishText { get => finishText; set { finishText = value; UpdateTexts(); } }
        public string CancelText { get => cancelText; set { cancelText = value; UpdateTexts(); } }
        public string HelpText { get => helpButton.Text; set => helpButton.Text = value; }

        public BaseWizardPage SelectedPage
        {
            get { return selectedPage; }
            set { navigated = true; ShowPage(value, Pages.IndexOf(value) >= Pages.IndexOf(selectedPage) ? Direction.Forward : Direction.Backward); }
        }

        public int SelectedPageIndex
        {
            get { return Pages.IndexOf(selectedPage); }
            set { SelectedPage = value >= 0 && value < Pages.Count ? Pages[value] : null; }
        }

        /// <summary>Moves one page forward as the Next button does (without NextClick).</summary>
        public void SetNextPage()
        {
            int index = Pages.IndexOf(selectedPage);
            if (index + 1 < Pages.Count)
            {
                ChangePage(Pages[index + 1], Direction.Forward);
            }
        }

        /// <summary>Moves one page back as the Back button does (without PrevClick).</summary>
        public void SetPreviousPage()
        {
            int index = Pages.IndexOf(selectedPage);
            if (index > 0)
            {
                ChangePage(Pages[index - 1], Direction.Backward);
            }
        }

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            ShowFirstPage();
        }

        /// <summary>Until the user has moved, the first page is the one shown.</summary>
        internal void ShowFirstPage()
        {
            if (!navigated && Pages.Count > 0)
            {
                ShowPage(Pages[0], Direction.Forward);
            }
            UpdateButtons();
        }

        internal void OnPageAdded(BaseWizardPage page)
        {
            page.Dock = DockStyle.Fill;
            page.Visible = false;
            if (Appearance.Page.Options.UseBackColor)
            {
                page.BackColor = Appearance.Page.BackColor;
            }
            pageArea.Controls.Add(page);
            if (selectedPage == null)
            {
                ShowPage(page, Direction.Forward);
            }
            UpdateButtons();
        }

        internal void OnPageRemoved(BaseWizardPage page)
        {
            pageArea.Controls.Remove(page);
            if (page == selectedPage)
            {
                selectedPage = null;
                if (Pages.Count > 0)
                {
                    ShowPage(Pages[0], Direction.Forward);
                }
            }
            UpdateButtons();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is BaseWizardPage page && !Pages.Contains(page))
            {
                Controls.Remove(page);
                Pages.Add(page);
            }
        }

        internal void UpdateButtons()
        {
            int index = Pages.IndexOf(selectedPage);
            bool last = index == Pages.Count - 1;
            bool completion = selectedPage is CompletionWizardPage;
            backButton.Enabled = index > 0 && (selectedPage?.AllowBack ?? false);
            nextButton.Visible = !(last || completion);
            finishButton.Visible = last || completion;
            nextButton.Enabled = selectedPage?.AllowNext ?? false;
            finishButton.Enabled = selectedPage?.AllowFinish ?? false;
            cancelButton.Enabled = selectedPage?.AllowCancel ?? true;
            var form = FindForm();
            if (form != null)
            {
                if (UseAcceptButton) form.AcceptButton = finishButton.Visible ? finishButton : nextButton;
                if (UseCancelButton) form.CancelButton = cancelButton;
                // The form gives its cancel button DialogResult.Cancel, which closes the form on the
                // click, before CancelClick may refuse (its box was then not modal to the wizard).
                cancelButton.DialogResult = DialogResult.None;
            }
            LayoutButtons();
        }

        internal void UpdateHeader()
        {
            bool interior = selectedPage is WizardPage;
            header.Visible = interior;
            sidePicture.Visible = !interior && sidePicture.Image != null;
            titleLabel.Text = selectedPage?.Text;
            descriptionLabel.Text = (selectedPage as WizardPage)?.DescriptionText;
        }

        private void UpdateTexts()
        {
            backButton.Text = previousText;
            nextButton.Text = nextText;
            finishButton.Text = finishText;
            cancelButton.Text = cancelText;
        }

        private void LayoutButtons()
        {
            int x = buttonBar.Width - 12;
            foreach (var button in new[] { helpButton, cancelButton, finishButton, nextButton, backButton })
            {
                if (!button.Visible)
                {
                    continue;
                }
                x -= button.Width;
                button.Location = new Point(x, 10);
                x -= button == finishButton || button == nextButton ? 0 : 8;
                if (button == cancelButton) x -= 4;
            }
        }

        private void NextClicked()
        {
            var click = new WizardCommandButtonClickEventArgs(selectedPage);
            NextClick?.Invoke(this, click);
            if (click.Handled || selectedPage == null || !selectedPage.RaisePageValidating(Direction.Forward))
            {
                return;
            }
            selectedPage.RaisePageCommit();
            int index = Pages.IndexOf(selectedPage);
            if (index + 1 < Pages.Count)
            {
                ChangePage(Pages[index + 1], Direction.Forward);
            }
        }

        private void PreviousClicked()
        {
            var click = new WizardCommandButtonClickEventArgs(selectedPage);
            PrevClick?.Invoke(this, click);
            if (click.Handled || selectedPage == null)
            {
                return;
            }
            selectedPage.RaisePageRollback();
            int index = Pages.IndexOf(selectedPage);
            if (index > 0)
            {
                ChangePage(Pages[index - 1], Direction.Backward);
            }
        }

        private void FinishClicked()
        {
            if (selectedPage != null && !selectedPage.RaisePageValidating(Direction.Forward))
            {
                return;
            }
            var e = new CancelEventArgs();
            FinishClick?.Invoke(this, e);
            if (!e.Cancel)
            {
                CloseForm(DialogResult.OK);
            }
        }

        private void CancelClicked()
        {
            var e = new CancelEventArgs();
            CancelClick?.Invoke(this, e);
            if (!e.Cancel)
            {
                CloseForm(DialogResult.Cancel);
            }
        }

        private void CloseForm(DialogResult result)
        {
            var form = FindForm();
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.DialogResult == DialogResult.None)
            {
                form.DialogResult = result;
            }
            if (!form.Modal)
            {
                form.Close();
            }
        }

        /// <summary>Raises SelectedPageChanging (which may cancel or redirect) and shows the page it settles on.</summary>
        private void ChangePage(BaseWizardPage page, Direction direction)
        {
            var changing = new WizardPageChangingEventArgs(selectedPage, page, direction);
            SelectedPageChanging?.Invoke(this, changing);
            if (changing.Cancel || changing.Page == null)
            {
                return;
            }
            navigated = true;
            ShowPage(changing.Page, direction);
        }

        private void ShowPage(BaseWizardPage page, Direction direction)
        {
            if (page == null || page == selectedPage)
            {
                return;
            }
            var previous = selectedPage;
            selectedPage = page;
            foreach (var other in Pages)
            {
                other.Visible = other == page;
            }
            page.RaisePageInit();
            UpdateHeader();
            UpdateButtons();
            if (!initializing)
            {
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(previous, page, direction));
            }
        }
    }

    /// <summary>The appearances of the wizard's parts.</summary>
    public class WizardAppearanceCollection
    {
        public AppearanceObject Page { get; } = new AppearanceObject();
        public AppearanceObject ExteriorPage { get; } = new AppearanceObject();
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject HeaderTitle { get; } = new AppearanceObject();
        public AppearanceObject HeaderDescription { get; } = new AppearanceObject();
        public AppearanceObject AeroWizardTitle { get; } = new AppearanceObject();
    }

    public class WizardButtonClickEventArgs : EventArgs
    {
        public WizardButtonClickEventArgs(BaseWizardPage page)
        {
            Page = page;
        }

        public BaseWizardPage Page { get; private set; }
    }

    public delegate void WizardButtonClickEventHandler(object sender, WizardButtonClickEventArgs e);
}
