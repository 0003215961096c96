using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using Microsoft.Win32;
using Xunit;
using SdkCard = ELBETO.AsureID.SDK.Card;
using SdkCardDatabase = ELBETO.AsureID.SDK.CardDatabase;
using SdkTemplate = ELBETO.AsureID.SDK.Template;

namespace AsureID.Tests
{
    /// <summary>The SDK for outside callers (039) against the native database in trial.</summary>
    public class SdkTests
    {
        /// <summary>
        /// An exported template with a key field BadgeID and a field LastName, in a temp file; with
        /// barcodes, two-sided with a barcode of BadgeID on each side.
        /// </summary>
        private static string ExportTestTemplate(string name, bool barcodes = false)
        {
            NativeDatabase.EnsureReady();
            DA.Database.PreOpen();
            DA.Database.Open();
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            var card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, barcodes ? CardNumberOfSides.TwoSides : CardNumberOfSides.OneSide);
            template.Cards.Add(card);
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            if (barcodes)
                card.BackSide.Panels.Add(new CardTemplate.CardPanel(card.BackSide, PanelType.K_PANEL));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "LastName");
            // Fields placed on the card: the SDK drops data fields no card object shows.
            foreach (string field in new[] { "BadgeID", "LastName" })
                card.FrontSide.Panels[0].Add(new TemplateObjectText(template.DataFieldManager, field, DataFieldType.Text));
            foreach (ICardSide side in barcodes ? new[] { card.FrontSide, card.BackSide } : new ICardSide[0])
            {
                var barcode = new TemplateObjectBarcode { DataFieldManager = template.DataFieldManager, Position = new Point(60, 300), Size = new Size(500, 250) };
                barcode.DataFieldNames.Add("BadgeID");
                side.Panels[0].Add(barcode);
            }
            string file = Path.Combine(Path.GetTempPath(), name + ".aid");
            using (FileStream stream = File.Create(file))
            {
                template.Export(stream);
            }
            return file;
        }

        [Fact]
        public void InitializeInTrialLeavesTheTemplateCallsLocked()
        {
            NativeDatabase.EnsureReady();
            Assert.False(ELBETO.AsureID.SDK.AsureIDSDK.Initialize(false, null));
            Assert.False(ELBETO.AsureID.SDK.LicenseManager.LicenseValid);
            Assert.Equal("Invalid Asure ID SDK License", Assert.Throws<Exception>(() => SdkTemplate.GetNames()).Message);
            Assert.Equal("Invalid Asure ID SDK License", Assert.Throws<Exception>(() => new SdkTemplate("any")).Message);
        }

        /// <summary>
        /// SQL Server authentication set after Windows authentication is what the registry keeps:
        /// the user ID given, and integrated security off.
        /// </summary>
        [Fact]
        public void SqlServerAuthenticationSetAfterWindowsAuthenticationTurnsIntegratedSecurityOff()
        {
            NativeDatabase.EnsureReady();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ELBETO Global\Asure ID", true);
            var saved = key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            try
            {
                ELBETO.AsureID.SDK.AsureIDSDK.SetNativeMsSqlDataSource("db01", "AsureID", null, null, true);
                ELBETO.AsureID.SDK.AsureIDSDK.SetNativeMsSqlDataSource("db01", "AsureID", "sa", "Secret1", false);

                Assert.Null(key.GetValue("UseIntegratedSecurity"));
                Assert.Equal("sa", key.GetValue("DatabaseUserID"));
            }
            finally
            {
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
                foreach (var value in saved)
                    key.SetValue(value.Key, value.Value);
                // The next read takes the restored values, not the ones set here.
                typeof(ConnectionParameters).GetField("Retrieved", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            }
        }

        [Fact]
        public void TemplateImportExportRenameAndDelete()
        {
            string name = "SdkTpl" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = ExportTestTemplate(name);
            string copy = file + ".copy";
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    SdkTemplate.Import(stream, name);
                }
                Assert.NotNull(DA.Template.GetByName(name));

                SdkTemplate template = SdkTemplate.LoadTemplateFromFile(file);
                template.Export(copy);
                Assert.Throws<IOException>(() => template.Export(copy));
                template.Export(copy, true);
                Assert.Equal("BadgeID", SdkTemplate.LoadTemplateFromFile(copy).KeyFieldName);

                template.Rename(name + "R");
                Assert.Null(DA.Template.GetByName(name));
                Assert.NotNull(DA.Template.GetByName(name + "R"));

                Assert.True(SdkTemplate.Delete(name + "R"));
                Assert.Null(DA.Template.GetByName(name + "R"));
            }
            finally
            {
                File.Delete(file);
                File.Delete(copy);
            }
        }

        [Fact]
        public void CardAddQueryUpdateAndDelete()
        {
            string name = "SdkCard" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string file = ExportTestTemplate(name);
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    SdkTemplate.Import(stream);
                }
                SdkTemplate template = SdkTemplate.LoadTemplateFromFile(file);
                var cards = new SdkCardDatabase(template);
                cards.Open();

                var card = new SdkCard(template);
                card.DataFields["BadgeID"].Value = "A1";
                card.DataFields["LastName"].Value = "Adams";
                cards.AddCard(card);
                var other = new SdkCard(template);
                other.DataFields["BadgeID"].Value = "B2";
                other.DataFields["LastName"].Value = "Brown";
                cards.AddCard(other);

                cards.Query("[LastName] = 'Adams'");
                Assert.Equal(1, cards.CardDataTable.Rows.Count);

                SdkCard found = cards.GetCardByKey("A1");
                Assert.Equal("Adams", found.DataFields["LastName"].Value);
                found.DataFields["LastName"].Value = "Allen";
                cards.UpdateCard(found);
                Assert.Equal("Allen", cards.GetCardByKey("A1").DataFields["LastName"].Value);

                cards.DeleteCard(found);
                Assert.Null(cards.GetCardByKey("A1"));
                Assert.Equal("Brown", cards.GetCardByKey("B2").DataFields["LastName"].Value);
            }
            finally
            {
                SdkTemplate.Delete(name);
                File.Delete(file);
            }
        }

        /// <summary>
        /// The card manager's front and back images show each card's barcode (they were drawn in no
        /// card mode, in which a barcode has no data).
        /// </summary>
        [Fact]
        public void CardManagerImagesShowEachCardsBarcode()
        {
            string file = ExportTestTemplate("SdkImg" + Guid.NewGuid().ToString("N").Substring(0, 8), true);
            try
            {
                SdkTemplate template = SdkTemplate.LoadTemplateFromFile(file);
                var manager = ManagerWithCards(template, "A1", "B2");
                foreach (SdkCard card in manager.Cards)
                {
                    Assert.Equal(card.DataFields["BadgeID"].Value, new ZXing.BarcodeReader().Decode(manager.PreviewCardImageFront(card))?.Text);
                    Assert.Equal(card.DataFields["BadgeID"].Value, new ZXing.BarcodeReader().Decode(manager.PreviewCardImageBack(card))?.Text);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// After a card manager deletes a card, UpdateCard writes a later card into that card's own
        /// row (it kept its old row number, one past the end).
        /// </summary>
        [Fact]
        public void CardManagerUpdatesACardAddedAfterADeletedOne()
        {
            string file = ExportTestTemplate("SdkDel" + Guid.NewGuid().ToString("N").Substring(0, 8));
            try
            {
                SdkTemplate template = SdkTemplate.LoadTemplateFromFile(file);
                var manager = ManagerWithCards(template, "A1", "B2");
                manager.DeleteCard(manager.Cards[0]);
                SdkCard later = manager.Cards[0];
                later.DataFields["LastName"].Value = "Brown";
                manager.UpdateCard(later);
                Assert.Equal("Brown", manager.CardDataTable.Rows[0]["LastName"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// CardManager.PreviewCard opens a preview window showing each card's front and back with
        /// its barcode, and returns once it is closed (on Mono the preview's own run was taken for a
        /// print and the window disposed while it opened, the call blocking; a later preview on the
        /// same document showed no pages). It runs in a program of its own.
        /// </summary>
        [Fact]
        public void PreviewCardShowsEachCardInAPreviewWindow()
        {
            // Mono's preview lays its pages out on the default printer's page.
            PrintQueue.EnsureReady();
            string file = ExportTestTemplate("SdkPreview" + Guid.NewGuid().ToString("N").Substring(0, 8), true);
            Environment.SetEnvironmentVariable("SDK_PREVIEW_TEMPLATE", file);
            try
            {
                ProbeProgram.Run("PreviewProbe", typeof(SdkTests).GetMethod(nameof(PreviewEachCard)), out string output, out string error);
                Assert.Contains("shown: A1 A1,B2 B2" + Environment.NewLine, output);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Previews each of two cards of the template SDK_PREVIEW_TEMPLATE names through its card
        /// manager, closing each window once it shows its pages; writes the barcodes of the pages
        /// each window showed.
        /// </summary>
        public static int PreviewEachCard()
        {
            DA.Database.PreOpen();
            DA.Database.Open();
            SdkTemplate template = SdkTemplate.LoadTemplateFromFile(Environment.GetEnvironmentVariable("SDK_PREVIEW_TEMPLATE"));
            var manager = ManagerWithCards(template, "A1", "B2");
            var shown = new System.Collections.Generic.List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The pages the window shows (Mono's preview control keeps them once it has made them).
                var preview = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                var pages = preview == null ? null : (System.Drawing.Printing.PreviewPageInfo[])typeof(PrintPreviewControl)
                    .GetField("page_infos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(preview.PrintPreviewControl);
                if (pages == null)
                    return;
                // Each page read as the window's 500% zoom draws it (its 100 dpi image reads poorly).
                shown.Add(string.Join(" ", pages.Select(p =>
                {
                    var page = new Bitmap(p.Image.Width * 5, p.Image.Height * 5);
                    using (Graphics graphics = Graphics.FromImage(page))
                        graphics.DrawImage(p.Image, 0, 0, page.Width, page.Height);
                    return new ZXing.BarcodeReader().Decode(page)?.Text;
                })));
                preview.Close();
            };
            timer.Start();
            foreach (SdkCard card in manager.Cards)
                manager.PreviewCard(card);
            Console.WriteLine("shown: " + string.Join(",", shown));
            return 0;
        }

        /// <summary>
        /// EncodeCard after CancelEncoding on the same instance shows its error and returns false
        /// (the null encoder was met before the try and thrown to the caller).
        /// </summary>
        [Fact]
        public void EncodeCardAfterCancelEncodingShowsTheErrorAndReturnsFalse()
        {
            string file = ExportTestTemplate("SdkEnc" + Guid.NewGuid().ToString("N").Substring(0, 8));
            try
            {
                SdkCard card = ManagerWithCards(SdkTemplate.LoadTemplateFromFile(file), "A1").Cards[0];
                var encoding = new ELBETO.AsureID.SDK.CardEncoding();
                encoding.CancelEncoding();
                var messages = new System.Collections.Generic.List<string>();
                using (DataEntryTests.CloseBoxes(messages))
                    Assert.False(encoding.EncodeCard(null, card));
                Assert.Single(messages);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>A card manager of the template with a card added for each badge ID.</summary>
        private static ELBETO.AsureID.SDK.CardManager ManagerWithCards(SdkTemplate template, params string[] badges)
        {
            var manager = new ELBETO.AsureID.SDK.CardManager(template);
            foreach (string badge in badges)
            {
                var card = new SdkCard(template);
                card.DataFields["BadgeID"].Value = badge;
                manager.AddCard(card);
            }
            return manager;
        }

        /// <summary>An imported test template's card database with a card per key, in that order.</summary>
        private static SdkCardDatabase CardsOf(string name, params string[] keys)
        {
            string file = ExportTestTemplate(name);
            SdkTemplate.Import(file);
            SdkTemplate template = SdkTemplate.LoadTemplateFromFile(file);
            File.Delete(file);
            var cards = new SdkCardDatabase(template);
            cards.Open();
            foreach (string key in keys)
            {
                var card = new SdkCard(template);
                card.DataFields["BadgeID"].Value = key;
                cards.AddCard(card);
            }
            return cards;
        }

        /// <summary>
        /// PrintCard without printAsync prints the card given and returns once it has printed (it
        /// printed the database's current record, the last one read, and waited for its 10-minute
        /// timeout when the print completed before the call returned).
        /// </summary>
        [Fact]
        public void PrintCardPrintsTheCardGivenAndReturnsOnceItHasPrinted()
        {
            PrintQueue.EnsureReady();
            string name = "SdkPrint" + Guid.NewGuid().ToString("N").Substring(0, 8);
            SdkCardDatabase cards = CardsOf(name, "A1", "B2");
            SdkCard first = cards.GetFirstCard();
            cards.GetNextCard();
            Stopwatch watch = Stopwatch.StartNew();
            cards.PrintCard(first, PrintQueue.Name, false, false);
            Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "returned after " + watch.Elapsed);
            Assert.True(DA.ActivityLog.Find(name, name, "BadgeID", "A1", ActivityLog.ActivityType.Printed));
            Assert.False(DA.ActivityLog.Find(name, name, "BadgeID", "B2", ActivityLog.ActivityType.Printed));
        }

        [Fact]
        public void CardDesignLaunchStartsAsureIdWithArgumentsCmdLineInfoParses()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SdkLaunch" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            string argsFile = Path.Combine(dir, "args.txt");
            // Stands in for AsureID.exe: writes the arguments it was started with, one a line.
            string exe = Path.Combine(dir, "AsureID.exe");
            File.WriteAllText(exe, "#!/bin/sh\nprintf '%s\\n' \"$@\" > '" + argsFile + ".tmp' && mv '" + argsFile + ".tmp' '" + argsFile + "'\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            object installPath;
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\ELBETO Global\\Asure ID"))
            {
                installPath = key.GetValue("InstallPath");
                key.SetValue("InstallPath", dir);
            }
            try
            {
                ELBETO.AsureID.SDK.CardDesign.Launch("operator", "secret");
                for (int i = 0; i < 100 && !File.Exists(argsFile); i++)
                    System.Threading.Thread.Sleep(100);
                string[] args = File.ReadAllLines(argsFile);

                Type cmdLine = typeof(ELBETO.AsureID.Main.AsureIDMainForm).Assembly.GetType("CmdLineInfo");
                cmdLine.GetMethod("ParseArguments", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args });
                Func<string, object> field = n => cmdLine.GetField(n, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
                Assert.Equal("operator", field("UserName"));
                Assert.Equal("secret", field("Password"));
                Assert.Equal("Card Design", field("Applet"));
                Assert.Equal(true, field("CommandLinePresent"));
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\ELBETO Global\\Asure ID"))
                {
                    if (installPath == null)
                        key.DeleteValue("InstallPath");
                    else
                        key.SetValue("InstallPath", installPath);
                }
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Launch with an install location starts AsureID.exe from that location, not from the
        /// registry's InstallPath.
        /// </summary>
        [Fact]
        public void CardDesignLaunchWithALocationStartsAsureIdFromThere()
        {
            string dir = Path.Combine(Path.GetTempPath(), "SdkLaunch" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            string started = Path.Combine(dir, "started");
            // Stands in for AsureID.exe: leaves a file behind when it is started.
            string exe = Path.Combine(dir, "AsureID.exe");
            File.WriteAllText(exe, "#!/bin/sh\ntouch '" + started + "'\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            try
            {
                ELBETO.AsureID.SDK.CardDesign.Launch(dir, "operator", "secret");
                for (int i = 0; i < 100 && !File.Exists(started); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(started));
            }
            finally
            {
                ELBETO.AsureID.SDK.CardDesign.AsureIDLocation = null;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// After setup, Launch starts AsureID.exe from the InstallPath setup wrote (this checkout's
        /// bin): the program loads there and waits at its trial notice.
        /// </summary>
        [Fact]
        public void CardDesignLaunchAfterSetupStartsAsureIdFromThisCheckout()
        {
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.SDK.CardDesign.Launch("admin", "");
            Process started = null;
            for (int i = 0; i < 100 && started == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                foreach (string dir in Directory.GetDirectories("/proc"))
                {
                    int pid;
                    string cmdLine = int.TryParse(Path.GetFileName(dir), out pid) ? ReadCommandLine(dir) : null;
                    if (cmdLine != null && cmdLine.Contains(ELBETO.AsureID.SDK.AsureIDSDK.InstallPath + "\\AsureID.exe") && cmdLine.Contains("-ap=Card Design"))
                        started = Process.GetProcessById(pid);
                }
            }
            Assert.NotNull(started);
            try
            {
                Assert.False(started.WaitForExit(10000), "AsureID.exe ended at once");
            }
            finally
            {
                started.Kill();
            }
        }

        private static string ReadCommandLine(string procDir)
        {
            try
            {
                return File.ReadAllText(Path.Combine(procDir, "cmdline")).Replace('\0', ' ');
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// The command line Launch gives AsureID.exe opens Card Design behind the splash once the
        /// trial notice is answered (a few seconds after it showed, as a reader would): the splash
        /// has gone while the notice showed, so its thread takes no X events the main window waits
        /// for (the window hung unpainted). It runs in a program of its own.
        /// </summary>
        [Fact]
        public void LaunchCommandLineOpensCardDesignOnceTheTrialNoticeIsAnswered()
        {
            NativeDatabase.EnsureReady();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            ProbeProgram.Save(folder, "LaunchProbe", typeof(SdkTests).GetMethod(nameof(StartCardDesignBehindSplash)));
            var probe = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "LaunchProbe.exe") + "\"") { UseShellExecute = false });
            try
            {
                Assert.True(probe.WaitForExit(90000), "the start hung");
                Assert.Equal(1, probe.ExitCode);
            }
            finally
            {
                if (!probe.HasExited)
                    probe.Kill();
                File.Delete(Path.Combine(folder, "LaunchProbe.exe"));
            }
        }

        /// <summary>
        /// As Program.Main with Launch's arguments, the trial notice answered with Continue Trial
        /// two seconds after it showed; 1 when the splash had gone by then and Card Design is the
        /// open applet.
        /// </summary>
        public static int StartCardDesignBehindSplash()
        {
            DA.Database.PreOpen();
            ELBETO.AsureID.Common.LicenseTracker.Instance.Initialize();
            bool answering = false, splashGone = false, cardDesign = false;
            var mainThread = System.Threading.Thread.CurrentThread;
            Application.Idle += (s, e) =>
            {
                // Mono raises Idle on the splash's thread too.
                if (System.Threading.Thread.CurrentThread != mainThread)
                    return;
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (open is ELBETO.AsureID.Common.ActivationForm && open.Visible && !answering)
                    {
                        answering = true;
                        var answer = new Timer { Interval = 2000 };
                        answer.Tick += (s2, e2) =>
                        {
                            // The notice closed the splash when it showed: it is gone by now.
                            splashGone = !Application.OpenForms.OfType<ELBETO.RibbonApp.SplashForm>().Any();
                            answer.Stop();
                            open.DialogResult = DialogResult.Ignore;
                        };
                        answer.Start();
                    }
                    var main = open as ELBETO.AsureID.Main.AsureIDMainForm;
                    if (main != null && main.Visible && main.CurrentApplet != null && !cardDesign)
                    {
                        cardDesign = main.CurrentApplet.AppletName == "Card Design";
                        main.BeginInvoke(new Action(main.Close));
                    }
                }
            };
            ELBETO.RibbonApp.RibbonApp.Run(typeof(ELBETO.AsureID.Main.AsureIDMainForm), new[] { "-us=admin", "-ps=", "-ap=Card Design", "-te=", "-kv=" },
                new ELBETO.RibbonApp.MultipleInstanceOptions(ELBETO.RibbonApp.MultipleInstanceAction.Allow),
                new ELBETO.RibbonApp.SplashScreenOptions(new ELBETO.RibbonApp.SplashScreenBackground(new System.Drawing.Bitmap(40, 30))));
            return splashGone && cardDesign ? 1 : 0;
        }
    }
}
