// Stand-in for the Leonardo laser printer driver's escape channel (pen sets, card docking in the
// vision system, job status). No Leonardo driver is installed here: no printer is a laser
// printer, docking and photo-done report failure, and there is no pen set to select.
using System;
using System.Drawing;

namespace ELBETO.AsureID.Printing.Leonardo
{
    /// <summary>
    /// Talks to the Leonardo laser printer driver.
    /// </summary>
    public static partial class LeonardoPrinterHelper
    {
        /// <summary>
        /// Gets whether the printer is a Leonardo laser printer.
        /// </summary>
        public static bool IsLaser(string printerName)
        {
            return false;
        }

        /// <summary>
        /// Asks the printer to move the card into the vision system.
        /// </summary>
        /// <returns>true when the printer took the request.</returns>
        public static bool DockCardToVisionSystem(string printerName)
        {
            return false;
        }

        /// <summary>
        /// Tells the printer the vision system photo is done, optionally ejecting the card.
        /// </summary>
        public static bool IndicatePhotoDone(string printerName, bool eject)
        {
            return false;
        }

        /// <summary>
        /// Reads the status of the printer's active job.
        /// </summary>
        /// <returns>false when the printer gave no status (jobStatus is then 0).</returns>
        public static bool GetActiveJobStatuses(string printerName, out int jobStatus)
        {
            jobStatus = 0;
            return false;
        }

        /// <summary>
        /// Gets the pen set configuration of the driver behind the measurement graphics.
        /// </summary>
        public static string GetPenSetConfig(Graphics measureGraphics)
        {
            return string.Empty;
        }

        /// <summary>
        /// Removes the job's pen set from the driver.
        /// </summary>
        public static void RemovePenSet(IntPtr hdc)
        {
        }

        /// <summary>
        /// Selects a pen set on the page being printed.
        /// </summary>
        public static void SelectPenSet(Graphics g, string penSetConfig)
        {
        }
    }
}
