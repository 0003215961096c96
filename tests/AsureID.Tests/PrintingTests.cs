using System;
using ELBETO.AsureID.Printing;
using ELBETO.Laser.Synchronizer;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The printing path (060) and the synchronizer (019) as the program joins them.
    /// </summary>
    public class PrintingTests
    {
        [Fact]
        public void PrinterLookupFindsOnlyQueuesThatExistAndTheDefaultIsOneOfThem()
        {
            // CardPrinting falls back to the default printer when the chosen one is not there.
            Assert.False(PrinterHelper.CheckPrinterExists("AsureID Tests No Printer"));
            string defaultPrinter = PrinterHelper.GetDefaultPrinterName();
            Assert.True(defaultPrinter.Length == 0 || PrinterHelper.CheckPrinterExists(defaultPrinter));
        }

        [Fact]
        public void SynchronizerJobOnAPrinterWithoutSupervisorReportsTheCommunicationFailure()
        {
            SyncMonitor.Initialize();
            try
            {
                // No network port is configured for the printer, so the monitor falls back to USB
                // polling, and no card printer answers there.
                SynchronizerPrinterCommunicationException e = Assert.Throws<SynchronizerPrinterCommunicationException>(
                    () => SyncMonitor.BeginJob("AsureID Tests No Printer", SyncJobType.Print));
                Assert.Equal("AsureID Tests No Printer", e.PrinterName);
                Assert.Equal(OperationMode.USB, e.ModeOfOperation);
            }
            finally
            {
                SyncMonitor.Shutdown();
            }
        }
    }
}
