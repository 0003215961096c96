using System;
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
