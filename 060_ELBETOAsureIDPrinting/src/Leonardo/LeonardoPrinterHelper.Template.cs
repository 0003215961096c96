// Stand-in part of the Leonardo laser printer driver channel (see LeonardoPrinterHelper.cs): the
// pens the driver would engrave with are not there, so no template object is a laser object and
// no colours are swapped for pens.
using System.Collections.Generic;
using System.Drawing;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Printing.Leonardo
{
    public static partial class LeonardoPrinterHelper
    {
        /// <summary>
        /// Gets whether the template holds an object the driver's pens engrave.
        /// </summary>
        public static bool TemplateContainsLaserObject(ITemplate template)
        {
            return false;
        }

        /// <summary>
        /// Gives each laser object its pen's colour, keeping the text fields' own colours.
        /// </summary>
        public static void ReplaceTemplateObjectsColor(ITemplate template, Dictionary<long, Color> penColors, Dictionary<string, Color> textFieldColors)
        {
        }

        /// <summary>
        /// Puts back the text fields' own colours.
        /// </summary>
        public static void SwitchBackTemplateObjectsColor(ITemplate template, Dictionary<string, Color> textFieldColors)
        {
        }

        /// <summary>
        /// Adds the pens of the colours in use to the driver's pen set.
        /// </summary>
        public static void PreparePens(Graphics measureGraphics, ITemplate template, Dictionary<long, Color> penColors)
        {
        }
    }
}
