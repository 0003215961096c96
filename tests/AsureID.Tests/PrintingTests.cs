using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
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
        /// As the program starts: the native database open (rendering reads its options); a CR80
        /// landscape template of one card.
        /// </summary>
        private static CardTemplate CR80Template(CardNumberOfSides sides = CardNumberOfSides.OneSide)
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            CardTemplate template = new CardTemplate();
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, sides));
            return template;
        }

        /// <summary>
        /// A one-sided CR80 template with a photo field whose record value is a red picture.
        /// </summary>
        private static CardTemplate PhotoCard(out TemplateObjectImage photo, out TemplateObjectText name)
        {
            CardTemplate template = CR80Template();
            CardTemplate.Card card = (CardTemplate.Card)template.Cards[0];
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
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Name");
            name = new TemplateObjectText(template.DataFieldManager, "Name", DataFieldType.Text);
            name.Position = new Point(60, 150);
            name.Size = new Size(500, 120);
            name.FontName = "Arial";
            name.FontHeight = 14;
            name.Field.Value = "MMMMMMMM";
            panel.Add(name);
            return template;
        }

        /// <summary>
        /// Red pixels (the photo) or dark ones (the text), inside or outside an area.
        /// </summary>
        private static int Pixels(Bitmap bitmap, Rectangle area, bool inside, bool red)
        {
            int count = 0;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    if (area.Contains(x, y) == inside && (red ? c.R > 200 && c.G < 60 && c.B < 60 : c.R < 100 && c.G < 100 && c.B < 100))
                        count++;
                }
            return count;
        }

        [Fact]
        public void RenderedCardSideHoldsTheRecordValuesInTheTemplatesPlaces()
        {
            TemplateObjectImage photo;
            TemplateObjectText name;
            CardTemplate template = PhotoCard(out photo, out name);
            ICardSide front = template.Cards[0].FrontSide;
            Rectangle margin = photo.BoundingRect;
            margin.Inflate(2, 2);

            // Rendered to an image at printer resolution, and drawn in document units (as the
            // print page is) on a 300 dpi bitmap: in both one document unit is one pixel.
            Bitmap printed = new Bitmap(front.CardSize.Width, front.CardSize.Height);
            printed.SetResolution(300, 300);
            using (Graphics g = Graphics.FromImage(printed))
            {
                g.Clear(Color.White);
                new CardRendering(front).RenderToGraphics(g, CardMode.Print);
            }
            foreach (Bitmap side in new[] { new CardRendering(front).RenderToImage(CardMode.Print), printed })
                using (side)
                {
                    Assert.Equal(front.CardSize, side.Size);
                    Assert.True(Pixels(side, photo.BoundingRect, true, true) > photo.BoundingRect.Width * photo.BoundingRect.Height / 2);
                    Assert.Equal(0, Pixels(side, margin, false, true));
                    // The name's letters ink its field, left-aligned in its left half.
                    Rectangle letters = new Rectangle(name.Position.X + 4, name.Position.Y + 4, name.Size.Width / 2, name.Size.Height - 8);
                    Assert.True(Pixels(side, letters, true, false) > letters.Width * letters.Height / 10);
                }
            // A half-size preview holds the name across the same share of its field.
            using (Bitmap half = new CardRendering(front).RenderToImage(0.5F, CardMode.Preview))
            {
                Rectangle tail = new Rectangle((name.Position.X + 260) / 2, (name.Position.Y + 8) / 2, 50, (name.Size.Height - 16) / 2);
                Assert.True(Pixels(half, tail, true, false) > tail.Width * tail.Height / 10);
            }
        }

        /// <summary>
        /// A compound field on the template's first panel (made once), 500 x 120 at position, of
        /// parts in Arial 14 black: "+" an add operator, any other a text field holding that value.
        /// </summary>
        private static TemplateObjectCompoundField AddCompoundField(CardTemplate template, Point position, params string[] parts)
        {
            CardTemplate.Card card = (CardTemplate.Card)template.Cards[0];
            if (card.FrontSide.Panels.Count == 0)
                card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            var compound = new TemplateObjectCompoundField { Position = position, Size = new Size(500, 120) };
            foreach (string part in parts)
            {
                TemplateObjectText text = part == "+" ? new TemplateObjectText { FieldType = DataFieldType.Label, FieldName = "(Add Text)" } : null;
                if (text == null)
                {
                    string name = "Part" + template.DataFieldManager.Count;
                    template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, name);
                    text = new TemplateObjectText(template.DataFieldManager, name, DataFieldType.Text);
                    text.Field.Value = part;
                }
                text.FontName = "Arial";
                text.FontHeight = 14;
                // A part's colour is its fill colour, as the compound field dialog sets it.
                text.FillColor = Color.Black;
                compound.CompoundFieldList.Add(text);
            }
            card.FrontSide.Panels[0].Add(compound);
            return compound;
        }

        /// <summary>
        /// A compound field "" + "" 5 + 3 prints its sum (the first "+", skipped for its two empty
        /// sides, left the runs out of step and the rendering threw).
        /// </summary>
        [Fact]
        public void ACompoundFieldAddsPastAnOperatorWithTwoEmptySides()
        {
            CardTemplate template = CR80Template();
            TemplateObjectCompoundField compound = AddCompoundField(template, new Point(60, 150), "", "+", "", "5", "+", "3");
            using (Bitmap side = new CardRendering(template.Cards[0].FrontSide).RenderToImage(CardMode.Print))
                Assert.True(Pixels(side, compound.BoundingRect, true, false) > 0);
        }

        /// <summary>
        /// A compound field 5 + ending in its operator prints (the operator read past the list's
        /// end and the rendering threw).
        /// </summary>
        [Fact]
        public void ACompoundFieldEndingInAnOperatorPrints()
        {
            CardTemplate template = CR80Template();
            TemplateObjectCompoundField compound = AddCompoundField(template, new Point(60, 150), "5", "+");
            using (Bitmap side = new CardRendering(template.Cards[0].FrontSide).RenderToImage(CardMode.Print))
                Assert.True(Pixels(side, compound.BoundingRect, true, false) > 0);
        }

        /// <summary>
        /// A compound field 5 + 3 prints its sum as high as a compound field of the number 8
        /// (the sum's height was converted to document units a second time, three times as high
        /// on the bitmap and cut off).
        /// </summary>
        [Fact]
        public void ACompoundFieldPrintsItsSumAsHighAsItsParts()
        {
            CardTemplate template = CR80Template();
            TemplateObjectCompoundField sum = AddCompoundField(template, new Point(60, 150), "5", "+", "3");
            TemplateObjectCompoundField number = AddCompoundField(template, new Point(60, 400), "8");
            using (Bitmap side = new CardRendering(template.Cards[0].FrontSide).RenderToImage(CardMode.Print))
            {
                Func<Rectangle, int> inkHeight = area =>
                {
                    var rows = Enumerable.Range(area.Top, area.Height).Where(y => Enumerable.Range(area.Left, area.Width).Any(x => side.GetPixel(x, y).R < 100)).ToList();
                    return rows.Count == 0 ? 0 : rows.Max() - rows.Min();
                };
                Assert.InRange(inkHeight(sum.BoundingRect), 1, inkHeight(number.BoundingRect) + 2);
            }
        }

        [Fact]
        public void SheetPreviewPlacesTheRecordsCardsOnTheGridItsSettingsGive()
        {
            // A bound template of four records whose card is all red.
            string name = "SheetTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CardTemplate template = CR80Template();
            template.TemplateName = name;
            template.TableName = name;
            CardTemplate.Card card = (CardTemplate.Card)template.Cards[0];
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            TemplateObjectRectangle red = new TemplateObjectRectangle();
            red.Size = card.FrontSide.CardSize;
            red.FillColor = Color.Red;
            card.FrontSide.Panels[0].Add(red);
            template.Save();
            string error;
            CardTemplate opened = CardTemplate.Open(name, false, out error);
            Assert.True(opened != null, "open: " + error);
            new CardDatabase(opened);
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                foreach (string key in new[] { "A", "B", "C", "D" })
                {
                    var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID) VALUES (@key)", connection);
                    insert.Parameters.AddWithValue("@key", key);
                    insert.ExecuteNonQuery();
                }
            }
            opened.CardDatabase.Open();

            // Letter paper across, 2 x 1 cards: 150 units (1/300 inch) left, 300 top, 60 and 90 apart.
            SheetPrintingSettings settings = new SheetPrintingSettings();
            settings.PaperSize = new PaperSize("Letter", 850, 1100);
            settings.Landscape = true;
            settings.CardSize = opened.Cards[0].FrontSide.CardSize;
            settings.LeftMargin = 150;
            settings.TopMargin = 300;
            settings.CardsAcross = 2;
            settings.CardsDown = 1;
            settings.HorizontalSpace = 60;
            settings.VerticalSpace = 90;
            SheetPrinting sheet = new SheetPrinting(opened);
            sheet.SheetPrintingSettings = settings;
            using (Bitmap page = sheet.PreviewFirstPage())
            {
                float scale = page.Width / settings.PageSize.Width;
                Func<float, float, bool> redAt = (x, y) => page.GetPixel((int)(x * scale), (int)(y * scale)).G < 60;
                // A landscape card stays landscape in its cell.
                Size cardSize = opened.Cards[0].FrontSide.CardSize;
                float w = cardSize.Width, h = cardSize.Height;
                for (int i = 0; i < 2; i++)
                    for (int j = 0; j < 2; j++)
                    {
                        // The records past the first row wait for the next page.
                        float left = 150 + i * (w + 60), top = 300 + j * (h + 90);
                        Assert.Equal(j == 0, redAt(left + w / 2, top + h / 2));
                        Assert.Equal(j == 0, redAt(left + 20, top + h / 2) && redAt(left + w - 20, top + h / 2) && redAt(left + w / 2, top + 20) && redAt(left + w / 2, top + h - 20));
                        Assert.False(redAt(left - 20, top + h / 2) || redAt(left + w / 2, top - 20));
                    }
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
                    // The program disconnects before the supervisor goes: closing the connection first
                    // would leave the monitor's reconnect thread running in the test host.
                    SyncMonitor.Shutdown();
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

        /// <summary>
        /// Page printing options' Properties... on a queue CUPS lists opens the printer and its
        /// property sheet returns as closed without changes.
        /// </summary>
        [Fact]
        public void PrinterPropertiesOfAListedQueueReturnUnchanged()
        {
            PrintQueue.EnsureReady();
            IntPtr devmode = IntPtr.Zero;
            Assert.False(PrinterHelper.DisplayPrinterDriver(PrintQueue.Name, IntPtr.Zero, ref devmode, true));
        }

        /// <summary>
        /// A saved template of key field BadgeID, opened bound to its records A, B, C and D.
        /// </summary>
        private static CardTemplate SheetTemplate(string name)
        {
            CardTemplate template = CR80Template();
            template.TemplateName = name;
            template.TableName = name;
            CardTemplate.Card card = (CardTemplate.Card)template.Cards[0];
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            template.Save();
            string error;
            CardTemplate opened = CardTemplate.Open(name, false, out error);
            new CardDatabase(opened);
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (BadgeID) VALUES ('A'), ('B'), ('C'), ('D')", connection).ExecuteNonQuery();
            }
            opened.CardDatabase.Open();
            return opened;
        }

        /// <summary>
        /// A sheet preview and a sheet print of the ticked records (none here) leave the record the
        /// grid focused current, the one Print Sheet's current card and Preview Card use (they left
        /// the last record drawn or read current).
        /// </summary>
        [Fact]
        public void SheetPreviewAndPrintKeepTheFocusedRecordCurrent()
        {
            PrintQueue.EnsureReady();
            CardTemplate opened = SheetTemplate("SheetKeep" + Guid.NewGuid().ToString("N").Substring(0, 8));
            opened.CardDatabase.GetRecordAt(1);
            SheetPrinting sheet = new SheetPrinting(opened);
            sheet.PreviewFirstPage().Dispose();
            Assert.Equal("B", opened.DataFieldManager.KeyField.GetDisplayValue(opened.DataFieldManager));
            sheet.PrintSelectedCards();
            Assert.Equal("B", opened.DataFieldManager.KeyField.GetDisplayValue(opened.DataFieldManager));
        }

        /// <summary>
        /// Printing all the records' sheet twice from one sheet printer, as the page preview's Print
        /// button does, logs each record printed once per print (the second print also printed
        /// the first print's records).
        /// </summary>
        [Fact]
        public void SheetPrintedTwicePrintsEachRecordOncePerPrint()
        {
            PrintQueue.EnsureReady();
            string name = "SheetTwice" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SheetPrinting sheet = new SheetPrinting(SheetTemplate(name)) { PrinterName = PrintQueue.Name };
            sheet.PrintAllCards();
            sheet.PrintAllCards();
            using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
            {
                connection.Open();
                Assert.Equal("A,B,C,D,A,B,C,D", new MySql.Data.MySqlClient.MySqlCommand("SELECT GROUP_CONCAT(KeyValue ORDER BY ActivityLogID) FROM ActivityLog WHERE TemplateName = '" + name + "'", connection).ExecuteScalar());
                new MySql.Data.MySqlClient.MySqlCommand("DROP TABLE `" + name + "`", connection).ExecuteNonQuery();
            }
            DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
        }

        /// <summary>
        /// Print sheet prints with the layout saved in Sheet print settings: Letter across, 2 x 2
        /// (cups-pdf writes the page as a PDF into ~/PDF).
        /// </summary>
        [Fact]
        public void PrintSheetUsesTheSavedSheetSettings()
        {
            PrintWithASavedLetterLayout("SheetPrint", 2, (opened, name) =>
            {
                CardPrinting.SaveLastPrinterUsed(name, PrintQueue.Name);
                ELBETO.AsureID.Printing.Dialogs.CardPrintingForm.QuickPrint(new ELBETO.AsureID.Printing.Dialogs.CardPrintingOptions(opened, null, true,
                    PrintCardRecords.AllCards, null, null, null, null));
            }, pages => true, "no Letter landscape page in ");
        }

        /// <summary>
        /// A sheet printer given no settings prints with the saved sheet layout, as its preview
        /// shows it: Letter across, one card a page, so the four records take four pages (it
        /// printed the printer's own layout, A4 upright).
        /// </summary>
        [Fact]
        public void SheetPrintWithoutSettingsUsesTheSavedLayout()
        {
            PrintWithASavedLetterLayout("SheetSaved", 1, (opened, name) => new SheetPrinting(opened) { PrinterName = PrintQueue.Name }.PrintAllCards(),
                pages => pages == 4, "no four Letter landscape pages in ");
        }

        /// <summary>
        /// Saves a Letter across sheet layout of cards x cards for a new template of four records,
        /// prints it, and waits for a PDF of Letter across pages (792 x 612 points) whose page count
        /// passes the check.
        /// </summary>
        private static void PrintWithASavedLetterLayout(string prefix, int cards, Action<CardTemplate, string> print, Func<int, bool> pageCount, string message)
        {
            PrintQueue.EnsureReady();
            string name = prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
            CardTemplate opened = SheetTemplate(name);
            SheetPrintingSettings saved = SheetPrinting.DefaultSettings;
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            DateTime start = DateTime.Now.AddSeconds(-1);
            try
            {
                SheetPrintingSettings settings = new SheetPrintingSettings(PrintQueue.Name);
                foreach (PaperSize size in new PrinterSettings { PrinterName = PrintQueue.Name }.PaperSizes)
                    if (size.Kind == PaperKind.Letter)
                        settings.PaperSize = size;
                settings.Landscape = true;
                settings.CardSize = opened.Cards[0].FrontSide.CardSize;
                settings.CardsAcross = cards;
                settings.CardsDown = cards;
                SheetPrinting.DefaultSettings = settings;
                print(opened, name);

                Func<bool> printed = () => Directory.Exists(pdfs) && Array.Exists(Directory.GetFiles(pdfs, "*.pdf"), f =>
                {
                    string text = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(f));
                    return File.GetLastWriteTime(f) >= start && text.Contains("/MediaBox [0 0 792 612]")
                        && pageCount(System.Text.RegularExpressions.Regex.Matches(text, @"/Type\s*/Page\b").Count);
                });
                DateTime end = DateTime.Now.AddSeconds(60);
                while (!printed() && DateTime.Now < end)
                    System.Threading.Thread.Sleep(500);
                Assert.True(printed(), message + pdfs);
            }
            finally
            {
                SheetPrinting.DefaultSettings = saved;
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    new MySql.Data.MySqlClient.MySqlCommand("DROP TABLE `" + name + "`", connection).ExecuteNonQuery();
                }
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// A second job of a template, queued for another encoder while the first job of that
        /// template prints, leaves the first job's encoder as that job chose it (the queue's one
        /// copy of the template took the second job's encoder under the running job).
        /// </summary>
        [Fact]
        public void ASecondJobOfATemplateLeavesTheRunningJobsEncoder()
        {
            PrintQueue.EnsureReady();
            string name = "QueueEncoder" + Guid.NewGuid().ToString("N").Substring(0, 8);
            CardTemplate opened = SheetTemplate(name);
            opened.Cards[0].TechnologyObjects.Add(new TemplateIseTechnology());
            opened.Save();
            Func<string, CardPrinting> job = encoder =>
            {
                CardTemplate template = CardTemplate.Open(name);
                ((TemplateIseTechnology)template.Cards[0].TechnologyObjects[0]).SelectedEncoderName = encoder;
                new CardDatabase(template).Open();
                CardPrinting printing = new CardPrinting(template) { PrinterName = PrintQueue.Name, ForceStandardPrintPath = true };
                printing.SetRecordsToPrint(new System.Collections.Generic.List<object> { "A" });
                return printing;
            };
            CardPrinting first = job("Encoder 1"), second = job("Encoder 2");
            EventHandler<CardPrintingManager.CardPrintingQueueStatusChangedEventArgs> queueSecond = (s, e) =>
            {
                if (e.QueueItem.CardPrinting == first && e.UpdatedStatus == CardPrintingManager.CardPrintingQueueStatus.Personalizing)
                    CardPrintingManager.AddPrintJob(second, null);
            };
            CardPrintingManager.CardPrintingQueueStatusChangedEvent += queueSecond;
            try
            {
                CardPrintingManager.AddPrintJob(first, null);
                Assert.Equal("Encoder 1", ((TemplateIseTechnology)first.CardTemplate.Cards[0].TechnologyObjects[0]).SelectedEncoderName);
            }
            finally
            {
                CardPrintingManager.CardPrintingQueueStatusChangedEvent -= queueSecond;
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    new MySql.Data.MySqlClient.MySqlCommand("DROP TABLE `" + name + "`", connection).ExecuteNonQuery();
                }
                DA.Template.Delete(DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// A printed text is filled as designed: on the page cups-pdf writes (in printer dots, at
        /// 300 dpi), no line in the text's colour is stroked wider than a dot (libgdiplus outlined
        /// the glyphs with a line a point wide, closing up the letters).
        /// </summary>
        [Fact]
        public void PrintedTextIsNotOutlinedWiderThanAPrinterDot()
        {
            PrintQueue.EnsureReady();
            CardTemplate template = PhotoCard(out _, out TemplateObjectText name);
            name.TextColor = Color.FromArgb(51, 0, 102);
            DateTime start = DateTime.Now.AddSeconds(-1);
            CardPrinting printing = new CardPrinting(template);
            printing.PrinterName = PrintQueue.Name;
            printing.PrintCard();
            // The text's colour, 0.2 0 0.4.
            Func<string[], int, bool> textColour = (ops, i) => ops[i - 3].StartsWith("0.199") && ops[i - 2] == "0" && ops[i - 1].StartsWith("0.399");
            AssertTextIsNotOutlinedWiderThanADot(start, (ops, i) => ops[i] == "rg" && textColour(ops, i), (ops, i) => ops[i] == "RG" && textColour(ops, i));
        }

        /// <summary>
        /// On the page cups-pdf writes after start (in printer dots, at 300 dpi) that has an operator
        /// printed tells (such as a fill in the text's colour), no line in the text's colour is
        /// stroked wider than a dot; stroke tells whether operator i sets that colour for stroking.
        /// </summary>
        internal static void AssertTextIsNotOutlinedWiderThanADot(DateTime start, Func<string[], int, bool> printed, Func<string[], int, bool> stroke)
        {
            string pdfs = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] page = null;
            DateTime end = DateTime.Now.AddSeconds(60);
            while (page == null && DateTime.Now < end)
            {
                System.Threading.Thread.Sleep(500);
                if (Directory.Exists(pdfs))
                    foreach (string pdf in Directory.GetFiles(pdfs, "*.pdf").Where(f => File.GetLastWriteTime(f) >= start))
                    {
                        string[] ops = PdfPage(File.ReadAllBytes(pdf));
                        if (Enumerable.Range(3, ops.Length - 3).Any(i => printed(ops, i)))
                            page = ops;
                    }
            }
            Assert.True(page != null, "no page filling the text's colour in " + pdfs);
            string width = "1";
            bool textStroke = false;
            for (int i = 3; i < page.Length; i++)
                if (page[i] == "w")
                    width = page[i - 1];
                else if (page[i] == "RG" || page[i] == "G")
                    textStroke = stroke(page, i);
                else if (page[i] == "S" && textStroke)
                    Assert.True(float.Parse(width, System.Globalization.CultureInfo.InvariantCulture) <= 1, "the text is outlined " + width + " dots wide");
        }

        /// <summary>
        /// The operators and operands of a written PDF's page (its first stream, as ghostscript
        /// writes it), inline images left out; none while the file is still being written.
        /// </summary>
        private static string[] PdfPage(byte[] pdf)
        {
            string text = System.Text.Encoding.GetEncoding(28591).GetString(pdf);
            int begin = text.IndexOf("/FlateDecode>>\nstream\n") + "/FlateDecode>>\nstream\n".Length;
            if (!text.Contains("%%EOF") || begin < "/FlateDecode>>\nstream\n".Length)
                return new string[0];
            // The stream after its two-byte zlib header.
            using (var inflate = new System.IO.Compression.DeflateStream(new MemoryStream(pdf, begin + 2, text.IndexOf("endstream", begin) - begin - 2), System.IO.Compression.CompressionMode.Decompress))
            using (var reader = new StreamReader(inflate, System.Text.Encoding.GetEncoding(28591)))
                return System.Text.RegularExpressions.Regex.Replace(reader.ReadToEnd(), @"\bBI\b.*?\bEI\b", "", System.Text.RegularExpressions.RegexOptions.Singleline).Split(' ', '\n');
        }

        /// <summary>
        /// Printing a template with a magnetic stripe on a printer that has no encoding commands
        /// tells that no encoder commands are there.
        /// </summary>
        [Fact]
        public void PrintingAStripeCardReportsTheMissingEncoder()
        {
            PrintQueue.EnsureReady();
            CardTemplate template = CR80Template(CardNumberOfSides.TwoSides);
            CardTemplate.Card card = (CardTemplate.Card)template.Cards[0];
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            card.BackSide.Panels.Add(new CardTemplate.CardPanel(card.BackSide, PanelType.K_PANEL));
            TemplateObjectMagstripe stripe = new TemplateObjectMagstripe();
            card.BackSide.Panels[0].Add(stripe);
            CardPrinting printing = new CardPrinting(template);
            printing.PrinterName = PrintQueue.Name;
            string message = null;
            printing.EncodingErrorNotification += (s, e) => message = e.ErrorMessage;
            printing.PrintCard();
            DateTime end = DateTime.Now.AddSeconds(60);
            while (message == null && DateTime.Now < end)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(new NoPrinterEncodingCommandsException(PrintQueue.Name).Message, message);
        }

        /// <summary>
        /// Shows the template's sheet print settings once per showing, as File, Sheet print settings
        /// does, starting from no saved settings, and runs each showing on the dialog once it is up (a
        /// showing closes it); gives the settings as the last showing left them, then puts back those
        /// from before.
        /// </summary>
        private static SheetPrintingSettings ShowSheetSettings(CardTemplate template, params Action<ELBETO.AsureID.Printing.Dialogs.PagePrintingOptionsForm, Func<string, object>>[] showings)
        {
            PrintQueue.EnsureReady();
            SheetPrintingSettings saved = SheetPrinting.DefaultSettings;
            SheetPrinting.DefaultSettings = null;
            try
            {
                foreach (var showing in showings)
                {
                    var timer = new System.Windows.Forms.Timer { Interval = 200 };
                    timer.Tick += (s, e) =>
                    {
                        var dialog = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<ELBETO.AsureID.Printing.Dialogs.PagePrintingOptionsForm>(System.Windows.Forms.Application.OpenForms));
                        if (dialog == null)
                            return;
                        timer.Stop();
                        showing(dialog, n => typeof(ELBETO.AsureID.Printing.Dialogs.PagePrintingOptionsForm)
                            .GetField(n, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(dialog));
                    };
                    timer.Start();
                    using (timer)
                        ELBETO.AsureID.Printing.Dialogs.PagePrintingOptionsForm.ShowForm(template, PrintQueue.Name);
                }
                return SheetPrinting.DefaultSettings;
            }
            finally
            {
                SheetPrinting.DefaultSettings = saved;
            }
        }

        /// <summary>
        /// Sheet print settings of a CR80 template show its card size as the template's own, named
        /// CR80, and choosing Landscape leaves Portrait unselected.
        /// </summary>
        [Fact]
        public void SheetSettingsShowTheTemplatesCardSizeAndOneOrientation()
        {
            int cardSizeIndex = -1;
            string cardSizeText = null;
            bool[] checkedAfterLandscape = null;
            ShowSheetSettings(CR80Template(), (dialog, field) =>
            {
                cardSizeIndex = ((DevExpress.XtraEditors.ComboBoxEdit)field("ddlCardSize")).SelectedIndex;
                cardSizeText = ((DevExpress.XtraEditors.ComboBoxEdit)field("ddlCardSize")).Text;
                var radios = new System.Collections.Generic.List<System.Windows.Forms.RadioButton>();
                Action<System.Windows.Forms.Control> collect = null;
                collect = c => { foreach (System.Windows.Forms.Control child in c.Controls) { if (child is System.Windows.Forms.RadioButton r) radios.Add(r); collect(child); } };
                collect((System.Windows.Forms.Control)field("radioOrientation"));
                radios[1].PerformClick();
                checkedAfterLandscape = radios.ConvertAll(r => r.Checked).ToArray();
                dialog.Close();
            });
            Assert.Equal(1, cardSizeIndex);
            Assert.Equal("CR80", cardSizeText);
            Assert.Equal(new[] { false, true }, checkedAfterLandscape);
        }

        /// <summary>
        /// Sheet settings confirmed as the CR80 template's size in landscape open again as CR80
        /// with the landscape icon.
        /// </summary>
        [Fact]
        public void SheetSettingsComeBackAsConfirmed()
        {
            string cardSizeText = null;
            bool landscapeIcon = false;
            ShowSheetSettings(CR80Template(), (dialog, field) =>
            {
                ((DevExpress.XtraEditors.RadioGroup)field("radioOrientation")).SelectedIndex = 1;
                ((DevExpress.XtraEditors.SimpleButton)field("btnOK")).PerformClick();
            }, (dialog, field) =>
            {
                cardSizeText = ((DevExpress.XtraEditors.ComboBoxEdit)field("ddlCardSize")).Text;
                Func<Image, string> png = image => { using (var stream = new MemoryStream()) { image.Save(stream, System.Drawing.Imaging.ImageFormat.Png); return Convert.ToBase64String(stream.ToArray()); } };
                landscapeIcon = png(((System.Windows.Forms.PictureBox)field("pictureBoxPortrait")).Image) == png(ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Landscape_Icon);
                dialog.Close();
            });
            Assert.Equal("CR80", cardSizeText);
            Assert.True(landscapeIcon);
        }

        /// <summary>
        /// Sheet settings confirmed in landscape, opened again, turned to portrait and cancelled
        /// stay in landscape.
        /// </summary>
        [Fact]
        public void CancelledSheetSettingsLeaveTheConfirmedOnes()
        {
            SheetPrintingSettings settings = ShowSheetSettings(CR80Template(), (dialog, field) =>
            {
                ((DevExpress.XtraEditors.RadioGroup)field("radioOrientation")).SelectedIndex = 1;
                ((DevExpress.XtraEditors.SimpleButton)field("btnOK")).PerformClick();
            }, (dialog, field) =>
            {
                ((DevExpress.XtraEditors.RadioGroup)field("radioOrientation")).SelectedIndex = 0;
                ((DevExpress.XtraEditors.SimpleButton)field("btnCancel")).PerformClick();
            });
            Assert.True(settings.Landscape);
        }

        /// <summary>
        /// Sheet print settings show the CR80 card size in inches through the boxes' numeric
        /// format (three decimals), not as the raw converted numbers.
        /// </summary>
        [Fact]
        public void SheetSettingsShowTheCardSizeInTheirFormat()
        {
            CardTemplate template = CR80Template();
            DA.Config.Update("CardDesignRulerUnits", "Inch");
            string[] shown = null;
            ShowSheetSettings(template, (dialog, field) =>
            {
                shown = new[] { ((DevExpress.XtraEditors.TextEdit)field("txtCardWidth")).Text, ((DevExpress.XtraEditors.TextEdit)field("txtCardHeight")).Text };
                dialog.Close();
            });
            Assert.Equal(new[] { 3.373m.ToString("f3"), 2.123m.ToString("f3") }, shown);
        }

        /// <summary>
        /// A margin box and the cards-across box of the sheet settings emptied as a user does (select, BackSpace) hold zero,
        /// as its numeric mask keeps a number, and OK keeps the zero (the form read the empty text
        /// as a number: "Input string was not in a correct format." and the program exited).
        /// </summary>
        [Fact]
        public void EmptiedSheetMarginAndCountBoxesHoldZero()
        {
            CardTemplate template = CR80Template();
            DA.Config.Update("CardDesignRulerUnits", "Inch");
            Exception error = null;
            string shown = null;
            SheetPrintingSettings confirmed = ShowSheetSettings(template, (dialog, field) =>
            {
                var edit = (DevExpress.XtraEditors.TextEdit)field("txtLeftMargin");
                var box = System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<System.Windows.Forms.TextBox>(edit.Controls));
                try
                {
                    box.Text = 0.5m.ToString();
                    box.Text = string.Empty;
                    shown = edit.Text;
                    System.Linq.Enumerable.First(System.Linq.Enumerable.OfType<System.Windows.Forms.TextBox>(((DevExpress.XtraEditors.TextEdit)field("txtCardsAcross")).Controls)).Text = string.Empty;
                }
                catch (FormatException ex)
                {
                    error = ex;
                }
                ((DevExpress.XtraEditors.SimpleButton)field("btnOK")).PerformClick();
            });
            Assert.Null(error);
            Assert.Equal(0m.ToString("f3"), shown);
            Assert.Equal(0f, confirmed.LeftMargin);
            Assert.Equal(0, confirmed.CardsAcross);
        }

        /// <summary>
        /// The card print dialog names its printer and copies boxes, and its sheet variant offers
        /// the sheet layout.
        /// </summary>
        [Fact]
        public void SheetPrintDialogLabelsItsBoxesAndOffersTheLayout()
        {
            PrintQueue.EnsureReady();
            CardTemplate template = CR80Template();
            template.TemplateName = "Sheet";
            var texts = new System.Collections.Generic.List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (form is ELBETO.AsureID.Printing.Dialogs.CardPrintingForm)
                    {
                        timer.Stop();
                        foreach (System.Windows.Forms.Control control in form.Controls)
                            if (control is System.Windows.Forms.Label || control is System.Windows.Forms.Button)
                                texts.Add(control.Text);
                        form.Close();
                        return;
                    }
                }
            };
            timer.Start();
            using (timer)
                ELBETO.AsureID.Printing.Dialogs.CardPrintingForm.ShowForm(new ELBETO.AsureID.Printing.Dialogs.CardPrintingOptions(template, null, true,
                    PrintCardRecords.CurrentCard, null, null, null, null));
            Assert.Contains("Printer:", texts);
            Assert.Contains("Copies:", texts);
            Assert.Contains("Layout...", texts);
        }

        /// <summary>
        /// The card preview turns its ribbon's application button off: it shows no File button
        /// that opens nothing (the window closes from its caption).
        /// </summary>
        [Fact]
        public void CardPreviewShowsNoApplicationButton()
        {
            TemplateObjectImage photo;
            TemplateObjectText name;
            using (var preview = new ELBETO.AsureID.Printing.Dialogs.CardPreviewForm(PhotoCard(out photo, out name), false, false))
            {
                var texts = new System.Collections.Generic.List<string>();
                preview.Show();
                var stack = new System.Collections.Generic.Stack<System.Windows.Forms.Control>(new[] { (System.Windows.Forms.Control)preview });
                while (stack.Count > 0)
                {
                    var control = stack.Pop();
                    foreach (System.Windows.Forms.Control child in control.Controls) stack.Push(child);
                    var strip = control as System.Windows.Forms.ToolStrip;
                    if (strip != null) foreach (System.Windows.Forms.ToolStripItem item in strip.Items) texts.Add(item.Text);
                }
                Assert.DoesNotContain("File", texts);
            }
        }

        /// <summary>
        /// The card preview draws a barcode as the printed card does: it reads back the record's
        /// value (the preview drew the side in no mode, in which a barcode has no data).
        /// </summary>
        [Fact]
        public void CardPreviewDrawsTheRecordsBarcode()
        {
            TemplateObjectImage photo;
            TemplateObjectText name;
            CardTemplate template = PhotoCard(out photo, out name);
            TemplateObjectBarcode barcode = new TemplateObjectBarcode { DataFieldManager = template.DataFieldManager, Position = new Point(60, 300), Size = new Size(500, 250) };
            barcode.DataFieldNames.Add("Name");
            template.Cards[0].FrontSide.Panels[0].Add(barcode);
            using (Bitmap card = ShownPreview(template, false))
                Assert.Equal("MMMMMMMM", new ZXing.BarcodeReader().Decode(card)?.Text);
        }

        /// <summary>
        /// A PDF417 is printed whole: the card drawn in print mode on a 300 dpi page reads back
        /// the record's value (its area was blank, the symbol's image having no resolution).
        /// </summary>
        [Fact]
        public void APrintedPdf417ReadsBackTheRecordsValue()
        {
            CardTemplate template = PhotoCard(out _, out _);
            ICardSide front = template.Cards[0].FrontSide;
            TemplateObjectBarcode barcode = new TemplateObjectBarcode { DataFieldManager = template.DataFieldManager, Position = new Point(60, 300), Size = new Size(500, 250), Type = BarcodeHelper.BarcodeType.PDF417 };
            barcode.DataFieldNames.Add("Name");
            front.Panels[0].Add(barcode);
            using (Bitmap printed = new Bitmap(front.CardSize.Width, front.CardSize.Height))
            {
                printed.SetResolution(300, 300);
                using (Graphics g = Graphics.FromImage(printed))
                {
                    g.Clear(Color.White);
                    new CardRendering(front).RenderToGraphics(g, CardMode.Print);
                }
                Assert.Equal("MMMMMMMM", new ZXing.BarcodeReader().Decode(printed)?.Text);
            }
        }

        /// <summary>
        /// The sheet preview opens on the sheet's first page, the card in its place (it opened
        /// nothing when the spooler listed no printer).
        /// </summary>
        [Fact]
        public void SheetPreviewOpensOnTheFirstPage()
        {
            PrintQueue.EnsureReady();
            TemplateObjectImage photo;
            TemplateObjectText name;
            using (Bitmap page = ShownPreview(PhotoCard(out photo, out name), true))
            {
                Assert.NotNull(page);
                Assert.True(page.Height > page.Width && Pixels(page, new Rectangle(Point.Empty, page.Size), true, true) > 0);
            }
        }

        /// <summary>
        /// A card printer's utility command response that fits in one packet (message header,
        /// 40-byte response header, then its data) is complete with that packet and holds its data.
        /// </summary>
        [Fact]
        public void AOnePacketUtilityResponseIsCompleteWithItsData()
        {
            byte[] data = { 1, 2, 3, 4 };
            byte[] usr = System.Text.Encoding.ASCII.GetBytes(ELBETO.AsureID.Printing.Leonardo.UtilCommandResponse.UTIL_CMD_USR_STRING_SUCCESS);
            byte[] payload = new byte[48 + data.Length];
            BitConverter.GetBytes((int)ELBETO.AsureID.Printing.Leonardo.SPacketMessageType.CBUtilRes).CopyTo(payload, 0);
            BitConverter.GetBytes(data.Length).CopyTo(payload, 16);
            BitConverter.GetBytes(usr.Length).CopyTo(payload, 20);
            usr.CopyTo(payload, 24);
            data.CopyTo(payload, 48);
            var response = new ELBETO.AsureID.Printing.Leonardo.UtilCommandResponse();
            Assert.True(response.AddPacket(new ELBETO.AsureID.Common.Communication.SPacket { PayloadData = payload }));
            Assert.Equal(data, response.Data);
            Assert.Equal(ELBETO.AsureID.Printing.Leonardo.UtilCommandResult.USR_CMD_SUCCESSFUL, response.CommandResult);
        }

        /// <summary>The picture the card preview form shows as it opens, or null when none opens.</summary>
        private static Bitmap ShownPreview(CardTemplate template, bool pagePreview)
        {
            Bitmap shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    if (form is ELBETO.AsureID.Printing.Dialogs.CardPreviewForm preview)
                    {
                        timer.Stop();
                        shown = new Bitmap(preview.PreviewImage);
                        preview.Close();
                        return;
                    }
            };
            timer.Start();
            using (timer)
                ELBETO.AsureID.Printing.Dialogs.CardPreviewForm.ShowForm(template, pagePreview, false);
            return shown;
        }
    }
}
