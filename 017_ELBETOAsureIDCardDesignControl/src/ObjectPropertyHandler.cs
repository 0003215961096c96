/*
 * Holds the current formatting choices (font, colours, line width and style, shape fill style) of
 * a card-side designer and pushes each change to every selected design object. Each property
 * setter stores its value and then passes a PropertySetter method to SetSelectedObjectAttributes,
 * which runs it on each selected object and invalidates the card side control to repaint it. Each
 * setter method touches only the object types it applies to and ignores the others. FillStyle
 * rewrites ForeColor and BackColor to suit the chosen style and remembers the previous colours for
 * the next switch. FontSize and SetFontAttributes create Graphics from CardSideCtrl, so a card
 * side control must be assigned before either is used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class ObjectPropertyHandler
    {
        public static int DEFAULT_FONT_SIZE = 12;
        public static uint DEFAULT_LINE_WIDTH = 1;

        /// <summary>
        /// The second set of names are aliases with the same values as the first three, so either
        /// name compares equal.
        /// </summary>
        public enum ShapeFillStyle { OutlineOnly, FillOnly, FillWithOutline,
            OutlinedShape = OutlineOnly, FilledShape = FillOnly, FilledShapeWithOutline = FillWithOutline };

        private AsCardSideControl m_cardSideCtrl;
        private DesignObjectList m_selectedObjects = new DesignObjectList(10);
        private delegate void PropertySetter(AsDesignObject obj);

        private string m_fontName = TemplateObjectText.DEFAULT_FONT_NAME;
        private int m_fontSize = DEFAULT_FONT_SIZE;
        private FontStyle m_fontStyle;

        private Color m_foreColor = Color.Black;
        /// <summary>
        /// The previous colours let FillStyle restore a colour that an earlier style switch
        /// replaced with Transparent.
        /// </summary>
        private Color m_prevForeColor = Color.Black;
        private Color m_backColor = Color.Transparent;
        private Color m_prevBackColor = Color.Black;
        private Color m_textColor = Color.Black;

        private ShapeFillStyle m_ShapeFillStyle;
        private DashStyle m_lineStyle;
        private uint m_LineWidth = DEFAULT_LINE_WIDTH;

        public ObjectPropertyHandler(AsCardSideControl cardSideCtrl)
        {
            m_cardSideCtrl = cardSideCtrl;
        }

        public AsCardSideControl CardSideCtrl
        {
            get { return m_cardSideCtrl; }
            set { m_cardSideCtrl = value; }
        }

        public DesignObjectList SelectedObjects
        {
            get { return m_selectedObjects; }
            set { m_selectedObjects = value; }
        }

        public String FontName
        {
            get { return m_fontName; }
            set
            {
                m_fontName = value;
                SetSelectedObjectAttributes(new PropertySetter(SetFontAttributes));
            }
        }

        public int FontSize
        {
            get { return m_fontSize; }
            set
            {
                using(Graphics graphics = CardSideCtrl.CreateGraphics())
                {
                    // The requested pixel size is converted as a square and only the height is
                    // kept, so the stored value and the getter are in Asure units rather than the
                    // number that was assigned.
                    m_fontSize = Globals.Pixel2Asure(graphics, new Size(value, value)).Height;
                    SetSelectedObjectAttributes(new PropertySetter(SetFontAttributes));
                }
            }
        }

        public FontStyle FontStyle
        {
            get { return m_fontStyle; }
            set
            {
                m_fontStyle = value;
                SetSelectedObjectAttributes(new PropertySetter(SetFontAttributes));
            }
        }

        public Color ForeColor
        {
            get { return m_foreColor; }
            set
            {
                m_foreColor = value;
                SetSelectedObjectAttributes(new PropertySetter(SetForeColor));
            }
        }

        public Color BackColor
        {
            get { return m_backColor; }
            set
            {
                m_backColor = value;
                SetSelectedObjectAttributes(new PropertySetter(SetBackColor));
            }
        }

        public Color TextColor
        {
            get { return m_textColor; }
            set
            {
                m_textColor = value;
                SetSelectedObjectAttributes(new PropertySetter(SetTextColor));
            }
        }

        public uint LineWidth
        {
            get { return m_LineWidth; }
            set
            {
                m_LineWidth = value;
                SetSelectedObjectAttributes(new PropertySetter(SetLineWidth));
            }
        }
        
        public ShapeFillStyle FillStyle
        {
            get { return m_ShapeFillStyle; }
            set
            {
                m_ShapeFillStyle = value;
                // Each ForeColor or BackColor assignment below already applies to the selection
                // and repaints, so one switch repaints several times.
                switch (FillStyle)
                {
                    // Example: outline Red with BackColor Transparent, switching to FillOnly gives
                    // BackColor Red and ForeColor Transparent; switching back gives ForeColor Red
                    // and BackColor Transparent again.
                    case ShapeFillStyle.OutlineOnly:
                        ForeColor = (BackColor == Color.Transparent) ? m_prevForeColor : BackColor;
                        BackColor = Color.Transparent;
                        // The black fallback covers the case where both the current and the
                        // remembered colour are Transparent.
                        if (ForeColor == Color.Transparent) ForeColor = Color.Black;
                        break;
                    case ShapeFillStyle.FillOnly:
                        BackColor = (ForeColor == Color.Transparent) ? m_prevBackColor : ForeColor;
                        ForeColor = Color.Transparent;
                        if (BackColor == Color.Transparent) BackColor = Color.Black;
                        break;
                    case ShapeFillStyle.FillWithOutline:
                        // Both colours end up equal: ForeColor keeps its value unless it is
                        // Transparent, in which case it takes BackColor (Transparent outline with
                        // Blue fill gives Blue for both), and only when both were Transparent do
                        // they become black.
                        ForeColor = (ForeColor == Color.Transparent) ? BackColor : ForeColor;
                        BackColor = ForeColor;
                        if (ForeColor == Color.Transparent || BackColor == Color.Transparent) ForeColor = BackColor = Color.Black;
                        break;
                }
                // These apply the final colours again, since the fallbacks above may have changed
                // them after the earlier assignments.
                SetSelectedObjectAttributes(new PropertySetter(SetForeColor));
                SetSelectedObjectAttributes(new PropertySetter(SetBackColor));
                // The new colours are stored here, after the switch, so the next style change
                // begins from them.
                m_prevForeColor = ForeColor;
                m_prevBackColor = BackColor;
            }
        }
        
        public DashStyle LineStyle
        {
            get { return m_lineStyle; }
            set
            {
                m_lineStyle = value;
                SetSelectedObjectAttributes(new PropertySetter(SetLineStyle));
            }
        }

        public void SetFontAttributes(AsDesignObject obj)
        {
            // Objects that are not string fields are left unchanged.
            if (obj is AsDesignObjectStringField)
            {
                AsDesignObjectStringField objText = obj as AsDesignObjectStringField;
                objText.FontStyle = FontStyle;
                objText.FontName = FontName;
                objText.FontHeight = FontSize;

                // The bounds are resized to the measured size of the field's default formatted
                // value at the current zoom, and the original location is kept.
                using(Graphics graphics = CardSideCtrl.CreateGraphics())
                {
                    Globals.SetToAsureUnits(graphics, CardSideCtrl.ZoomFactor, CardSideCtrl.AsureBounds);
                    // The font is scaled by the zoom factor here, unlike CreateCurrentFont, which
                    // uses FontSize unscaled.
                    using(Font font = new Font(FontName, FontSize * CardSideCtrl.ZoomFactor, FontStyle))
                    {
                        objText.Coordinates = new Rectangle(objText.BoundingRect.Location, graphics.MeasureString(objText.DefaultFormattedValue, font).ToSize());
                    }
                }
            }
        }

        public void SetForeColor(AsDesignObject obj)
        {
            if (obj is AsDesignObjectStringField)
            {
                ((AsDesignObjectStringField)obj).FontColor = (ForeColor == Color.Transparent) ? Color.Black : ForeColor;
            }
            else if (obj is AsDesignObjectLine)
            {
                ((AsDesignObjectLine)obj).FrameColor = (ForeColor == Color.Transparent) ? Color.Black : ForeColor;
            }
            else if (obj is AsDesignObjectShape)
            {
                ((AsDesignObjectShape)obj).FrameColor = ForeColor;
            }
        }

        public void SetBackColor(AsDesignObject obj)
        {
            // Only shapes carry a fill colour, so BackColor has no effect on text or lines.
            if (obj is AsDesignObjectShape)
            {
                ((AsDesignObjectShape)obj).FillColor = BackColor;
            }
        }

        public void SetTextColor(AsDesignObject obj)
        {
            // Unlike SetForeColor, this applies TextColor to string fields as it is, with no black
            // fallback for Transparent.
            if (obj is AsDesignObjectStringField)
            {
                ((AsDesignObjectStringField)obj).FontColor = TextColor;
            }
        }

        public void SetLineWidth(AsDesignObject obj)
        {
            if (obj is AsDesignObjectShape)
            {
                ((AsDesignObjectShape)obj).LineWidth = LineWidth;
            }
        }

        public void SetLineStyle(AsDesignObject obj)
        {
            if (obj is AsDesignObjectShape)
            {
                ((AsDesignObjectShape)obj).LineStyle = LineStyle;
            }
        }

        private void SetSelectedObjectAttributes(PropertySetter PropSetMethod)
        {
            // An empty selection only updates the stored value and still repaints.
            foreach (AsDesignObject obj in SelectedObjects)
            {
                PropSetMethod(obj);
            }

            // The repaint happens once, after every object is updated, and is skipped when no card
            // side control is assigned.
            if (CardSideCtrl != null) CardSideCtrl.Invalidate();
        }

        // Creates a font based on user options
        internal Font CreateCurrentFont()
        {
            // FontSize holds Asure units after the FontSize setter's conversion, and this font is
            // not scaled by zoom.
            return new Font(FontName, FontSize, FontStyle);
        }
    }
}
