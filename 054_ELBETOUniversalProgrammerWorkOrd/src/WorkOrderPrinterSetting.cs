/*
 * Holds one work order's print choices as plain values with no logic. PrinterSelectForm fills it
 * from its controls, applies it back, and renders its preview card numbers from it.
 */
using System.Drawing;
using System.Drawing.Printing;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public class WorkOrderPrinterSetting
    {
 
        public int WorkOrderID { get; set; }

        public TextPosition TextPosition { get; set; }

        public string FontName { get; set; }

        public Color FontColor { get; set; }

        public int FontSize { get; set; }

        public System.Drawing.FontStyle FontStyle { get; set; }

        /// <summary>
        /// Empty when the form's placeholder entry was selected.
        /// </summary>
        public string PrinterName { get; set; }

        public PrintMode PrintOption { get; set; }

        public string Prefix { get; set; }

        public bool UsePrefix { get; set; }

        public string Suffix { get; set; }

        public bool UseSuffix { get; set; }

        public int MaxCharacters { get; set; }

        /// <summary>
        /// The form defaults this to a space when its box is empty.
        /// </summary>
        public char FillUnusedLeadingSpaceChar { get; set; }

        public bool FillUnusedLeadingSpace { get; set; }
    }
}
