/*
 * Holds one run of text together with the font name, height, style and color it is drawn with,
 * plus a flag marking a line break. CreateFont turns the font fields into a System.Drawing Font,
 * SameFontProperties compares the formatting of two runs, and Clone copies every field.
 */
using System;
using System.Drawing;

namespace ELBETO.AsureID.Template
{
    internal class TextInfo : ICloneable
    {
        internal string Text;
        internal string FontName;
        internal float FontHeight;
        internal FontStyle FontStyle;
        internal Color FontColor;
        /// <summary>
        /// Stays false unless the six-argument constructor sets it.
        /// </summary>
        internal bool IsNewline = false;

        internal TextInfo(string text, string fontName, float fontHeight, FontStyle fontStyle, Color fontColor)
        {
            Text = text;
            FontName = fontName;
            FontHeight = fontHeight;
            FontStyle = fontStyle;
            FontColor = fontColor;
        }

        internal TextInfo(string text, string fontName, float fontHeight, FontStyle fontStyle, Color fontColor, bool isNewline)
        {
            Text = text;
            FontName = fontName;
            FontHeight = fontHeight;
            FontStyle = fontStyle;
            FontColor = fontColor;
            IsNewline = isNewline;
        }

        internal Font CreateFont()
        {
            // Font carries no color, so callers must apply FontColor themselves.
            return new Font(FontName, FontHeight, FontStyle);
        }

        public bool SameFontProperties(TextInfo other)
        {
            // Text is not compared, so runs with different text but matching formatting count as
            // equal. IsNewline is compared, so a line-break run never matches an ordinary run.
            return (FontName == other.FontName && FontHeight == other.FontHeight && FontColor == other.FontColor && FontStyle == other.FontStyle && IsNewline == other.IsNewline);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new TextInfo(Text, FontName, FontHeight, FontStyle, FontColor, IsNewline);
        }

        #endregion
    }
}
