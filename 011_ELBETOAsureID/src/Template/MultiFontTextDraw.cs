/*
 * Draws a list of text runs, each with its own font, size, style and color, into a rectangle at an
 * angle, and measures plain text with an optional small-caps look. DrawText first splits runs at
 * Environment.NewLine into pieces with line-break markers between them. GetStringSize then
 * measures every line, and while ReduceToFit is set and the rotated block is too big it shrinks
 * all fonts by one shared ratio. DrawText then finds each line's height, rotates the Graphics and
 * draws run after run, each starting where the previous one ended, with CalculateDrawRectForLine
 * shifting every line for the alignment settings. Angle, the alignments and ReduceToFit are read
 * by DrawText; TextFont and SmallCaps feed only MeasureString.
 */
using ELBETO.AsureID.Template.Objects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ELBETO.AsureID.Template
{
    internal class MultiFontTextDraw : IDisposable
    {
        /// <summary>
        /// Default 10-point font used by MeasureString; Dispose releases whatever font this field
        /// holds when it is called.
        /// </summary>
        private Font m_font = new Font(TemplateObjectText.DEFAULT_FONT_NAME, 10);
        /// <summary>
        /// Kept as the complement of the public Angle, (360 - Angle mod 360) mod 360, so it can go
        /// straight to RotateTransform and the rotation matrix; Angle 90 is stored as 270 and Angle
        /// 0 as 0.
        /// </summary>
        private int m_nRealAngle;
        private bool m_wordWrap = false;
        private bool m_bReduce = false;
        private bool m_smallCaps = true;
        private StringAlignment m_alignHorizontal = StringAlignment.Near;
        private StringAlignment m_alignVertical = StringAlignment.Center;

        internal MultiFontTextDraw()
        {
        }

        internal int Angle
        {
            get
            {
                // Undoes the complement: a stored 270 reads back as 90, and a stored 0 as 0.
                return (360 - m_nRealAngle) % 360;
            }
            set
            {
                // C# % keeps the sign, so a negative value also lands in 0..359: -90 gives (360 +
                // 90) % 360 = 90 stored, which reads back as 270.
                if (m_nRealAngle != (360 - ((value % 360) % 360)))
                    m_nRealAngle = (360 - (value % 360)) % 360;
            }
        }
        internal Font TextFont
        {
            get { return m_font; }
            set
            {
                // The previous font is not disposed here; the font assigned last is the one
                // Dispose releases.
                m_font = value;
            }
        }
        /// <summary>
        /// When true, GetStringSize lowers the shared font scale in 0.025 steps until the rotated
        /// text fits; when false the text keeps full size and the clip set in DrawText cuts off any
        /// overflow.
        /// </summary>
        internal bool ReduceToFit
        {
            get { return m_bReduce; }
            set
            {
                if (m_bReduce != value)
                    m_bReduce = value;
            }
        }
        /// <summary>
        /// Read by CalculateDrawRectForLine: Near and Far put the line's rotated extent against the
        /// left or right edge, and Center keeps the rectangle's horizontal center.
        /// </summary>
        internal StringAlignment AlignHorizontal
        {
            get { return m_alignHorizontal; }
            set
            {
                if (m_alignHorizontal != value)
                    m_alignHorizontal = value;
            }
        }
        /// <summary>
        /// Read by CalculateDrawRectForLine in the same way for the top and bottom edges; the
        /// default is Center.
        /// </summary>
        internal StringAlignment AlignVertical
        {
            get { return m_alignVertical; }
            set
            {
                if (m_alignVertical != value)
                    m_alignVertical = value;
            }
        }
        internal bool WordWrap
        {
            get { return m_wordWrap; }
            set { m_wordWrap = value; }
        }
        /// <summary>
        /// Read only by MeasureString; when true, runs of non-uppercase characters are measured
        /// with a font two units smaller.
        /// </summary>
        internal bool SmallCaps
        {
            get { return m_smallCaps; }
            set { m_smallCaps = value; }
        }

        /// <summary>
        /// Draws the runs in rotated coordinates inside originalDrawRect, clipped to it; the
        /// Graphics state, including clip and transform, is saved first and restored at the end. A
        /// null or empty list draws nothing.
        /// </summary>
        internal void DrawText(Graphics gr, List<TextInfo> originalTextInfoList, Rectangle originalDrawRect)
        {
            if (originalTextInfoList == null || originalTextInfoList.Count == 0)
                return;

            // Line breaks become separate marker entries, which both passes below treat as line
            // ends through IsNewline.
            List<TextInfo> newTextInfoList = InsertNewlines(originalTextInfoList);

            GraphicsState gState = gr.Save();
            RectangleF drawRectF = new RectangleF(originalDrawRect.Left, originalDrawRect.Top, originalDrawRect.Width, originalDrawRect.Height);

            // The clip is set before the rotation, so it stays the axis-aligned target rectangle.
            gr.SetClip(drawRectF);

            RectangleF rStringF = drawRectF;    //original rectangle for string to be drawn

            SizeF sStringF = new SizeF();
            float reductionRatio = 1.0f;
            float[] lineWidths = null;

            StringFormat sf = new StringFormat(WordWrap ? 0 : StringFormatFlags.NoWrap);
            sf.Trimming = StringTrimming.Word;

            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            // Gives back the unrotated block size (widest line by summed line heights), the font
            // scale that made it fit, and each line's width in line order.
            sStringF = this.GetStringSize(gr, originalDrawRect.Size, newTextInfoList, out reductionRatio, out lineWidths);

            //should be set after GetStringSize is called
            rStringF.Size = sStringF;

            // Everything below is laid out in rotated coordinates; CalculateDrawRectForLine turns
            // its target point the opposite way so each line lands at the aligned spot after this
            // transform.
            gr.RotateTransform(m_nRealAngle);

            RectangleF finalRect;

            float curWidth = 0;
            float curHeight = 0;

            string drawString;
            // LineLimit is cleared because each run is drawn into a rectangle only one ascent
            // tall, and LineLimit would suppress a line that does not fit entirely. NoWrap keeps a
            // run on one line. GenericTypographic also leaves out MeasureTrailingSpaces, which is
            // why trailing blanks are added separately below.
            StringFormat genericSF = new StringFormat(StringFormat.GenericTypographic);
            genericSF.FormatFlags &= ~StringFormatFlags.LineLimit;
            genericSF.FormatFlags |= StringFormatFlags.NoWrap;

            //calculate max height for each line
            float curLineHeight = 0;
            List<float> lineHeights = new List<float>();
            int lineIndex = 0;
            // One scaled font per entry, created here and disposed in the drawing loop, with null
            // at each line break so fonts[i] lines up with newTextInfoList[i].
            List<Font> fonts = new List<Font>(newTextInfoList.Count);
            foreach (TextInfo ti in newTextInfoList)
            {
                if (ti.IsNewline)
                {
                    lineHeights.Add(curLineHeight);
                    curLineHeight = 0;

                    fonts.Add(null);
                    continue;
                }
                else
                {
                    // Every run is multiplied by the same reductionRatio, so a shrunk block keeps
                    // the relative sizes of its fonts.
                    Font font = new Font(ti.FontName, ti.FontHeight * reductionRatio, ti.FontStyle);

                    SizeF curSizeF = gr.MeasureString(ti.Text, font, int.MaxValue, genericSF);

                    // A line is as tall as its tallest run; a line with no text runs, as between
                    // two breaks in a row, gets height 0.
                    if (curSizeF.Height > curLineHeight)
                        curLineHeight = curSizeF.Height;

                    fonts.Add(font);
                }
            }

            //the last line again!
            lineHeights.Add(curLineHeight);
            // Drawing pass: curWidth is the x offset within the current line and curHeight the
            // total height of the lines above.
            int listIndex = 0;
            while (listIndex < newTextInfoList.Count)
            {
                TextInfo ti = newTextInfoList[listIndex];
                if (ti.IsNewline)
                {
                    curWidth = 0;
                    // A break resets x to the line start and moves down by the finished line's
                    // height; lineIndex then selects the next entry in lineHeights and lineWidths.
                    curHeight += lineHeights[lineIndex++];
                    ++listIndex;
                    continue;
                }

                Font font = fonts[listIndex];
                using (SolidBrush strBrush = new SolidBrush(ti.FontColor))
                {
                    try
                    {
                        drawString = ti.Text;

                        // Gives the string rectangle this line's own width, so each line gets its
                        // own horizontal alignment offset.
                        sStringF.Width = rStringF.Width = lineWidths[lineIndex];

                        Rectangle drawRect;
                        drawRect = CalculateDrawRectForLine(originalDrawRect, rStringF, sStringF, drawRectF);

                        //Instead of calling MeasureCharacterRanges once on the entire string, 
                        //we call it on each string (usually one letter with the same font)
                        genericSF.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, drawString.Length) });
                        // Bounds of the run laid out from the rectangle's left edge; their right
                        // edge, relative to rStringF.X, is how far the run moves the pen.
                        Region[] resultRegions = gr.MeasureCharacterRanges(drawString, font, rStringF, genericSF);

                        RectangleF firstRect = (resultRegions.Length == 0) ? RectangleF.Empty : resultRegions[0].GetBounds(gr);

                        // Empty bounds mean nothing visible was measured, as for an all-blank run.
                        // Otherwise the ascent is found: SizeInPoints / EmHeight * CellAscent
                        // gives it in points and DpiY / 72 turns that into pixels before
                        // conversion to the page unit; a 12-point font with EmHeight 2000 and
                        // CellAscent 1800 at 96 dpi gives 10.8 pt, 14.4 px.
                        if (firstRect != RectangleF.Empty)
                        {
                            //Measure the amount of space that should be between each character
                            float nLineBufferHeight = UnitConverter.ConvertUnits(gr,
                                                                            Orientation.Vertical,
                                                                            (gr.DpiY / 72) * ((font.SizeInPoints / font.FontFamily.GetEmHeight(font.Style)) * font.FontFamily.GetCellAscent(font.Style)),
                                                                            GraphicsUnit.Pixel,
                                                                            gr.PageUnit) / gr.PageScale;

                            //Draw the text from relative point of the ending point of previous text
                            finalRect = new RectangleF(drawRect.X + curWidth, curHeight + drawRect.Y + lineHeights[lineIndex] - (nLineBufferHeight + 0.5f),
                                                        rStringF.Width - curWidth, nLineBufferHeight);

                            // The layout rectangle is one ascent tall and ends 0.5 above the
                            // line's bottom, so every run on the line shares one baseline; with
                            // line height 20 and ascent 14.4 its top is at line top + 5.1.
                            // Descenders still show because GenericTypographic does not clip.
                            gr.DrawString(drawString, font, strBrush, finalRect, genericSF);

                            // Example: bounds starting 2 right of rStringF.X and 30 wide move
                            // curWidth on by 32.
                            curWidth += firstRect.X - rStringF.X + firstRect.Width;

                            // Trailing spaces lie outside the measured bounds, so their width is
                            // added unless this is the last entry in the list; only spaces are
                            // counted, not other trailing whitespace.
                            if (listIndex < newTextInfoList.Count - 1 && ti.Text.EndsWith(" "))
                            {
                                string spacelessString = ti.Text.TrimEnd(' ');
                                int numSpaces = ti.Text.Length - spacelessString.Length;

                                StringBuilder spaceStringBuilder = new StringBuilder(numSpaces);
                                spaceStringBuilder.Append(' ', numSpaces);

                                curWidth += CalculateEmptySpaceWidth(gr, spaceStringBuilder.ToString(), font);
                            }
                        }
                        else
                        {
                            // A run with no visible bounds still moves the pen by its blank width
                            // unless it is the final entry; if it holds any non-blank character,
                            // CalculateEmptySpaceWidth returns 0.
                            if (listIndex < newTextInfoList.Count - 1)
                            {
                                curWidth += CalculateEmptySpaceWidth(gr, ti.Text, font);
                            }
                        }
                    }
                    finally
                    {
                        // Releases the font made in the measuring pass once this run is drawn.
                        font.Dispose();
                    }
                }

                ++listIndex;
            }

            gr.Restore(gState);
        }

        /// <summary>
        /// Returns originalDrawRect moved so that, after the Graphics rotation, the line's center
        /// lands on the aligned point in drawRectF. width and height are the sides of the rotated
        /// string's bounding box, with height running along x: at angle 0, width equals the string
        /// height and height equals the string width.
        /// </summary>
        private Rectangle CalculateDrawRectForLine(Rectangle originalDrawRect, RectangleF rectString, SizeF sizeString, RectangleF drawRectF)
        {
            Rectangle retRect = originalDrawRect;

            double angle = (((double)m_nRealAngle) * Math.PI / 180.0);

            double cosine = Math.Cos(angle);
            double sine = Math.Sin(angle);
            // With (cos, -sin, sin, cos) this maps (x, y) to (x cos + y sin, -x sin + y cos), the
            // inverse of RotateTransform by the same angle, so the target point is expressed in
            // the coordinates the text is drawn in.
            Matrix rot = new Matrix((float)cosine, (float)-sine, (float)sine, (float)cosine, 0, 0);
            PointF drawRectCenter = new PointF(drawRectF.Left + (drawRectF.Width / 2.0f), drawRectF.Top + (drawRectF.Height / 2.0f));
            double width = System.Math.Abs((rectString.Width) * sine) + System.Math.Abs((rectString.Height) * cosine);
            double height = System.Math.Abs((rectString.Width) * cosine) + System.Math.Abs((rectString.Height) * sine);
            // Center the string would have if drawn unrotated from the rectangle's top-left
            // corner; the offset is taken from here.
            PointF stringCenter = new PointF(drawRectF.Left + (sizeString.Width / 2.0f), drawRectF.Top + (sizeString.Height / 2.0f));
            // Near and Far put half the rotated extent against an edge; Center keeps the
            // rectangle's center. Example at angle 0, drawRectF (10, 20, 200, 100), string 80 x
            // 30, Near horizontally and Center vertically: target (50, 70), stringCenter (50, 35),
            // so the rectangle moves down 35.
            if (m_alignHorizontal == StringAlignment.Near)
            {
                drawRectCenter.X = drawRectF.Left + ((float)height / 2.0f);
            }
            else if (m_alignHorizontal == StringAlignment.Far)
            {
                drawRectCenter.X = drawRectF.Left + drawRectF.Width - ((float)height / 2.0f);
            }
            if (m_alignVertical == StringAlignment.Near)
            {
                drawRectCenter.Y = drawRectF.Top + ((float)width / 2.0f);
            }
            else if (m_alignVertical == StringAlignment.Far)
            {
                drawRectCenter.Y = drawRectF.Top + drawRectF.Height - ((float)width / 2.0f);
            }
            PointF[] pointsToRotate = { drawRectCenter };
            rot.TransformPoints(pointsToRotate);
            rectString.Width = sizeString.Width;
            // Offsets are cut to whole units because Rectangle is integer based.
            retRect.Offset((int)(pointsToRotate[0].X - stringCenter.X), (int)(pointsToRotate[0].Y - stringCenter.Y));

            return retRect;
        }

        /// <summary>
        /// Returns a new list in which no run text contains Environment.NewLine: a run that is
        /// exactly a newline becomes one marker, and any other run is cloned once per split piece
        /// with a marker between pieces. Example: A, newline, B gives A, marker, B; text ending in
        /// a newline leaves an empty run after its marker.
        /// </summary>
        private List<TextInfo> InsertNewlines(List<TextInfo> textInfoList)
        {
            List<TextInfo> retList = new List<TextInfo>();
            foreach (TextInfo ti in textInfoList)
            {
                if (ti.Text == Environment.NewLine)
                {
                    retList.Add(new TextInfo(string.Empty, string.Empty, 0.0f, FontStyle.Regular, Color.Black, true));
                    continue;
                }

                {
                    string[] sa = ti.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

                    for (int nIndex = 0; nIndex < sa.Length; nIndex++)
                    {
                        TextInfo retTI = (TextInfo)ti.Clone();
                        retTI.Text = sa[nIndex];
                        retList.Add(retTI);
                        if (nIndex < sa.Length - 1)
                        {
                            retList.Add(new TextInfo(string.Empty, string.Empty, 0.0f, FontStyle.Regular, Color.Black, true));
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Width of an all-whitespace string, measured with each space as one '!' and each tab as
        /// three, since this format leaves out trailing spaces; other whitespace adds nothing.
        /// Example: a space and a tab are measured as four '!'. Text with any non-blank character
        /// returns 0.
        /// </summary>
        private float CalculateEmptySpaceWidth(Graphics gr, string text, Font font)
        {
            if (text.Trim().Length == 0)
            {
                StringBuilder sBuilder = new StringBuilder(text.Length);
                foreach (char c in text)
                {
                    if (c == ' ')
                    {
                        sBuilder.Append('!');
                    }
                    else if (c == '\t')
                    {
                        sBuilder.Append('!', 3);
                    }
                }

                string ws = sBuilder.ToString();

                SizeF sizeF = gr.MeasureString(ws, font, int.MaxValue, StringFormat.GenericTypographic);

                return sizeF.Width;
            }
            else
                return 0;
        }

        private SizeF GetStringSize(Graphics gr, Size maxSize, List<TextInfo> textInfoList, out float reductionRatio, out float[] lineWidths)
        {
            List<float> fLineWidths = new List<float>();
            Size retSize = Size.Empty;
            SizeF curSize = SizeF.Empty;
            SizeF maxWidthSizeF = SizeF.Empty;
            SizeF StringSize;
            int nLineIndex = 0;

            float maxHeightInPixel = UnitConverter.ConvertUnits(gr, Orientation.Vertical, maxSize.Height, GraphicsUnit.Document, GraphicsUnit.Point);

            reductionRatio = 1.0f;

            while (reductionRatio > 0.1f)
            {
                curSize = SizeF.Empty;
                maxWidthSizeF = SizeF.Empty;
                nLineIndex = 0;
                fLineWidths.Clear();
                // The first line's entry exists from the start and each break appends one, so
                // there is one width per line, matching the line count DrawText sees.
                fLineWidths.Add(0);
                foreach (TextInfo ti in textInfoList)
                {
                    if (ti.IsNewline)
                    {
                        curSize.Height += maxWidthSizeF.Height;
                        if (curSize.Width < maxWidthSizeF.Width)
                            curSize.Width = maxWidthSizeF.Width;

                        maxWidthSizeF = SizeF.Empty;

                        ++nLineIndex;
                        fLineWidths.Add(0);
                    }
                    else
                    {
                        using (Font font = new Font(ti.FontName, ti.FontHeight * reductionRatio, ti.FontStyle))
                        {
                            //is the text all whitespace?
                            if (ti.Text.Trim().Length == 0)
                            {
                                maxWidthSizeF.Width += CalculateEmptySpaceWidth(gr, ti.Text, font);
                            }
                            else
                            {
                                StringSize = gr.MeasureString(ti.Text, font);

                                //add width at the end
                                maxWidthSizeF.Width += StringSize.Width;

                                //is this the highest line height
                                if (maxWidthSizeF.Height < StringSize.Height)
                                    maxWidthSizeF.Height = StringSize.Height;
                            }
                        }

                        // Holds the running width after each run, so the entry ends as the full
                        // line width.
                        fLineWidths[nLineIndex] = maxWidthSizeF.Width;
                    }
                }

                // Adds the last line, which has no break after it.
                curSize.Height += maxWidthSizeF.Height;
                if (curSize.Width < maxWidthSizeF.Width)
                    curSize.Width = maxWidthSizeF.Width;

                // Fit is judged on the size from UnitConverter.RotateRectangleAroundCenterpoint
                // for the current angle, while the unrotated curSize is what gets returned.
                retSize = UnitConverter.RotateRectangleAroundCenterpoint(m_nRealAngle, new Rectangle(Point.Empty, curSize.ToSize())).Size;

                //pass
                if (retSize.Width <= maxSize.Width &&
                    retSize.Height <= maxSize.Height) break;

                //fail but can't reduce font any farther
                if (m_bReduce) reductionRatio -= 0.025f;
                else break;

            }
            lineWidths = fLineWidths.ToArray();
            return curSize;
        }

        /// <summary>
        /// With SmallCaps off, measures with TextFont alone. With it on, the text is cut into runs
        /// of uppercase and non-uppercase characters; uppercase runs use TextFont and the rest a
        /// font 2 units smaller, so TextFont.Size must exceed 2 or the Font constructor throws.
        /// SizeF addition sums both width and height. Example: ABcd EF at 10 points is measured as
        /// AB, cd and a space, and EF at 10, 8 and 10. Empty text returns SizeF.Empty.
        /// </summary>
        internal SizeF MeasureString(Graphics gr, string strText)
        {
            if (this.SmallCaps)
            {
                int nextIndex = 0;
                int curIndex;
                SizeF retSizeF = SizeF.Empty;
                string strChunk;
                Font defaultFont = this.TextFont;
                using (Font mixedFont = new Font(defaultFont.Name, defaultFont.Size - 2, defaultFont.Style, defaultFont.Unit))
                {
                    while (!string.IsNullOrEmpty(strChunk = GetNextTextChunk(strText, nextIndex, out curIndex)))
                    {
                        retSizeF += gr.MeasureString(strChunk, char.IsUpper(strChunk[0]) ? defaultFont : mixedFont);

                        if (curIndex < strText.Length)
                        {
                            retSizeF += SizeF.Empty;

                            nextIndex = curIndex;
                        }
                        else
                            break;
                    }

                    return retSizeF;
                }
            }
            else
            {
                return gr.MeasureString(strText, this.TextFont);
            }
        }

        /// <summary>
        /// Returns the longest substring from index whose characters are all uppercase or all not
        /// uppercase, like the first one, and sets nextIndex just past it; digits, spaces and
        /// lowercase count as not uppercase. Past the end it returns null with nextIndex -1.
        /// Example: ABcd from 0 gives AB and nextIndex 2.
        /// </summary>
        private string GetNextTextChunk(string strText, int index, out int nextIndex)
        {
            nextIndex = -1;
            bool bUpperCase = true;
            if (index < strText.Length)
            {
                bUpperCase = char.IsUpper(strText[index]);
                int i;
                for (i = index; i < strText.Length; i++)
                {
                    if (bUpperCase)
                    {
                        if (!char.IsUpper(strText[i]))
                            break;
                    }
                    else
                    {
                        if (char.IsUpper(strText[i]))
                            break;
                    }
                }
                nextIndex = i;
                return strText.Substring(index, i - index);
            }
            else
                return null;
        }

        /// <summary>
        /// Releases only the font in TextFont; DrawText disposes its per-run fonts itself.
        /// </summary>
        public void Dispose()
        {
            m_font.Dispose();
        }
    }
}
