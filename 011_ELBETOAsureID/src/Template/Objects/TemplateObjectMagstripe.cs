/*
 * Holds a card template's magnetic stripe: which named text fields feed each of the three tracks,
 * the stripe type and its position. It draws a dark bar on screen and checks track content against
 * ISO character and length limits. CheckISOCompliance runs TrackIsISOCompliant on each track in
 * turn. That method gathers each linked field's text from the card's visual objects through
 * GetTrackDataAndFirstFieldType, then applies the per-track limits in MagTrackDataIsISOCompliant.
 * The track-field helpers search or rename entries in the list chosen by track number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// Interface object which draws a magnetic stripe region.
    /// </summary>
    public class TemplateObjectMagstripe :
        TemplateObjectVisualBase
    {
        #region nested classes

        /// <summary>
        /// Track indexes run from 0 to 2; the Track1/TRACK_1 style names are aliases with the same
        /// values, so a switch on One also matches Track1 and TRACK_1.
        /// </summary>
        public enum TrackNumber
        {
            One = 0,
            Two = 1,
            Three = 2,
            Track1 = One, Track2 = Two, Track3 = Three,
            TRACK_1 = One, TRACK_2 = Two, TRACK_3 = Three
        };

        // Magstripe Playfield ISO Compliance
        // no min length required for non-iso magstripes
        // iso requires a min length only on track #1
        const int MAX_TRACK_1_CHARS = 78;
        /// <summary>
        /// Track 1 content must have at least this many characters, so an empty track 1 fails the
        /// check while empty tracks 2 and 3 pass.
        /// </summary>
        const int MIN_TRACK_1_CHARS = 1;

        /// <summary>
        /// Track 2 and track 3 have only an upper limit, applied in MagTrackDataIsISOCompliant.
        /// </summary>
        const int MAX_TRACK_2_CHARS = 39;
        const int MAX_TRACK_3_CHARS = 106;
        #endregion

        #region fields

        /// <summary>
        /// Each track list holds field names in the order their text is joined onto the track; a
        /// name with no matching text object on the card adds nothing.
        /// </summary>
        private List<string> m_track1DataFieldNames = new List<string>(0);
        public List<string> Track1DataFieldNames
        {
            get { return m_track1DataFieldNames; }
            set { m_track1DataFieldNames = value; }
        }
        private List<string> m_track2DataFieldNames = new List<string>(0);
        public List<string> Track2DataFieldNames
        {
            get { return m_track2DataFieldNames; }
            set { m_track2DataFieldNames = value; }
        }
        private List<string> m_track3DataFieldNames = new List<string>(0);
        public List<string> Track3DataFieldNames
        {
            get { return m_track3DataFieldNames; }
            set { m_track3DataFieldNames = value; }
        }
        /// <summary>
        /// Type is stored and cloned here but none of the checks below consult it.
        /// </summary>
        /// <summary>
        /// TRACKS is the name data entry checks the ISO tracks under.
        /// </summary>
        public enum MagstripeType { ISO, NonISO, Custom, TRACKS = ISO };
        private MagstripeType m_type = MagstripeType.ISO;
        public MagstripeType Type { get { return m_type; } set { m_type = value; } }

        public enum StripePosition { Top, Bottom, None, TOP = Top, BOTTOM = Bottom, OFF = None, Blank = None };
        private StripePosition m_Position = StripePosition.Top;
        public StripePosition MagstripePosition { get { return m_Position; } set { m_Position = value; } }
        #endregion


        #region constructors
        public TemplateObjectMagstripe()
            : base()
        { }
        #endregion

        #region TemplateObjectVisual members

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
        {
            // only draw in design/preview...doesn't print
            if (renderInfo.CardSide.DisplayMode != CardMode.Print && MagstripePosition != StripePosition.None)
            {
                // The same dark gray is used for both the outline and the fill, so the stripe
                // shows as one solid bar.
                Color clrMagstripe = Color.FromArgb(60, 60, 60);

                using (Brush b = new SolidBrush(clrMagstripe))
                using (Pen p = new Pen(b))
                {
                    renderInfo.GraphicsContext.DrawRectangle(p, BoundingRect);
                    renderInfo.GraphicsContext.FillRectangle(b, BoundingRect);
                }
            }
        }

        /// <summary>
        /// The checks short-circuit, so tracks after the first failing one are not examined, and
        /// errorMessage holds only that first failure's text, or empty when all three pass.
        /// </summary>
        public bool CheckISOCompliance(ICard card, CardMode mode, out string errorMessage)
        {
            if (!TrackIsISOCompliant(TrackNumber.One, Track1DataFieldNames, card, mode, out errorMessage) ||
                !TrackIsISOCompliant(TrackNumber.Two, Track2DataFieldNames, card, mode, out errorMessage) ||
                !TrackIsISOCompliant(TrackNumber.Three, Track3DataFieldNames, card, mode, out errorMessage))
            {
                return false;
            }
            return true;
        }

        public static bool TrackIsISOCompliant(TrackNumber track, List<string> fieldNames, ICard card, CardMode mode, out string errorMessage)
        {
            errorMessage = string.Empty;
            string trackData = string.Empty;
            DataFieldType firstFieldType = DataFieldType.Unknown;

            if (fieldNames != null && fieldNames.Count > 0)
            {
                for (int i = 0; i < fieldNames.Count; i++)
                {
                    // For each name, the first text object whose FieldName matches exactly
                    // (ordinal, case-sensitive) is used, and the inner break stops the search
                    // there. A name listed twice appends its text twice.
                    int numObjects = card.GetVisualObjects().Count;

                    for (int j = 0; j < numObjects; j++)
                    {
                        ITemplateObjectVisual tObj = card.GetVisualObjects()[j];

                        if (tObj is TemplateObjectText)
                        {
                            TemplateObjectText text = tObj as TemplateObjectText;
                            if (text.FieldName.Equals(fieldNames[i]))
                            {
                                DataFieldType fieldType;
                                trackData += GetTrackDataAndFirstFieldType(mode, text, out fieldType);
                                // Only the first field that reports a known type decides the
                                // track's type. A label with empty text reports Unknown, so the
                                // next field decides instead.
                                if (firstFieldType == DataFieldType.Unknown)
                                {
                                    firstFieldType = fieldType;
                                }
                                break;
                            }
                        }
                    }
                }
            }

            // In Print and DesignPreview modes the helper does not read text-field values, so only
            // label text is in trackData. A track 1 whose first field is Text is accepted without
            // checking, any other non-label type is rejected, and labels or no fields fall through
            // to the content check.
            if (track == TrackNumber.One && (mode == CardMode.Print || mode == CardMode.DesignPreview))
            {
                switch (firstFieldType)
                {
                    case DataFieldType.Unknown:
                    case DataFieldType.Label:
                        break;
                    case DataFieldType.Text:
                        return true;
                    default:
                        errorMessage = ELBETO.AsureID.Core.Properties.Resources.MagTrack1FieldTypeISOCompliantError;
                        return false;
                }
            }

            // With no linked fields, trackData is empty, so track 1 fails the minimum length here
            // and tracks 2 and 3 pass.
            return MagTrackDataIsISOCompliant(track, trackData, out errorMessage);
        }

        private static string GetTrackDataAndFirstFieldType(CardMode mode, TemplateObjectText templateText, out DataFieldType fieldType)
        {
            string trackData = string.Empty;
            fieldType = DataFieldType.Unknown;

            // A compound field is flattened by recursing into its parts in list order, joining
            // their text and keeping the first known sub-type.
            if (templateText is TemplateObjectCompoundField)
            {
                DataFieldType subFieldType;
                foreach (TemplateObjectText textObj in (templateText as TemplateObjectCompoundField).CompoundFieldList)
                {
                    trackData += GetTrackDataAndFirstFieldType(mode, textObj, out subFieldType);
                    if (fieldType == DataFieldType.Unknown)
                    {
                        fieldType = subFieldType;
                    }
                }
            }
            else
            {
                // Label takes preference if there is a label and a txt field for that object
                if (templateText.FieldType != DataFieldType.Label || templateText.LabelText.Length > 0)
                {
                    fieldType = templateText.FieldType;
                }

                if (templateText.FieldType == DataFieldType.Label)
                {
                    trackData += templateText.LabelText;
                }
                else if (mode != CardMode.Print && mode != CardMode.DesignPreview)
                {
                    trackData += templateText.Field.DisplayValue;
                }
            }

            return trackData;
        }

        private static bool MagTrackDataIsISOCompliant(TrackNumber track, string data, out string errorMessage)
        {
            errorMessage = string.Empty;

            // TrackNumber has only three values, so every track lands in one of these cases.
            switch (track)
            {
                // Magstripe Playfield ISO Compliance
                case TrackNumber.One:
                    // min length here assumes card is iso
                    if (data == null ||
                        data.Length > MAX_TRACK_1_CHARS ||
                        data.Length < MIN_TRACK_1_CHARS ||
                        !Char.IsLetter(data[0]) ||
                        !ValidateStringCharValues(data, 32, 95))
                    {
                        errorMessage = ELBETO.AsureID.Core.Properties.Resources.MagTrack1ISOCompliantError;
                        return false;
                    }
                    break;
                case TrackNumber.Two:
                    // no min length here for now until confirmation it should be used
                    if (data != null && data.Length > MAX_TRACK_2_CHARS ||
                        !ValidateStringCharValues(data, 48, 63))
                    {
                        errorMessage = ELBETO.AsureID.Core.Properties.Resources.MagTrack2ISOCompliantError;
                        return false;
                    }
                    break;
                case TrackNumber.Three:
                    // no min length here for now until confirmation it should be used
                    if (data != null && data.Length > MAX_TRACK_3_CHARS ||
                        !ValidateStringCharValues(data, 48, 63) )
                    {
                        errorMessage = ELBETO.AsureID.Core.Properties.Resources.MagTrack3ISOCompliantError;
                        return false;
                    }
                    break;
            }
            return true;
        }

        private static bool ValidateStringCharValues(string s, int minChar, int maxChar)
        {
            if (s == null)
            {
                // A null string counts as valid, which is what lets a null track 2 or 3 pass.
                return true;
            }
            foreach (char ch in s)
            {
                // Characters are compared by their UTF-16 code value against an inclusive range.
                if (ch < minChar || ch > maxChar)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CheckTrackLinkedToDataField(TrackNumber trackNumber, string fieldName)
        {
            List<string> fieldNames;
            // Any value outside One to Three uses the track 1 list, as RenameTrackFields also
            // does.
            switch (trackNumber)
            {
                case TrackNumber.One:
                    fieldNames = m_track1DataFieldNames;
                    break;
                case TrackNumber.Two:
                    fieldNames = m_track2DataFieldNames;
                    break;
                case TrackNumber.Three:
                    fieldNames = m_track3DataFieldNames;
                    break;
                default:
                    fieldNames = m_track1DataFieldNames;
                    break;
            }

            for (int i = 0; i < fieldNames.Count; i++)
            {
                // Uses ordinal, case-sensitive equality, the same match the compliance check uses
                // on FieldName.
                if (fieldNames[i] == fieldName)
                {
                    return true;
                }
            }

            return false;
        }

        public void RenameTrackFields(TrackNumber trackNumber, string prevFieldName, string newFieldName)
        {
            List<string> fieldNames;
            switch (trackNumber)
            {
                case TrackNumber.One:
                    fieldNames = m_track1DataFieldNames;
                    break;
                case TrackNumber.Two:
                    fieldNames = m_track2DataFieldNames;
                    break;
                case TrackNumber.Three:
                    fieldNames = m_track3DataFieldNames;
                    break;
                default:
                    fieldNames = m_track1DataFieldNames;
                    break;
            }

            // Every entry equal to prevFieldName is replaced, not just the first, so the links
            // stay consistent with a renamed field.
            for (int i = 0; i < fieldNames.Count; i++)
            {
                if (fieldNames[i] == prevFieldName)
                {
                    fieldNames[i] = newFieldName;
                }
            }
        }
        /// <summary>
        /// Clone this magstripe object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // New lists are built for the clone so that adding or removing track fields on the
            // clone does not change this object's lists.
            var clone = (TemplateObjectMagstripe)base.Clone();
            // Hard copy so clone doesn't use the same objects
            clone.Track1DataFieldNames = new List<string>(Track1DataFieldNames.ToArray().Clone() as string[]);
            clone.Track2DataFieldNames = new List<string>(Track2DataFieldNames.ToArray().Clone() as string[]);
            clone.Track3DataFieldNames = new List<string>(Track3DataFieldNames.ToArray().Clone() as string[]);
            clone.Type = this.Type;
            clone.Position = this.Position;

            return clone;
        }

        #endregion
    }
}
