/*
 * A card template object that draws text: either a fixed label or the value of a linked data
 * field. The style setters store the new value, mirror alignment, rotation, wrapping and
 * reduce-to-fit into the TextDraw helper, and raise PropertiesChanged only when the value actually
 * changes. Font name, size and style reach the helper only at draw time, through UpdateFont.
 * Drawing runs DrawContent, which trims the rectangle for the buffer and frame, then DrawText,
 * which picks the string by card mode through GetDrawString. Changing FieldType rebuilds the
 * underlying data field under the new type.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Core.Properties;

namespace ELBETO.AsureID.Template.Objects
{
    public class TemplateObjectText : TemplateObjectDataContainer, IVisualObjText
    {
        public static string DEFAULT_FONT_NAME = "Arial";
        /// <summary>
        /// Pixels trimmed from the bounding rectangle's width and height before any fill, frame or
        /// text is drawn.
        /// </summary>
        public const int TEXT_DRAW_RECT_BUFFER = 2;
        public const string DEFAULT_DATE_FORMAT = "MM/dd/yyyy";
        public const string DEFAULT_BOOL_FORMAT = "YES/NO";

        /// <summary>
        /// Brush used for the text. TextColor keeps its colour in step, and Dispose releases it.
        /// </summary>
        protected SolidBrush m_brushText = new SolidBrush(Color.Black);
        /// <summary>
        /// Renderer holding the alignment, wrapping, rotation and fit settings mirrored by the
        /// property setters below. FontName, FontHeight and FontStyle reach it only through
        /// UpdateFont.
        /// </summary>
        protected TextDraw m_drawText = new TextDraw();

        private string m_fontName = DEFAULT_FONT_NAME;
        private float m_fontHeight = 12;
        private FontStyle m_fontStyle = FontStyle.Regular;
        private Color m_TextColour = Color.Black;
        private bool m_bReduce = false;
        private bool m_bAutoSizeStaticText = false;
        private StringAlignment m_alignHorz = StringAlignment.Near;
        private StringAlignment m_alignVert = StringAlignment.Center;
        private bool wordWrap = false;
        private int m_nRotation = 0;

        private string m_labelText = "";
        [XmlAttribute]
        public string LabelText
        {
            get
            {
                return m_labelText;
            }
            set
            {
                // Only a changed value is stored and reported, so assigning the same text again
                // raises no event.
                if (!m_labelText.Equals(value))
                {
                    m_labelText = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }
        #region IVisualObjText Members

        public object DefaultValue
        {
            get
            {
                return this.Field.DefaultValue;
            }
            set
            {
                // The object operator != compares references, so a boxed value equal to the
                // current one is still stored and reported as a change.
                if (value != this.Field.DefaultValue)
                {
                    this.Field.DefaultValue = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public string DefaultFormattedValue
        {
            get
            {
                return this.Field.DefaultFormattedValue;
            }
        }

        public SizeF MeasureString(Graphics g, string strText)
        {
            return m_drawText.MeasureString(g, strText);
        }

        public bool AutoSizeStaticText
        {
            get { return m_bAutoSizeStaticText; }
            set
            {
                if (value != m_bAutoSizeStaticText)
                {
                    m_bAutoSizeStaticText = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public bool ReduceToFit
        {
            get { return m_bReduce; }
            set
            {
                if (value != m_bReduce)
                {
                    // The chained assignment keeps the field and the TextDraw helper in step, so
                    // the next draw uses the new setting without further calls.
                    m_drawText.ReduceToFit = m_bReduce = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public StringAlignment HorizontalAlignment
        {
            get { return m_alignHorz; }
            set
            {
                if (value != m_alignHorz)
                {
                    m_drawText.AlignHorizontal = m_alignHorz = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public StringAlignment VerticalAlignment
        {
            get { return m_alignVert; }
            set
            {
                if (value != m_alignVert)
                {
                    m_drawText.AlignVertical = m_alignVert = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public int Rotation
        {
            get { return m_nRotation; }
            set
            {
                if (m_nRotation != value)
                {
                    // Rotation goes to the helper's Angle in the same step, so the stored and
                    // drawn rotation never differ.
                    m_drawText.Angle = m_nRotation = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }
        #endregion

        public TemplateObjectText()
        {
            // The default object is a plain label with no frame. With width 0, ResetFramePen
            // clears the frame pen, so no border is drawn.
            this.m_FieldType = DataFieldType.Label;
            this.m_nFrameWidth = 0;
            this.ResetFramePen();
            this.m_clrFrame = Color.Transparent;
        }

        /// <summary>
        /// Creates a text object bound to a named data field of the given type through the base
        /// data container.
        /// </summary>
        public TemplateObjectText(DataFieldManager dataFieldManager, string fieldName, DataFieldType fieldType)
            : base(fieldName, fieldType, dataFieldManager)
        {
            this.m_nFrameWidth = 0;
            this.m_clrFrame = Color.Transparent;
        }

        public FontStyle FontStyle
        {
            get { return m_fontStyle; }
            set
            {
                if (m_fontStyle != value)
                {
                    m_fontStyle = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public float FontHeight
        {
            get { return m_fontHeight; }
            set
            {
                if (m_fontHeight != value)
                {
                    m_fontHeight = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public string FontName
        {
            get { return m_fontName; }
            set
            {
                if (!m_fontName.Equals(value))
                {
                    m_fontName = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        [XmlIgnore]
        public Color TextColor
        {
            get { return m_TextColour; }
            set
            {
                if (value != m_TextColour)
                {
                    // The brush colour is updated together with the stored colour, so the next
                    // draw uses it directly.
                    m_brushText.Color = m_TextColour = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public int ForeColorAsInteger
        {
            get { return TextColor.ToArgb(); }
            // Integer form of TextColor that goes through its setter, so an ARGB value also
            // updates the brush and raises the change event.
            set { TextColor = Color.FromArgb(value); }
        }

        [XmlIgnore]
        public Color BackColor
        {
            get { return FillColor; }
            set
            {
                if (FillColor != value)
                {
                    // BackColor is an alias for the base FillColor. Its setter rebuilds the fill
                    // brush and raises PropertiesChanged itself, so a change here reports twice.
                    FillColor = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public int BackColorAsInteger
        {
            get { return BackColor.ToArgb(); }
            set { BackColor = Color.FromArgb(value); }
        }

        public bool WordWrap
        {
            get { return wordWrap; }
            set
            {
                if (this.wordWrap != value)
                {
                    m_drawText.WordWrap = this.wordWrap = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public override DataFieldType FieldType
        {
            get
            {
                return base.FieldType;
            }
            set
            {
                // The new type is kept only if SwitchFieldType succeeds, and otherwise the old
                // type stays.
                if (base.FieldType != value)
                    if (SwitchFieldType(value))
                        base.FieldType = value;
            }
        }

        /// <summary>
        /// Rebuilds the data field for a new type. When a backing field exists, it is removed from
        /// the manager and recreated under the same name, ID, data source, table, database name and
        /// key flag, then given its type's default format, and the method returns true. Without a
        /// backing field, only a label may switch, and any other object reports false.
        /// </summary>
        private bool SwitchFieldType(DataFieldType type)
        {
            if (this.Field.InternalDataField != null)
            {// Create a new ilabelfield of the right type and preserve all the fields
                ITemplateField NewTemplateField = this.Field.InternalDataField;
                DataFieldManager.RemoveField(NewTemplateField);
                NewTemplateField = this.Field.DataFieldManager.CreateAndAddDataField(type, this.FieldName, NewTemplateField.ID, NewTemplateField.DataSource, NewTemplateField.TableName, NewTemplateField.DBName, NewTemplateField.IsKeyField);
                switch (type)
                {
                    case DataFieldType.Date:
                        // Date fields get AddOffSetValueToRecord and the MM/dd/yyyy format, Bool
                        // fields get YES/NO, and every other type gets an empty format.
                        FieldDate df = (FieldDate)NewTemplateField;
                        df.AddOffSetValueToRecord = true;
                        this.Field.Format = DEFAULT_DATE_FORMAT;
                        break;
                    case DataFieldType.Bool:
                        this.Field.Format = DEFAULT_BOOL_FORMAT;
                        break;
                    default:
                        this.Field.Format = "";
                        break;
                }
                return true;
            }
            else if (base.FieldType == DataFieldType.Label)
            {
                return true;
            }
            return false;
        }

        public override string GetDrawString(CardMode displayMode, out CardMode retrievedMode)
        {
            // Callers learn which mode was actually rendered, because DesignPreview can fall back
            // to Design.
            retrievedMode = displayMode;

            if (this.FieldType == DataFieldType.Label)
            {
                return LabelText;
            }

            switch (displayMode)
            {
                // Preview shows the formatted default value. With no default, retrievedMode
                // becomes Design and the field name in double angle brackets is drawn instead.
                case CardMode.DesignPreview:
                    {
                        string strDrawString = string.Empty;
                        if (this.Field.DefaultValue != null && this.Field.DefaultValue.ToString().Length > 0)
                            strDrawString = this.DefaultFormattedValue;
                        if (string.IsNullOrEmpty(strDrawString))
                            retrievedMode = CardMode.Design;
                        return (retrievedMode == CardMode.Design) ? GetDrawString(CardMode.Design) : strDrawString;
                    }
                case CardMode.Design:
                    {
                        return GetFieldNameInBrackets();
                    }
                default:
                    {
                        // In every other mode, a field with MaskPasswordChars set shows the
                        // resource placeholder instead of its value.
                        if (Field.InternalDataField is IMaskableField
                                && ((IMaskableField)Field.InternalDataField).MaskPasswordChars)
                        {
                            return Resources.PasswordFieldString;
                        }
                        if (this.Field.DisplayValue != null && this.Field.DisplayValue.ToString().Length > 0)
                        {
                            return this.Field.FormattedValue;
                        }
                        else
                        {
                            // With no display value, the print count shows "0", print date and
                            // print by show nothing, and every other field shows its formatted
                            // default.
                            if (this.Field.Name == "Print Count")
                                return "0";
                            else if (this.Field.Name == "Print Date")
                                return string.Empty;
                            else if (this.Field.Name == "Print By")
                                return string.Empty;
                            else
                                return this.DefaultFormattedValue;
                        }
                    }
            }
        }
        #region ITemplateObject Members

        public override object Clone()
        {
            // The base clone builds a new instance through the parameterless constructor and
            // copies position, size, colours, panel and visibility. The text settings are copied
            // here through their setters, which also update the new object's TextDraw helper and
            // brush.
            TemplateObjectText objNew = (TemplateObjectText)base.Clone();

            objNew.BackColor = this.BackColor;
            objNew.LabelText = this.LabelText;
            objNew.DefaultValue = this.DefaultValue;
            objNew.FontName = this.FontName;
            objNew.FontHeight = this.FontHeight;
            objNew.FontStyle = this.FontStyle;
            objNew.TextColor = this.TextColor;
            objNew.HorizontalAlignment = this.HorizontalAlignment;
            objNew.ReduceToFit = this.ReduceToFit;
            objNew.Rotation = this.Rotation;
            objNew.VerticalAlignment = this.VerticalAlignment;
            objNew.WordWrap = this.WordWrap;
            objNew.AutoSizeStaticText = this.AutoSizeStaticText;
            objNew.PenId = this.PenId;

            return objNew;
        }

        #endregion

        public virtual void UpdateFont(Graphics g, float zoomFactor, CardMode mode)
        {
            float fHeight = this.FontHeight;
            // Scales FontHeight by the page scale and converts it from the context's page unit to
            // document units along the vertical axis. It then hands the result to TextDraw with
            // the stored name and style.
            m_drawText.UpdateFont(this.FontName, UnitConverter.ConvertUnits(g, Orientation.Vertical, fHeight * g.PageScale, g.PageUnit, GraphicsUnit.Document), this.FontStyle);
        }

        public Font CreateLaserFont(ICardSide cardSide)
        {
            // Builds a GDI+ font straight from the stored name, size and style with no unit
            // conversion. The caller owns the returned font.
            return new Font(this.FontName, this.FontHeight, this.FontStyle);
        }

        public override void Dispose(ICard card, bool disposeDataField)
        {
            // Releases the text brush and renderer before the base releases the fill brush and
            // frame pen.
            m_brushText.Dispose();
            m_drawText.Dispose();
            base.Dispose(card, disposeDataField);
        }

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            ICardSide cs = renderInfo.CardSide;
            if (!IsObjectVisibleInMode(cs.DisplayMode))
                return;

            // Example: a 100x50 bounding rect becomes 98x48 after the buffer. With a frame pen of
            // width 4, the first inflate uses -(5)/2 = -2 per side, giving 94x44. After the frame
            // is drawn, a further -2 per side leaves 90x40 for the text.
            Rectangle rectBoundingDraw = new Rectangle(this.BoundingRect.X, this.BoundingRect.Y,
                this.BoundingRect.Width - TEXT_DRAW_RECT_BUFFER, this.BoundingRect.Height - TEXT_DRAW_RECT_BUFFER);

            if (m_penFrame != null)
                rectBoundingDraw.Inflate(-(int)(this.FrameWidth + 1) / 2, -(int)(this.FrameWidth + 1) / 2);

            // Skips all drawing when the remaining area is narrower or shorter than the frame
            // width.
            if (rectBoundingDraw.Width < this.FrameWidth || rectBoundingDraw.Height < this.FrameWidth)
                return;

            if (m_brushFill != null)
                renderInfo.GraphicsContext.FillRectangle(m_brushFill, rectBoundingDraw);

            if (m_penFrame != null)
            {
                renderInfo.GraphicsContext.DrawRectangle(m_penFrame, rectBoundingDraw);
                rectBoundingDraw.Inflate(-(int)(this.FrameWidth) / 2, -(int)(this.FrameWidth) / 2);
            }

            if (!rectBoundingDraw.IsEmpty)
                this.DrawText(renderInfo, rectBoundingDraw);
        }

        public virtual void DrawText(CardSideRenderInfo renderInfo, Rectangle drawRect)
        {
            ICardSide cs = renderInfo.CardSide;
            string strText = GetDrawString(cs.DisplayMode);
            this.UpdateFont(renderInfo.GraphicsContext, cs.ZoomFactor, renderInfo.CardSide.DisplayMode);

            // In Design or DesignPreview, a blank label shows its field name in double angle
            // brackets so it stays visible on the design surface. Other modes draw the blank text
            // as is.
            if (this.FieldType == DataFieldType.Label && (strText == null || strText.Trim().Length == 0))
            {
                if (cs.DisplayMode == CardMode.Design || cs.DisplayMode == CardMode.DesignPreview)
                {
                    strText = GetFieldNameInBrackets();
                }
            }

            m_drawText.DrawText(renderInfo.GraphicsContext, strText, drawRect, m_brushText);
        }

        protected virtual string GetFieldNameInBrackets()
        {
            // Wraps the display name for FieldName in double angle brackets, e.g. "<<Name>>" when
            // that display name is "Name".
            return "<<" + DataFieldDisplayNameManager.GetFieldDisplayName(FieldName) + ">>";
        }
    }
}
