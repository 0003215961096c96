using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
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
        /// <summary>An exported template with a key field BadgeID and a field LastName, in a temp file.</summary>
        private static string ExportTestTemplate(string name)
        {
            NativeDatabase.EnsureReady();
            DA.Database.PreOpen();
            DA.Database.Open();
            var template = new CardTemplate();
            template.TemplateName = name;
            template.TableName = name;
            var card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide);
            template.Cards.Add(card);
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "LastName");
            // Fields placed on the card: the SDK drops data fields no card object shows.
            foreach (string field in new[] { "BadgeID", "LastName" })
                card.FrontSide.Panels[0].Add(new TemplateObjectText(template.DataFieldManager, field, DataFieldType.Text));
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
    }
}
