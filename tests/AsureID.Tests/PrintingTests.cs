using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.Laser.Synchronizer;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The printing path (060) and the synchronizer (019) as the program joins them.
    /// </summary>
    public class PrintingTests
    {
        /// <summary>
        /// A one-sided CR80 template with a photo field whose record value is a red picture.
        /// </summary>
        private static CardTemplate PhotoCard(out TemplateObjectImage photo)
        {
            // As the program starts: the native database open (rendering reads its options).
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            CardTemplate template = new CardTemplate();
            CardTemplate.Card card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide);
            template.Cards.Add(card);
            CardTemplate.CardPanel panel = new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL);
            card.FrontSide.Panels.Add(panel);
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Image, "Photo");
            photo = new TemplateObjectImage(template.DataFieldManager, "Photo", DataFieldType.Image);
            photo.Position = new Point(600, 150);
            photo.Size = new Size(300, 400);
            using (Bitmap red = new Bitmap(30, 40))
            using (MemoryStream png = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                red.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                photo.Field.Value = png.ToArray();
            }
            panel.Add(photo);
            return template;
        }

        private static int RedPixels(Bitmap bitmap, Rectangle area, bool inside)
        {
            int count = 0;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (area.Contains(x, y) == inside && c.R > 200 && c.G < 60 && c.B < 60)
                        count++;
                }
            return count;
        }

        [Fact]
        public void RenderedCardSideHoldsTheRecordValueInTheTemplatesPlace()
        {
            TemplateObjectImage photo;
            CardTemplate template = PhotoCard(out photo);
            ICardSide front = template.Cards[0].FrontSide;

            // Rendered at printer resolution one document unit is one pixel, so the photo's
            // bounds are its pixels.
            using (Bitmap side = new CardRendering(front).RenderToImage(CardMode.Print))
            {
                Assert.Equal(front.CardSize, side.Size);
                Assert.True(RedPixels(side, photo.BoundingRect, true) > photo.BoundingRect.Width * photo.BoundingRect.Height / 2);
                Rectangle margin = photo.BoundingRect;
                margin.Inflate(2, 2);
                Assert.Equal(0, RedPixels(side, margin, false));
            }
        }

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
