// Stand-in for the F-panel channel of the Garderio card printer driver (the monochrome film panel
// image is handed to the driver, not drawn on the page). No such driver is installed here: no
// printer supports an F panel, so printing a template with F-panel objects reports
// FpanelPrintingNotSupportedException, and nothing is handed on.
using System.Drawing;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Hands the F panel of a card side to the printer driver.
    /// </summary>
    public class GarderioFpanelPrinting
    {
        public static readonly GarderioFpanelPrinting Instance = new GarderioFpanelPrinting();

        /// <summary>
        /// Gets whether the printer driver takes an F panel.
        /// </summary>
        public static bool PrinterSupportsFpanel(string driverName)
        {
            return false;
        }

        /// <summary>
        /// Hands the F panel's objects to the driver of the printer being printed to.
        /// </summary>
        public void GeneratePanel(ICardPanel fpanel, CardSideRenderInfo renderInfo, Size pageSize, string printerDriverName, PrintPosition printPosition, bool dpi600)
        {
        }
    }
}
