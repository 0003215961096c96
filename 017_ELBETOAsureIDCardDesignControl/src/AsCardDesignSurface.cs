/*
 * Joins a card side editor with a horizontal and a vertical ruler and keeps the rulers in step
 * with it. When the card side raises CardViewPropertiesChanged, the handler copies its zoom factor
 * to both rulers, sets each ruler's origin from the view area's scroll offset and repaints them.
 * The public properties forward settings. Tick intervals and units go to both rulers, units also
 * go to the card side's grid spacing, and grid line and chip drawing go to the card side; each
 * setter then repaints. Getters read the horizontal ruler, because the setters always give both
 * rulers the same value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// One card side as the designer shows it: the side's design control with a horizontal ruler
    /// above and a vertical ruler beside it. The rulers follow the side's zoom, scroll position
    /// and unit.
    /// </summary>
    public class AsCardDesignSurface : UserControl
    {
        /// <summary>
        /// This is both the height of the horizontal ruler and the width of the vertical ruler, and
        /// the corner panel is a square of the same size.
        /// </summary>
        private const int RULER_THICKNESS = 24;

        private DesignSurfaceRuler m_horizontalRuler = new DesignSurfaceRuler();
        private DesignSurfaceRuler m_verticalRuler = new DesignSurfaceRuler();
        /// <summary>
        /// Sits at the left end of the horizontal ruler and covers the square where the two rulers
        /// meet.
        /// </summary>
        private Panel m_corner = new Panel();
        private AsCardSideControl m_cardSide = new AsCardSideControl();
        private bool m_rulersVisible = true;

        public AsCardDesignSurface()
        {
            m_horizontalRuler.RulerOrientation = Orientation.Horizontal;
            m_verticalRuler.RulerOrientation = Orientation.Vertical;
            m_cardSide.Dock = DockStyle.Fill;
            m_horizontalRuler.Dock = DockStyle.Top;
            m_horizontalRuler.Height = RULER_THICKNESS;
            m_verticalRuler.Dock = DockStyle.Left;
            m_verticalRuler.Width = RULER_THICKNESS;
            m_corner.Size = new Size(RULER_THICKNESS, RULER_THICKNESS);
            m_horizontalRuler.Controls.Add(m_corner);

            // Docking order: the last added is laid out first.
            Controls.Add(m_cardSide);
            Controls.Add(m_verticalRuler);
            // Because it is added last, the horizontal ruler takes the full top width, and the
            // vertical ruler fills the left of the remaining space. The corner panel therefore
            // sits directly above the vertical ruler.
            Controls.Add(m_horizontalRuler);

            // This handler is the only way the rulers learn about zoom and scrolling; without it
            // they would keep their initial settings.
            m_cardSide.CardViewPropertiesChanged += new EventHandler<CardViewPropertiesEventArgs>(m_cardSide_CardViewPropertiesChanged);
        }

        /// <summary>
        /// Hidden from the designer's property grid and not serialized. This exposes the inner card
        /// side so callers can use it directly.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AsCardSideControl CardSide
        {
            get { return m_cardSide; }
        }

        public bool RulersVisible
        {
            get { return m_rulersVisible; }
            set
            {
                m_rulersVisible = value;
                // Hidden docked rulers take no space in the layout, so the card side then fills
                // the whole control.
                m_horizontalRuler.Visible = m_verticalRuler.Visible = value;
            }
        }

        public bool CardGridlinesVisible
        {
            get { return m_cardSide.DrawGridLines; }
            set
            {
                m_cardSide.DrawGridLines = value;
                // Invalidate repaints the card side so the change shows immediately.
                m_cardSide.Invalidate();
            }
        }

        public bool SmartCardVisible
        {
            get { return m_cardSide.DrawChip; }
            set
            {
                m_cardSide.DrawChip = value;
                m_cardSide.Invalidate();
            }
        }

        public GraphicsUnit RulerUnits
        {
            get { return m_horizontalRuler.RulerUnits; }
            set
            {
                m_horizontalRuler.RulerUnits = m_verticalRuler.RulerUnits = value;
                // The grid uses the rulers' unit, so grid spacing is measured in the same unit as
                // the ticks.
                m_cardSide.GridSpaceUnits = value;
                RefreshRulers();
            }
        }

        public float RulerSmallTickMarkInterval
        {
            get { return m_horizontalRuler.RulerSmallTickMarkInterval; }
            set
            {
                m_horizontalRuler.RulerSmallTickMarkInterval = m_verticalRuler.RulerSmallTickMarkInterval = value;
                RefreshRulers();
            }
        }

        public float RulerLargeTickMarkInterval
        {
            get { return m_horizontalRuler.RulerLargeTickMarkInterval; }
            set
            {
                m_horizontalRuler.RulerLargeTickMarkInterval = m_verticalRuler.RulerLargeTickMarkInterval = value;
                RefreshRulers();
            }
        }

        public void HideLaserFunctionalities()
        {
            m_cardSide.LaserFunctionalitiesVisible = false;
        }

        private void m_cardSide_CardViewPropertiesChanged(object sender, CardViewPropertiesEventArgs e)
        {
            m_horizontalRuler.ZoomFactor = m_verticalRuler.ZoomFactor = e.ZoomFactor;
            // The origin is the negated offset. A view area scrolled to X 50 gives an origin of
            // -50, which shifts the ruler's zero to the left along with the card.
            m_horizontalRuler.RulerOrigin = -e.ViewArea.X;
            m_verticalRuler.RulerOrigin = -e.ViewArea.Y;
            RefreshRulers();
        }

        private void RefreshRulers()
        {
            m_horizontalRuler.Invalidate();
            m_verticalRuler.Invalidate();
        }
    }
}
