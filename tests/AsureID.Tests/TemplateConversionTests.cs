/*
 * Builds template inputs by hand and checks what the converters make of them: a SwiftID XML layout
 * written to a temporary file, and binary .atp buffers assembled from the converter's own header
 * and field descriptor structs. Atp lays out a header cut to its block size, then one descriptor
 * per object, then a length-prefixed data area. WCadObject supplies the object records that go
 * into that data area, and Struct marshals each struct to bytes. Each .atp test hands its buffer
 * to a fresh TemplateConversion and checks either the card it returns or the error state when the
 * buffer is refused.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.TemplateConversion;
using Xunit;

namespace AsureID.Tests
{
    public class TemplateConversionTests
    {
        /// <summary>
        /// A SwiftID layout with a text, a data field on the back and a photo field converts to a
        /// two-sided template holding those items and their data fields.
        /// </summary>
        [Fact]
        public void SwiftIdXmlConvertsToTemplateWithItsItems()
        {
            // The GUID in "N" form makes the name unique to each run, so repeated or parallel runs
            // do not write to one shared file.
            string file = Path.Combine(Path.GetTempPath(), "swiftid-" + Guid.NewGuid().ToString("N") + ".xml");
            // The item of type top carries only the card orientation. The test expects the back
            // layout_side of the data field to make the card two-sided, and lock_scale to become
            // MaintainAspect.
            File.WriteAllText(file,
                "<template>" +
                "<item type='top'><attributes><attribute_orientation>portrait</attribute_orientation></attributes></item>" +
                "<item type='text'><layout><layout_side>front</layout_side><layout_x>10</layout_x><layout_y>20</layout_y>" +
                "<layout_width>300</layout_width><layout_height>40</layout_height></layout>" +
                "<attributes><attribute_text>VISITOR</attribute_text><attribute_font>Arial</attribute_font><attribute_font_size>12.5</attribute_font_size></attributes></item>" +
                "<item type='datafield'><layout><layout_side>back</layout_side><layout_x>5</layout_x><layout_y>6</layout_y></layout>" +
                "<attributes><attribute_field_name>Company</attribute_field_name></attributes></item>" +
                "<item type='photoField'><layout><layout_side>front</layout_side><layout_x>400</layout_x><layout_y>30</layout_y>" +
                "<layout_width>200</layout_width><layout_height>250</layout_height><lock_scale>scale_locked</lock_scale></layout>" +
                "<attributes><attribute_field_name>Photo</attribute_field_name></attributes></item>" +
                "</template>");
            // The finally block removes the temporary file even when an assertion fails.
            try
            {
                CardTemplate template = new SwiftIdTemplateConversion().ImportFromFile(file);

                ICard card = template.Cards.Single();
                Assert.Equal(CardOrientation.Portrait, card.Orientation);
                Assert.Equal(CardNumberOfSides.Dual, card.CardNumberOfSides);
                TemplateObjectText label = card.FrontSide.TemplateObjects.OfType<TemplateObjectText>().Single();
                Assert.Equal("VISITOR", label.LabelText);
                Assert.Equal(12.5f, label.FontHeight);
                // The XML's x, y, width and height come through unchanged, unlike the .atp path,
                // whose expectations pass through ConvertToNewUnits.
                Assert.Equal(new Rectangle(10, 20, 300, 40), label.BoundingRect);
                TemplateObjectImage photo = card.FrontSide.TemplateObjects.OfType<TemplateObjectImage>().Single();
                Assert.Equal("Photo", photo.FieldName);
                Assert.True(photo.MaintainAspect);
                // The data field item becomes a text object bound to its field name, and both
                // named fields are expected to be registered with the template's DataFieldManager.
                Assert.Equal("Company", card.BackSide.TemplateObjects.OfType<TemplateObjectText>().Single().FieldName);
                Assert.NotNull(template.DataFieldManager["Company"]);
                Assert.NotNull(template.DataFieldManager["Photo"]);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// A 5.x .atp buffer, laid out with the code's own header and field descriptor structs,
        /// converts to a two-sided card with a rectangle on the front and a line on the back. The
        /// header is read with its marshalled size, longer than its 1024 byte block, so the buffer
        /// is padded past that.
        /// </summary>
        [Fact]
        public void AtpBufferConvertsToTemplate()
        {
            // The attribute value is used as it stands. With a 3-character name and two points the
            // record is 20 + 3 + 16 + 16 + 1 = 56 bytes.
            byte[] rect = WCadObject(2 | (1 << 24), "Box", 0, new Point(100, 50), new Point(400, 250));
            byte[] line = WCadObject(1, "Rule", 1, new Point(10, 600), new Point(900, 620));
            // The data area holds rect, a 4-byte length of line, line, then 700 zero bytes. Rule's
            // offset therefore skips rect and the length that precedes line.
            byte[] buffer = Atp("Staff", 2,
                new[] { Descriptor("Box", 1, 0), Descriptor("Rule", 2, rect.Length + 4) },
                rect.Concat(BitConverter.GetBytes(line.Length)).Concat(line).Concat(new byte[700]).ToArray());

            TemplateConversion conversion = new TemplateConversion();
            CardTemplate template = conversion.FromBuffer(buffer);

            // A zero count shows that both records were read without a logged error.
            Assert.Equal(0, conversion.ErrorCount);
            Assert.Equal("Staff", template.TemplateName);
            ICard card = template.Cards.Single();
            Assert.Equal(CardNumberOfSides.Dual, card.CardNumberOfSides);
            TemplateObjectRectangle box = card.FrontSide.TemplateObjects.OfType<TemplateObjectRectangle>().Single();
            // Corner points (100,50) and (400,250) give a 300 by 200 rectangle in the old units.
            // ConvertToNewUnits is applied to the expectation, so the test does not hard-code the
            // unit scale.
            Assert.Equal(ACardDefs.ConvertToNewUnits(new Rectangle(100, 50, 300, 200)), box.BoundingRect);
            TemplateObjectLine rule = card.BackSide.TemplateObjects.OfType<TemplateObjectLine>().Single();
            // The line from (10,600) to (900,620) spans 890 by 20. Its converted bounds put the
            // start at the top-left and the end at Right, Bottom.
            Rectangle ruleBounds = ACardDefs.ConvertToNewUnits(new Rectangle(10, 600, 890, 20));
            Assert.Equal(ruleBounds.Location, rule.StartPoint);
            Assert.Equal(new Point(ruleBounds.Right, ruleBounds.Bottom), rule.EndPoint);
        }

        /// <summary>
        /// A shape stored with a single point, which the record reader accepts, converts to a
        /// shape at that point (the bounds read a second point and the conversion threw).
        /// </summary>
        [Fact]
        public void AtpShapeWithOnePointConvertsAtThatPoint()
        {
            // Only one point is passed, so the record's point count is 1 and it holds a single X,Y
            // pair.
            byte[] rect = WCadObject(2, "Dot", 0, new Point(100, 50));
            byte[] buffer = Atp("Dot", 1, new[] { Descriptor("Dot", 1, 0) }, rect.Concat(new byte[700]).ToArray());

            TemplateConversion conversion = new TemplateConversion();
            CardTemplate template = conversion.FromBuffer(buffer);

            TemplateObjectRectangle box = template.Cards.Single().FrontSide.TemplateObjects.OfType<TemplateObjectRectangle>().Single();
            // Only the location is compared; the size of a one-point shape is left unchecked.
            Assert.Equal(ACardDefs.ConvertToNewUnits(new Rectangle(100, 50, 0, 0)).Location, box.BoundingRect.Location);
        }

        /// <summary>
        /// A header whose field count runs past the buffer is reported as a corrupt template and
        /// nothing is converted.
        /// </summary>
        [Fact]
        public void AtpBufferWithFieldTableOutOfRangeIsReportedCorrupt()
        {
            TemplateConversion conversion = new TemplateConversion();
            // No descriptors follow the header. The 4-byte length and the 700 data bytes after it
            // cannot hold the 1000 descriptors the header declares.
            byte[] buffer = Atp("Broken", 1000, new AFInfo[0], new byte[700]);

            Assert.Null(conversion.FromBuffer(buffer));
            Assert.True(conversion.IsCorruptTemplate);
            // TemplateErrors holds exactly this one entry, and FromBuffer returned null rather
            // than a partial template.
            Assert.Equal("Template Object Fields are out of range", conversion.TemplateErrors.Single().errorMsg);
        }

        /// <summary>
        /// The header is marshalled and cut to ATP_HEADER_SIZE, followed by each descriptor, a
        /// 4-byte data length and then the data. Struct pads the header to at least that size, so
        /// the RemoveRange count is never negative.
        /// </summary>
        private static byte[] Atp(string name, int numFields, AFInfo[] fields, byte[] data)
        {
            ATPFileHeader header = new ATPFileHeader();
            // The version number 5 sits in the top byte, matching the 5.x format these tests
            // build.
            header.version = 5 << 24;
            header.header = ACardDefs.AsureIDHeaderString;
            header.name = name;
            header.numFields = numFields;
            List<byte> bytes = new List<byte>(Struct(header));
            bytes.RemoveRange(ACardDefs.ATP_HEADER_SIZE, bytes.Count - ACardDefs.ATP_HEADER_SIZE);
            foreach (AFInfo field in fields)
                bytes.AddRange(Struct(field));
            bytes.AddRange(BitConverter.GetBytes(data.Length));
            bytes.AddRange(data);
            return bytes.ToArray();
        }

        /// <summary>
        /// Every descriptor is typed as an object field; order and offset come straight from the
        /// caller.
        /// </summary>
        private static AFInfo Descriptor(string name, int order, int offset)
        {
            return new AFInfo { type = (int)AFieldClassInfo.OBJ, order = order, name = name, offset = offset };
        }

        /// <summary>
        /// The common object record WCadObjectInfo reads: attributes, colours, line width, name,
        /// point count, page, order, script, points and the condition flag.
        /// </summary>
        private static byte[] WCadObject(int attr, string name, int page, params Point[] points)
        {
            // The attribute, two zero colours, a line width of 2 and the name's length precede the
            // name's ASCII bytes.
            List<byte> bytes = new List<byte>();
            foreach (int value in new[] { attr, 0, 0, 2, name.Length })
                bytes.AddRange(BitConverter.GetBytes(value));
            bytes.AddRange(Encoding.ASCII.GetBytes(name));
            // These are followed by the point count, the page, an order of 1, a zero script value,
            // and then each point as X then Y.
            foreach (int value in new[] { points.Length, page, 1, 0 }.Concat(points.SelectMany(p => new[] { p.X, p.Y })))
                bytes.AddRange(BitConverter.GetBytes(value));
            // The trailing zero byte is the condition flag.
            bytes.Add(0);
            return bytes.ToArray();
        }

        private static byte[] Struct<T>(T value)
        {
            // The buffer is at least ATP_HEADER_SIZE long even for a smaller struct, so Atp can
            // always trim the header to that size. Pinning lets StructureToPtr write straight into
            // the managed array.
            byte[] bytes = new byte[Math.Max(Marshal.SizeOf(typeof(T)), ACardDefs.ATP_HEADER_SIZE)];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                // The false argument is used because the array is freshly zeroed, so there is no
                // earlier structure in it to release.
                Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            // Descriptors are cut back to their own marshalled size, so each one fills exactly its
            // slot in the field table.
            return typeof(T) == typeof(AFInfo) ? bytes.Take(Marshal.SizeOf(typeof(AFInfo))).ToArray() : bytes;
        }
    }
}
