using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

using ELBETO.AsureID.Printing;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// An abstract base class for some basic shape objects.  Provides
    /// appropriate properties
    /// </summary>
    public abstract class TemplateObjectShape :
        TemplateObjectVisualBase
    {
        #region defaults

        /// <summary>
        /// The default line width when creating an instance.
        /// </summary>
        private static uint DEFAULT_LINE_WIDTH = 2;

        /// <summary>
        /// The default color of a new vector when created.
        /// </summary>
        private static Color DEFAULT_LINE_COLOR = Color.Black;

        /// <summary>
        /// The default corner size of a rectangular shape object.
        /// </summary>
        private static Size DEFAULT_CORNER_SIZE = System.Drawing.Size.Empty;

        #endregion

        #region properties

        /// <summary>
        /// Size of the corner, which is modelled as an ellipse with this ellipse's size.
        /// </summary>
        public Size CornerSize
        {
            get
            {
                return m_sizeCorner;
            }
            set
            {
                // Properties-changed fires only when the value actually differs, and passes false
                // because the object size is unchanged.
                if(value != m_sizeCorner)
                {
                    m_sizeCorner = value;
                    FirePropertiesChanged(false);
                }
            }
        }

        private Size m_sizeCorner = DEFAULT_CORNER_SIZE;

        /// <summary>
        /// Line drawing style.
        /// </summary>
        public DashStyle LineStyle
        {
            get
            {
                return m_lineStyle;
            }
            set
            {
                m_lineStyle = value;
                // The pen is rebuilt so the new dash style takes effect on the next draw.
                ResetFramePen();
            }
        }
        private DashStyle m_lineStyle = DashStyle.Solid;

        /// <summary>
        /// The width of the outline of this object.  Could be zero, in which case
        /// the border isn't drawn.
        /// </summary>
        [XmlIgnore()]
        public uint LineWidth
        {
            // LineWidth is another name for FrameWidth and is excluded from XML so the width is
            // not written twice.
            get { return FrameWidth; }
            set { FrameWidth = value; }
        }
        #endregion

        #region constructors

        public TemplateObjectShape()
            : base()
        {
            // Sets the fields directly rather than through properties, so no change events fire
            // during construction.
            m_nFrameWidth = DEFAULT_LINE_WIDTH;
            m_clrFrame = DEFAULT_LINE_COLOR;
        }
        #endregion

        #region ICloneable implementation

        public override object Clone()
        {
            TemplateObjectShape clone = (TemplateObjectShape)base.Clone();

            // CornerSize and LineStyle are copied through their setters, so the clone raises
            // change events and rebuilds its pen.
            clone.CornerSize = CornerSize;
            clone.LineStyle = LineStyle;

            return clone;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Overriden version of ResetFramePen()
        /// </summary>
        protected override void ResetFramePen()
        {
            base.ResetFramePen();

            // Without a frame there may be no pen to style.
            if (HasFrame)
                m_penFrame.DashStyle = LineStyle;
        }

        #endregion
    }

}
