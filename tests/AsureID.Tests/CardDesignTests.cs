using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.CardDesign;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using ELBETO.RibbonApp;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The card design applet (041), driving the design surface of
    /// 017: save and open, export and import, undo and redo, copy and paste.
    /// </summary>
    public class CardDesignTests : IClassFixture<CardDesignTests.AppletFixture>
    {
        /// <summary>The main window's host form: it holds the applets' shared values.</summary>
        private sealed class Host : SuiteRibbonForm { }

        /// <summary>
        /// One applet for the class (TemplateManager.TemplateAccessed is static and every applet
        /// stays subscribed), closed with its host when the class is done.
        /// </summary>
        public sealed class AppletFixture : IDisposable
        {
            internal readonly CardDesignApplet Applet;
            private readonly Host m_host = new Host();

            public AppletFixture()
            {
                NativeDatabase.EnsureReady();
                Applet = new CardDesignApplet();
                Applet.AppletParentForm = m_host;
                // On Mono the first modal dialog of a process may close at once; a blank one takes
                // that (and is closed by the timer otherwise).
                using (Form first = new Form())
                using (var close = new Timer { Interval = 100 })
                {
                    close.Tick += (sender, e) => first.Close();
                    close.Start();
                    first.ShowDialog();
                }
            }

            public void Dispose()
            {
                Applet.Dispose();
                m_host.Dispose();
            }
        }

        private readonly CardDesignApplet m_applet;

        public CardDesignTests(AppletFixture fixture)
        {
            m_applet = fixture.Applet;
        }

        private T Field<T>(string name)
        {
            return (T)typeof(CardDesignApplet).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_applet);
        }

        private AsDesignControl NewDesign()
        {
            AsDesignControl design = Field<AsDesignControl>("asDesignControl1");
            TemplateManager.NewTemplate(m_applet, design);
            AsCardSideControl front = design.Sides[Side.Front];
            TemplateObjectRectangle rectangle = new TemplateObjectRectangle { FillColor = Color.Red };
            front.AddObject(typeof(AsDesignObjectRectangle), new Rectangle(100, 100, 400, 300), rectangle, PanelType.CYM_PANEL);
            TemplateObjectText label = new TemplateObjectText { LabelText = "Visitor", FieldType = ELBETO.AsureID.Template.DataField.DataFieldType.StaticText };
            front.AddObject(typeof(AsDesignObjectStringField), new Rectangle(600, 200, 900, 150), label, PanelType.CYM_PANEL);
            return design;
        }

        private static string[] Describe(AsCardSideControl side)
        {
            // A data field on the card also brings the system fields (print count, record ID...)
            // as objects that are not printed.
            return side.AllObjectList.Cast<AsDesignObjectDrawn>().Where(o => o.Visibility == FieldVisibility.Visible)
                .Select(o => o.GetType().Name + " " + o.Coordinates + (o is AsDesignObjectStringField ? " " + ((AsDesignObjectStringField)o).LabelText : ""))
                .OrderBy(s => s).ToArray();
        }

        /// <summary>
        /// Runs add (which shows a modal properties dialog) and hands the dialog (the last one
        /// opened) to answer, which must close it.
        /// </summary>
        private static void WithDialog(Action<Form> answer, Action add)
        {
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        timer.Stop();
                        answer(dialog);
                    }
                };
                timer.Start();
                add();
            }
        }

        /// <summary>Picks the applet's tool and places its object on the front side (of a new design unless given).</summary>
        private AsCardSideControl PlaceWithTool(string toolItem, Action<Form> answer, AsCardSideControl front = null)
        {
            front = front ?? NewDesign().Sides[Side.Front];
            Field<BarItem>(toolItem).PerformClick();
            try
            {
                WithDialog(answer, () => front.HandleAddObject(front.TypeAdding));
            }
            finally
            {
                Field<BarItem>("selectToolButtonItem").PerformClick();
            }
            return front;
        }

        private static int CountPixels(AsCardSideControl side, Color colour)
        {
            using (Bitmap surface = new Bitmap(1400, 1000))
            {
                using (Graphics g = Graphics.FromImage(surface))
                    side.DrawToGraphics(g);
                int count = 0;
                for (int x = 0; x < surface.Width; x += 2)
                    for (int y = 0; y < surface.Height; y += 2)
                        if (surface.GetPixel(x, y).ToArgb() == colour.ToArgb())
                            count++;
                return count;
            }
        }

        /// <summary>
        /// Every control of the dialog lies inside its group, tab page or the dialog itself, and the
        /// dialog fits a 1024x768 screen.
        /// </summary>
        private static void AssertLaidOut(Form dialog)
        {
            Assert.True(dialog.Width <= 1024 && dialog.Height <= 768, dialog.Text + " is " + dialog.Size);
            Control properties = dialog.Controls.Cast<Control>().Single(c => c is IPropertiesControl);
            AssertFits(dialog, dialog.ClientSize);
            AssertFits(properties, properties.Size);
        }

        private static void AssertFits(Control container, Size room)
        {
            foreach (Control child in container.Controls)
            {
                Assert.True(child.Right <= room.Width && child.Bottom <= room.Height, child.Name + " " + child.Bounds + " outside " + container.Name + " " + room);
                if (child is DevExpress.XtraTab.XtraTabControl)
                    foreach (DevExpress.XtraTab.XtraTabPage page in ((DevExpress.XtraTab.XtraTabControl)child).TabPages)
                        AssertFits(page, child.Size - new Size(0, 30));
                else if (child is DevExpress.XtraEditors.GroupControl)
                    AssertFits(child, child.Size);
            }
        }

        [Fact]
        public void TheDataFieldToolPlacesATextDataField()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            AsDesignObjectStringField field = front.AllObjectList.OfType<AsDesignObjectStringField>()
                .Single(o => o.Visibility == FieldVisibility.Visible && o.FieldType != DataFieldType.StaticText);
            Assert.Equal(DataFieldType.Text, field.FieldType);
            Assert.NotNull(field.TemplateDataContainer.Field.InternalDataField);
        }

        /// <summary>
        /// A data field with no name is refused with a message that says why (it read
        /// "Field name change warning").
        /// </summary>
        [Fact]
        public void ADataFieldWithNoNameIsRefusedWithItsReason()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            var shown = AddNaming("dataFieldButtonItem", front, box => AllControls(box).OfType<DevExpress.XtraEditors.TextEdit>().Single(t => t.Name == "nameTextEdit"), out _, "");
            Assert.Equal(new[] { "The field name is empty or already used by another field. Enter a different name." }, shown);
        }

        /// <summary>
        /// A data field name that differs from another's only in letter case is refused (it was
        /// taken, and Data Entry could not make the table: the database's column names ignore case).
        /// </summary>
        [Fact]
        public void ADataFieldNameDifferingFromAnothersOnlyInCaseIsRefused()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            Func<Form, DevExpress.XtraEditors.TextEdit> nameBox = box => AllControls(box).OfType<DevExpress.XtraEditors.TextEdit>().Single(t => t.Name == "nameTextEdit");
            AddNaming("dataFieldButtonItem", front, nameBox, out _, "CD12_Surname");
            var shown = AddNaming("dataFieldButtonItem", front, nameBox, out _, "cd12_SURNAME");
            Assert.Equal(new[] { "The field name is empty or already used by another field. Enter a different name." }, shown);
        }

        /// <summary>
        /// Photo Properties refuses an empty name and another photo's name with Data Field
        /// Properties' warning and stays open, and takes its own name (it took an empty name: the
        /// photo left the Data Fields panel and the template held a data field named "").
        /// </summary>
        [Fact]
        public void PhotoPropertiesRefusesAnEmptyOrUsedNameAsDataFieldPropertiesDoes()
        {
            AsCardSideControl front = PlaceWithTool("insertPhotoFieldButton", dialog => dialog.DialogResult = DialogResult.OK);
            string used = front.AllObjectList.OfType<AsDesignObjectImageField>().Single().FieldName, own;
            // null: the name the dialog opened with
            var shown = AddNaming("insertPhotoFieldButton", front, box => AllControls(box).OfType<DevExpress.XtraEditors.TextEdit>().Single(), out own, "", used, null);
            string warning = "The field name is empty or already used by another field. Enter a different name.";
            Assert.Equal(new[] { warning, warning }, shown);
            Assert.Equal(new[] { used, own }, front.AllObjectList.OfType<AsDesignObjectImageField>().Select(o => o.FieldName));
        }

        /// <summary>
        /// Adds an object with the tool <paramref name="tool"/>: each of <paramref name="names"/> in turn is typed into
        /// its properties dialog's name box and OK clicked (null: the name the dialog opened with, given in
        /// <paramref name="own"/>), each box shown is answered, and the dialog is cancelled once the names are used.
        /// The texts of the boxes shown.
        /// </summary>
        private System.Collections.Generic.List<string> AddNaming(string tool, AsCardSideControl front, Func<Form, DevExpress.XtraEditors.TextEdit> nameBox, out string own, params string[] names)
        {
            var shown = new System.Collections.Generic.List<string>();
            var queue = new System.Collections.Generic.Queue<string>(names);
            string opened = null;
            Field<BarItem>(tool).PerformClick();
            // OK is clicked after the tick, so the next ticks answer the box it shows, then type the next name or cancel.
            using (var timer = new Timer { Interval = 50 })
            {
                bool waiting = false;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!(box is PropertiesDialog))
                        {
                            shown.Add(BoxText(box));
                            box.Close();
                            waiting = false;
                        }
                        else if (!waiting && queue.Count == 0)
                            box.DialogResult = DialogResult.Cancel;
                        else if (!waiting)
                        {
                            waiting = true;
                            DevExpress.XtraEditors.TextEdit name = nameBox(box);
                            opened = opened ?? name.Text;
                            name.Text = queue.Dequeue() ?? opened;
                            box.BeginInvoke((Action)(() => box.AcceptButton.PerformClick()));
                        }
                    }
                };
                timer.Start();
                try
                {
                    front.HandleAddObject(front.TypeAdding);
                }
                finally
                {
                    Field<BarItem>("selectToolButtonItem").PerformClick();
                }
            }
            own = opened;
            return shown;
        }

        /// <summary>
        /// Date picked in Data Field Properties (whose type items all have the value "") makes a
        /// Date data field; the type items stand in rows tall enough to show them.
        /// </summary>
        [Fact]
        public void DatePickedInDataFieldPropertiesMakesADateDataField()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                RadioButton date = AllControls(dialog).OfType<RadioButton>().Single(r => r.Text == "Date");
                Assert.True(date.Height >= date.PreferredSize.Height, "Date is " + date.Height + " high");
                date.PerformClick();
                dialog.DialogResult = DialogResult.OK;
            });
            AsDesignObjectStringField field = front.AllObjectList.OfType<AsDesignObjectStringField>()
                .Single(o => o.Visibility == FieldVisibility.Visible && o.FieldType != DataFieldType.StaticText);
            Assert.Equal(DataFieldType.Date, field.FieldType);
        }

        /// <summary>
        /// Data Field Properties opens with the default name selected in its name box, highlighted
        /// down to the foot of its underscore (Mono's highlight ended above it and the underscore
        /// showed white on white: "Data_1" read "Data 1").
        /// </summary>
        [Fact]
        public void DataFieldPropertiesHighlightsTheWholeDefaultName()
        {
            PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                TextBox box = AllControls(dialog).OfType<DevExpress.XtraEditors.TextEdit>().Single(t => t.Name == "nameTextEdit").Controls.OfType<TextBox>().Single();
                Assert.Matches("^Data_[0-9]+$", box.SelectedText);
                AssertTheWholeNameIsHighlighted(box);
                dialog.DialogResult = DialogResult.Cancel;
            });
        }

        /// <summary>The selected name in <paramref name="box"/> is highlighted on every row it is drawn in.</summary>
        private static void AssertTheWholeNameIsHighlighted(TextBox box)
        {
            // the rows of the name (left of the caret) in the given colour, or in any other than the box's
            Func<Color?, int[]> rows = colour =>
            {
                box.Refresh();
                Application.DoEvents();
                Rectangle name = box.RectangleToScreen(Rectangle.FromLTRB(box.GetPositionFromCharIndex(0).X, 0, box.GetPositionFromCharIndex(box.TextLength).X, box.ClientSize.Height));
                using (var shown = new Bitmap(name.Width, name.Height))
                {
                    using (Graphics g = Graphics.FromImage(shown))
                        g.CopyFromScreen(name.Location, Point.Empty, name.Size);
                    return Enumerable.Range(0, name.Height).Where(y => Enumerable.Range(0, name.Width).Any(x => colour.HasValue ? shown.GetPixel(x, y).ToArgb() == colour.Value.ToArgb() : shown.GetPixel(x, y).ToArgb() != box.BackColor.ToArgb())).ToArray();
                }
            };
            int[] highlighted = rows(SystemColors.Highlight);
            box.Select(box.TextLength, 0);
            int[] drawn = rows(null);
            Assert.True(drawn.Min() >= highlighted.Min() && drawn.Max() <= highlighted.Max(), "name drawn in rows " + string.Join(",", drawn) + ", highlighted in " + string.Join(",", highlighted));
        }

        /// <summary>
        /// A Number data field's Advanced data options open from Data Field Properties with a
        /// caption for every choice, within 1024x768 (building the dialog threw).
        /// </summary>
        [Fact]
        public void ANumberFieldsAdvancedDataOptionsOpenWithTheirCaptions()
        {
            string[] placeholders = null;
            PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                AllControls(dialog).OfType<RadioButton>().Single(r => r.Text == "Number").PerformClick();
                WithDialog(advanced =>
                {
                    Assert.True(advanced.Width <= 1024 && advanced.Height <= 768, advanced.Size.ToString());
                    placeholders = PlaceholderCaptions(advanced);
                    advanced.DialogResult = DialogResult.Cancel;
                }, () => AllControls(dialog).OfType<DevExpress.XtraEditors.HyperLinkEdit>().Single().ShowBrowser(null));
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Empty(placeholders);
        }

        /// <summary>
        /// The compound field dialog shows its parts' Remove, Up and Down buttons above the text
        /// formatting, within 1024x768 (the parts rows ran on under the formatting).
        /// </summary>
        [Fact]
        public void TheCompoundFieldDialogShowsItsPartsButtonsAboveTheFormatting()
        {
            string[] covered = null;
            PlaceWithTool("compoundDataFieldButton", dialog =>
            {
                Assert.True(dialog.Width <= 1024 && dialog.Height <= 768, dialog.Size.ToString());
                int formattingTop = AllControls(dialog).OfType<TextFormattingControl>().Single().PointToScreen(Point.Empty).Y;
                covered = AllControls(dialog).OfType<Button>().Where(b => new[] { "Remove", "Up", "Down" }.Contains(b.Text) && b.PointToScreen(new Point(0, b.Height)).Y > formattingTop)
                    .Select(b => b.Text).ToArray();
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Empty(covered);
        }

        /// <summary>
        /// The text formatting's and the photo dialog's Visibility lists read each choice by its own
        /// name, not an alias Mono may print (the photo dialog's read VisibleWithFocus, Hidden...).
        /// </summary>
        [Fact]
        public void TheVisibilityListsNameEachChoiceOnce()
        {
            foreach (string tool in new[] { "compoundDataFieldButton", "insertPhotoFieldButton" })
            {
                string[] shown = null;
                PlaceWithTool(tool, dialog =>
                {
                    ComboBox visibility = AllControls(dialog).OfType<ComboBox>().Single(c => c.Items.Count > 0 && c.Items[0] is FieldVisibility);
                    shown = visibility.Items.Cast<object>().Select(visibility.GetItemText).ToArray();
                    dialog.DialogResult = DialogResult.Cancel;
                });
                Assert.Equal(new[] { "Visible", "Non-printable", "Conditional", "Never", "Visible without focus" }, shown);
            }
        }

        /// <summary>
        /// A compound field is placed on a design with a photo field, whose data source names no
        /// folder key (its OK threw a NullReferenceException and the program shut down).
        /// </summary>
        [Fact]
        public void ACompoundFieldIsPlacedBesideAPhotoField()
        {
            AsCardSideControl front = PlaceWithTool("insertPhotoFieldButton", dialog => dialog.DialogResult = DialogResult.OK);
            PlaceWithTool("compoundDataFieldButton", dialog =>
            {
                Button add = AllControls(dialog).OfType<Button>().Single(b => b.Text == "Add label");
                add.Parent.Controls.OfType<DevExpress.XtraEditors.TextEdit>().Single().Text = "Card";
                add.PerformClick();
                dialog.DialogResult = DialogResult.OK;
            }, front);
            Assert.Single(front.AllObjectList.OfType<AsDesignObjectCompoundField>());
        }

        /// <summary>
        /// A compound field given URW Gothic 14 pt bold red in Compound Field Properties draws its
        /// parts so, as a text field so formatted draws the same text (its parts kept Arial 12).
        /// </summary>
        [Fact]
        public void ACompoundFieldDrawsItsPartsInTheFontChosenForIt()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            foreach (AsDesignObjectDrawn other in front.AllObjectList.OfType<AsDesignObjectDrawn>().ToList())
                front.RemoveObject(other);
            PlaceWithTool("compoundDataFieldButton", dialog =>
            {
                TextFormattingControl formatting = AllControls(dialog).OfType<TextFormattingControl>().Single();
                formatting.FontName = "URW Gothic";
                formatting.FontHeight = 14;
                formatting.FontStyle = FontStyle.Bold;
                formatting.FontColor = Color.Red;
                Button add = AllControls(dialog).OfType<Button>().Single(b => b.Text == "Add label");
                add.Parent.Controls.OfType<DevExpress.XtraEditors.TextEdit>().Single().Text = "Card";
                add.PerformClick();
                dialog.DialogResult = DialogResult.OK;
            }, front);
            TemplateObjectText label = new TemplateObjectText { LabelText = "Card", FieldType = DataFieldType.StaticText, FontName = "URW Gothic", FontHeight = 14, FontStyle = FontStyle.Bold, TextColor = Color.Blue };
            front.AddObject(typeof(AsDesignObjectStringField), new Rectangle(100, 1200, 900, 150), label, PanelType.CYM_PANEL);
            // the size of the ink of each colour
            Size red, blue;
            using (Bitmap surface = new Bitmap(1400, 1000))
            {
                using (Graphics g = Graphics.FromImage(surface))
                    front.DrawToGraphics(g);
                Func<Color, Size> ink = colour =>
                {
                    var points = (from x in Enumerable.Range(0, surface.Width) from y in Enumerable.Range(0, surface.Height)
                                  where surface.GetPixel(x, y).ToArgb() == colour.ToArgb() select new Point(x, y)).ToList();
                    return points.Count == 0 ? Size.Empty : new Size(points.Max(p => p.X) - points.Min(p => p.X), points.Max(p => p.Y) - points.Min(p => p.Y));
                };
                red = ink(Color.Red);
                blue = ink(Color.Blue);
            }
            Assert.True(Math.Abs(red.Width - blue.Width) <= 2 && Math.Abs(red.Height - blue.Height) <= 2, "compound field's ink " + red + ", the text field's " + blue);
        }

        /// <summary>
        /// A Date field's Advanced data options fit a 1024x768 screen with OK, name the six offset
        /// boxes, the offset a new field has (After) reads After, and its format list offers the
        /// date formats (the window was 441x1323, the boxes unlabelled, the two offset captions
        /// swapped, and a fresh database held no formats, so a New date format window came first).
        /// </summary>
        [Fact]
        public void ADateFieldsAdvancedDataOptionsFitTheScreenAndNameTheirBoxes()
        {
            Form advanced = null;
            Exception failed = null;
            PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                AllControls(dialog).OfType<RadioButton>().Single(r => r.Text == "Date").PerformClick();
                dialog.BeginInvoke((Action)(() =>
                {
                    using (var timer = new Timer { Interval = 50 })
                    {
                        timer.Tick += (sender, e) =>
                        {
                            // A window asking first (a new date format, were the database to have none) is
                            // closed, so the format list below fails rather than the test waiting on it.
                            foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f != dialog && !AllControls(f).OfType<DateTimeSettingControl>().Any()).ToList())
                                other.Close();
                            advanced = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && AllControls(f).OfType<DateTimeSettingControl>().Any());
                            if (advanced == null) return;
                            timer.Stop();
                            try
                            {
                                Assert.True(advanced.Width <= 1024 && advanced.Height <= 768, advanced.Size.ToString());
                                foreach (Control c in AllControls(advanced).Where(c => c.Visible && c.Controls.Count == 0))
                                    Assert.True(advanced.ClientRectangle.Contains(advanced.RectangleToClient(c.RectangleToScreen(c.ClientRectangle))), c.GetType().Name + " " + c.Name + " in " + c.Parent.Name + " " + advanced.RectangleToClient(c.RectangleToScreen(c.ClientRectangle)) + " lies outside the window " + advanced.ClientRectangle);
                                var offset = AllControls(advanced).OfType<DevExpress.XtraEditors.RadioGroup>().Single(g => g.Name == "offsetRadioGroup");
                                Assert.Equal("After", offset.Properties.Items[offset.SelectedIndex].Description);
                                Assert.Empty(FieldDate.DateFormatTable.Values.Except(AllControls(advanced).OfType<DevExpress.XtraEditors.ComboBoxEdit>().Single(c => c.Name == "formatComboBox").Properties.Items.Cast<string>()));
                                Assert.Equal(new[] { "Days", "Hours", "Minutes", "Months", "Seconds", "Years" }, AllControls(advanced).Single(c => c.Name == "groupControl1" && c.Parent is DateTimeSettingControl)
                                    .Controls.OfType<DevExpress.XtraEditors.LabelControl>().Select(l => l.Text).OrderBy(t => t));
                            }
                            catch (Exception failure)
                            {
                                failed = failure;
                            }
                            advanced.DialogResult = DialogResult.Cancel;
                        };
                        timer.Start();
                        AllControls(dialog).OfType<DevExpress.XtraEditors.HyperLinkEdit>().Single().ShowBrowser(null);
                    }
                    dialog.DialogResult = DialogResult.Cancel;
                }));
            });
            Assert.NotNull(advanced);
            Assert.Null(failed);
        }

        /// <summary>
        /// A Date field's default moved from the print date to a specific date, with the day picked
        /// and the time left empty, is saved as that day (the empty time editor threw on closing).
        /// </summary>
        [Fact]
        public void ADateFieldsSpecificDayWithNoTimeIsSavedAsItsDefault()
        {
            var props = new DataFieldProperties("Expiry", DataFieldType.Date, true) { DefaultDateType = DefaultDateFieldSource.Printing };
            using (var control = new DateTimeSettingControl(NewDesign().DataSourceManager, props))
            {
                AllControls(control).OfType<DevExpress.XtraEditors.CheckEdit>().Single(c => c.Name == "specifyDateCheckEdit").Checked = true;
                AllControls(control).OfType<DevExpress.XtraEditors.DateEdit>().Single(c => c.Name == "specificDateEdit").EditValue = new DateTime(2030, 5, 1);
                control.PropertiesDialogClosing(null, null);
                Assert.Equal(new DateTime(2030, 5, 1), control.DataFieldProps.DefaultValue);
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        /// <summary>
        /// A template with a data field, saved from Card Design, has the native key field (Record ID)
        /// its card records need, so Data Entry opens it and makes its record table.
        /// </summary>
        [Fact]
        public void ASavedTemplateWithADataFieldHasTheRecordKeyDataEntryNeeds()
        {
            PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            string name = "DesignTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(TemplateManager.SaveTemplateAs(name, Field<AsDesignControl>("asDesignControl1"), SaveType.Save));
            string error;
            CardTemplate saved = CardTemplate.Open(name, false, out error);
            try
            {
                Assert.Equal("Record ID", saved.DataFieldManager.KeyField?.Name);
                new ELBETO.AsureID.CardData.CardDatabase(saved).RemoveCardRecordTable();
            }
            finally
            {
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// A template with the photo tool's field and two records, one with a photo: All records
        /// shows no raw bytes for the photo, Records with no photo lists only the other record.
        /// </summary>
        [Fact]
        public void ThePhotoReportsTellTheRecordWithAPhotoFromTheOneWithout()
        {
            string photo = PlaceWithTool("insertPhotoFieldButton", dialog => dialog.DialogResult = DialogResult.OK)
                .AllObjectList.OfType<AsDesignObjectImageField>().Single().FieldName;
            string name = "DesignTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(TemplateManager.SaveTemplateAs(name, Field<AsDesignControl>("asDesignControl1"), SaveType.Save));
            string error;
            CardTemplate saved = CardTemplate.Open(name, false, out error);
            var cards = new ELBETO.AsureID.CardData.CardDatabase(saved);
            string path = Path.Combine(Path.GetTempPath(), name + ".csv");
            try
            {
                using (var connection = new MySql.Data.MySqlClient.MySqlConnection(NativeDatabase.CreateDataSource().ConnectionString))
                {
                    connection.Open();
                    var insert = new MySql.Data.MySqlClient.MySqlCommand("INSERT INTO `" + name + "` (`" + saved.DataFieldManager[photo].DBName + "`) VALUES (@photo), (NULL)", connection);
                    insert.Parameters.AddWithValue("@photo", new byte[] { 0x89, 0x50, 0x4E, 0x47 });
                    insert.ExecuteNonQuery();
                }
                using (var grid = new ELBETO.AsureID.ReportsControl.ReportGridControl())
                {
                    grid.RunReport(ELBETO.AsureID.ReportsControl.ReportType.DataEntryAllRecords, name);
                    Assert.Equal(2, grid.ReportDataSet.Tables[0].Rows.Count);
                    grid.ExportReport(ELBETO.AsureID.ReportsControl.ReportExportType.Csv, path);
                    Assert.DoesNotContain("System.Byte[]", File.ReadAllText(path));

                    grid.RunReport(ELBETO.AsureID.ReportsControl.ReportType.DataEntryNoPhoto, name);
                    Assert.Equal(DBNull.Value, grid.ReportDataSet.Tables[0].Rows.Cast<System.Data.DataRow>().Single()[photo]);
                }
            }
            finally
            {
                File.Delete(path);
                cards.RemoveCardRecordTable();
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
            }
        }

        [Fact]
        public void AnImageChosenFromAFileIsDrawnAndSaved()
        {
            using (Bitmap picture = new Bitmap(60, 30))
            {
                using (Graphics g = Graphics.FromImage(picture))
                    g.Clear(Color.Blue);
                AsCardSideControl front = PlaceWithTool("imageFromFileButtonItem", dialog =>
                {
                    dialog.Controls.OfType<ImagePropertiesControl>().Single().Image = picture;
                    dialog.DialogResult = DialogResult.OK;
                });
                AsDesignObjectImageField placed = front.AllObjectList.OfType<AsDesignObjectImageField>().Single();
                Assert.NotEmpty(((TemplateObjectImage)placed.TemplateObjectVisual).Base64Image);
                Assert.True(CountPixels(front, Color.Blue) > 0);
                front.RemoveObject(placed);
            }
        }

        [Fact]
        public void AnImagePlacedWithNoPictureIsAFixedImageNotADataField()
        {
            AsCardSideControl front = PlaceWithTool("imageFromFileButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            AsDesignObjectImageField image = front.AllObjectList.OfType<AsDesignObjectImageField>().Single();
            Assert.Equal(DataFieldType.Image, image.FieldType);
            Assert.Null(image.TemplateDataContainer.Field.InternalDataField);
            front.RemoveObject(image);
        }

        [Fact]
        public void TheBarcodeAndMagneticStripeDialogsShowEveryControlOnA1024x768Screen()
        {
            Form barcode = null;
            PlaceWithTool("insertBarcodeButton", dialog =>
            {
                AssertLaidOut(barcode = dialog);
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.NotNull(barcode);
            Form magstripe = null;
            WithDialog(dialog =>
            {
                AssertLaidOut(magstripe = dialog);
                dialog.DialogResult = DialogResult.Cancel;
            }, () => Field<BarItem>("magstripeButtonItem").PerformClick());
            Assert.NotNull(magstripe);
        }

        [Fact]
        public void ABarcodeOffersTheCardsTextDataFields()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            AsDesignObjectStringField placed = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible);
            string field = placed.FieldName;
            string[] offered = null;
            Field<BarItem>("insertBarcodeButton").PerformClick();
            try
            {
                WithDialog(dialog =>
                {
                    FieldChooserControl chooser = Descendants(dialog).OfType<FieldChooserControl>().Single();
                    var available = (DevExpress.XtraEditors.ListBoxControl)typeof(FieldChooserControl).GetField("availableFieldsListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chooser);
                    offered = available.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                    dialog.DialogResult = DialogResult.Cancel;
                }, () => front.HandleAddObject(front.TypeAdding));
            }
            finally
            {
                Field<BarItem>("selectToolButtonItem").PerformClick();
                front.RemoveObject(placed);
            }
            Assert.Contains(field, offered);
        }

        [Fact]
        public void AMagneticStripeTrackOffersTheCardsTextDataFields()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            AsDesignObjectStringField placed = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible);
            string field = placed.FieldName;
            string[] offered = null;
            WithDialog(dialog =>
            {
                FieldChooserControl track1 = Descendants(dialog).OfType<FieldChooserControl>().First(c => c.Name == "track1FieldChooserControl");
                var available = (DevExpress.XtraEditors.ListBoxControl)typeof(FieldChooserControl).GetField("availableFieldsListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(track1);
                offered = available.Items.Cast<object>().Select(i => i.ToString()).ToArray();
                dialog.DialogResult = DialogResult.Cancel;
            }, () => Field<BarItem>("magstripeButtonItem").PerformClick());
            front.RemoveObject(placed);
            Assert.Contains(field, offered);
        }

        [Fact]
        public void TheRectangleDialogFitsTheScreenWithItsOkButton()
        {
            Form shape = null;
            PlaceWithTool("rectToolButtonItem", dialog =>
            {
                AssertLaidOut(shape = dialog);
                // The line and colour editors have captions (they had none).
                Assert.Equal(new[] { "Fill color", "Line color", "Style", "Width" }, AllControls(dialog).Where(c => c.Name == "lineGroupControl" || c.Name == "colorGroupControl")
                    .SelectMany(g => g.Controls.OfType<DevExpress.XtraEditors.LabelControl>()).Select(l => l.Text).OrderBy(t => t));
                Control ok = (Control)dialog.AcceptButton;
                Assert.True(dialog.ClientRectangle.Contains(dialog.RectangleToClient(ok.RectangleToScreen(ok.ClientRectangle))));
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.NotNull(shape);
        }

        /// <summary>
        /// A click on the line of a straight polyline, which encloses no area, hits the polyline
        /// (only a fill test was made, and such a line could not be selected).
        /// </summary>
        [Fact]
        public void AClickOnAStraightPolylinesLineHitsIt()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            TemplateObjectPolyline polyline = new TemplateObjectPolyline();
            polyline.Points.Add(new Point(100, 600));
            polyline.Points.Add(new Point(700, 600));
            AsDesignObjectDrawn line = front.AddObject(typeof(AsDesignObjectPolyLine), new Rectangle(100, 600, 600, 0), polyline, PanelType.CYM_PANEL);
            Point[] ends = polyline.Points.ToArray();
            Assert.Equal(AsDesignObjectDrawn.HitPos.Inside, line.HitTest(new Point((ends[0].X + ends[1].X) / 2, ends[0].Y + 2)));
        }

        [Fact]
        public void ZoomingTo200PercentDrawsTheObjectsTwiceAsLarge()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            int atFull = CountPixels(front, Color.Red);
            Field<BarItem>("zoomInButtonItem").PerformClick();
            try
            {
                Assert.Equal(2F, front.ZoomFactor);
                Assert.InRange(CountPixels(front, Color.Red), atFull * 3, atFull * 5);
            }
            finally
            {
                Field<BarItem>("zoomOutButtonItem").PerformClick();
            }
        }

        /// <summary>
        /// At 800% the card is drawn with its frame (the frame's path clip made libgdiplus refuse
        /// a bitmap that large, and the program ended).
        /// </summary>
        [Fact]
        public void ZoomingTo800PercentDrawsTheCardWithItsFrame()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            Point scrolled = front.ScrollbarOffsetInPixels;
            for (int i = 0; i < 3; i++)
                Field<BarItem>("zoomInButtonItem").PerformClick();
            try
            {
                Assert.Equal(8F, front.ZoomFactor);
                Assert.True(CountPixels(front, Color.FromArgb(32, 32, 32)) > 0);
            }
            finally
            {
                for (int i = 0; i < 3; i++)
                    Field<BarItem>("zoomOutButtonItem").PerformClick();
                // Zooming in scrolls the small unshown surface, and zooming out keeps that scroll.
                front.ScrollableCardSurface.AutoScrollPosition = scrolled;
            }
        }

        [Fact]
        public void TheCardsBackgroundColourShowsInTheDesigner()
        {
            AsCardSideControl front = NewDesign().Sides[Side.Front];
            WithDialog(dialog =>
            {
                Descendants(dialog).OfType<ColorDropdownControl>().Single().SelectedColor = Color.Cyan;
                dialog.DialogResult = DialogResult.OK;
            }, () => front.AddBackground());
            Assert.True(CountPixels(front, Color.Cyan) > 1000);
        }

        /// <summary>
        /// A colour picked in the rich text panel's colour box colours the selected text (the box's
        /// change reached nothing).
        /// </summary>
        [Fact]
        public void AColourPickedForRichTextColoursTheSelectedText()
        {
            using (var panel = new RTFTextPropertiesControl())
            {
                RichTextBox text = Descendants(panel).OfType<RichTextBox>().Single();
                text.Text = "Visitor";
                panel.HighlightAllText();
                Descendants(panel).OfType<ColorDropdownControl>().Single().SelectedColor = Color.Red;
                Assert.Equal(Color.Red.ToArgb(), text.SelectionColor.ToArgb());
            }
        }

        /// <summary>
        /// A template with a data field, opened and saved again twice, keeps one set of system fields
        /// (each open added another set at 100,100).
        /// </summary>
        [Fact]
        public void OpeningATemplateAddsNoSecondSetOfSystemFields()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            AsDesignControl design = Field<AsDesignControl>("asDesignControl1");
            string name = "DesignTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));
                for (int i = 0; i < 2; i++)
                {
                    Assert.True(TemplateManager.OpenTemplate(design, m_applet, name));
                    Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));
                }
                Assert.Single(front.AllObjectList.OfType<AsDesignObjectStringField>(), o => o.FieldName == "Print Count");
            }
            finally
            {
                string error;
                new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error)).RemoveCardRecordTable();
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
            }
        }

        [Fact]
        public void AnImportedSwiftIdTextIsStaticTextAndNoDataField()
        {
            // Mono's file dialog opens in the folder it last used, else the desktop, and refuses with a
            // message box where that folder is missing (a new machine has no desktop folder).
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            AsDesignControl design = NewDesign();
            string file = Path.Combine(Path.GetTempPath(), "swiftid-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<template><item type='top'><attributes><attribute_orientation>landscape</attribute_orientation></attributes></item><item type='text'><layout><layout_side>front</layout_side><layout_x>10</layout_x><layout_y>20</layout_y>" +
                "<layout_width>300</layout_width><layout_height>40</layout_height></layout><attributes><attribute_text>IM4 VISITOR</attribute_text></attributes></item></template>");
            try
            {
                // Mono's file dialog: the file name box and Open.
                WithDialog(dialog =>
                {
                    Descendants(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    Descendants(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                }, () => Field<BarItem>("ImportSwiftIdButton").PerformClick());
                var text = (TemplateObjectText)design.Sides[Side.Front].AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.LabelText == "IM4 VISITOR").TemplateObject;
                Assert.Equal("IM4 VISITOR", text.GetDrawString(CardMode.Design, out CardMode mode));
                Assert.DoesNotContain(text, design.DesignObjectDataFieldList.Cast<AsDesignObjectDrawn>().Select(o => o.TemplateObject));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ADesignedTemplateSavesOpensAndExportsToAnXtpThatImportsBack()
        {
            AsDesignControl design = NewDesign();
            string[] designed = Describe(design.Sides[Side.Front]);
            Assert.Equal(2, designed.Length);
            string name = "DesignTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));

            TemplateManager.NewTemplate(m_applet, design);
            Assert.Empty(design.Sides[Side.Front].AllObjectList);
            Assert.True(TemplateManager.OpenTemplate(design, m_applet, name));
            Assert.Equal(designed, Describe(design.Sides[Side.Front]));
            Assert.Equal(name, m_applet.ActiveTemplate);
            // The surface draws the opened objects: the rectangle's red fill shows.
            using (Bitmap surface = new Bitmap(800, 600))
            {
                using (Graphics g = Graphics.FromImage(surface))
                    design.Sides[Side.Front].DrawToGraphics(g);
                Assert.Equal(Color.Red.ToArgb(), surface.GetPixel(120, 100).ToArgb());
            }

            string file = Path.Combine(Path.GetTempPath(), name + "x.xtp");
            try
            {
                Assert.True(TemplateManager.ExportTemplate(design, file));
                TemplateManager.NewTemplate(m_applet, design);
                Assert.True(TemplateManager.ImportTemplate(design, m_applet, file));
                Assert.Equal(designed, Describe(design.Sides[Side.Front]));
                Assert.Equal(name + "x", design.ActiveTemplateName);
            }
            finally
            {
                File.Delete(file);
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
            }
        }

        [Fact]
        public void UndoRevertsACutRedoReappliesItAndPasteDuplicatesTheCutObject()
        {
            AsDesignControl design = NewDesign();
            AsCardSideControl front = design.Sides[Side.Front];
            BarItem undo = Field<BarItem>("undoButton");
            BarItem redo = Field<BarItem>("redoButton");
            Assert.False(undo.Enabled);

            front.SelectObject(front.AllObjectList.OfType<AsDesignObjectRectangle>().Single());
            Field<BarItem>("cutButtonItem").PerformClick();
            Assert.Empty(front.AllObjectList.OfType<AsDesignObjectRectangle>());
            Assert.True(undo.Enabled);

            undo.PerformClick();
            Assert.Single(front.AllObjectList.OfType<AsDesignObjectRectangle>());
            Assert.True(redo.Enabled);
            redo.PerformClick();
            Assert.Empty(front.AllObjectList.OfType<AsDesignObjectRectangle>());

            // The cut rectangle is still on the clipboard: each paste adds a copy at the corner.
            Field<BarItem>("pasteButtonItem").PerformClick();
            Field<BarItem>("pasteButtonItem").PerformClick();
            AsDesignObjectRectangle[] pasted = front.AllObjectList.OfType<AsDesignObjectRectangle>().ToArray();
            Assert.Equal(2, pasted.Length);
            Assert.NotSame(pasted[0].TemplateObjectVisual, pasted[1].TemplateObjectVisual);
            Assert.Equal(new Size(400, 300), pasted[0].Coordinates.Size);
            System.Windows.Forms.Clipboard.Clear();
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Runs an action of the applet, handing each modal window it opens to answer (checked on
        /// a timer); a window still open after answer is closed.
        /// </summary>
        private static void WhileAnswering(Action action, Action<Form> answer)
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    answer(box);
                    if (box.Visible && box.DialogResult == DialogResult.None) box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// The iDirector entry of the technology menu lists the registry's volume types; a chip
        /// whose device driver is registered (MiFare) gets the application picked in the wizard,
        /// one without (iCLASS) shows the driver's error and is not added.
        /// </summary>
        [Fact]
        public void AnIDirectorChipWithARegisteredDriverGetsItsApplicationAndOneWithoutShowsTheDriversError()
        {
            AsDesignControl design = NewDesign();
            WithIDirectorVolumes(design, volumes =>
            {
                Assert.Equal(Field<PopupMenu>("iDirectorPopupMenu").ItemLinks.Cast<BarItemLink>().Select(l => l.Item.Caption), volumes.Select(v => v.Text));

                var shown = new System.Collections.Generic.List<string>();
                WhileAnswering(() => volumes.Single(v => v.Text == "iCLASS").PerformClick(), box => shown.Add(BoxText(box)));
                Assert.Equal(new[] { "No iDirector device driver is registered for iCLASS." }, shown);
                Assert.Empty(design.TechList);

                WhileAnswering(() => volumes.Single(v => v.Text == "MiFare").PerformClick(), box => box.AcceptButton.PerformClick());
                Assert.Equal(new[] { "Custom" }, design.TechList.Single().GetActiveApplicationInfoObjects().Select(a => a.Name));
                Assert.Equal(CardPropertiesTabType.DataFieldTab, design.ActiveSettingsTab);
            });
        }

        /// <summary>
        /// A template with the command-line technology and a MiFare chip opens with both (every second
        /// technology was stepped over on reading).
        /// </summary>
        [Fact]
        public void ATemplateWithTwoTechnologiesOpensWithBoth()
        {
            AsDesignControl design = NewDesign();
            design.TechList.Add(new AsDesignObjectCmdLineTechnology(new TemplateCommandLineTechnology(), design.TechTree));
            design.TechList.Add(new AsDesignObjectTechnology(null, "MiFare", design.TechTree));
            string name = "TechTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));
            try
            {
                TemplateManager.NewTemplate(m_applet, design);
                Assert.True(TemplateManager.OpenTemplate(design, m_applet, name));
                Assert.Equal(new[] { "TemplateCommandLineTechnology", "TemplateIDirectorTechnology" }, design.TechnologyObjects.Select(t => t.GetType().Name));
            }
            finally
            {
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
                TemplateManager.NewTemplate(m_applet, design);
            }
        }

        /// <summary>
        /// Chip properties of a MiFare chip's Custom application offer Add Field; each field added
        /// there (a Text "Read and write", then a Number "Read only") gets its own data field, writable
        /// or read-only as chosen, and the chip lists both with their links and access once the template
        /// is saved and opened again (the row was missing, the add was refused and made no data field,
        /// and the template read back had no fields; the second field took the first's id, so the first
        /// was listed twice, linked to Badge_0, and one was left on reopening; every field read "(Read)"
        /// with a read-only data field, as the Custom driver's fields answer no plain Read or Write).
        /// </summary>
        [Fact]
        public void FieldsAddedInChipPropertiesGetTheirDataFieldsAndStayAfterReopening()
        {
            AsDesignControl design = NewDesign();
            string name = "ChipTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string[] added = null, reopened = null, dataTypes = null;
            WithIDirectorVolumes(design, volumes =>
            {
                WhileAnswering(() => volumes.Single(v => v.Text == "MiFare").PerformClick(), box =>
                {
                    if (box is TechnologyPropertiesDialog)
                    {
                        var tree = ChipFields(box);
                        AddChipField(tree, "Badge", wizard =>
                        {
                            var dataType = WizardList(wizard, "m_dataType");
                            dataTypes = dataType.Items.Cast<object>().Select(dataType.GetItemText).ToArray();
                        });
                        AddChipField(tree, "Serial", wizard => { WizardList(wizard, "m_dataType").SelectedIndex = 1; WizardList(wizard, "m_access").SelectedIndex = 1; });
                        added = tree.AllNodes().Select(n => (string)n.GetValue("FIELDS")).ToArray();
                    }
                    box.AcceptButton.PerformClick();
                });
                Assert.NotNull(design.TemplateDataFieldList.FindByName("Badge"));
                Assert.Equal(ELBETO.AsureID.Template.DataField.DataFieldType.Number64, design.TemplateDataFieldList.FindByName("Serial")?.FieldType);
                Assert.False(design.TemplateDataFieldList.FindByName("Badge").InternalDataField.IsReadOnlyField);
                Assert.True(design.TemplateDataFieldList.FindByName("Serial").InternalDataField.IsReadOnlyField);
                Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));
                try
                {
                    TemplateManager.NewTemplate(m_applet, design);
                    Assert.True(TemplateManager.OpenTemplate(design, m_applet, name));
                    WhileAnswering(() => ((AsDesignObjectTechnology)design.TechList.Single()).ShowProperties(design.DataSourceManager, false),
                        box => reopened = ChipFields(box).AllNodes().Select(n => (string)n.GetValue("FIELDS")).ToArray());
                }
                finally
                {
                    string error;
                    new ELBETO.AsureID.CardData.CardDatabase(CardTemplate.Open(name, false, out error)).RemoveCardRecordTable();
                    ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
                }
            });
            Assert.Equal(new[] { "Badge (Read/Write)", "<<Badge>>", "Serial (Read)", "<<Serial>>", "Add Field" }, added);
            Assert.Equal(added, reopened);
            Assert.Equal(new[] { "Text", "Number", "Date", "Photo", "Signature" }, dataTypes);
        }

        /// <summary>Chip properties ▸ Add Field: the field wizard gets the name, then fill, then OK.</summary>
        private static void AddChipField(DevExpress.XtraTreeList.TreeList tree, string name, Action<Form> fill)
        {
            tree.Selection.Set(tree.AllNodes().Single(n => "Add Field".Equals(n.Tag)));
            WithDialog(wizard =>
            {
                ((Control)wizard.GetType().GetField("m_fieldName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard)).Text = name;
                fill(wizard);
                wizard.AcceptButton.PerformClick();
            }, () => typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { EventArgs.Empty }));
        }

        private static ComboBox WizardList(Form wizard, string name) =>
            (ComboBox)wizard.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);

        /// <summary>The fields tree of the (only) application page of a Chip properties dialog.</summary>
        private static DevExpress.XtraTreeList.TreeList ChipFields(Form box) =>
            (DevExpress.XtraTreeList.TreeList)typeof(iDirectorAppControl).GetField("treeList1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AllControls(box).OfType<iDirectorAppControl>().Single());

        /// <summary>
        /// Runs the test on the iDirector volume entries of the technology menu, as a selected applet shows
        /// them at the trial level; then the menu is closed and the design is a new template again.
        /// </summary>
        private void WithIDirectorVolumes(AsDesignControl design, Action<ToolStripMenuItem[]> test)
        {
            design.ShowIDirectorProperties = false; // as a selected applet does at the trial level
            PopupMenu technology = Field<PopupMenu>("technologyPopupMenu");
            technology.ShowPopup(Point.Empty);
            try
            {
                var menu = (ContextMenuStrip)typeof(PopupMenu).GetField("m_strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(technology);
                ToolStripMenuItem iDirector = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.StartsWith("iDirector"));
                test(iDirector.DropDownItems.OfType<ToolStripMenuItem>().ToArray());
            }
            finally
            {
                technology.HidePopup();
                design.ShowIDirectorProperties = true;
                TemplateManager.NewTemplate(m_applet, design);
            }
        }

        /// <summary>The text of a message box (Mono's), else the form's type name.</summary>
        private static string BoxText(Form box) => box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.GetType().Name;

        /// <summary>
        /// File > Print of a template with a chip at the trial level shows the refusal and the
        /// applet stays (the refusal went up to the program, which ended).
        /// </summary>
        [Fact]
        public void PrintingAChipTemplateAtTheTrialLevelShowsTheRefusal()
        {
            AsDesignControl design = NewDesign();
            ELBETO.AsureID.AppData.DA.Database.Open();
            PrintQueue.EnsureReady();
            WithIDirectorVolumes(design, volumes =>
            {
                WhileAnswering(() => volumes.Single(v => v.Text == "MiFare").PerformClick(), box => box.AcceptButton.PerformClick());
                Field<PopupMenu>("technologyPopupMenu").HidePopup();
                var shown = new System.Collections.Generic.List<string>();
                WhileAnswering(() => Field<BarItem>("PrintTemplateButton").PerformClick(), box =>
                {
                    if (box is ELBETO.AsureID.Printing.Dialogs.CardPrintingForm)
                        box.DialogResult = DialogResult.OK;
                    else
                        shown.Add(BoxText(box));
                });
                Assert.Equal(new[] { new ELBETO.AsureID.Printing.SmartCardNotSupportedException().Message }, shown);
            });
        }

        /// <summary>
        /// View > Smart chip on a landscape card names its sides and locations, offers Top and
        /// Bottom, and puts the chip where they are picked (the items read "Item n", all locations
        /// were disabled and Back put the chip on the front).
        /// </summary>
        [Fact]
        public void TheSmartChipDialogPutsTheChipOnThePickedSideAndLocation()
        {
            AsDesignControl design = NewDesign();
            BarButtonItem chip = Field<BarButtonItem>("chipButtonItem");
            string[] captions = null;
            bool[] enabled = null;
            try
            {
                WhileAnswering(() => chip.PerformClick(), box =>
                {
                    var groups = AllControls(box).OfType<DevExpress.XtraEditors.RadioGroup>().OrderBy(g => g.Name).ToArray(); // side, location
                    captions = groups.SelectMany(g => g.Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().Select(i => i.Description)).ToArray();
                    enabled = groups[1].Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().Select(i => i.Enabled).ToArray();
                    groups[0].SelectedIndex = 1;
                    groups[1].SelectedIndex = 3;
                    box.AcceptButton.PerformClick();
                });
                Assert.Equal(new[] { "Front", "Back", "Left", "Right", "Top", "Bottom" }, captions);
                Assert.Equal(new[] { false, false, true, true }, enabled);
                Assert.True(design.Sides[Side.Back].DrawChip);
                Assert.False(design.Sides[Side.Front].DrawChip);
                Assert.Equal(SmartCardChipControl.ChipLoaction.Bottom, design.Sides[Side.Back].SmartCardChipLocation);
                Assert.True(CountPixels(design.Sides[Side.Back], Color.FromArgb(212, 175, 55)) > 50, "no chip drawn");
            }
            finally
            {
                chip.PerformClick();
                design.Sides[Side.Back].DrawChip = false;
            }
        }

        [Fact]
        public void ATemplatePickedInTheOpenTemplateWindowOpens()
        {
            AsDesignControl design = NewDesign();
            string name = "OpenTest" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(TemplateManager.SaveTemplateAs(name, design, SaveType.Save));
            try
            {
                TemplateManager.NewTemplate(m_applet, design);
                bool opened = false;
                WhileAnswering(() => opened = TemplateManager.PromptUserToOpenTemplate(design, m_applet), box =>
                {
                    if (!(box is ManageTemplatesDialog)) return;
                    var list = (DevExpress.XtraEditors.ImageListBoxControl)typeof(ManageTemplatesDialog).GetField("templateItemListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    list.SelectedIndex = Enumerable.Range(0, list.ItemCount).Single(i => list.GetItemText(i) == name);
                    box.DialogResult = DialogResult.OK;
                });
                Assert.True(opened);
                Assert.Equal(name, design.ActiveTemplateName);
                Assert.Equal(2, design.Sides[Side.Front].AllObjectList.Cast<AsDesignObjectDrawn>().Count(o => o.Visibility == FieldVisibility.Visible));
            }
            finally
            {
                ELBETO.AsureID.AppData.DA.Template.Delete(ELBETO.AsureID.AppData.DA.Template.GetByName(name).TemplateID);
            }
        }

        /// <summary>
        /// File > Open template reads as an open window: titled Open template, its button Open (it
        /// read Manage Templates and Close, the rename and delete window's words).
        /// </summary>
        [Fact]
        public void TheOpenTemplateWindowIsTitledOpenTemplateAndItsButtonReadsOpen()
        {
            TemplateManager.NewTemplate(m_applet, Field<AsDesignControl>("asDesignControl1"));
            string words = null;
            WhileAnswering(() => Field<BarItem>("openTemplateButtonItem").PerformClick(), box =>
            {
                if (box is ManageTemplatesDialog) words = box.Text + "|" + ((Control)box.AcceptButton).Text;
            });
            Assert.Equal("Open template|Open", words);
        }

        [Fact]
        public void AddingTheICLASSSETechnologyAddsTheApplicationsOfAPickedWorkOrderWithTheirDataFields()
        {
            AsDesignControl design = NewDesign();
            string dir = Path.Combine(Path.GetTempPath(), "ise-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "PluginConfig.xml"), Path.Combine(dir, "PluginConfig.xml"));
            ELBETO.UniversalProgrammer.Base.PluginManager.RootProgramDataDir = dir;
            ELBETO.UniversalProgrammer.Base.PluginManager.Instance.ReloadPlugins();
            var workOrder = new ELBETO.UniversalProgrammer.Base.WorkOrder { Name = "Ise" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            var instruction = ELBETO.UniversalProgrammer.Base.PluginManager.Instance.PluginList[1].CreateWorkOrderInstruction();
            instruction.InstructionID = workOrder.GenerateNextInstructionID();
            instruction.InstructionType = ELBETO.UniversalProgrammer.Base.WorkInstructionType.Encode;
            instruction.DataType = ELBETO.UniversalProgrammer.Base.DataType.Corporate;
            instruction.FormatInfo = new ELBETO.PACSFormat.Format("H10301", new System.Collections.Generic.List<ELBETO.PACSFormat.FormatParameter>
            {
                new ELBETO.PACSFormat.FormatParameter("F", "Facility Code", ELBETO.PACSFormat.FormatParamType.Static, 12, 0, 255, 1, new System.Collections.Generic.List<ELBETO.PACSFormat.AutoNumberSequence>(), false, false),
                new ELBETO.PACSFormat.FormatParameter("C", "Card Number", ELBETO.PACSFormat.FormatParamType.AutoNumber, 1, 1, 65535, 1, new System.Collections.Generic.List<ELBETO.PACSFormat.AutoNumberSequence>(), true, true)
            });
            workOrder.WorkInstructions.Add(instruction);
            var xml = new System.Text.StringBuilder();
            using (var writer = new StringWriter(xml))
                new System.Xml.Serialization.XmlSerializer(typeof(ELBETO.UniversalProgrammer.Base.WorkOrder)).Serialize(writer, workOrder);
            int id;
            ELBETO.AsureID.AppData.DA.Database.Open();
            Assert.True(design.IClassSeDataManager.WorkOrderManager.SaveWorkOrder(workOrder.Name, xml.ToString(), out id));
            PopupMenu technology = Field<PopupMenu>("technologyPopupMenu");
            technology.ShowPopup(Point.Empty);
            try
            {
                var menu = (ContextMenuStrip)typeof(PopupMenu).GetField("m_strip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(technology);
                ToolStripMenuItem ise = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text.Contains("SE"));
                string shown = null, title = null;
                WhileAnswering(() => ise.PerformClick(), box =>
                {
                    shown = box.GetType().Name;
                    title = box.Text;
                    if (!(box is ELBETO.UniversalProgrammer.WorkOrderControl.OpenWorkOrderDialog)) return;
                    var list = (DevExpress.XtraEditors.ImageListBoxControl)typeof(ELBETO.UniversalProgrammer.WorkOrderControl.OpenWorkOrderDialog).GetField("templateItemListBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                    list.SelectedIndex = Enumerable.Range(0, list.ItemCount).Single(i => list.GetItemText(i) == workOrder.Name);
                    box.DialogResult = DialogResult.OK;
                });
                Assert.Equal("OpenWorkOrderDialog", shown);
                Assert.Equal("Open work order", title);
                AsDesignObjectIseTechnology added = design.TechList.OfType<AsDesignObjectIseTechnology>().Single();
                Assert.Equal(id, added.WorkOrderId);
                Assert.Equal(new[] { "Facility_Code", "Card_Number", "CSN" }, added.GetApplicationFieldInfoObjects(added.GetActiveApplicationInfoObjects().Single().ID).Select(f => added.TechObject.GetDataFieldName(added.GetActiveApplicationInfoObjects()[0].ID, f.ID)));
            }
            finally
            {
                technology.HidePopup();
                ELBETO.AsureID.AppData.DA.iClassSeWorkOrders.Delete(id);
                try { Directory.Delete(dir, true); } catch (IOException) { }
                TemplateManager.NewTemplate(m_applet, design);
            }
        }

        [Fact]
        public void TheMagneticStripePropertiesDialogShowsItsPage()
        {
            NewDesign();
            XtraTabPage page = null;
            bool visible = false;
            WhileAnswering(() => Field<BarItem>("magstripeButtonItem").PerformClick(), box =>
            {
                XtraTabControl tabs = Descendants(box).OfType<XtraTabControl>().First();
                page = tabs.SelectedTabPage;
                visible = page != null && page.Visible;
            });
            Assert.NotNull(page);
            Assert.True(visible);
        }

        /// <summary>
        /// An ISO stripe with a text data field on track 1 is accepted at design time, when the
        /// field has no value yet.
        /// </summary>
        [Fact]
        public void AnISOStripeWithATextDataFieldOnTrack1IsAccepted()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            string field = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible).FieldName;
            string refused = null;
            bool chosen = false;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        FieldChooserControl track1 = Descendants(box).OfType<FieldChooserControl>().FirstOrDefault(c => c.Name == "track1FieldChooserControl");
                        if (track1 == null)
                        {
                            refused = box.Text;
                            box.Close();
                        }
                        else if (!chosen)
                        {
                            chosen = true;
                            track1.SelectedFields = new System.Collections.Generic.List<string> { field };
                            // Posted: a refusal's message box opens as the dialog closes, and this
                            // timer does not tick while its handler runs.
                            box.BeginInvoke((Action)(() => box.DialogResult = DialogResult.OK));
                        }
                        else if (refused != null)
                            box.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                Field<BarItem>("magstripeButtonItem").PerformClick();
            }
            Assert.Null(refused);
            Assert.Equal(new[] { field }, Field<AsDesignControl>("asDesignControl1").MagstripeDesignObject.Track1DataFieldNames);
        }

        [Fact]
        public void TheDataFieldDialogShowsItsTypeCaptionsItsLabelsAndItsButtonsBelowTheData()
        {
            RadioButton[] types = null;
            string[] labels = null;
            bool buttonsBelow = false;
            PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                AssertLaidOut(dialog);
                types = Descendants(dialog).OfType<RadioButton>().ToArray();
                labels = Descendants(dialog).OfType<DevExpress.XtraEditors.LabelControl>().Select(l => l.Text).ToArray();
                Control data = Descendants(dialog).Single(c => c.Name == "dataGroupControl");
                buttonsBelow = ((Control)dialog.CancelButton).Top > data.Bottom && ((Control)dialog.AcceptButton).Top > data.Bottom;
                dialog.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(new[] { "Text", "List", "Date", "Yes/No", "Number" }, types.Select(t => t.Text));
            Assert.All(types, t => Assert.True(t.Height >= t.Font.Height, t.Text + " " + t.Size));
            Assert.DoesNotContain("", labels);
            Assert.True(buttonsBelow);
        }

        [Fact]
        public void TheCardPreviewsToolbarButtonsShowTheirIcons()
        {
            NewDesign();
            m_applet.AppletParentForm.Globals["CurrentUser"] = new ELBETO.AsureID.AppData.User();
            int[] images = null;
            int icons = 0;
            WhileAnswering(() => Field<BarItem>("PreviewTemplateButtonItem").PerformClick(), box =>
            {
                ToolBar bar = Descendants(box).OfType<ToolBar>().Single();
                images = bar.Buttons.Cast<ToolBarButton>().Select(b => b.ImageIndex).ToArray();
                icons = bar.ImageList.Images.Count;
                box.Close();
            });
            Assert.Equal(new[] { 0, 1, 2, 3 }, images);
            Assert.Equal(4, icons);
        }

        /// <summary>
        /// The New template dialog names each card size as it reads (Mono's Enum.ToString may give
        /// an alias: ISO for CR80).
        /// </summary>
        [Fact]
        public void TheNewTemplateDialogNamesTheCardSizesAsTheyRead()
        {
            TemplateManager.NewTemplate(m_applet, Field<AsDesignControl>("asDesignControl1"));
            string[] sizes = null;
            WhileAnswering(() => Field<BarItem>("newTemplateButtonItem").PerformClick(), box =>
            {
                CreateNewTemplateControl create = Descendants(box).OfType<CreateNewTemplateControl>().FirstOrDefault();
                if (create == null)
                    return;
                var combo = (ComboBox)typeof(CreateNewTemplateControl).GetField("m_cardSize", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(create);
                sizes = combo.Items.Cast<object>().Select(i => combo.GetItemText(i)).ToArray();
                box.DialogResult = DialogResult.Cancel;
            });
            Assert.Equal(new[] { "CR79", "CR80", "CR100", "Custom" }, sizes);
        }

        /// <summary>
        /// The tab, group, label and list captions a dialog shows: none empty, none a placeholder
        /// made from a control's name ("Dataxtra tab", "Item 0").
        /// </summary>
        private static string[] PlaceholderCaptions(Form dialog)
        {
            var captions = Descendants(dialog).Where(c => (c is XtraTabPage || c is DevExpress.XtraEditors.GroupControl || c is DevExpress.XtraEditors.LabelControl)).Select(c => c.Name + ": " + c.Text)
                .Concat(Descendants(dialog).OfType<DevExpress.XtraEditors.ComboBoxEdit>().SelectMany(c => c.Properties.Items.Cast<object>().Select(i => c.Name + ": " + i)));
            return captions.Where(c => c.EndsWith(": ") || c.EndsWith(" tab") || System.Text.RegularExpressions.Regex.IsMatch(c, ": Item [0-9]+$")).ToArray();
        }

        [Fact]
        public void TheBarcodeMagneticStripeBackgroundAndImportDialogsShowTheirOwnCaptions()
        {
            string[] barcode = null, magstripe = null;
            int captionOffset = -1;
            PlaceWithTool("insertBarcodeButton", dialog =>
            {
                barcode = PlaceholderCaptions(dialog);
                dialog.DialogResult = DialogResult.Cancel;
            });
            WithDialog(dialog =>
            {
                magstripe = PlaceholderCaptions(dialog);
                dialog.DialogResult = DialogResult.Cancel;
            }, () => Field<BarItem>("magstripeButtonItem").PerformClick());
            AsCardSideControl front = Field<AsDesignControl>("asDesignControl1").Sides[Side.Front];
            WithDialog(dialog =>
            {
                Label caption = Descendants(dialog).OfType<Label>().Single(l => l.Text == "Preview only");
                CheckBox box = Descendants(dialog).OfType<CheckBox>().Single(c => c.Parent == caption.Parent && c.Text == "");
                captionOffset = Math.Abs(caption.Top - box.Top);
                dialog.DialogResult = DialogResult.Cancel;
            }, () => front.AddBackground());
            string import = null;
            WhileAnswering(() => Field<BarItem>("importTemplateFromFileButton").PerformClick(), box => import = box.Text);
            Assert.Empty(barcode);
            Assert.Empty(magstripe);
            Assert.InRange(captionOffset, 0, 8);
            Assert.Equal("Import Template", import);
        }

        [Fact]
        public void TheDataFieldsPanelListsAPlacedDataFieldUnderPrintable()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            string field = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible).FieldName;
            DataFieldTree panel = Descendants(Field<AsDesignControl>("asDesignControl1")).OfType<DataFieldTree>().Single();
            var tree = (DevExpress.XtraTreeList.TreeList)typeof(DataFieldTree).GetField("dataFieldTreeList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(panel);
            var roots = tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().ToArray();
            Assert.Equal(new[] { "Non-printable", "Printable" }, roots.Select(n => n.GetDisplayText("Field Name")));
            Assert.Contains(field, roots[1].Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n.GetDisplayText("Field Name")));
            // The tree and its scroll bar lie inside the panel (a fixed 416x160 ran past its 198 px).
            Assert.True(panel.ClientRectangle.Contains(tree.Bounds), tree.Bounds + " outside " + panel.ClientRectangle);
            // The applet's designer sets no settings page (None): the window still shows this panel's page.
            AsDesignControl design = Field<AsDesignControl>("asDesignControl1");
            design.ActiveSettingsTab = CardPropertiesTabType.DataFieldTab;
            design.ActiveSettingsTab = CardPropertiesTabType.None;
            Assert.Equal(CardPropertiesTabType.DataFieldTab, design.ActiveSettingsTab);
        }

        /// <summary>
        /// A barcode on a data field is drawn in the designer as its whole symbol: a row through it
        /// changes between dark and light at every bar (one small block was drawn, then a third of
        /// the symbol).
        /// </summary>
        [Fact]
        public void ABarcodeOnADataFieldIsDrawnAsBarsInTheDesigner()
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            string field = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible).FieldName;
            Field<BarItem>("insertBarcodeButton").PerformClick();
            try
            {
                WithDialog(dialog =>
                {
                    Descendants(dialog).OfType<FieldChooserControl>().Single().SelectedFields = new System.Collections.Generic.List<string> { field };
                    dialog.DialogResult = DialogResult.OK;
                }, () => front.HandleAddObject(front.TypeAdding));
            }
            finally
            {
                Field<BarItem>("selectToolButtonItem").PerformClick();
            }
            foreach (AsDesignObjectDrawn other in front.AllObjectList.OfType<AsDesignObjectDrawn>().Where(o => !(o is AsDesignObjectBarcode)).ToList())
                front.RemoveObject(other);
            int edges;
            using (Bitmap surface = new Bitmap(1400, 1000))
            {
                using (Graphics g = Graphics.FromImage(surface))
                    front.DrawToGraphics(g);
                edges = MostEdgesInARow(surface);
            }
            Assert.InRange(edges, 40, int.MaxValue);
        }

        /// <summary>
        /// A QR Code or PDF417 on a data field is drawn in the designer as its whole symbol, which
        /// reads back its test data (the field stayed empty: its image had no resolution).
        /// </summary>
        [Theory]
        [InlineData(BarcodeHelper.BarcodeType.QR_Code)]
        [InlineData(BarcodeHelper.BarcodeType.PDF417)]
        public void ATwoDimensionalBarcodeOnADataFieldIsDrawnWholeInTheDesigner(BarcodeHelper.BarcodeType type)
        {
            AsCardSideControl front = PlaceWithTool("dataFieldButtonItem", dialog => dialog.DialogResult = DialogResult.OK);
            string field = front.AllObjectList.OfType<AsDesignObjectStringField>().Single(o => o.FieldType == DataFieldType.Text && o.Visibility == FieldVisibility.Visible).FieldName;
            PlaceWithTool("insertBarcodeButton", dialog =>
            {
                Descendants(dialog).OfType<FieldChooserControl>().Single().SelectedFields = new System.Collections.Generic.List<string> { field };
                dialog.DialogResult = DialogResult.OK;
            }, front);
            AsDesignObjectBarcode barcode = front.AllObjectList.OfType<AsDesignObjectBarcode>().Single();
            barcode.BCType = type;
            barcode.Coordinates = new Rectangle(150, 200, 800, 400);
            foreach (AsDesignObjectDrawn other in front.AllObjectList.OfType<AsDesignObjectDrawn>().Where(o => o != barcode).ToList())
                front.RemoveObject(other);
            using (Bitmap surface = new Bitmap(1400, 1000))
            {
                using (Graphics g = Graphics.FromImage(surface))
                    front.DrawToGraphics(g);
                Assert.Equal(barcode.TestString, new ZXing.BarcodeReader().Decode(surface)?.Text);
            }
        }

        /// <summary>
        /// The Settings panel comes back at its saved width when an applet is made and selected in
        /// a main window, and the saved value keeps that width (the layouts before the selection
        /// saved the designer's 200 over it).
        /// </summary>
        [Fact]
        public void TheSettingsPanelComesBackAtItsSavedWidth()
        {
            ELBETO.AsureID.AppData.DA.Database.Open();
            string saved = ELBETO.AsureID.AppData.DA.Config.GetStringValue("CardDesignDockPanelProp");
            try
            {
                ELBETO.AsureID.AppData.DA.Config.Update("CardDesignDockPanelProp", "Size : {Width=300, Height=500} |");
                using (var host = new Host())
                using (var applet = new CardDesignApplet { AppletParentForm = host })
                {
                    try
                    {
                        applet.Show();
                        host.Globals["ActiveTemplate"] = string.Empty;
                        host.SelectApplet(applet);
                        AsDesignControl design = ImportTests.Field<AsDesignControl>(applet, "asDesignControl1");
                        Assert.Equal(300, ImportTests.Field<DevExpress.XtraBars.Docking.DockPanel>(design, "dockPanel1").Width);
                        Assert.Contains("Width=300", ELBETO.AsureID.AppData.DA.Config.GetStringValue("CardDesignDockPanelProp"));
                    }
                    finally
                    {
                        // The applet subscribed to the static TemplateAccessed; the next test's saves would reach it disposed.
                        TemplateManager.TemplateAccessed -= (EventHandler<TemplateAccessedEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<TemplateAccessedEventArgs>), applet, "TemplateManager_FileAccessed");
                    }
                }
            }
            finally
            {
                ELBETO.AsureID.AppData.DA.Config.Update("CardDesignDockPanelProp", saved);
            }
        }

        /// <summary>The most changes between dark and light along one row of a picture (a row through barcode bars changes at each bar).</summary>
        internal static int MostEdgesInARow(Bitmap picture)
        {
            int edges = 0;
            for (int y = 0; y < picture.Height; y += 2)
            {
                int row = 0;
                for (int x = 1; x < picture.Width; x++)
                    if ((picture.GetPixel(x, y).GetBrightness() < 0.5f) != (picture.GetPixel(x - 1, y).GetBrightness() < 0.5f))
                        row++;
                edges = Math.Max(edges, row);
            }
            return edges;
        }

        private static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
        }

        /// <summary>
        /// The text formatting's font box shows a font name whole, its underscore and the tails of
        /// g, p, q, y too (a plain combo box cut them: "gpq_y" read "apa v").
        /// </summary>
        [Fact]
        public void TheFontBoxShowsTheWholeName()
        {
            PlaceWithTool("dataFieldButtonItem", dialog =>
            {
                AllControls(dialog).OfType<TextFormattingControl>().Single().FontName = "gpq_y";
                ComboBox box = AllControls(dialog).OfType<ComboBox>().Single(c => c.Text == "gpq_y");
                // Mono's combo box keeps its text box out of its Controls
                TextBox line = (TextBox)typeof(ComboBox).GetField("textbox_ctrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                // the rows with ink of the name as the box shows it, and as drawn whole
                Func<Bitmap, int[]> ink = shown => Enumerable.Range(0, shown.Height).Where(y => Enumerable.Range(0, shown.Width).Any(x => shown.GetPixel(x, y).GetBrightness() < 0.5f)).ToArray();
                box.Refresh();
                Application.DoEvents();
                Rectangle name = box.RectangleToScreen(Rectangle.FromLTRB(line.Left, 2, line.Right, box.ClientSize.Height - 2));
                using (var shown = new Bitmap(name.Width, name.Height))
                using (var whole = new Bitmap(name.Width, 40))
                {
                    using (Graphics g = Graphics.FromImage(shown))
                        g.CopyFromScreen(name.Location, Point.Empty, name.Size);
                    using (Graphics g = Graphics.FromImage(whole))
                    {
                        g.Clear(Color.White);
                        g.DrawString("gpq_y", box.Font, Brushes.Black, 0, 0, StringFormat.GenericTypographic);
                    }
                    int[] rows = ink(shown), wholeRows = ink(whole);
                    Assert.True(rows.Length >= wholeRows.Length, "name shown in rows " + string.Join(",", rows) + ", drawn whole in " + string.Join(",", wholeRows));
                }
                dialog.DialogResult = DialogResult.Cancel;
            });
        }

        /// <summary>
        /// Photo Properties opens with the default name selected in its name box, highlighted down
        /// to the foot of its underscore (its plain text box showed "Photo_1" as "Photo 1").
        /// </summary>
        [Fact]
        public void PhotoPropertiesHighlightsTheWholeDefaultName()
        {
            PlaceWithTool("insertPhotoFieldButton", dialog =>
            {
                TextBox box = AllControls(dialog).OfType<TextBox>().Single(t => t.Text.StartsWith("Photo_"));
                Assert.Equal(box.Text, box.SelectedText);
                AssertTheWholeNameIsHighlighted(box);
                dialog.DialogResult = DialogResult.Cancel;
            });
        }
    }
}
