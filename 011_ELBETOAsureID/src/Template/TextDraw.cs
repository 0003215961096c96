using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
	/// <summary>
	/// Draws one text field into a rectangle, rotated about the field's centre. m_fontCache holds
	/// the font actually drawn with, which may be a shrunk copy of m_font. It is set to null
	/// whenever the text, font, angle, alignment or reduction changes, and the next DrawText fits
	/// it again.
	/// </summary>
	public class TextDraw : IDisposable
	{
		private Font m_font = new Font(TemplateObjectText.DEFAULT_FONT_NAME, 10);
		private Font m_fontCache = null;
		private int m_nRealAngle;
		private bool m_wordWrap = false;
		private bool m_bReduce = false;
		private StringAlignment m_alignHorizontal = StringAlignment.Near;
		private StringAlignment m_alignVertical = StringAlignment.Center;
		private string m_strLastText = null;
		#region Get / Set
		/// <summary>
		/// Stored as its complement. Setting 90 keeps 270 in m_nRealAngle and the getter gives 90
		/// back; setting -90 keeps 90 and reads back as 270.
		/// </summary>
		internal int Angle
		{
			get { return (360 - m_nRealAngle) % 360; }
			set
			{
				if (this.m_nRealAngle != (360 - (value % 360) % 360))
				{
					this.m_nRealAngle = (360 - (value % 360)) % 360;
					m_fontCache = null;
				}

			}
		}
		internal Font TextFont
		{
			get { return m_font; }
			// Replaces the font without disposing the previous one; UpdateFont disposes it before
			// calling here.
			set
			{
				m_font = value;
				m_fontCache = null;
			}
		}
		internal bool ReduceToFit
		{
			get { return m_bReduce; }
			set
			{
				if (m_bReduce != value)
				{
					m_bReduce = value;
					m_fontCache = null;
				}
			}
		}
		internal StringAlignment AlignHorizontal
		{
			get { return m_alignHorizontal; }
			set
			{
				if (m_alignHorizontal != value)
				{
					m_alignHorizontal = value;
					m_fontCache = null;
				}
			}
		}
		internal StringAlignment AlignVertical
		{
			get { return m_alignVertical; }
			set
			{
				if (m_alignVertical != value)
				{
					m_alignVertical = value;
					m_fontCache = null;
				}
			}
		}
		internal bool WordWrap
		{
			get { return m_wordWrap; }
			set { m_wordWrap = value; }
		}
		#endregion

		internal TextDraw()
		{
		}

		/// <summary>
		/// A new font is made only when name, size or style differ. Otherwise only the fitted font
		/// is dropped, so every call forces a refit on the next draw.
		/// </summary>
		internal void UpdateFont(string fontName, float fontHeight, FontStyle fontStyle)
		{
			if (TextFont == null || TextFont.Size != fontHeight || !TextFont.Name.Equals(fontName) || TextFont.Style != fontStyle)
			{
				if (TextFont != null)
					TextFont.Dispose();
				TextFont = new Font(fontName, fontHeight, fontStyle);
			}
			else
				m_fontCache = null;
		}

		internal void DrawText(Graphics gr, string strText, Rectangle drawRect, Brush brush)
		{
			// A different text needs a new fit, so the reduced font is dropped.
			if (strText != m_strLastText)
			{
				m_strLastText = strText;
				m_fontCache = null;
			}

			// The saved state restores the clip and rotation set below, so neither carries over
			// into later drawing on gr.
			GraphicsState state = gr.Save();
			RectangleF rect = new RectangleF(drawRect.Left, drawRect.Top, drawRect.Width, drawRect.Height);
			// The clip is set before RotateTransform, so it stays the unrotated field rectangle.
			gr.SetClip(rect);

			RectangleF rectString = rect;
			SizeF sizeString = new SizeF();
			double dAlpha = this.m_nRealAngle * Math.PI / 180.0;
			double cosAlpha = Math.Cos(dAlpha);
			double sinAlpha = Math.Sin(dAlpha);

			PointF ptCenter = new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			// This is the inverse of the rotation gr.RotateTransform applies below. It maps the
			// field centre into the rotated coordinates the text is drawn in.
			Matrix rotateMatrix = new Matrix((float)cosAlpha, (float)-sinAlpha, (float)sinAlpha, (float)cosAlpha, 0, 0);

			StringFormat stringFormat = new StringFormat(WordWrap ? 0 : StringFormatFlags.NoWrap);
			stringFormat.Trimming = StringTrimming.Word;

			// With no fitted font, fitting starts again from m_font at its full size.
			bool bRecalculate = (m_fontCache == null);
			if (bRecalculate)
				m_fontCache = m_font;

			gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			if (strText.Contains("\n") || strText.Contains("\r") || WordWrap)
			{
				stringFormat.Alignment = m_alignHorizontal;
				stringFormat.LineAlignment = m_alignVertical;

				// To be able to wrap text around objects that are rotated, the lines won't be wrapped
				// before rotating but later. Therefore the rectangle has to be resized (or rather
				// switch height and width if the angle is > 45 and < 135)

				int absAngle = Math.Abs(180 - this.m_nRealAngle);

				// absAngle falls between 45 and 135 for angles near 90 or 270, where the lines run
				// along the field's height, so width and height swap. Exactly 45 and 135 do not
				// swap.
				if (absAngle > 45 && absAngle < 135)
				{
					float backup = rectString.Width;
					rectString.Width = rectString.Height;
					rectString.Height = backup;
				}

				// Minimal length in both directions after rotation
				double height = Math.Abs(rectString.Width * sinAlpha) + Math.Abs(rectString.Height * cosAlpha);
				// height and width are the bounding box of rectString once rotated, and ratio
				// scales rectString so that box fits the field. Example: a 100 x 50 field at 45
				// degrees gives a 106.1 x 106.1 box and ratio min(100/106.1, 50/106.1) = 0.471, so
				// the text rectangle becomes 47.1 x 23.6. At 0, 90, 180 or 270 degrees the ratio
				// is 1.
				double width = Math.Abs(rectString.Width * cosAlpha) + Math.Abs(rectString.Height * sinAlpha);

				// How much smaller is a rectangle with the minimal length in either direction?
				double ratio = Math.Min(rect.Width / width, rect.Height / height);
				// => How much does a rectangle with the appropriate ratio have to be reduced in both directions?
				float newWidth = (float)(ratio * rectString.Width);
				float newHeight = (float)(ratio * rectString.Height);
				rectString.Width = newWidth;
				rectString.Height = newHeight;

				// Reduction runs only when the fit is recalculated; otherwise the font from the
				// last fit is reused as it is.
				if (m_bReduce && bRecalculate)
				{
					// The longest word is shrunk to fit first, since wrapping cannot break it.
					// Then the whole text shrinks 1 point at a time until it fits, stopping at 1
					// point.
					m_fontCache = GetReducedFontForLongestWord(gr, strText, m_fontCache, rectString);
					sizeString = MeasureText(gr, strText, m_fontCache, (int)rectString.Width, stringFormat);
					// (bReduce) lower the font size until the text fits
					while ((sizeString.Height > rectString.Height || sizeString.Width > rectString.Width) && m_fontCache.SizeInPoints > 1)
					{
						m_fontCache = new Font(m_fontCache.Name, m_fontCache.SizeInPoints - 1, m_fontCache.Style);
						sizeString = MeasureText(gr, strText, m_fontCache, (int)rectString.Width);
					}
				}
				else
					strText = GetTextWithTrimmedTooLongWords(gr, strText, rectString);

				// Reposition rectangle so that it matches the one that was originally selected
				PointF newCenter = new PointF(rect.Left + (rectString.Width / 2), rect.Top + (rectString.Height / 2));
				PointF[] pts = { ptCenter };
				rotateMatrix.TransformPoints(pts);

				// newCenter is rectString's centre while its corner still sits on the field's
				// corner. The offset moves that centre onto the transformed field centre.
				rectString.Offset(pts[0].X - newCenter.X, pts[0].Y - newCenter.Y);
			}
			else
			{
				// Text aligned round center of field
				stringFormat.Alignment = StringAlignment.Center;
				// The text is centred in a rectangle sized to the text. Near and Far are produced
				// by moving that rectangle's centre below.
				stringFormat.LineAlignment = StringAlignment.Center;
				// Without a recalculation the last fitted font is measured, so text reduced
				// earlier keeps its smaller size.
				if (m_bReduce && bRecalculate)
					sizeString = GetReducedStringSize(gr, drawRect.Size, strText);
				else
					sizeString = MeasureText(gr, strText, m_fontCache);

                // Rounded up to whole units, e.g. 57.3 x 18.2 becomes 58 x 19, so the layout
                // rectangle is no smaller than the measured text.
                sizeString.Width = (float)Math.Ceiling(sizeString.Width);
                sizeString.Height = (float)Math.Ceiling(sizeString.Height);

				rectString.Size = sizeString;

				double height = Math.Abs(rectString.Width * sinAlpha) + Math.Abs(rectString.Height * cosAlpha);
				double width = Math.Abs(rectString.Width * cosAlpha) + Math.Abs(rectString.Height * sinAlpha);
				PointF newCenter = new PointF(rect.Left + (sizeString.Width / 2), rect.Top + (sizeString.Height / 2));
				// width and height are the rotated text's bounding box, and Near or Far puts that
				// box against the field edge. Example: 60 x 20 text at 90 degrees has a 20 x 60
				// box, so horizontal Near puts the centre at Left + 10. Center keeps the field
				// centre.
				if (m_alignHorizontal == StringAlignment.Near)
					ptCenter.X = rect.Left + ((float)width / 2);
				else if (m_alignHorizontal == StringAlignment.Far)
					ptCenter.X = rect.Left + rect.Width - ((float)width / 2);
				if (m_alignVertical == StringAlignment.Near)
					ptCenter.Y = rect.Top + ((float)height / 2);
				else if (m_alignVertical == StringAlignment.Far)
					ptCenter.Y = rect.Top + rect.Height - ((float)height / 2);

				PointF[] pts = { ptCenter };
				rotateMatrix.TransformPoints(pts);
				rectString.Offset(pts[0].X - newCenter.X, pts[0].Y - newCenter.Y);
			}
			// The rotation comes after positioning, so rectString above is already given in
			// rotated coordinates.
			gr.RotateTransform(this.m_nRealAngle);

			// Inflate widens both sides by the configured amount, so the width grows by twice that
			// value. The clip still limits drawing to the field.
			rectString.Inflate(DA.Config.GetIntValue("TextDrawInflateWidth"), 0);
			float monoScale = MonoTextScale(gr);
			if (monoScale == 1F)
				gr.DrawString(strText, m_fontCache, brush, rectString, stringFormat);
			else
				using (GraphicsPath path = new GraphicsPath())
				{
					// The glyphs as a path in page units, the em being the font's point size.
					path.AddString(strText, m_fontCache.FontFamily, (int)m_fontCache.Style, m_fontCache.SizeInPoints * 96F / 72F * monoScale, rectString, stringFormat);
					FillPathWithoutOutline(gr, brush, path);
				}
			gr.Restore(state);
		}

		/// <summary>
		/// Fills a path as GDI+ does: libgdiplus outlines a filled path with a line one device unit wide
		/// (a point on a printer's page, closing up the letters) unless the world transform scales, so
		/// there the path is filled at half size under a doubled transform, which is the same fill.
		/// </summary>
		public static void FillPathWithoutOutline(Graphics gr, Brush brush, GraphicsPath path)
		{
			GraphicsState state = gr.Save();
			using (Matrix world = gr.Transform)
				if (world.Elements[0] == 1F && world.Elements[3] == 1F)
				{
					using (Matrix half = new Matrix(0.5F, 0, 0, 0.5F, 0, 0))
						path.Transform(half);
					gr.ScaleTransform(2F, 2F);
				}
			gr.FillPath(brush, path);
			gr.Restore(state);
		}

		/// <summary>
		/// Works on a copy, so the passed font, which may be m_font, is neither changed nor
		/// disposed here. Shrinks 1 point at a time until the longest word fits the width, stopping
		/// at 1 point.
		/// </summary>
		private Font GetReducedFontForLongestWord(Graphics graphics, string text, Font font, RectangleF rectString)
		{
			Font drawFont = new Font(font.Name, font.SizeInPoints, font.Style);
			string longestWord = GetLongestWord(graphics, text, drawFont);
			SizeF longestWordSize = MeasureText(graphics, longestWord, drawFont);
			while (longestWordSize.Width > rectString.Width && drawFont.SizeInPoints > 1)
			{
				drawFont = new Font(drawFont.Name, drawFont.SizeInPoints - 1, drawFont.Style);
				longestWordSize = MeasureText(graphics, longestWord, drawFont);
			}
			return drawFont;
		}

		/// <summary>
		/// Splits on spaces only, so words joined by a line break count as one word. A tie keeps
		/// the first word, and empty text gives an empty string.
		/// </summary>
		private string GetLongestWord(Graphics graphics, string text, Font font)
		{
			string result = string.Empty;
			string[] words = text.Split(' ');
			SizeF sizeLine;
			float fMaxsize = 0;
			foreach (string word in words)
			{
				sizeLine = MeasureText(graphics, word, font);
				if (sizeLine.Width > fMaxsize)
				{
					fMaxsize = sizeLine.Width;
					result = word;
				}
			}
			return result;
		}

		/// <summary>
		/// Iterates over every word in the given text and removes its last characters until the word's width is smaller than the width of the region
		/// or only one character is left.
		/// </summary>
		/// <param name="graphics">Graphics object to use for the measuring</param>
		/// <param name="text">Text to change</param>
		/// <param name="rect">Region the words have to fit in</param>
		/// <returns>Text with too long words trimmed</returns>
		private string GetTextWithTrimmedTooLongWords(Graphics graphics, string text, RectangleF rect)
		{
			// Measures with the fitted font. Splitting and joining on single spaces keeps runs of
			// spaces, and empty words stay as they are. Trimming stops at one character, so a word
			// can still be wider than rect.
			string[] words = text.Split(' ');

			for (int word = 0; word < words.Length; word++)
				while (MeasureString(graphics, words[word]).Width > rect.Width && words[word].Length > 1)
					words[word] = words[word].Remove(words[word].Length - 1);
			return String.Join(" ", words);
		}

		/// <summary>
		/// Page units per 1/96 inch where Mono's libgdiplus lays out, measures and draws text in
		/// 96 dpi pixels whatever the page unit (e.g. 300/96 in Document units, where its
		/// DrawString lands at pixel positions and a layout rectangle draws nothing), less the page
		/// scale the font is sized by, as the world transform scales there; 1 on Windows and in pixels.
		/// </summary>
		private static float MonoTextScale(Graphics gr)
		{
			if (Type.GetType("Mono.Runtime") == null || gr.PageUnit == GraphicsUnit.Pixel || gr.PageUnit == GraphicsUnit.Display)
				return 1F;
			return UnitConverter.ConvertUnits(gr, Orientation.Vertical, 1F / 96F, GraphicsUnit.Inch, gr.PageUnit) / gr.PageScale;
		}

		/// <summary>
		/// Graphics.MeasureString in page units, as Windows gives it, also on Mono.
		/// </summary>
		private static SizeF MeasureText(Graphics gr, string text, Font font, int width = 0, StringFormat format = null)
		{
			float scale = MonoTextScale(gr);
			SizeF size = (width == 0 && format == null) ? gr.MeasureString(text, font) : gr.MeasureString(text, font, (int)(width / scale), format);
			return new SizeF(size.Width * scale, size.Height * scale);
		}

		/// <summary>
		/// With no fit made yet, m_font is used and kept as the fitted font.
		/// </summary>
		internal SizeF MeasureString(Graphics gr, string strText)
		{
			if (m_fontCache == null)
				m_fontCache = m_font;
			return MeasureText(gr, strText, m_fontCache);
		}

		/// <summary>
		/// Shrinks m_fontCache 1 point at a time until the text, rotated by the stored angle, fits
		/// maxSize. The loop stops once the size drops below 6, so the result can be 5 points, and
		/// a font that starts under 6 points gets one pass only. Returns the unrotated text size.
		/// </summary>
		private SizeF GetReducedStringSize(Graphics gr, Size maxSize, string strText)
		{
			Size newSize;
			SizeF stringSize;
			bool firstRun = true;
			// rectHeight only feeds the debug output.
			float rectHeight = UnitConverter.ConvertUnits(gr, Orientation.Vertical, maxSize.Height,
					gr.PageUnit, GraphicsUnit.Point);
			float height = this.m_fontCache.SizeInPoints;

			Debug.WriteLine("Text: {0}, Rect Height: {1}, Font Height: {2}, Orig Font Height {3}", strText, rectHeight, height, m_fontCache.SizeInPoints);
			Debug.WriteLine("Text: {0}, Max Height: {1}, Max Width: {2}", strText, maxSize.Height, maxSize.Width);
			Debug.WriteLine("Zoomfactor: {0}, DPI: {1}", gr.PageScale, gr.DpiX);

			do
			{

				// The first pass copies the font at its own size without disposing it, because
				// m_fontCache may still be m_font here. Later passes dispose the previous copy.
				if (!firstRun)
				{
					height = m_fontCache.SizeInPoints - 1;
					m_fontCache.Dispose();
				}
				m_fontCache = new Font(m_fontCache.Name, height, m_fontCache.Style);
				Debug.WriteLine("New Font Height: {0}", height);

				// Measure String:
				stringSize = MeasureText(gr, strText, m_fontCache);
				newSize = UnitConverter.RotateRectangleAroundCenterpoint(m_nRealAngle, new Rectangle(Point.Empty, stringSize.ToSize())).Size;

				firstRun = false;
				Debug.WriteLine("Reduced Height: {0}, Width: {1}", stringSize.Height, stringSize.Width);
			}
			while (m_fontCache.SizeInPoints >= 6 && (newSize.Width > maxSize.Width || newSize.Height > maxSize.Height));

			return stringSize;
		}

		/// <summary>
		/// A null family returns style unchanged. A family name that cannot be created falls back
		/// to the generic sans serif family.
		/// </summary>
		public static FontStyle GetSafeStyleForFontFamily(string family, FontStyle style)
		{
			if (family != null)
			{
				FontFamily ff = new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif);
				try { ff = new FontFamily(family); }
				catch (Exception) { }

				// For a family without a Regular face, each style it reports as available is added
				// to the request. The Font constructor throws for a style the family does not
				// offer.
				if (!ff.IsStyleAvailable(FontStyle.Regular))
				{
					if (ff.IsStyleAvailable(FontStyle.Bold))
						style |= FontStyle.Bold;
					if (ff.IsStyleAvailable(FontStyle.Italic))
						style |= FontStyle.Italic;
					if (ff.IsStyleAvailable(FontStyle.Strikeout))
						style |= FontStyle.Strikeout;
					if (ff.IsStyleAvailable(FontStyle.Underline))
						style |= FontStyle.Underline;
					style &= ~FontStyle.Regular;
				}
				ff.Dispose();
			}
			return style;
		}

		/// <summary>
		/// m_fontCache may be the same object as m_font.
		/// </summary>
		public void Dispose()
		{
			m_font.Dispose();
			if (m_fontCache != null)
				m_fontCache.Dispose();
		}
	}
}
