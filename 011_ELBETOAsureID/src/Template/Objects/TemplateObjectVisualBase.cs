/*
 * Base for visual template objects. It holds the bounding rectangle, frame, fill, panel,
 * visibility and display condition, and raises PropertiesChanged with a flag telling whether the
 * bounds moved. The frame pen and fill brush are derived state, rebuilt by ResetFramePen and
 * RecalcFill whenever frame width, frame colour or fill colour changes, and by RecalcDisplay.
 * Subclasses read them in DrawContent and release them through Dispose. Clone and
 * IsObjectVisibleInMode give subclasses shared copying and per-mode visibility.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using ELBETO.AsureID.Printing;

namespace ELBETO.AsureID.Template.Objects
{
    public abstract class TemplateObjectVisualBase : SerializableObject, ITemplateObjectVisual
    {
        public event EventHandler VisibilityChanged;

        /// <summary>
        /// Starting value for Version on every new object.
        /// </summary>
        public static uint LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER = 2;

        protected Rectangle m_rectObject = new Rectangle();
        protected Color m_clrFrame = Color.Transparent;
        protected Color m_clrFill = Color.Transparent;
        protected BooleanExpressionBase m_Condition = new TemplateBooleanExpression();

        protected Brush m_brushFill = null;
        /// <summary>
        /// Initial frame pen. Any constructor or setter that calls ResetFramePen replaces it with
        /// one built from FrameColour and FrameWidth, or with null when there is no frame.
        /// </summary>
        protected Pen m_penFrame = new Pen(Color.Black, 2.0f);
        protected uint m_nFrameWidth;

        private FieldVisibility m_visibility = FieldVisibility.Always;
        protected PanelType m_panel = PanelType.CYM_PANEL;

        private uint m_version = LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER;
        /// <summary>
        /// Pen identifier that defaults to -1. Here it is only stored and returned.
        /// </summary>
        protected long _penId = -1;

        protected TemplateObjectVisualBase()
        {
            // Calls the virtual DefaultSize, so a subclass override takes effect before that
            // subclass's constructor body runs. The base size is 300x75.
            this.Size = DefaultSize;
        }

        public event PropertiesChangedEventHandler PropertiesChanged;

        #region ITemplateObjectVisual Members

        public virtual Point Position
        {
            get { return m_rectObject.Location; }
            set
            {
                if (value != m_rectObject.Location)
                {
                    Rectangle rectOld = m_rectObject;
                    m_rectObject.Location = value;
                    // Position and Size report true for bounds changed, and every other setter
                    // reports false.
                    this.FirePropertiesChanged(true);
                }
            }
        }

        public virtual Size Size
        {
            get { return m_rectObject.Size; }
            set
            {
                if (value != m_rectObject.Size)
                {
                    Rectangle rectOld = m_rectObject;
                    m_rectObject.Size = value;
                    this.FirePropertiesChanged(true);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public virtual Size DefaultSize
        {
            get { return new Size(300, 75); }
        }

        [System.ComponentModel.Browsable(false)]
        [XmlIgnore]
        public Rectangle BoundingRect
        {
            get { return m_rectObject; }
        }

        #endregion

        #region ITemplateObject Members

        public virtual void Dispose(ICard card, bool disposeDataField)
        {
            if (m_brushFill != null)
            {
                m_brushFill.Dispose();
                m_brushFill = null;
            }
            if (m_penFrame != null)
            {
                m_penFrame.Dispose();
                m_penFrame = null;
            }
        }

        /// <summary>
        /// Raises PropertiesChanged only if there is a subscriber. The flag tells listeners whether
        /// the bounding rectangle moved or resized.
        /// </summary>
        protected void FirePropertiesChanged(bool bBoundsChanged = false)
        {
            if (this.PropertiesChanged != null)
                this.PropertiesChanged(this, new PropertiesChangedEventArgs(bBoundsChanged));
        }

        #endregion

        #region ITemplateObjectVisual Members

        public virtual bool HasFrame
        {
            // A frame exists only with both a non-zero alpha and a non-zero width. A fully
            // transparent colour or a zero width each mean no pen.
            get { return m_clrFrame.A != 0 && m_nFrameWidth != 0; }
        }

        public virtual uint FrameWidth
        {
            get { return m_nFrameWidth; }
            set
            {
                if (value != m_nFrameWidth)
                {
                    m_nFrameWidth = value;
                    ResetFramePen();
                    this.FirePropertiesChanged(false);
                }
            }
        }

        [XmlIgnore]
        public virtual Color FrameColour
        {
            get { return m_clrFrame; }
            set
            {
                if (value != m_clrFrame)
                {
                    m_clrFrame = value;
                    ResetFramePen();
                    this.FirePropertiesChanged(false);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual int FrameColourAsInteger
        {
            get { return FrameColour.ToArgb(); }
            set { FrameColour = Color.FromArgb(value); }
        }

        public virtual bool HasFill
        {
            // Color.Transparent has alpha 0, so any colour with non-zero alpha, even a partly
            // transparent one, counts as a fill.
            get { return !(m_clrFill.A == Color.Transparent.A); }
        }

        [XmlIgnore]
        public virtual Color FillColor
        {
            get { return m_clrFill; }
            set 
            {
                if (value != m_clrFill)
                {
                    m_clrFill = value;
                    RecalcFill();
                    this.FirePropertiesChanged(false);
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public virtual int FillColorAsInteger
        {
            get { return FillColor.ToArgb(); }
            set { FillColor = Color.FromArgb(value); }
        }

        public BooleanExpressionBase Condition
        {
            get { return m_Condition; }
            set 
            {
                if (value != m_Condition)
                {
                    m_Condition = value;
                    this.FirePropertiesChanged(false);
                }
            }
        }

        public bool ContainsTransparency
        {
            get { return false; }
        }

        public bool ContainsChromaKey
        {
            get { return false; }
        }

        public PanelType Panel
        {
            get { return m_panel; }
            // Panel and PenId change without raising any event.
            set { m_panel = value; }
        }

        public FieldVisibility Visibility
        {
            get { return m_visibility; }
            set 
            {
                if (m_visibility != value)
                {
                    m_visibility = value;
                    // Visibility changes raise VisibilityChanged instead of PropertiesChanged.
                    if (VisibilityChanged != null)
                        VisibilityChanged(this, EventArgs.Empty);
                }
            }
        }

        
        public long PenId
        {
            get { return _penId;  }
            set { _penId = value; }
        }
        #endregion

        #region ICloneable Members

        public virtual object Clone()
        {
            // GetConstructor with an empty type array finds only a public parameterless
            // constructor on the runtime type. Copied values go through the setters, so the new
            // object's pen and brush are rebuilt.
            TemplateObjectVisualBase ret = (TemplateObjectVisualBase)this.GetType().GetConstructor(new Type[0]).Invoke(null);

            ret.Visibility = this.Visibility;
            ret.Condition = this.Condition;
            ret.FillColor = this.FillColor;
            ret.FrameColour = this.FrameColour;
            ret.FrameWidth = this.FrameWidth;
            ret.Position = this.Position;
            ret.Size = this.Size;
            ret.Panel = this.Panel;

            return ret;
        }

        #endregion

        #region ITemplateObjectVisual Members

        /// <summary>
        /// Draws a cross between opposite corners of BoundingRect, from (X,Y) to (Right-1,Bottom-1)
        /// and from (Right-1,Y) to (X,Bottom-1).
        /// </summary>
        public virtual void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            // to inform the programmer if a template object has not been overridden correctly
            renderInfo.GraphicsContext.DrawLine(Pens.Black, this.BoundingRect.X, this.BoundingRect.Y, this.BoundingRect.Right - 1, this.BoundingRect.Bottom - 1);
            renderInfo.GraphicsContext.DrawLine(Pens.Black, this.BoundingRect.Right - 1, this.BoundingRect.Y, this.BoundingRect.X, this.BoundingRect.Bottom - 1);
        }

        public virtual bool IsObjectVisibleInMode(CardMode mode)
        {
            // Always shows in every mode. Conditionally shows in Design and DesignPreview, and
            // elsewhere only when a non-null Condition evaluates true. Any other visibility, such
            // as Never, hides the object.
            switch(this.Visibility)
            {
                case FieldVisibility.Always:
                    return true;
                case FieldVisibility.Conditionally:
                    switch (mode)
                    {
                        case CardMode.Design:
                        case CardMode.DesignPreview:
                            return true;
                        default:
                            return ((this.Condition != null) && (this.Condition.Evaluate()));
                    }
                default:
                    return false;
            }
        }

        public virtual void RecalcDisplay(ICardSide cardSide)
        {
            // Rebuilds the fill brush and frame pen from the current colours and width.
            RecalcFill();
            ResetFramePen();
        }

        public bool NonPrintable
        {
            get 
            {
                // Only Never makes an object non-printable, so conditional objects still count as
                // printable.
                return this.Visibility == FieldVisibility.Never;
            }
        }

        #endregion

        #region Protected Methods

        protected virtual void ResetFramePen()
        {
            if (this.HasFrame)
            {
                this.m_penFrame = new Pen(this.FrameColour, (float)this.FrameWidth);
                // Round start and end caps with flat dash caps for the frame outline.
                this.m_penFrame.SetLineCap(LineCap.Round, LineCap.Round, DashCap.Flat);
            }
            else
            {
                this.m_penFrame = null;
            }
        }

        #endregion

        #region Private Methods

        private void RecalcFill()
        {
            if (this.HasFill)
            {
                this.m_brushFill = new SolidBrush(this.FillColor);
            }
            else
            {
                this.m_brushFill = null;
            }
        }
        /// <summary>
        /// Starts at LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER and is stored as given, with no
        /// change event.
        /// </summary>
        public virtual uint Version
        {
            get 
            {
                return m_version;
            }
            set 
            {
                m_version = value;
            }
        }

        #endregion
    }
}
