/*
 * Converts a card size and orientation into a pixel size by multiplying the card's width and
 * height in inches by a resolution, swapping the two for portrait.
 */
using System;
using System.Drawing;

using static ELBETO.AsureID.CardData.DataSource; // enum

namespace ELBETO.AsureID.Template
{
    public class CardSizeConverter
    {

        // PATTERN TEMPLATE CARDTYPE SIZES: Pixel Size = (in) * Resolution

        internal static Size GetCardSizeInPixels(CardSize cardSize, CardOrientation Orientation)
        {
            // Uses UnitConverter.nDPIDefault, 300 dpi, as the resolution.
            return GetCardSizeInPixels(cardSize, Orientation, UnitConverter.nDPIDefault);
        }

        internal static Size GetCardSizeInPixels(CardSize cardSize, CardOrientation Orientation, int ResolutionInDPI)
        {
            // Convert.ToInt32 rounds half to even: 3.375 * 300 = 1012.5 becomes 1012 and 2.125 *
            // 300 = 637.5 becomes 638, matching the CR80 comment below.
            switch (cardSize)
            {
                case CardSize.CR79:
                    // At 300 dpi, 3.303 * 300 = 990.9 rounds to 991.
                    if (Orientation == CardOrientation.Landscape)
                        return new Size(System.Convert.ToInt32(3.303 * ResolutionInDPI), System.Convert.ToInt32(2.051 * ResolutionInDPI)); // 991 pix x 615 pix at 300dpi
                    else
                        return new Size(System.Convert.ToInt32(2.051 * ResolutionInDPI), System.Convert.ToInt32(3.303 * ResolutionInDPI));

                case CardSize.CR80:
                // Any size not matched by another case, including values outside the enum, gets
                // the CR80 dimensions because default shares this case.
                default:
                    if (Orientation == CardOrientation.Landscape)
                        return new Size(System.Convert.ToInt32(3.375 * ResolutionInDPI), System.Convert.ToInt32(2.125 * ResolutionInDPI)); // 1012 pix x 638 pix at 300dpi
                    else
                        return new Size(System.Convert.ToInt32(2.125 * ResolutionInDPI), System.Convert.ToInt32(3.375 * ResolutionInDPI));

                case CardSize.CR90:
                    if (Orientation == CardOrientation.Landscape)
                        return new Size(System.Convert.ToInt32(3.63 * ResolutionInDPI), System.Convert.ToInt32(2.37 * ResolutionInDPI)); // 1089 pix x 711 pix at 300dpi
                    else
                        return new Size(System.Convert.ToInt32(2.37 * ResolutionInDPI), System.Convert.ToInt32(3.63 * ResolutionInDPI));

                case CardSize.CR100:
                    if (Orientation == CardOrientation.Landscape)
                        return new Size(System.Convert.ToInt32(3.88 * ResolutionInDPI), System.Convert.ToInt32(2.63 * ResolutionInDPI)); // 1164 pix x 789 pix at 300dpi
                    else
                        return new Size(System.Convert.ToInt32(2.63 * ResolutionInDPI), System.Convert.ToInt32(3.88 * ResolutionInDPI));
            }
        }
    }
}
