/*
 * Shows a card's magnetic stripe on the designer surface as a fixed band whose place comes from
 * the stripe position and the container's orientation, not from dragging. RecalcCoords derives
 * that band and runs on construction, on any Coordinates assignment, after a properties edit and
 * before each draw-area test, so it follows the current card layout. Type, position and the three
 * track field lists are stored on the magstripe template object, while ZeroFill is kept in a field
 * of this class. The object can only be built on the magstripe side, takes hits anywhere in its
 * band, draws no frame and never changes the cursor.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectMagstripe : AsDesignObjectDrawn
    {
        #region Private vars

        /// <summary>
        /// Held by this design object rather than the template; read and written only by
        /// ShowProperties and the ZeroFill property.
        /// </summary>
        private bool m_bZeroFill;

        /// <summary>
        /// Distance of the band from the card edge and the band's thickness, in the same units as
        /// the container's card size and origin.
        /// </summary>
        private const int FromCardEdge = 55;
        private const int Height = 103;

        #endregion Private vars

        #region Properties

        [System.ComponentModel.ReadOnly(true)]
        public override ELBETO.AsureID.Template.Side Side
        {
            // Read-only in the property grid, with no setter override.
            get
            {
                return base.Side;
            }
        }

        public TemplateObjectMagstripe.MagstripeType Type
        {
            get { return ((TemplateObjectMagstripe)m_TemplateObject).Type; }
            set { ((TemplateObjectMagstripe)m_TemplateObject).Type = value; }
        }

        public TemplateObjectMagstripe.StripePosition MagstripePosition
        {
            get { return ((TemplateObjectMagstripe)m_TemplateObject).MagstripePosition; }
            set
            {
                // Repaints only when the position really changes; the band is not recomputed here,
                // but ShowProperties and DrawsInRect call RecalcCoords.
                if (((TemplateObjectMagstripe)m_TemplateObject).MagstripePosition != value)
                {
                    ((TemplateObjectMagstripe)m_TemplateObject).MagstripePosition = value;

                    Invalidate();
                }
            }
        }

        private TemplateObjectMagstripe TemplateMagstripe
        {
            get { return m_TemplateObject as TemplateObjectMagstripe; }
        }

        public List<string> Track1DataFieldNames
        {
            get { return TemplateMagstripe.Track1DataFieldNames; }
            set { TemplateMagstripe.Track1DataFieldNames = value; }
        }
        public List<string> Track2DataFieldNames
        {
            get { return TemplateMagstripe.Track2DataFieldNames; }
            set { TemplateMagstripe.Track2DataFieldNames = value; }
        }
        public List<string> Track3DataFieldNames
        {
            get { return TemplateMagstripe.Track3DataFieldNames; }
            set { TemplateMagstripe.Track3DataFieldNames = value; }
        }

        public bool ZeroFill
        {
            get { return m_bZeroFill; }
            set { m_bZeroFill = value; }
        }

        #endregion Properties

        //constructor
        public AsDesignObjectMagstripe(AsCardSideControl cs, ITemplateObject visualObject)
            : base(cs, visualObject)
        {
            // Building this object on any side other than Magstripe throws.
            if (cs.Side != Side.Magstripe)
                throw new Exception("Invalid Card Side");

            RecalcCoords();
        }

        public bool CheckTrackLinkedToDataField(TemplateObjectMagstripe.TrackNumber trackNumber, string fieldName)
        {
            return TemplateMagstripe.CheckTrackLinkedToDataField(trackNumber, fieldName);
        }

        #region Overrided Methods

        protected override ITemplateObject CreateTemplateObject()
        {
            return new TemplateObjectMagstripe();
        }

        public override Rectangle Coordinates
        {
            get => base.Coordinates;
            // The assigned rectangle is ignored; any assignment just recomputes the fixed band.
            set => RecalcCoords();
        }

        internal override bool ShowProperties(bool addingObject, IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible = false)
        {
            MagstripePropertiesControl ctrl = new MagstripePropertiesControl(m_csContainer.DataSourceManager);

            using (PropertiesDialog dlg = new PropertiesDialog(ctrl))
            {
                ctrl.Position = MagstripePosition;
                ctrl.Type = Type;
                ctrl.ZeroFill = m_bZeroFill;
                ctrl.Track1DataFieldNames = Track1DataFieldNames;
                ctrl.Track2DataFieldNames = Track2DataFieldNames;
                ctrl.Track3DataFieldNames = Track3DataFieldNames;

                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    m_bZeroFill = ctrl.ZeroFill;
                    Type = ctrl.Type;
                    MagstripePosition = ctrl.Position;
                    Track1DataFieldNames = ctrl.Track1DataFieldNames;
                    Track2DataFieldNames = ctrl.Track2DataFieldNames;
                    Track3DataFieldNames = ctrl.Track3DataFieldNames;
                    // The position may have changed, so the band is recomputed before repainting.
                    RecalcCoords();

                    Invalidate();
                    return true;
                }
            }

            return false;

        }

        private void RecalcCoords()
        {
            // The band spans the full card length at FromCardEdge from the chosen edge; portrait
            // swaps the axes, so the band runs vertically with width Height. Example: landscape
            // bottom, origin (20,30), card 1000x600: Y = 30 + 600 - 55 - 103 = 472, and
            // subtracting the origin gives (0,442,1000,103). Any other position and orientation
            // pair leaves an empty rectangle before the shift.
            Rectangle rcBoundary = new Rectangle();

            if (MagstripePosition == TemplateObjectMagstripe.StripePosition.Top
                && m_csContainer.Orientation == ELBETO.AsureID.Template.CardSideOrientation.Landscape)
            {
                rcBoundary.Location = new Point(m_csContainer.CardOrigin.X, m_csContainer.CardOrigin.Y + FromCardEdge);
                rcBoundary.Width = m_csContainer.CardSize.Width;
                rcBoundary.Height = Height;
            }
            else
                if (MagstripePosition == TemplateObjectMagstripe.StripePosition.Bottom
                && m_csContainer.Orientation == ELBETO.AsureID.Template.CardSideOrientation.Landscape)
            {
                rcBoundary.Location = new Point(m_csContainer.CardOrigin.X, m_csContainer.CardOrigin.Y + m_csContainer.CardSize.Height - FromCardEdge - Height);
                rcBoundary.Width = m_csContainer.CardSize.Width;
                rcBoundary.Height = Height;
            }
            else
                    if (MagstripePosition == TemplateObjectMagstripe.StripePosition.Top
                && m_csContainer.Orientation == ELBETO.AsureID.Template.CardSideOrientation.Portrait)
            {
                rcBoundary.Location = new Point(m_csContainer.CardOrigin.X + FromCardEdge, m_csContainer.CardOrigin.Y);
                rcBoundary.Width = Height;
                rcBoundary.Height = m_csContainer.CardSize.Height;
            }
            else
                        if (MagstripePosition == TemplateObjectMagstripe.StripePosition.Bottom
                && m_csContainer.Orientation == ELBETO.AsureID.Template.CardSideOrientation.Portrait)
            {
                rcBoundary.Location = new Point(m_csContainer.CardOrigin.X + m_csContainer.CardSize.Width - FromCardEdge - Height, m_csContainer.CardOrigin.Y);
                rcBoundary.Width = Height;
                rcBoundary.Height = m_csContainer.CardSize.Height;
            }

            // The band is built in container coordinates, then shifted back by the card origin so
            // the stored coordinates are relative to the card.
            rcBoundary.Offset(-1 * Container.CardOrigin.X, -1 * Container.CardOrigin.Y);
            base.Coordinates = rcBoundary;
        }

        protected override bool DrawsInRect(RectangleF rect)
        {
            // Recomputed first so the test uses the band for the current orientation and card
            // size.
            RecalcCoords();
            return base.DrawsInRect(rect);
        }

        internal override void DrawFrame(Graphics gr)
        {

        }

        internal override AsDesignObjectDrawn.HitPos HitTest(Point point)
        {
            // The whole band counts as Inside and there are no end or edge hits, so the stripe
            // offers no resize.
            if (m_rectBoundingRect.Contains(point))
                return HitPos.Inside;
            else
                return HitPos.None;
        }

        internal override bool SetCursor(Point pt)
        {
            return false;
        }
        #endregion Overrided Methods
    }
}
