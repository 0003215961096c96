/*
 * Draws a measuring ruler, horizontal or vertical, in a chosen GraphicsUnit and zoom, and overlays
 * a translucent highlight at the mouse or at a position given by the caller. Each paint renders
 * the white band, its border and the tick marks into an off-screen bitmap and copies that bitmap
 * to the screen. It then draws a highlighted copy over the top. The public DrawHighlightArea later
 * reuses the same bitmap to move the highlight without a full repaint. Size, zoom and unit changes
 * recompute the cached unit-space width, height and edge buffer that painting and the offset
 * properties read. RulerInfo holds a static table of tick intervals, precision and size limits for
 * each unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Displays a ruler that assists a user in positioning a design element on a surface.
    /// </summary>
    public class DesignSurfaceRuler : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Highlight thickness in screen pixels that Paint passes for the highlight that follows
        /// the mouse.
        /// </summary>
        public const int DEFAULT_HIGHLIGHT_WIDTH_IN_PIXELS = 2;
        private const float FLOAT_DELTA = 0.000001f;
        /// <summary>
        /// Pen width given in inches so it can be converted to whatever RulerUnits is; Paint
        /// divides the converted value by ZoomFactor before using it.
        /// </summary>
        private const float ONE_PIXEL_PEN_WIDTH_IN_INCHES = 0.0104f;
        private const float INCH_TO_MILLIMETER_CONVERSION = 25.4f;
        private const float INCH_TO_DOCUMENT_CONVERSION = 300f;

        /// <summary>
        /// Small inset that keeps the white band and tick lines off the control's edges; it is used
        /// only after conversion to ruler units.
        /// </summary>
        private const float RULER_BUFFER_IN_INCHES = 0.0002f;

        /// <summary>
        /// Backing field for <see cref="RulerOrientation"/>.
        /// </summary>
        private System.Windows.Forms.Orientation rulerOrientation;
        /// <summary>
        /// When false, RulerStartOffset reads as 0 whatever offset is stored.
        /// </summary>
        private bool rulerUseStartOffset;
        /// <summary>
        /// When false, RulerEndOffset falls back to the full converted length of the ruler's long
        /// side.
        /// </summary>
        private bool rulerUseEndOffset;

        /// <summary>
        /// Backing field for <see cref="RulerStartOffset"/>.
        /// </summary>
        private float rulerStartOffset;
        /// <summary>
        /// Backing field for <see cref="RulerEndOffset"/>.
        /// </summary>
        private float rulerEndOffset;
        /// <summary>
        /// Shifts the zero mark, which sits at RulerStartOffset + RulerOrigin - RulerStartNumber,
        /// so raising this moves zero toward the start edge and the label at the start edge becomes
        /// RulerStartNumber - RulerOrigin.
        /// </summary>
        private float rulerStartNumber;
        /// <summary>
        /// Backing field for <see cref="RulerUnits"/>.
        /// </summary>
        private GraphicsUnit gUnit = GraphicsUnit.Pixel;

        /// <summary>
        /// Backing field for <see cref="RulerOrigin"/>.
        /// </summary>
        private float rulerOrigin = 0.25f;
        /// <summary>
        /// Spacing of the labelled full-length ticks in ruler units; a tick halfway between two of
        /// them is drawn at half length.
        /// </summary>
        private float rulerLargeTickMarkInterval = 1f;
        /// <summary>
        /// Step of the tick loop, one tick per step; a large tick is recognised only where a step
        /// lands within a tenth of this step of a multiple of the large interval.
        /// </summary>
        private float rulerSmallTickMarkInterval = .1f;
        /// <summary>
        /// Divisor applied to converted sizes, offsets and pen width.
        /// </summary>
        private float zoomFactor = 1f;
        // All three assume the dimensions of the ruler are consistant with the gUnit.
        private float convertedWidth;
        private float convertedHeight;
        /// <summary>
        /// Starts as the raw inch value and is replaced with its conversion to ruler units in the
        /// constructor.
        /// </summary>
        private float convertedRulerBuffer = RULER_BUFFER_IN_INCHES;
        /// <summary>
        /// <see cref="Bitmap"/> used to draw off-screen.
        /// </summary>
        private Bitmap bitmapBuffer;

        /// <summary>
        /// <see cref="int"/> to store the previous <see cref="Bitmap"/> highlight
        /// position.
        /// </summary>
        private int prevPosition;
        /// <summary>
        /// <see cref="int"/> to store the previous <see cref="Bitmap"/> highlight
        /// width.
        /// </summary>
        private int prevWidth;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;



        /// <summary>
        /// InitializeComponent runs first, so the Width and Height read here already include
        /// whatever the resources applied.
        /// </summary>
        public DesignSurfaceRuler()
        {
            InitializeComponent();
            convertedWidth = ScreenSizeToUnitSize(this, Orientation.Horizontal, Width);
            convertedHeight = ScreenSizeToUnitSize(this, Orientation.Vertical, Height);
            convertedRulerBuffer = ConvertInchesToUnits(RULER_BUFFER_IN_INCHES);
        }

        /// <summary>
        /// Keeps the cached unit-space lengths in step with the control size; the edge buffer does
        /// not depend on size, so it is left as it is.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            convertedWidth = ScreenSizeToUnitSize(this, Orientation.Horizontal, Width);
            convertedHeight = ScreenSizeToUnitSize(this, Orientation.Vertical, Height);
        }


        #region Image Centric Implementation

        /// <summary>
        /// Paints the ruler.  (With double buffering)
        /// </summary>
        /// <param name="e"></param>
        private void GarderioRuler_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                // A clip with zero area has nothing to redraw, so the bitmap is not rebuilt.
                if (e.ClipRectangle.Width == 0 || e.ClipRectangle.Height == 0)
                    return;

                // Draw the background and axis.
                if (bitmapBuffer != null)
                    bitmapBuffer.Dispose();

                // A new buffer matching the current size is created on every paint, and the public
                // DrawHighlightArea copies from whichever buffer is current.
                bitmapBuffer = new Bitmap(Width, Height, e.Graphics);
                Graphics g = Graphics.FromImage(bitmapBuffer);
                // The saved state is restored after the ruler is drawn and before g is used to
                // convert the start offset to pixels.
                GraphicsState state = g.Save();
                g.ResetTransform();
                g.PageUnit = RulerUnits;
                Globals.SetPageScale(g, ZoomFactor);

                // The whole control measured in ruler units after zoom, recomputed here rather
                // than read from ConvertedWidth and ConvertedHeight.
                RectangleF clipRect = new RectangleF(0f,
                    0f,
                    ScreenSizeToUnitSize(this, Orientation.Horizontal, Width),
                    ScreenSizeToUnitSize(this, Orientation.Vertical, Height));

                RectangleF offsetRect;
                if (RulerOrientation == Orientation.Horizontal)
                {
                    // The band starts one buffer before the start offset unless that would fall
                    // below the buffer, is inset by one buffer across the short side, and runs to
                    // the end offset plus one buffer; with a start offset of 0, x is 0 and the
                    // width is RulerEndOffset + buffer.
                    offsetRect = new RectangleF(new PointF(RulerStartOffset < ConvertedRulerBuffer ? RulerStartOffset : RulerStartOffset - ConvertedRulerBuffer, clipRect.Top + ConvertedRulerBuffer),
                        new SizeF((float)(RulerEndOffset - RulerStartOffset + ConvertedRulerBuffer), (float)(clipRect.Bottom - (ConvertedRulerBuffer * 2))));
                }
                else
                {
                    // Same band with the axes swapped for a vertical ruler.
                    offsetRect = new RectangleF(new PointF((float)clipRect.Left + ConvertedRulerBuffer, RulerStartOffset < ConvertedRulerBuffer ? RulerStartOffset : RulerStartOffset - ConvertedRulerBuffer),
                        new SizeF((float)(clipRect.Right - (ConvertedRulerBuffer * 2)), (float)(RulerEndOffset - RulerStartOffset + ConvertedRulerBuffer)));
                }

                g.FillRectangle(Brushes.White, offsetRect);

                // The border drawn below subtracts this same converted, zoom-divided pen width
                // from its extents.
                using (Pen p = new Pen(Color.FromArgb(32, 32, 32), ConvertInchesToUnits(ONE_PIXEL_PEN_WIDTH_IN_INCHES) / ZoomFactor))
                {
                    // The backward pass draws from the zero mark toward the start, including the
                    // zero tick itself; the forward pass begins one small step later so that tick
                    // is not drawn twice.
                    DrawTickMarks(LoopDirection.Backward, g, p, clipRect);
                    DrawTickMarks(LoopDirection.Forward, g, p, clipRect);
                    g.DrawRectangle(p,
                         offsetRect.Left,
                         offsetRect.Top,
                         offsetRect.Right - ConvertInchesToUnits(ONE_PIXEL_PEN_WIDTH_IN_INCHES) / ZoomFactor,
                         offsetRect.Bottom - ConvertInchesToUnits(ONE_PIXEL_PEN_WIDTH_IN_INCHES) / ZoomFactor);
                }

                g.Restore(state);

                e.Graphics.ResetClip();
                // The plain bitmap is drawn first and a highlighted copy is drawn over it, so
                // bitmapBuffer itself never carries a highlight.
                e.Graphics.DrawImage(this.bitmapBuffer, Point.Empty);

                /**********************************************************
                 * Handle highlighting
                 * ********************************************************/
                using (Image rulerImage = new Bitmap(this.bitmapBuffer))
                {
                    // The highlight follows the current mouse location, converted to client
                    // coordinates and reduced to the coordinate along the ruler's long axis.
                    Point p = PointToClient(System.Windows.Forms.Control.MousePosition);
                    int rulerPosition = RulerOrientation == Orientation.Horizontal ?
                        p.X : p.Y;
                    // Uses the raw start-offset field rather than the zoom-divided property and
                    // converts it to whole pixels, rounded away from zero; the highlight position
                    // is then made relative to it.
                    int offsetInPixels = (int)Math.Round((double)ConvertInchesToUnits(g, this.rulerStartOffset, 
                        GraphicsUnit.Pixel), MidpointRounding.AwayFromZero);
                    DrawHighlightArea(e.Graphics, rulerImage, rulerPosition - offsetInPixels, 
                        DEFAULT_HIGHLIGHT_WIDTH_IN_PIXELS, offsetInPixels);
                }
                g.Dispose();
            }
            catch (Exception E)
            {
                // Any exception during painting is shown in a message box rather than rethrown.
                MessageBox.Show(E.Message);
            }
        }
        /// <summary>
        /// Loops through the ruler coordinate system and draws the tick marks
        /// and numbers in the given direction.
        /// </summary>
        /// <param name="loopDirection"></param>
        /// <param name="g"></param>
        /// <param name="p"></param>
        /// <param name="clipRect"></param>
        private void DrawTickMarks(LoopDirection loopDirection, Graphics g, Pen p, RectangleF clipRect)
        {
            // Ticks whose remainder falls near this half interval are drawn at half length.
            float nearTickInterval = RulerLargeTickMarkInterval / 2;

            float mod;
            // A tolerance of a tenth of a small interval absorbs float drift from repeated
            // addition; with a small interval of 0.1, a remainder within 0.01 of 0 or of the large
            // interval counts as a large tick.
            float floatComparator = RulerSmallTickMarkInterval / 10;
            // Position of the zero mark, from which labels are measured; with the defaults (start
            // offset 0, origin 0.25, start number 0) it is 0.25.
            float drawStart = RulerStartOffset + RulerOrigin - RulerStartNumber;

            float tickSkipSize = RulerSmallTickMarkInterval;

            if (loopDirection == LoopDirection.Backward)
                tickSkipSize = -tickSkipSize;

            // create without the using statement so we can do our own -- for speed.
            Font rulerFont = new Font("Arial", 6f, FontStyle.Bold);

            // The font is disposed in the finally block, so it is released even if drawing throws.
            try
            {

                // draw ticks marks, string
                float i = drawStart + (loopDirection == LoopDirection.Forward ? RulerSmallTickMarkInterval : 0);
                // Backward stops at the start offset and forward at the end offset. With the
                // defaults, backward draws 0.25 (large, label 0), then 0.15 and 0.05. Forward
                // draws 0.35 onward, with 0.75 at half length (remainder 0.5) and 1.25 large with
                // label 1.
                while (loopDirection == LoopDirection.Backward ? i > RulerStartOffset : i < RulerEndOffset)
                {
                    // The forward pass can begin before the start offset when RulerStartNumber
                    // exceeds RulerOrigin; those steps advance without drawing anything.
                    if (!(i < RulerStartOffset))
                    {
                        // The remainder is the distance from the zero mark modulo the large
                        // interval, taken as a positive distance in either direction.
                        if (loopDirection == LoopDirection.Backward)
                            mod = (drawStart - i) % RulerLargeTickMarkInterval;
                        else
                            mod = (i - drawStart) % RulerLargeTickMarkInterval;

                        // Both ends of the range are checked because accumulated error can leave
                        // the remainder just under the large interval instead of near zero.
                        bool isLargeTick = (mod < floatComparator && mod > -floatComparator) ||
                            (mod < RulerLargeTickMarkInterval + floatComparator &&
                            mod > RulerLargeTickMarkInterval - floatComparator);

                        if (!isLargeTick)
                        {
                            bool isNearTick = (mod > nearTickInterval - floatComparator &&
                                mod < nearTickInterval + floatComparator);

                            // Draw the Smaller Mark if we shouldn't draw the larger mark.
                            if (RulerOrientation == Orientation.Vertical)
                            {
                                // Small ticks span the last quarter of the width and halfway ticks
                                // the last half, both ending one buffer before the far edge.
                                g.DrawLine(p,
                                    clipRect.Left + (clipRect.Width * (isNearTick ? .5f : .75f)),
                                    i,
                                    (float)clipRect.Right - ConvertedRulerBuffer, i);
                            }
                            else
                            {
                                g.DrawLine(p, i,
                                    clipRect.Top + (clipRect.Height * (isNearTick ? .5f : .75f)),
                                    i,
                                    (float)clipRect.Bottom - ConvertedRulerBuffer);
                            }
                        }
                        else
                        {
                            // Draw the Larger Mark.
                            if (RulerOrientation == Orientation.Vertical)
                            {
                                // Large ticks run the full width between the two buffers, with the
                                // label drawn at the tick from the near edge.
                                g.DrawLine(p,
                                    clipRect.Left + ConvertedRulerBuffer,
                                    i,
                                    (float)(clipRect.Right - ConvertedRulerBuffer),
                                    i);

                                // The label equals i minus the zero-mark position, formatted with
                                // at most one decimal; i = 1.25 with the zero mark at 0.25 prints
                                // 1.
                                g.DrawString((RulerStartNumber - RulerOrigin + (i - RulerStartOffset)).ToString("0.#"),
                                    rulerFont,
                                    Brushes.Black,
                                    (float)clipRect.Left + ConvertedRulerBuffer,
                                    i);
                            }
                            else
                            {
                                g.DrawLine(p,
                                    i,
                                    clipRect.Top + ConvertedRulerBuffer,
                                    i,
                                    (float)(clipRect.Bottom - ConvertedRulerBuffer));

                                g.DrawString((RulerStartNumber - RulerOrigin + (i - RulerStartOffset)).ToString("0.#"),
                                    rulerFont,
                                    Brushes.Black,
                                    i,
                                    (float)clipRect.Top + ConvertedRulerBuffer);
                            }
                        }
                    }

                    // Adding a negative step in the backward pass walks toward the start offset.
                    i += tickSkipSize;
                }
            }
            finally
            {
                // dispose object
                if (rulerFont != null)
                    rulerFont.Dispose();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Setting the zoom recomputes the cached width, height and buffer, because the size
        /// conversions divide by it; a zoom of zero makes those float values infinite.
        /// </summary>
        [Category("Ruler Settings")]
        public float ZoomFactor
        {
            get { return (zoomFactor); }
            set
            {
                zoomFactor = value;
                ConvertedWidth = ScreenSizeToUnitSize(this, Orientation.Horizontal, Width);
                ConvertedHeight = ScreenSizeToUnitSize(this, Orientation.Vertical, Height);
                ConvertedRulerBuffer = ConvertInchesToUnits(RULER_BUFFER_IN_INCHES);
            }
        }

        /// <summary>
        /// Cached width in ruler units after zoom; it is the default end of a horizontal ruler.
        /// </summary>
        internal float ConvertedWidth
        {
            get { return (convertedWidth); }
            set { convertedWidth = value; }
        }

        internal float ConvertedHeight
        {
            get { return (convertedHeight); }
            set { convertedHeight = value; }
        }

        internal float ConvertedRulerBuffer
        {
            get { return (convertedRulerBuffer); }
            set { convertedRulerBuffer = value; }
        }


        /// <summary>
        /// Changing units recomputes the cached values that depend on the unit.
        /// </summary>
        [Category("Ruler Settings")]
        public System.Drawing.GraphicsUnit RulerUnits
        {
            get { return (gUnit); }
            set
            {
                gUnit = value;
                convertedWidth = ScreenSizeToUnitSize(this, Orientation.Horizontal, Width);
                convertedHeight = ScreenSizeToUnitSize(this, Orientation.Vertical, Height);
                convertedRulerBuffer = ConvertInchesToUnits(RULER_BUFFER_IN_INCHES);
            }
        }
        [Category("Ruler Settings")]
        public bool RulerUseStartOffset
        {
            get { return (rulerUseStartOffset); }
            set { rulerUseStartOffset = value; }
        }
        [Category("Ruler Settings")]
        public bool RulerUseEndOffset
        {
            get { return (rulerUseEndOffset); }
            set { rulerUseEndOffset = value; }
        }
        [Category("Ruler Settings")]
        public float RulerStartOffset
        {
            // The stored value is in unzoomed units; the getter divides it by ZoomFactor, or
            // returns 0 when RulerUseStartOffset is false.
            get { return (RulerUseStartOffset ? rulerStartOffset / ZoomFactor : 0); }
            set { rulerStartOffset = value; }
        }
        [Category("Ruler Settings")]
        public float RulerEndOffset
        {
            get
            {
                // Without an explicit end, the ruler runs to the converted length of its long
                // side: height when vertical, width when horizontal.
                return (RulerUseEndOffset ? rulerEndOffset / ZoomFactor :
                     (RulerOrientation == Orientation.Vertical ? ConvertedHeight : ConvertedWidth));
            }
            set { rulerEndOffset = value; }
        }
        [Category("Ruler Settings")]
        public float RulerStartNumber
        {
            get { return (rulerStartNumber); }
            set { rulerStartNumber = value; }
        }
        [Category("Ruler Settings")]
        public float RulerEndNumber
        {
            get { return 0f; }
            set { }
        }
        /// <summary>
        /// Distance from the start offset to the zero tick when RulerStartNumber is 0.
        /// </summary>
        [Category("Ruler Settings")]
        public float RulerOrigin
        {
            get { return (rulerOrigin); }
            set { rulerOrigin = value; }
        }
        [Category("Ruler Settings")]
        public System.Windows.Forms.Orientation RulerOrientation
        {
            get { return (rulerOrientation); }
            set { rulerOrientation = value; }
        }
        [Category("Ruler Settings")]
        public float RulerLargeTickMarkInterval
        {
            get { return (rulerLargeTickMarkInterval); }
            set { rulerLargeTickMarkInterval = value; }
        }
        [Category("Ruler Settings")]
        public float RulerSmallTickMarkInterval
        {
            get { return (rulerSmallTickMarkInterval); }
            set { rulerSmallTickMarkInterval = value; }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Performs highlighting of a new region of the ruler, if the specified
        /// area is out of index, it simply clears the highlighting.
        /// </summary>
        /// <param name="relativePosition"></param>

        #region DrawHighlightArea Methodss
        /// <summary>
        /// Overloaded method that does not take a <see cref="System.Drawing.Image"/>, 
        /// only to be used outside of the paint function
        /// </summary>
        /// <param name="relativePosition"></param>
        /// <param name="width"></param>
        public void DrawHighlightArea(int position, int width, int rulerOffsetInPixels)
        {
            // Draws on the live control surface, limited to a clip that covers both the previous
            // and the new highlight, so the old highlight is painted over with the clean buffer.
            using (Graphics g = this.CreateGraphics())
            {
                // Only redraw the necessary portion in which the clip region differs
                Rectangle clipRegion;
                if (RulerOrientation == Orientation.Horizontal)
                {
                    // With a previous position of 10 and width 2 and a new position of 15 and
                    // width 2, the clip starts at offset + 10 and is 7 pixels long, covering
                    // pixels 10 to 16 past the offset.
                    clipRegion = new Rectangle(rulerOffsetInPixels + Math.Min(position, prevPosition), 0, Math.Abs(position - prevPosition) + Math.Max(width, prevWidth), Height);
                }
                else
                {
                    clipRegion = new Rectangle(0, rulerOffsetInPixels + Math.Min(position, prevPosition), Width, Math.Abs(position - prevPosition) + Math.Max(width, prevWidth));
                }
                g.SetClip(clipRegion);

                // Nothing is drawn until a paint has created the buffer.
                if (bitmapBuffer != null)
                {
                    // Draw the clipped grard from the buffer
                    using (Image rulerImage = new Bitmap(bitmapBuffer))
                    {
                        // The copy keeps bitmapBuffer free of highlight, so each call starts from
                        // the unhighlighted ruler.
                        DrawHighlightArea(g, rulerImage, position, width, rulerOffsetInPixels);
                    }
                }
            }
        }

        /// <summary>
        /// This method performs the highlighting, all setup operations must 
        /// be performed prior to calling this Internal method.
        ///
        /// This method must be called with a g and image that both belong to 
        /// the same surface
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rulerImage"></param>
        /// <param name="position"></param>
        /// <param name="width"></param>
        private void DrawHighlightArea(Graphics g, Image rulerImage, int position, int width, int rulerOffsetInPixels)
        {
            // The highlight is drawn into the passed image, which both callers create as a copy of
            // bitmapBuffer, and that image is then drawn over g at the origin.
            using (Graphics buffer = Graphics.FromImage(rulerImage))
            {
                using (Brush securityHighlightString = new SolidBrush(Color.FromArgb(128, 0, 0, 0)))
                {
                    // A highlight lying wholly before the offset (position + width <= 0) draws
                    // nothing and resets the stored previous highlight to zero.
                    if (position + width > 0)
                    {
                        // This range check ensures that the highlighting region is within the dimensions of a SecurityRuler Control
                        if (RulerOrientation == Orientation.Horizontal)
                        {
                            // Clamps the start to the offset and trims the width by the part lying
                            // before it; position -1 with width 2 fills 1 pixel starting at the
                            // offset.
                            buffer.FillRectangle(securityHighlightString, Math.Max(rulerOffsetInPixels, position + rulerOffsetInPixels), 0, Math.Min(width, position + width), Height);
                        }
                        else
                        {
                            buffer.FillRectangle(securityHighlightString, 0, Math.Max(rulerOffsetInPixels, position + rulerOffsetInPixels), Width, Math.Min(width, position + width));
                        }

                        // Stored so the next public call can size its clip region to include this
                        // highlight.
                        prevPosition = position;
                        prevWidth = width;
                    }
                    else
                    {
                        prevPosition = 0;
                        prevWidth = 0;
                    }
                }


                g.DrawImage(rulerImage, Point.Empty);
            }
        }
        #endregion
        #endregion

        #region Private Helper Methods
        /// <summary>
        /// Converts a size in screen pixels to the ruler units, adjusted by the zoom factor.
        /// </summary>
        /// <returns></returns>
        private float ScreenSizeToUnitSize(System.Windows.Forms.Control cntrl, Orientation orientation, int screenPixels)
        {
            // Creates a Graphics on the given control so the conversion uses that device, converts
            // the pixels to RulerUnits and divides by ZoomFactor; if 200 pixels convert to 200
            // units and the zoom is 2, the result is 100.
            using (Graphics g = cntrl.CreateGraphics())
            {
                return (UnitConverter.ConvertUnits(g, Orientation.Horizontal, (float)screenPixels, GraphicsUnit.Pixel, RulerUnits) / ZoomFactor);
            }
        }


        /// <summary>
        /// Returns the converted inchMeasurement based on the ruler units
        /// </summary>
        /// <param name="g"></param>
        /// <param name="inchMeasurement"></param>
        /// <returns></returns>
        private float ConvertInchesToUnits(Graphics g, float inchMeasurement, GraphicsUnit unit)
        {
            // Converts to the unit passed in, which Paint sets to Pixel, rather than to
            // RulerUnits.
            return UnitConverter.ConvertInchesToUnits(g, Orientation.Horizontal, inchMeasurement, unit);
        }

        private float ConvertInchesToUnits(float inchMeasurement)
        {
            // Uses a temporary Graphics on this control and converts to RulerUnits; the
            // constructor and the ZoomFactor and RulerUnits setters use it for the edge buffer.
            using (Graphics g = this.CreateGraphics())
            {
                return UnitConverter.ConvertInchesToUnits(g, Orientation.Horizontal, inchMeasurement, RulerUnits);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesignSurfaceRuler));
            this.SuspendLayout();
            // 
            // DesignSurfaceRuler
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "DesignSurfaceRuler";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GarderioRuler_Paint);
            this.ResumeLayout(false);
        }

        #endregion

        #region Implemented Deterministic Code Analysis

        #region RecursionLoopDirection
        /// <summary>
        /// Direction in which the tick marks are drawn from the origin.
        /// </summary>
        private enum LoopDirection
        {
            /// <summary>
            /// Forward steps toward the end offset and Backward toward the start offset.
            /// </summary>
            Forward,
            Backward
        }
        #endregion

        #endregion
    }


    /// <summary>
    /// Stores element of DesignSurfaceRuler based on their respective unit.
    /// </summary>
    public class RulerInfo
    {
        /// <summary>
        /// Settings for one unit, read from the shared table; FormatString is derived from
        /// DigitPrecision in the constructor.
        /// </summary>
        internal float LargeTickMarkInterval;
        internal float SmallTickMarkInterval;
        internal string FormatString;
        internal int DigitPrecision;
        internal float UnitIncrement;
        internal SizeF CustomSizeMin;
        internal SizeF CustomSizeMax;

        /// <summary>
        /// Shared table, built on first access to RulerUnitDictionary.
        /// </summary>
        private static Dictionary<System.Drawing.GraphicsUnit, RulerInfo> rulerUnitCrossRef;
        /// <summary>
        /// Constructor which sets the internal Members
        /// </summary>
        /// <param name="largeInterval"></param>
        /// <param name="smallInterval"></param>
        /// <param name="digitPrecision"></param>
        /// <param name="unitIncrement"></param>
        /// <param name="customSizeMin"></param>
        /// <param name="customSizeMax"></param>
        private RulerInfo(float largeInterval, float smallInterval,
            int digitPrecision, float unitIncrement, SizeF customSizeMin, SizeF customSizeMax)
        {
            LargeTickMarkInterval = largeInterval;
            SmallTickMarkInterval = smallInterval;
            UnitIncrement = unitIncrement;
            CustomSizeMin = customSizeMin;
            CustomSizeMax = customSizeMax;
            DigitPrecision = digitPrecision;

            // Builds a standard numeric format with the given number of decimals; precision 2
            // gives n2.
            FormatString = string.Format("n{0}", digitPrecision);
        }
        /// <summary>
        /// Static ruler info units crossreference, stored locally, initializes upon first call
        /// </summary>
        public static Dictionary<GraphicsUnit, RulerInfo> RulerUnitDictionary
        {
            get
            {
                // Built once on first access. Only Document, Inch, Millimeter, Pixel and Point
                // have entries, so indexing with any other GraphicsUnit throws
                // KeyNotFoundException.
                if (rulerUnitCrossRef == null)
                {
                    rulerUnitCrossRef = new Dictionary<GraphicsUnit, RulerInfo>(5);

                    //                             large size  small size  precision unit_inc           min size      max size  
                    rulerUnitCrossRef.Add(GraphicsUnit.Document,  new RulerInfo(150, 25, 0, 1, new SizeF(300, 300), new SizeF(2550, 3300)));
                    // Inch entry: large ticks every 1, small every 0.1, format n2, increment 0.01,
                    // and sizes from 1 by 1 up to 8.5 by 11.
                    rulerUnitCrossRef.Add(GraphicsUnit.Inch,      new RulerInfo(   1, .1f, 2, 0.01f, new SizeF(1, 1), new SizeF(8.5f, 11f)));
                    rulerUnitCrossRef.Add(GraphicsUnit.Millimeter,new RulerInfo(  10,  2, 1,  0.1f, new SizeF(25.4f, 25.4f), new SizeF(215.9f, 279.4f)));
                    rulerUnitCrossRef.Add(GraphicsUnit.Pixel,     new RulerInfo( 100, 10, 1,  0.1f, new SizeF(96f, 96f), new SizeF(816, 1056f)));
                    rulerUnitCrossRef.Add(GraphicsUnit.Point,     new RulerInfo(  50,  5, 1,  0.1f, new SizeF(72, 72), new SizeF(612, 792)));
                }
                return rulerUnitCrossRef;
            }
        }
    }
}
