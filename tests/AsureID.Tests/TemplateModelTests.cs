using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using Xunit;

namespace AsureID.Tests
{
    public class TemplateModelTests
    {
        /// <summary>The template exported to bytes, as its file holds it, and imported back.</summary>
        private static CardTemplate ExportedAndImported(CardTemplate template)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                template.Export(ms);
                return CardTemplate.Import(ms.ToArray());
            }
        }

        /// <summary>
        /// A two-sided template with text, image, line, rectangle, barcode and magstripe objects
        /// and data fields is exported (its XML passed through KeyEncoder, as the template file
        /// and table hold it) and imported back with the same objects and properties.
        /// </summary>
        [Fact]
        public void TemplateWithObjectsOnBothSidesSavesAndOpensBack()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            CardTemplate template = new CardTemplate();
            template.TemplateName = "Badge";
            template.TableName = "Badge";
            CardTemplate.Card card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Portrait, CardNumberOfSides.TwoSides);
            template.Cards.Add(card);
            card.FrontSide.Panels.Add(new CardTemplate.CardPanel(card.FrontSide, PanelType.CYM_PANEL));
            card.BackSide.Panels.Add(new CardTemplate.CardPanel(card.BackSide, PanelType.K_PANEL));

            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "Last Name");
            template.DataFieldManager.CreateAndAddDataField(DataFieldType.Number64, "Badge No");
            TemplateObjectText text = new TemplateObjectText(template.DataFieldManager, "Last Name", DataFieldType.Text);
            text.Position = new Point(40, 60);
            text.Size = new Size(500, 80);
            text.FontName = "Courier New";
            text.FontHeight = 14;
            TemplateObjectImage logo = new TemplateObjectImage();
            logo.Image = new Bitmap(16, 8);
            logo.Position = new Point(600, 40);
            logo.Size = new Size(160, 80);
            logo.Rotation = ImageRotation.Rotate90;
            TemplateObjectLine line = new TemplateObjectLine();
            line.StartPoint = new Point(10, 500);
            line.EndPoint = new Point(900, 520);
            TemplateObjectRectangle box = new TemplateObjectRectangle();
            box.Position = new Point(20, 20);
            box.Size = new Size(300, 200);
            box.FillColor = Color.Red;
            foreach (ITemplateObjectVisual obj in new ITemplateObjectVisual[] { text, logo, line, box })
                card.FrontSide.Panels[0].Add(obj);

            TemplateObjectBarcode barcode = new TemplateObjectBarcode();
            barcode.DataFieldManager = template.DataFieldManager;
            barcode.Type = BarcodeHelper.BarcodeType.Code128;
            barcode.DataFieldNames.Add("Badge No");
            barcode.Position = new Point(100, 300);
            TemplateObjectMagstripe stripe = new TemplateObjectMagstripe();
            stripe.Track2DataFieldNames.Add("Badge No");
            card.BackSide.Panels[0].Add(barcode);
            card.BackSide.Panels[0].Add(stripe);

            CardTemplate opened = ExportedAndImported(template);

            Assert.Equal("Badge", opened.TemplateName);
            ICard openedCard = opened.Cards.Single();
            Assert.Equal(CardOrientation.Portrait, openedCard.Orientation);
            Assert.Equal(CardNumberOfSides.Dual, openedCard.CardNumberOfSides);
            Assert.Equal(DataFieldType.Text, opened.DataFieldManager["Last Name"].FieldType);
            Assert.IsType<FieldNum64>(opened.DataFieldManager["Badge No"]);

            ITemplateObjectVisual[] front = openedCard.FrontSide.TemplateObjects.ToArray();
            TemplateObjectText openedText = front.OfType<TemplateObjectText>().Single();
            Assert.Equal("Last Name", openedText.FieldName);
            Assert.Equal("Courier New", openedText.FontName);
            Assert.Equal(new Rectangle(40, 60, 500, 80), openedText.BoundingRect);
            TemplateObjectImage openedLogo = front.OfType<TemplateObjectImage>().Single();
            Assert.Equal(new Size(16, 8), openedLogo.Image.Size);
            Assert.Equal(ImageRotation.Rotate90, openedLogo.Rotation);
            TemplateObjectLine openedLine = front.OfType<TemplateObjectLine>().Single();
            Assert.Equal(new Point(10, 500), openedLine.StartPoint);
            Assert.Equal(new Point(900, 520), openedLine.EndPoint);
            Assert.Equal(Color.Red.ToArgb(), front.OfType<TemplateObjectRectangle>().Single().FillColor.ToArgb());

            Assert.Equal(PanelType.K_PANEL, openedCard.BackSide.Panels[0].PanelType);
            TemplateObjectBarcode openedBarcode = openedCard.BackSide.TemplateObjects.OfType<TemplateObjectBarcode>().Single();
            Assert.Equal(BarcodeHelper.BarcodeType.Code128, openedBarcode.Type);
            Assert.Equal(new[] { "Badge No" }, openedBarcode.DataFieldNames);
            Assert.True(openedCard.HasMagstripe);
            Assert.Equal(new[] { "Badge No" }, openedCard.MagstripeObject.Track2DataFieldNames);
        }

        /// <summary>
        /// A template whose fields cannot be read (an unknown field type) is refused, not opened
        /// without them (the error was dropped, so a later save lost the fields).
        /// </summary>
        [Fact]
        public void ATemplateWithAFieldThatCannotBeReadIsRefused()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            var template = new CardTemplate();
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));
            using (MemoryStream ms = new MemoryStream())
            {
                template.SaveInternal(ms);
                string xml = Encoding.UTF8.GetString(ms.ToArray()).Replace("<FieldType>Text</FieldType>", "<FieldType>Bogus</FieldType>");
                Assert.Throws<InvalidOperationException>(() => CardTemplate.OpenInternalStream(new MemoryStream(Encoding.UTF8.GetBytes(xml)), false, false, false));
            }
        }

        /// <summary>
        /// A template with data fields but no system fields gets them when it is checked, as
        /// the template import does before saving: Print Count with its default 0.
        /// </summary>
        [Fact]
        public void CheckingForSystemFieldsAddsThePrintAndVoidFields()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            var template = new CardTemplate();
            template.Cards.Add(new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide));
            template.DataFieldManager.SetKeyField(template.DataFieldManager.CreateAndAddDataField(DataFieldType.Text, "BadgeID"));

            template.CheckForSystemFields();
            Assert.Equal(0L, template.DataFieldManager["Print Count"].RawDefaultValue);
            Assert.True(template.DataFieldManager["Print Count"].IsInternal);
            Assert.True(template.DataFieldManager.FieldExists("Void By"));
        }

        /// <summary>
        /// A card side's image background opens back as an image (the colour value, read after
        /// the image, turned it into a colour background and dropped the image).
        /// </summary>
        [Fact]
        public void AnImageBackgroundSavesAndOpensBack()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            CardTemplate template = new CardTemplate();
            template.TemplateName = "Backdrop";
            template.TableName = "Backdrop";
            CardTemplate.Card card = new CardTemplate.Card(template, CardSize.CR80, CardOrientation.Landscape, CardNumberOfSides.OneSide);
            template.Cards.Add(card);
            card.FrontSide.AddBackground(new TemplateObjectBackground { BackgroundImage = new Bitmap(16, 8) });

            TemplateObjectBackground opened = ExportedAndImported(template).Cards.Single().FrontSide.BackgroundObjects.Last();
            Assert.Equal(BackgroundType.Image, opened.BgType);
            Assert.Equal(new Size(16, 8), opened.BackgroundImage.Size);
        }

        /// <summary>
        /// A card design holding a command-line technology is not magnetic, one holding a
        /// magstripe technology is (any technology made it magnetic).
        /// </summary>
        [Fact]
        public void OnlyAMagstripeTechnologyMakesACardMagnetic()
        {
            AsCard card = new AsCard();
            card.TechnologyObjects.Add(new TemplateCommandLineTechnology());
            Assert.False(card.TechnologyObjects.IsMagnetic);
            card.TechnologyObjects.Add(new TemplateIDirectorTechnology("MAGSTRIPE"));
            Assert.True(card.TechnologyObjects.IsMagnetic);
        }

        /// <summary>
        /// An iCLASS SE parameter that is read and written (as a work instruction other than
        /// issuance gives it) is readable and writable (it was neither).
        /// </summary>
        [Fact]
        public void AnIClassSeReadWriteParameterIsReadableAndWritable()
        {
            var application = new iClassSeEncodingApplication { AppID = 1 };
            application.FormatParams.Add(new iClassSeEncodingParameter { ID = 0, Name = "Card Number", AccessType = FieldAccess.Both });
            var technology = new TemplateIseTechnology { ActiveApplications = new[] { application } };
            TechnologyFieldInfo field = technology.GetApplicationFieldInfo(1, 0);
            Assert.True(field.Readable);
            Assert.True(field.Writable);
        }
    }
}
