/*
 * Shows a modal preview of a card template, either one side of the first card or, in page preview,
 * the first page of a sheet, and lets the user switch sides, zoom, drag to pan and quick print.
 * The static ShowForm builds the form, renders the bitmap into _previewImage, fits it to the panel
 * and runs it as a dialog. Every zoom path ends in ZoomImage, which rescales _previewImage into
 * _scaledImage, updates the caption and scrolls back to the point saved in _centerPointRatio.
 * panel1_Paint then centres or crops _scaledImage. A render must happen before any zoom, because
 * the zoom code reads _previewImage's size.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Core;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ELBETO.AsureID.Printing.Dialogs
{
    public partial class CardPreviewForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Template whose first card (Cards[0]) drives every render, side check and print in this
        /// form; the constructor assumes at least one card.
        /// </summary>
        private CardTemplate _template;
        /// <summary>
        /// Unscaled bitmap of the current side or sheet page, replaced on each RenderImage and the
        /// source of every rescale.
        /// </summary>
        private Bitmap _previewImage;
        /// <summary>
        /// _previewImage resized by the last successful ZoomImage; this is what panel1_Paint draws.
        /// While it is null, Paint zooms first.
        /// </summary>
        private Bitmap _scaledImage;
        /// <summary>
        /// Index into _zoomLevels for stepping; 5 selects 1.0 in both the card list and the shorter
        /// page-preview list.
        /// </summary>
        private int _zoomIndex = 5;
        /// <summary>
        /// Discrete steps for ZoomIn and ZoomOut; ZoomToFit may use a factor between two steps.
        /// </summary>
        private float[] _zoomLevels = new float[] { 0.25f, 0.33f, 0.5f, 0.66f, 0.75f, 1.0f, 1.25f, 1.5f, 2.0f, 3.0f };
        /// <summary>
        /// Point of the scaled image, as fractions of its width and height, that should sit at the
        /// panel centre; (0.5, 0.5) is the image centre. It keeps the same spot in view across
        /// rescales.
        /// </summary>
        private PointF _centerPointRatio = new PointF(0.5f, 0.5f);
        /// <summary>
        /// Last factor passed to ZoomImage, reused by the parameterless overload after a re-render
        /// so the size stays the same.
        /// </summary>
        private float _zoomFactor = 1.0f;
        /// <summary>
        /// True from ZoomToFit until the next step zoom; it makes a resize refit and changes how
        /// ZoomOut picks its level.
        /// </summary>
        private bool _zoomToFit = false;
        /// <summary>
        /// True while the left button is held on the panel, so MouseMove pans instead of only
        /// tracking.
        /// </summary>
        private bool _movingImage = false;
        /// <summary>
        /// Last mouse position seen by MouseMove, the origin of the next pan delta.
        /// </summary>
        private Point _mouseLocation;
        /// <summary>
        /// Counter whose parity picks the side: even is the front (CardSides[0]), odd is the back
        /// (CardSides[1]); SwitchSides increments it, so it toggles.
        /// </summary>
        private int _viewingCardSide = 0;
        /// <summary>
        /// When true, RenderImage draws the first sheet page through SheetPrinting instead of one
        /// card side.
        /// </summary>
        private bool _pagePreview = false;
        /// <summary>
        /// Created by RenderImage in page preview only; quick print in page preview uses it, so
        /// nothing prints from the sheet until a render has run.
        /// </summary>
        private SheetPrinting _sheetPrinting;
        /// <summary>
        /// Set by InitData, either to a newly opened database or to the template's own; the record
        /// navigation methods step through it.
        /// </summary>
        private CardDatabase _cardDatabase;

        #region Properties

        /// <summary>
        /// Setting this does not rescale; the next ZoomImage call reads the new bitmap.
        /// </summary>
        public Bitmap PreviewImage
        {
            get { return _previewImage; }
            set { _previewImage = value; }

        }

        #endregion

        #region Constructors

        /// <summary>
        /// Opens on the front side.
        /// </summary>
        public CardPreviewForm(CardTemplate Template, bool PagePreview, bool EnableQuickPrint)
            : this(Template, PagePreview, EnableQuickPrint, false)
        { }

        public CardPreviewForm(CardTemplate Template, bool PagePreview, bool EnableQuickPrint, bool showCardBack)
        {
            // Designer controls must exist before the code below sets toolbar images and ribbon
            // button states.
            InitializeComponent();
            
            _template = Template;
            _pagePreview = PagePreview;

            #region Toolbar

            _toolBar.ImageList = new ImageList();
            _toolBar.ImageList.ImageSize = new Size(32, 32);
            _toolBar.ImageList.TransparentColor = Color.White;
            _toolBar.ImageList.Images.Add(Properties.Resources.DualCard);
            _toolBar.ImageList.Images.Add(Properties.Resources.Zoom_in);
            _toolBar.ImageList.Images.Add(Properties.Resources.FitCardToView);
            _toolBar.ImageList.Images.Add(Properties.Resources.Zoom_out);

            // Toolbar clicks are dispatched by button position in _toolBar_ButtonClick.
            _toolBar.ButtonClick += new ToolBarButtonClickEventHandler(_toolBar_ButtonClick);

            // Disable the side buttons for page preview and single sided cards
            if (_pagePreview || _template.Cards[0].CardNumberOfSides == CardNumberOfSides.singleSided)
            {
                // Both side buttons are disabled together; the front button stays pressed as set
                // in the designer.
                barButtonItemViewFront.Enabled = barButtonItemViewBack.Enabled = false;
            }

            // Otherwise, show the back side of dual sided cards if requested
            else
            {
                // SwitchSides moves _viewingCardSide from 0 to 1 and renders the back; it does not
                // touch the ribbon buttons, so their pressed states are swapped here.
                if (showCardBack && _template.Cards[0].CardNumberOfSides == CardNumberOfSides.twoSided)
                {
                    SwitchSides();
                    barButtonItemViewFront.Down = false;
                    barButtonItemViewBack.Down = true;
                }
            }

            #endregion Toolbar

            // This six-entry list ends at 1.0, and the default index 5 is its last entry, so
            // ZoomIn returns at once until the index drops.
            if (_pagePreview)
                _zoomLevels = new float[] { 0.25f, 0.33f, 0.5f, 0.66f, 0.75f, 1.0f };

            if (!EnableQuickPrint)
            {
                barButtonItemQuickPrint.Enabled = false;
            }


        }

        #endregion // Constructors

        #region Static Methods
        public static void ShowForm(CardTemplate Template, bool PagePreview, bool EnableQuickPrint)
        {
            ShowForm(Template, PagePreview, EnableQuickPrint, null);
        }

        public static void ShowForm(CardTemplate Template, bool PagePreview, bool EnableQuickPrint, IWin32Window parentWindow)
        {
            ShowForm(Template, PagePreview, EnableQuickPrint, false, parentWindow);
        }

        public static void ShowForm(CardTemplate Template, bool PagePreview, bool EnableQuickPrint, bool showCardBack, IWin32Window parentWindow)
        {
            // a page preview needs at least one printer
            if (PagePreview && PrinterHelper.GetPrinters().Length == 0)
                return;

            // The constructor sets side and zoom state; rendering and fitting follow before the
            // dialog is shown.
            var dlg = new CardPreviewForm(Template, PagePreview, EnableQuickPrint, showCardBack);

            dlg._pagePreview = PagePreview;
            // Renders the side chosen by _viewingCardSide, or the sheet page, before ZoomToFit
            // divides by the preview size.
            dlg.RenderImage();
            dlg.StartPosition = FormStartPosition.CenterParent;
            // Fits the image to the panel as sized by the resources, so the dialog opens with the
            // whole card or page visible.
            dlg.ZoomToFit();
            if (parentWindow != null)
                dlg.ShowDialog(parentWindow);
            else
                dlg.ShowDialog();

            // A form shown with ShowDialog is hidden, not disposed, when closed, so it is disposed
            // here once the dialog returns.
            dlg.Dispose();
        }

        /// <summary>
        /// Renders the front with rounded corners without creating a form; a null template raises a
        /// plain Exception.
        /// </summary>
        public static Bitmap GetPreviewImageFront(CardTemplate Template)
        {
            if (Template == null)
            {
                throw new Exception("Template paramater is null");
            }

            CardRendering rendering = new CardRendering(Template.Cards[0].CardSides[0]);
            rendering.DrawRoundedCorners = true;
            return rendering.RenderToImage(CardMode.Preview);
        }
        
        /// <summary>
        /// Indexes CardSides[1] directly, so the first card must have a second side.
        /// </summary>
        public static Bitmap GetPreviewImageBack(CardTemplate Template)
        {
            if (Template == null)
            {
                throw new Exception("Template paramater is null");
            }

            CardRendering rendering = new CardRendering(Template.Cards[0].CardSides[1]);
            rendering.DrawRoundedCorners = true;
            return rendering.RenderToImage(CardMode.Preview);
        }

        #endregion // Static Methods

        #region Events

        /// <summary>
        /// Static, so a handler attached here applies to every instance of this form; with any
        /// handler attached, quick print hands off to it instead of printing.
        /// </summary>
        public static event EventHandler Print;
        /// <summary>
        /// Sends the form as sender; the quick print handler checks for subscribers before calling
        /// this.
        /// </summary>
        private void RaisePrintEvent()
        {
            Print(this, new EventArgs());
        }
        #endregion Events

        #region Methods

        /// <summary>
        /// Acts only on two-sided cards: flips the side by parity, re-renders and reapplies the
        /// current factor so the zoom stays the same.
        /// </summary>
        private void SwitchSides()
        {
            if (_template.Cards[0].CardNumberOfSides == CardNumberOfSides.twoSided)
            {
                _viewingCardSide++;

                RenderImage();

                ZoomImage();
            }

        }

        #region Render Image

        /// <summary>
        /// Page preview builds a new SheetPrinting on every call and takes its first page.
        /// Otherwise the side comes from parity, e.g. _viewingCardSide 3 gives 3 % 2 = 1, the back.
        /// </summary>
        private void RenderImage()
        {
            if (_pagePreview)
            {
                _sheetPrinting = new SheetPrinting(_template);
                _previewImage = _sheetPrinting.PreviewFirstPage();
            }
            else
            {
                var cardRendering = new CardRendering(_template.Cards[0].CardSides[_viewingCardSide % 2]);
                cardRendering.DrawRoundedCorners = true;
                _previewImage = cardRendering.RenderToImage(CardMode.Preview);
            }

        }

        #endregion

        #region Draw Panel

        /// <summary>
        /// Sets the scroll minimum to the scaled size, so scrollbars appear only on an axis where
        /// the image is larger than the panel.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            if (_scaledImage == null)
            {
                ZoomImage(_zoomLevels[_zoomIndex]);
            }

            panel1.AutoScrollMinSize = _scaledImage.Size;
            panel1.AutoScroll = true;

            int Tx, Ty;

            // An axis that overflows follows the scroll position (zero or negative); a smaller
            // axis is centred, e.g. panel height 400 and image height 300 give Ty = 50.
            if (_scaledImage.Height > panel1.Height)
            {
                Ty = panel1.AutoScrollPosition.Y;
            }
            else
            {
                Ty = (panel1.Height - _scaledImage.Height) / 2;
            }

            if (_scaledImage.Width > panel1.Width)
            {
                Tx = panel1.AutoScrollPosition.X;
            }
            else
            {
                Tx = (panel1.Width - _scaledImage.Width) / 2;
            }

            // When both axes overflow, only the visible window is copied, starting at (-Tx, -Ty),
            // the amount scrolled off. Otherwise the whole image is drawn at the offset.
            if (_scaledImage.Height > panel1.Height && _scaledImage.Width > panel1.Width)
            {
                Rectangle sourceRect = new Rectangle(new Point(-1 * Tx, -1 * Ty), panel1.Size);
                Rectangle destRect = new Rectangle(Point.Empty, panel1.Size);
                g.DrawImage(_scaledImage, destRect, sourceRect, GraphicsUnit.Pixel);
            }
            else
            {
                g.DrawImage(_scaledImage, new Point(Tx, Ty));
            }
        }

        #endregion Draw Panel

        #region Image Zooming

        // uses the same zoom factor as previously used
        private void ZoomImage()
        {
            ZoomImage(_zoomFactor);
        }

        /// <summary>
        /// Stores the factor, then rescales with bicubic interpolation, e.g. a 1000x630 preview at
        /// 0.5 becomes 500x315. If either size truncates to zero, it returns and keeps the previous
        /// _scaledImage and caption.
        /// </summary>
        private void ZoomImage(float ZoomFactor)
        {
            _zoomFactor = ZoomFactor;

            int zoomWidth = (Int32)(_previewImage.Width * ZoomFactor);
            int zoomHeight = (Int32)(_previewImage.Height * ZoomFactor);

            if (zoomWidth <= 0 || zoomHeight <= 0)
            {
                return;
            }

            _scaledImage = new Bitmap(zoomWidth, zoomHeight, PixelFormat.Format32bppArgb);

            Graphics g = Graphics.FromImage(_scaledImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(_previewImage, new Rectangle(0, 0, zoomWidth, zoomHeight),
                    new Rectangle(0, 0, _previewImage.Width, _previewImage.Height), GraphicsUnit.Pixel);
            g.Dispose();

            // The caption shows the factor as a whole percentage, e.g. 0.66 shows as 66%.
            this.Text = string.Format("{0} ({1}%)", Properties.Resources.CardPreviewCaption, (ZoomFactor * 100.0f).ToString("0")); 
            // update title bar so user can see zoom factor
            panel1.Invalidate();

            // After the rescale, scrolls so the saved ratio point lands at the panel centre.
            UpdateScrollPosition();
        }

        private void UpdateScrollPosition()
        {
            // Example: ratio 0.5, scaled width 1000 and panel width 400 give 500 - 200 = 300.
            // AutoScrollPosition is set with positive values but reads back as negative.
            int autoScrollPosX = (int)(_centerPointRatio.X * _scaledImage.Width - panel1.Width / 2);
            int autoScrollPosY = (int)(_centerPointRatio.Y * _scaledImage.Height - panel1.Height / 2);
            panel1.AutoScrollPosition = new Point(autoScrollPosX, autoScrollPosY);
        }

        /// <summary>
        /// Inverse of UpdateScrollPosition: negated scroll offset plus half the panel, divided by
        /// the scaled size. It must run before a rescale, while _scaledImage still matches what is
        /// on screen.
        /// </summary>
        private void SaveScrollPosition()
        {
            _centerPointRatio.X = (float)(panel1.Width / 2 + (-1 * panel1.AutoScrollPosition.X)) / _scaledImage.Width;
            _centerPointRatio.Y = (float)(panel1.Height / 2 + (-1 * panel1.AutoScrollPosition.Y)) / _scaledImage.Height;

        }

        #endregion Image Zoom

        #endregion // Methods


        /// <summary>
        /// Forces the front, sets the button states from parity, re-renders and keeps the current
        /// zoom factor.
        /// </summary>
        private void barButtonItemViewFront_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_template.Cards[0].CardNumberOfSides == CardNumberOfSides.twoSided)
            {
                _viewingCardSide = 0;

                barButtonItemViewFront.Down = (_viewingCardSide % 2 == 0);
                barButtonItemViewBack.Down = (_viewingCardSide % 2 == 1);

                RenderImage();
                
                ZoomImage();
            }
        }

        /// <summary>
        /// Forces the back, with the same button, render and zoom steps as the front handler.
        /// </summary>
        private void barButtonItemViewBack_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_template.Cards[0].CardNumberOfSides == CardNumberOfSides.twoSided)
            {
                _viewingCardSide = 1;

                barButtonItemViewFront.Down = (_viewingCardSide % 2 == 0);
                barButtonItemViewBack.Down = (_viewingCardSide % 2 == 1);

                RenderImage();
                
                ZoomImage();
            }
        }

        private void barButtonItemZoomIn_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZoomIn();
        }

        private void barButtonItemZoomToFit_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZoomToFit();
        }

        private void barButtonItemZoomOut_ItemClick(object sender, ItemClickEventArgs e)
        {
            ZoomOut();
        }

        /// <summary>
        /// If any Print handler is attached, the form closes first and the event is raised, leaving
        /// printing to the subscriber. Otherwise page preview prints through _sheetPrinting from
        /// the last render, and a card prints through a new CardPrinting.
        /// </summary>
        private void barButtonItemQuickPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (Print != null && Print.GetInvocationList().Length > 0)
                {
                    Close();

                    RaisePrintEvent();
                    return;
                }

                if (_pagePreview)
                {
                    if (_sheetPrinting != null)
                    {
                        _sheetPrinting.PrintAllCards();
                    }
                }
                else
                {
                    var cardPrinting = new CardPrinting(_template);
                    // Invoke runs the message box on the form's thread, titled with the printer
                    // name.
                    cardPrinting.UnhandledPrintingExceptionOccured += (exceptionSender, ex) => { this.Invoke(new MethodInvoker(() => { XtraMessageBox.Show((ex.ExceptionObject as Exception).Message, string.Format("{0} {1}", cardPrinting.PrinterName, Properties.Resources.Error)); })); };
                    cardPrinting.PrintCard();
                }
            }
            catch (InvalidPrinterNameException)
            {
                // Known printer exceptions get their own resource messages; any other exception is
                // logged and its message shown.
                XtraMessageBox.Show(Properties.Resources.QuickPrintInvalidPrinterError, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FpanelPrintingNotSupportedException)
            {
                XtraMessageBox.Show(Core.Properties.Resources.FpanelNotSupported, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                XtraMessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region Unused Event Handlers(genereted by designer)

        /// <summary>
        /// Same print path as quick print, but with no Print event handoff and no
        /// printing-exception handler.
        /// </summary>
        private void barButtonItemPrint_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                if (_pagePreview)
                {
                    if (_sheetPrinting != null)
                    {
                        _sheetPrinting.PrintAllCards();
                    }
                }
                else
                    new CardPrinting(_template).PrintCard();
            }
            catch (InvalidPrinterNameException)
            {
                XtraMessageBox.Show(Properties.Resources.QuickPrintInvalidPrinterError, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (FpanelPrintingNotSupportedException)
            {
                XtraMessageBox.Show(Core.Properties.Resources.FpanelNotSupported, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                XtraMessageBox.Show(ex.Message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion // Unused Event Handlers

        /// <summary>
        /// In fit mode a resize refits; otherwise it only repaints so the centring is recomputed.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            if (_zoomToFit)
            {
                ZoomToFit();
            }
            else
            {
                panel1.Invalidate();
            }
        }

        private void _toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Saves the centre ratio before any action that rescales, so the same point stays
            // centred.
            SaveScrollPosition();

            // Positions 0 to 3 follow the order the designer added the buttons: rotate, zoom in,
            // fit, zoom out.
            switch (_toolBar.Buttons.IndexOf(e.Button))
            {
                case 0:
                    SwitchSides();
                    break;
                case 1:
                    ZoomIn();
                    break;
                case 2:
                    ZoomToFit();
                    break;
                case 3:
                    ZoomOut();
                    break;
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Starts panning; MouseMove does the scrolling until the left button is released.
                _movingImage = true;
                this.Cursor = Cursors.Hand;
            }
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _movingImage = false;
                this.Cursor = Cursors.Default;
            }

        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            if (_movingImage)
            {
                // Scrolls against the mouse motion, e.g. dragging 10 pixels right scrolls 10
                // pixels left.
                panel1.AutoScrollPosition = new Point(
                    (-1 * panel1.AutoScrollPosition.X) - e.Location.X + _mouseLocation.X,
                    (-1 * panel1.AutoScrollPosition.Y) - e.Location.Y + _mouseLocation.Y
                        );
            }
            // Updated on every move, even when not panning, so the first pan step measures from
            // the last known position.
            _mouseLocation = e.Location;
        }

        /// <summary>
        /// Wheel messages are taken at the form level and not passed to the base, so the wheel
        /// zooms around the saved centre instead of scrolling.
        /// </summary>
        protected override void WndProc(ref Message msg)
        {
            // WM_MOUSEWHEEL
            if (msg.Msg == 522)
            {
                SaveScrollPosition();

                // positive value indicates wheel was rotated forward, away from the user
                if (unchecked((int)msg.WParam.ToInt64()) > 0)
                {
                    // The high-order word of WParam holds the signed wheel delta, so the sign of
                    // the low 32 bits follows it.
                    ZoomIn();
                }
                else
                {
                    ZoomOut();
                }
            }
            else
            {
                base.WndProc(ref msg);
            }
        }
        #region Zooming

        /// <summary>
        /// Stops at the last level; any step clears fit mode.
        /// </summary>
        private void ZoomIn()
        {
            if (_zoomIndex + 1 == _zoomLevels.Length)
            {
                return;
            }
            _zoomIndex++;
            ZoomImage(_zoomLevels[_zoomIndex]);
            _zoomToFit = false;
        }

        /// <summary>
        /// At index 0 outside fit mode nothing happens. In fit mode it reapplies the level at
        /// _zoomIndex without stepping, e.g. a fit factor of 0.8 leaves index 4, so zoom out gives
        /// 0.75.
        /// </summary>
        private void ZoomOut()
        {
            if (!_zoomToFit && _zoomIndex == 0)
            {
                return;
            }
            if (!_zoomToFit)
            {
                _zoomIndex--;
            }
            ZoomImage(_zoomLevels[_zoomIndex]);
            _zoomToFit = false;
        }

        private void ZoomToFit()
        {
            _zoomToFit = true;

            float zoomFactor;
            // If the panel is proportionally wider than the image, height limits the fit, e.g.
            // panel 800x400 (2.0) and image 1000x630 (about 1.59) give 400 / 630, about 0.635.
            if ((float)panel1.Width / panel1.Height > (float)_previewImage.Width / _previewImage.Height)
            {
                zoomFactor = (float)panel1.Height / _previewImage.Height;
            }
            else
            {
                zoomFactor = (float)panel1.Width / _previewImage.Width;
            }


            // Sets the index just below the first level above the factor, but not below 0: 0.635
            // finds 0.66 at i = 3 and sets index 2. A factor of 3.0 or more leaves the index
            // unchanged.
            for (int i = 0; i < _zoomLevels.Length; i++)
            {
                if (_zoomLevels[i] > zoomFactor)
                {
                    _zoomIndex = Math.Max(i - 1, 0);
                    break;
                }
            }

            ZoomImage(zoomFactor);
        }

        #endregion Zooming

        #region Profile Navigation
        /// <summary>
        /// creates a new database if _template.CardDatabase is null and fills it with image info
        /// </summary>
        private void InitData()
        {
            // Uses the template's database when present, otherwise opens a new one, then moves to
            // its first record.
            if (_template.CardDatabase == null)
            {
                _cardDatabase = new CardDatabase(_template, false, null);
                _cardDatabase.Open();
            }
            else
            {
                _cardDatabase = _template.CardDatabase;
            }
            _cardDatabase.GetFirstRecord();
        }
        /// <summary>
        /// Moves to the next record, re-renders the current side and keeps the zoom factor;
        /// InitData must have set _cardDatabase first.
        /// </summary>
        private void RecordForward()
        {
            _cardDatabase.GetNextRecord();
            RenderImage();
            ZoomImage();
        }

        /// <summary>
        /// Moves to the previous record, with the same render and zoom steps as RecordForward.
        /// </summary>
        private void RecordBackward()
        {
            _cardDatabase.GetPreviousRecord();
            RenderImage();
            ZoomImage();
        }

        #endregion
    }
}
