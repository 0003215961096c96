using System;
using System.Text;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Core.Properties;


namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// This class renders a card side to a graphics context.
    /// </summary>
    public partial class CardRendering
    {
        /// <summary>
        /// Corner arc diameter in the page units of the clip path, Document units (1/300 inch), so
        /// about 0.15 inch.
        /// </summary>
        private const int CARD_FRAME_CORNER_WIDTH = 45;
        private ICardSide _cardSide;
        private DataFieldList _dataFields;
        
        private bool _drawRoundedCorners;
        private bool _drawCardOutline;
        /// <summary>
        /// Dots per inch used to scale rendering. At the default 300 with a 96 dpi screen, the zoom
        /// is 300/96 = 3.125 per unit of PrintResZoom.
        /// </summary>
        private int _printerResolution = 300;
        private Point _cardOffset = new Point(0,0);
        private PrintPosition _printPosition = PrintPosition.Center;
        private Size _pageSize;
        private string _printerDriverName = "";
        private bool _dpi600 = false;
        

        /// <summary>
        /// Windows Data Field. Passed to GetDeviceCaps in order to retrieve device-specific information about 
        /// a specified device.
        /// </summary>
        private enum DeviceCap
        {
            /// <summary>
            /// Index values passed to GetDeviceCaps.
            /// </summary>
            LOGPIXELSX = 88,  // Logical pixels/inch in X
            LOGPIXELSY = 90   // Logical pixels/inch in Y
            
        }

        /// <summary>
        /// This function retrieves device-specific information for the specified device.
        /// </summary>
        /// <param name="hDC">Handle to a DC. The DC is the device to return information about.</param>
        /// <param name="nIndex">The item to be returned.</param>
        /// <returns>The value of the specified item.</returns>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);
        

        #region Properties
        
        /// <summary>
        /// Provides a way to query the current data field list for any card rendering object.
        /// </summary>
        public DataFieldList DataFields
        {
            get
            {
                return _dataFields;
            }
        }

        public ICardSide CardSideToRender
        {
            get { return _cardSide; }
        }

        /// <summary>
        /// The resolution to render the card image.
        /// </summary>
        /// <remarks>
        /// This resolution doesn't indicate the output resolution of the image, that can be retrieved by 
        /// the Size property.
        /// </remarks>
        public int PrinterResolution
        {
            get { return _printerResolution; }
            set { _printerResolution = value; }
        }

        /// <summary>
        /// Whether to draw rounded corners at the angles of the cards for non-die cut areas.
        /// </summary>
        public bool DrawRoundedCorners
        {
            get { return _drawRoundedCorners; }
            set { _drawRoundedCorners = value; }
        }

        /// <summary>
        /// Whether or not to draw the outline around the card.
        /// </summary>
        public bool DrawCardOutline
        {
            get { return _drawCardOutline; }
            set { _drawCardOutline = value; }
        }

        /// <summary>
        /// The position of the card on the page
        /// </summary>
        public PrintPosition PrintPosition
        {
            get { return _printPosition; }
            set { _printPosition = value; }
        }

        public Size PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        public bool Dpi600
        {
            get { return _dpi600; }
            set { _dpi600 = value; }
        }

        /// <summary>
        /// Retrieves the Current Display Resolution of the Computer Screen
        /// </summary>
        public static float ScreenResolution
        {
            get
            {
                // Have to use this method since Screen.PrimaryScreen.HorizontalResolution looks to give value of DisplayFusion.
                try
                {
                    // The screen DC is released before the Graphics goes (Mono's finalizer
                    // throws on a Graphics whose DC is still held).
                    using (Graphics graphics = Graphics.FromHwnd(System.IntPtr.Zero))
                    {
                        IntPtr desktop = graphics.GetHdc();
                        int dpi = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
                        graphics.ReleaseHdc(desktop);
                        return dpi;
                    }
                }
                catch 
                {
                    // If the device query throws, the common desktop value of 96 dpi is used.
                    return 96;
                }
            }
        }

        public string PrinterDriverName
        {
            get { return _printerDriverName; }
            set { _printerDriverName = value; }
        }

        #endregion

        private CardRendering() { }
        
        /// <summary>
        /// Default constructor takes a card panel to initialize the renderer with.
        /// </summary>
        public CardRendering(ICardSide cardSide)
            : this(cardSide, "")
        {
        }
        /// <summary>
        /// This constructor also takes a print driver name, if this is a garderio printer the F-Panel can be rendered into the graphics context as well.
        /// </summary>
        public CardRendering(ICardSide cardSide, string PrintDriverName)
        {
            _cardSide = cardSide;
            _dataFields = new DataFieldList();
            _printerDriverName = PrintDriverName;
            foreach (ITemplateObjectVisual pto in cardSide.Card.GetVisualObjects())
            {


                if (pto is ITemplateDataContainer)
                {
                    _dataFields.Add(pto as ITemplateDataContainer);
                }
            }
            
            // Lets the card side ask this renderer for its clip outline, so both use the same
            // shape.
            if (_cardSide is IDefinableClipPath)
                (_cardSide as IDefinableClipPath).DefineCardClipPath = GetCardClipPath;
        }


        /// <summary>
        /// This version of Render to image returns a bitmap of the cardside rendered.
        /// If the DataFields is non-null it renders the specified fields, if it is null it renders all variable text as variable text.
        /// This version is assumed at a zoom of 1x
        /// </summary>
        /// <returns></returns>
        public Bitmap RenderToImage()
        {
            return RenderToImage(1F, CardMode.Unspecified);
        }
        /// <summary>
        /// This version of Render to image returns a bitmap of the cardside rendered.
        /// If the DataFields is non-null it renders the specified fields, if it is null it renders all variable text as variable text.
        /// </summary>
        /// <returns></returns>
        public Bitmap RenderToImage(float PrintResZoom)
        {
            return RenderToImage(PrintResZoom,CardMode.Unspecified);
        }

        public Bitmap RenderToImage(CardMode Mode)
        {
            return RenderToImage(1F, Mode);
        }

        /// <summary>
        /// This version of Render to image returns a bitmap of the cardside rendered.
        /// This version is assumed at a zoom of 1x
        /// </summary>
        /// <returns></returns>
        public Bitmap RenderToImage(float PrintResZoom, CardMode Mode)
        {
            if (_cardSide == null)
                throw new NullReferenceException("CardSide object not set to a value of an object.");
            _cardSide.DisplayMode = Mode;
            // The side's zoom is kept in step with the page scale below, so objects drawn in
            // screen units end up at printer resolution.
            _cardSide.ZoomFactor = PrintResZoom * _printerResolution / ScreenResolution;
            // An empty page size takes the card size, and it stays set for later calls.
            if (_pageSize == Size.Empty)
                _pageSize = _cardSide.CardSize;
            // Bitmap pixels are the page size times the zoom, truncated to whole pixels.
            Bitmap toReturn = new Bitmap((int)(_pageSize.Width * PrintResZoom), (int)(_pageSize.Height * PrintResZoom));
            Graphics bitmapContext = Graphics.FromImage(toReturn);
            bitmapContext.PageUnit = GraphicsUnit.Document;
            bitmapContext.PageScale = PrintResZoom * _printerResolution / ScreenResolution;
            // Mono's libgdiplus keeps PageScale but does not draw with it, and draws images with
            // attributes in pixels: there the same scale is drawn as pixels, one document unit
            // being PrintResZoom * resolution / 300 pixels. PageScale is 1 there, and the side's
            // zoom leaves that scale out, as fonts are sized by them and the transform scales
            // them already.
            if (Type.GetType("Mono.Runtime") != null)
            {
                bitmapContext.PageUnit = GraphicsUnit.Pixel;
                bitmapContext.PageScale = 1F;
                _cardSide.ZoomFactor /= PrintResZoom * _printerResolution / 300F;
                bitmapContext.ScaleTransform(PrintResZoom * _printerResolution / 300F, PrintResZoom * _printerResolution / 300F);
            }
            // Clipping is set before the white fill, so rounded corners stay transparent.
            bitmapContext.SetClip(GetCardClipPath());
            bitmapContext.FillRectangle(Brushes.White, new Rectangle(Point.Empty, _pageSize));
            
            RenderInternal(bitmapContext);

            return toReturn;
        }

        /// <summary>
        /// This method will render the cardside to the provided graphics context.  The zoom factor will be set to 1 for the anticipation that the grapics unit is set.
        /// if the DataFields is non-null it renders the specified fields, if it is null it renders all variable text as variable text.
        /// </summary>
        /// <param name="g"></param>
        public void RenderToGraphics(Graphics g, CardMode mode)
        {
            if (_cardSide == null)
                throw new NullReferenceException("CardSide object not set to a value of an object.");
            // The caller's transform is kept, apart from the unit, and the side's zoom is forced
            // to 1.
            g.PageUnit = GraphicsUnit.Document;
            _cardSide.DisplayMode = mode;
            _cardSide.ZoomFactor = 1F;
            if (_pageSize == Size.Empty)
                _pageSize = _cardSide.CardSize;
            RenderInternal(g);
        }

        private void RenderBackground(Graphics g)
        {
            // With no background objects, nothing is drawn.
            if (_cardSide.BackgroundObjects.Count > 0)   // Always try to find and use the background thru out this method
            {
                TemplateObjectBackground bg = _cardSide.DefaultBackground;

                // The last visible Variable background overrides the default. Otherwise the
                // default is used, and it may be null.
                foreach (TemplateObjectBackground checkBg in _cardSide.BackgroundObjects)
                {
                    if (checkBg.Visibility == FieldVisibility.Variable && checkBg.IsObjectVisibleInMode(_cardSide.DisplayMode))
                        bg = checkBg;
                }
                Size printSize = _cardSide.CardSize;

                // WholePage moves the card origin to the offset. Center draws the background
                // across the whole page size instead of the card size.
                if (this._printPosition == PrintPosition.WholePage)
                    _cardSide.CardOrigin = this._cardOffset;
                if (this._printPosition == PrintPosition.Center)
                    printSize = this._pageSize;

                if (bg != null)
                    bg.DrawContentInternal(_cardSide, g, printSize);
            }
        }

        private void RenderFpanel(CardSideRenderInfo RenderInfo)
        {
            // The F-Panel is generated for printing only. In other modes its objects are drawn for
            // preview.
            if (RenderInfo.CardSide.DisplayMode == CardMode.Print)
            {
                GarderioFpanelPrinting.Instance.GeneratePanel(_cardSide.Panels.GetPanelOfType(PanelType.FPanel), RenderInfo, _pageSize, _printerDriverName, _printPosition, _dpi600);
            }
            else // Designing template, just render the F-panel
            {
                this.RenderTemplateObjects(RenderInfo, _cardSide.Panels.GetPanelOfType(PanelType.FPanel), true, true);
            }
        }

        private void RenderKpanel(CardSideRenderInfo RenderInfo)
        {
            this.RenderTemplateObjects(RenderInfo, _cardSide.Panels.GetPanelOfType(PanelType.KPanel), true, true);
        }

        private void RenderTemplateObjects(CardSideRenderInfo renderInfo, ICardPanel Panel, bool RenderText, bool RenderNonText)
        {
            // A side without that panel renders nothing.
            if (Panel == null)
                return;
            
            CardTemplate.CardPanel.RenderObjects(renderInfo, Panel, RenderText, RenderNonText);
        }

        private void RenderWM(CardSideRenderInfo renderInfo)
        {
            Graphics graphicsContext = renderInfo.GraphicsContext;
            // Transform and clip are restored at the end, so later drawing is unaffected.
            System.Drawing.Drawing2D.GraphicsState gState = graphicsContext.Save();
            graphicsContext.SetClip(GetCardClipPath());
            byte[] encodedText = {0xab,0xad,0xb6,0xbe,0xb3};
	        for(int i=0 ; i <encodedText.Length; i++)
	        {
		        encodedText[i] = (byte)(0xff ^ encodedText[i]);
	        }
	        string watermarkText = new ASCIIEncoding().GetString(encodedText);

            Font f = new Font("Tahoma", 10 * renderInfo.CardSide.ZoomFactor);
            Color c = Color.Gray;
            SolidBrush brush = new SolidBrush(c);

            // Figure out how many copies of the text we need to fill a card
            SizeF size = graphicsContext.MeasureString(watermarkText, f);
            // Tiles cover the card's diagonal, so the rotated pattern still fills the corners.
            double cardDiag = Math.Sqrt(Math.Pow(_pageSize.Height, 2) + Math.Pow(_pageSize.Width, 2));

            Matrix mx = graphicsContext.Transform.Clone();
            mx.RotateAt(-30, new PointF(_pageSize.Width / 2, _pageSize.Height / 2));
            // The pattern is shifted so a diagonal-sized square is centred on the page before
            // rotation.
            mx.Translate((_pageSize.Width - (float)cardDiag) / 2, (_pageSize.Height - (float)cardDiag) / 2);
            graphicsContext.Transform = mx;

            // double width hack because of 30% underswing on rotate
            for (int j = 0; j * size.Height * 2 < cardDiag; j++)
            {
                for (int i = 0; i * size.Width * 2 < cardDiag; i++)
                {
                    // Tiles are spaced two text widths apart, and odd rows are offset by one width
                    // to stagger them.
                    float x = i * size.Width * 2 + (j % 2) * size.Width;
                    float y = j * size.Height * 2;
                    graphicsContext.DrawString(watermarkText, f, brush, x, y);
                }
            }
            graphicsContext.Restore(gState);
        }

        private void RenderVoidWM(CardSideRenderInfo renderInfo)
        {
            Graphics graphicsContext = renderInfo.GraphicsContext;
            System.Drawing.Drawing2D.GraphicsState gState = graphicsContext.Save();
            graphicsContext.SetClip(GetCardClipPath());
            string str = Resources.VOID;
            Font f = new Font("Tahoma", 64);

            double cardDiag = Math.Sqrt(Math.Pow(_pageSize.Height, 2) + Math.Pow(_pageSize.Width, 2));

            // The font is scaled so the text spans two thirds of the diagonal. For example, a
            // 1000-unit diagonal with a 200-unit width at 64 pt gives 667/200*64, rounded to 213.
            double desiredTextLengthInCard = cardDiag / 1.5;
            SizeF size = graphicsContext.MeasureString(str, f);
            int maxFontSize = Convert.ToInt32((desiredTextLengthInCard / size.Width) * 64);
            f = new Font("Tahoma", maxFontSize);

            SolidBrush brush = new SolidBrush(Color.Red);

            Matrix mx = graphicsContext.Transform.Clone();
            mx.RotateAt(-30, new PointF(_pageSize.Width / 2, _pageSize.Height / 2));
            size = graphicsContext.MeasureString(str, f);
            // Centres the text at the page centre under the -30 degree rotation.
            mx.Translate((_pageSize.Width - size.Width) / 2, (_pageSize.Height - size.Height) / 2);
            graphicsContext.Transform = mx;
            graphicsContext.DrawString(str, f, brush, 0, 0);
            graphicsContext.Restore(gState);
        }

        /// <summary>
        /// This method utilizes the current printer setting and the cardside card size and calculates the size of the graphics path of the card.
        /// </summary>
        /// <returns></returns>
        private GraphicsPath GetCardClipPath()
        {
            GraphicsPath cardEdgeClipPath = new GraphicsPath();
            if (_drawRoundedCorners)
            {
                // The outline uses the page size if one is set, otherwise the card size.
                Rectangle cardBoundry = new Rectangle(Point.Empty, (_pageSize == Size.Empty) ? _cardSide.CardSize : _pageSize);
                Rectangle cornerBounds = new Rectangle(cardBoundry.Left, cardBoundry.Top, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH);
                cardEdgeClipPath.AddArc(cornerBounds, 180F, 90F);

                cornerBounds = new Rectangle(cardBoundry.Right - CARD_FRAME_CORNER_WIDTH, cardBoundry.Top, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH);
                cardEdgeClipPath.AddArc(cornerBounds, 270F, 90F);

                cornerBounds = new Rectangle(cardBoundry.Right - CARD_FRAME_CORNER_WIDTH, cardBoundry.Bottom - CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH);
                cardEdgeClipPath.AddArc(cornerBounds, 0F, 90F);

                cornerBounds = new Rectangle(cardBoundry.Left, cardBoundry.Bottom - CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH, CARD_FRAME_CORNER_WIDTH);
                cardEdgeClipPath.AddArc(cornerBounds, 90F, 90F);

                // Closing the figure joins the four arcs with straight edges.
                cardEdgeClipPath.CloseFigure();
            }
            else
            {
                if (_pageSize == Size.Empty)
                    cardEdgeClipPath.AddRectangle(new Rectangle(Point.Empty, _cardSide.CardSize));
                else
                    cardEdgeClipPath.AddRectangle(new Rectangle(Point.Empty, _pageSize));

            }
            return cardEdgeClipPath;
        }
    }
}
