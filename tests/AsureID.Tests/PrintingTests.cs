using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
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

        [Fact]
        public void SynchronizerOpensTheSessionWithThePrinterSupervisorOnItsNetworkPort()
        {
            // The printer sits on a Standard TCP/IP port whose address is this machine; the test
            // plays the printer supervisor on its port and reads the first messages.
            const string printer = "AsureID Tests Network Printer";
            const string port = "AsureID_Tests_IP_127.0.0.1";
            const string printersKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + printer;
            const string portKey = @"SYSTEM\CurrentControlSet\Control\Print\Monitors\Standard TCP/IP Port\Ports\" + port;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(printersKey)) key.SetValue("Port", port);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(portKey)) key.SetValue("IPAddress", "127.0.0.1");
            TcpListener supervisor = new TcpListener(IPAddress.Loopback, 24222);
            supervisor.Start();
            SyncMonitor.Initialize();
            try
            {
                SyncMonitor.BeginPrinterMonitoring(printer);
                using (TcpClient client = supervisor.AcceptTcpClient())
                using (BinaryReader reader = new BinaryReader(client.GetStream()))
                {
                    // eCONNECT (9 bytes, protocol 1), then eGET_STATUS and eGET_ERROR: a big-endian
                    // message ID and the message length.
                    Assert.Equal(new byte[] { 0, 0, 0, 1, 0, 0, 0, 9, 1, 0, 0, 0, 2, 0, 0, 0, 8, 0, 0, 0, 9, 0, 0, 0, 8 }, reader.ReadBytes(25));
                }
            }
            finally
            {
                SyncMonitor.Shutdown();
                supervisor.Stop();
                Registry.LocalMachine.DeleteSubKeyTree(printersKey, false);
                Registry.LocalMachine.DeleteSubKeyTree(portKey, false);
            }
        }
    }
}
