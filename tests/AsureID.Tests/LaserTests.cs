using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common.Controls.Laser;
using ELBETO.AsureID.Core.Common.Leonardo;
using ELBETO.AsureID.Core.Enums;
using ELBETO.AsureID.Laser;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// The laser engraver (003) through LaserManager and its TCP line client, against a loopback
    /// peer that plays the engraver: it records each command line and answers with scripted lines.
    /// </summary>
    public class LaserTests
    {
        private sealed class FakeEngraver : IDisposable
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Thread _thread;
            public readonly List<string> Received = new List<string>();

            public FakeEngraver(Func<string, string[]> reply, string greeting = null)
            {
                _listener.Start();
                _thread = new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            using (TcpClient client = _listener.AcceptTcpClient())
                            using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                            using (StreamWriter writer = new StreamWriter(client.GetStream(), Encoding.UTF8) { NewLine = "\r\n", AutoFlush = true })
                            {
                                if (greeting != null) writer.WriteLine(greeting);
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    lock (Received) Received.Add(line);
                                    foreach (string answer in reply(line)) writer.WriteLine(answer);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true };
                _thread.Start();
            }

            public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

            public void Dispose() { _listener.Stop(); }
        }

        [Fact]
        public void GetPenSendsTheCommandAndReadsThePenFromTheExecutedReply()
        {
            using (FakeEngraver engraver = new FakeEngraver(cmd => new[]
            {
                "<command name=\"getpen\" valid=\"true\"/>",
                "<command name=\"getpen\" executed=\"true\" number=\"3\" power=\"80\" speed=\"500\" frequency=\"40\"/>"
            }))
            {
                LaserPen pen = new LaserManager("127.0.0.1", engraver.Port).GetPen(3);

                Assert.Equal("<command name=\"getpen\" PenNumber=\"3\"/>", engraver.Received[0]);
                Assert.NotNull(pen);
                Assert.Equal(3, pen.Number);
                Assert.Equal(80, pen.Power);
                Assert.Equal(500, pen.Speed);
                Assert.Equal(40, pen.Frequency);
                Assert.Equal("LaserPen_3", pen.Name);
            }
        }

        [Fact]
        public void StatusComesFromTheMachineStatusReplyAndIsUnknownWithoutAnEngraver()
        {
            using (FakeEngraver engraver = new FakeEngraver(cmd => new[]
            {
                "<command name=\"machinestatus\" valid=\"true\" laserstatus=\"warming\" transportstatus=\"jam\"/>"
            }))
            {
                LaserManager manager = new LaserManager("127.0.0.1", engraver.Port);
                Assert.Equal(LaserDeviceStatus.Warming, manager.GetDeviceStatus());
                Assert.Equal(LaserTransportStatus.CardJam, manager.GetTransportStatus());
                Assert.Equal("<command name=\"machinestatus\"/>", engraver.Received[0]);
            }

            // Nothing listens on the port any more: the connection fails and the status is Unknown.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Assert.Equal(LaserDeviceStatus.Unknown, new LaserManager("127.0.0.1", closedPort).GetDeviceStatus());
        }

        /// <summary>
        /// A layout sent to an engraver that is not there is not reported as sent, so no card is
        /// engraved without its job.
        /// </summary>
        [Fact]
        public void SendingALayoutToAnEngraverThatIsNotThereFails()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            LaserManager manager = new LaserManager("127.0.0.1", closedPort);
            Assert.Equal(LaserEngraveResult.UnknownFailure, manager.SendLayoutToLaser(LaserEngraveMode.FrontOnly, null, LaserElementType.All, new List<LaserPen>(), false));
        }

        /// <summary>
        /// A two-sided card engraved front and back, each side with its vision profile, has its back
        /// auto-positioned with the back's pattern (it took the front's). The card is turned on a
        /// second engraver port, as the movement port.
        /// </summary>
        [Fact]
        public void TheBackOfATwoSidedCardIsAutoPositionedWithTheBacksPattern()
        {
            Func<string, string[]> reply = cmd =>
            {
                string name = cmd.Split('"')[1];
                if (name == "machinestatus")
                    return new[] { "<command name=\"machinestatus\" valid=\"true\" laserstatus=\"ready\" transportstatus=\"ready\"/>" };
                if (name == "autoposition")
                    return new[] { "<command name=\"autoposition\" valid=\"true\" XOffset=\"0\" YOffset=\"0\"/>" };
                return new[] { "<command name=\"" + name + "\" valid=\"true\"/>", "<command name=\"" + name + "\" executed=\"true\"/>" };
            };
            int movementPort = LaserManager.DEFAULT_LASER_MOVEMENT_PORT;
            using (FakeEngraver engraver = new FakeEngraver(reply))
            using (FakeEngraver movement = new FakeEngraver(reply))
            {
                LaserManager.DEFAULT_LASER_MOVEMENT_PORT = movement.Port;
                try
                {
                    LaserCard card = new LaserCard(LaserCardOrientation.Landscape);
                    card.Front.LaserObjectList.Add(new LaserText("Name"));
                    card.Front.VisionProfile = new LaserVisionProfile { Name = "FrontPattern" };
                    card.Back.LaserObjectList.Add(new LaserText("Number"));
                    card.Back.VisionProfile = new LaserVisionProfile { Name = "BackPattern" };

                    Assert.Equal(LaserEngraveResult.Success, new LaserManager("127.0.0.1", engraver.Port).EngraveCard(card, LaserEngraveMode.FrontAndBack));
                    lock (engraver.Received)
                        Assert.Equal(new[] { "FrontPattern", "BackPattern" }, engraver.Received.Where(c => c.Contains("\"autoposition\"")).Select(c => c.Split('"')[3]));
                }
                finally
                {
                    LaserManager.DEFAULT_LASER_MOVEMENT_PORT = movementPort;
                }
            }
        }

        /// <summary>
        /// A file the engraver's FTP server refuses to store (550 to STOR) is not reported as sent
        /// (SendFile returned true whatever the server answered).
        /// </summary>
        [Fact]
        public void AFileTheFtpServerRefusesToStoreIsNotReportedAsSent()
        {
            TcpListener data = new TcpListener(IPAddress.Loopback, 0);
            data.Start();
            int dataPort = ((IPEndPoint)data.LocalEndpoint).Port;
            try
            {
                using (FakeEngraver server = new FakeEngraver(cmd =>
                    cmd.StartsWith("USER") ? new[] { "331 Password required" } :
                    cmd.StartsWith("PASS") ? new[] { "230 Logged in" } :
                    cmd.StartsWith("PASV") ? new[] { "227 Entering Passive Mode (127,0,0,1," + (dataPort >> 8) + "," + (dataPort & 255) + ")" } :
                    cmd.StartsWith("STOR") ? new[] { "550 Permission denied" } : new[] { "200 OK" }, "220 Engraver FTP ready"))
                {
                    FtpFileManager ftp = new FtpFileManager("127.0.0.1", server.Port);
                    Assert.True(ftp.Connect("laser", "laser"));
                    Assert.False(ftp.SendFile(new MemoryStream(Encoding.ASCII.GetBytes("<layout/>")), false, "card.xml"));
                }
            }
            finally
            {
                data.Stop();
            }
        }

        [Fact]
        public void GetLogJoinsTheBase64LogSpreadOverSeveralReplyLines()
        {
            string log = Convert.ToBase64String(Encoding.ASCII.GetBytes("engraver started; pen 3 set"));
            using (FakeEngraver engraver = new FakeEngraver(cmd => new[]
            {
                "<command name=\"getlog\" valid=\"true\" log=\"" + log.Substring(0, 10),
                log.Substring(10, 10),
                log.Substring(20) + "\"/>"
            }))
            {
                string error;
                string text = new LaserManager("127.0.0.1", engraver.Port).GetLog(out error);

                Assert.Equal(string.Empty, error);
                Assert.Equal("engraver started; pen 3 set", text);
            }
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// A text pen applied in the pen dialog is stored in the native database with the entered
        /// and default settings, and the pen management dialog lists it under its id.
        /// </summary>
        [Fact]
        public void ATextPenAppliedInThePenDialogIsStoredAndListedByThePenManagement()
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (PenText dialog = new PenText())
            {
                Field<Control>(dialog, "textEdit_penName").Text = name;
                Field<Control>(dialog, "spinEdit_laserPower").Text = "70";
                Field<Control>(dialog, "spinEdit_beamComp").Text = "0.5";
                Field<Control>(dialog, "comboBox_hatchStyle").Text = "Minimal";
                Field<BarItem>(dialog, "barButtonItem_apply").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            DA.LaserTextPens pens = new DA.LaserTextPens();
            Assert.True(pens.Open(false));
            LaserTextPen pen = pens.GetByName(name);
            try
            {
                Assert.Equal(70, pen.Power);
                Assert.Equal(0.5f, pen.BeamComp);
                Assert.Equal(LaserTextPenHatchStyle.Minimal, pen.HatchStyle);
                Assert.Equal(TextPenConfig.LaserOffDelay_default, pen.LaserOffDelay);
                using (LaserPenManagement management = new LaserPenManagement())
                {
                    DataTable table = (DataTable)Field<GridControl>(management, "TextPens_gridControl").DataSource;
                    Assert.Contains(table.Rows.Cast<DataRow>(), row => (string)row[1] == name && (long)row[0] == pen.ID);
                }
            }
            finally
            {
                pens.Delete(pen.ID);
            }
        }

        /// <summary>
        /// A stored image pen edited in its dialog applies with the focus still in a whole-number box
        /// (mask "d"; Apply on the ribbon leaves the focus there): the box reads 1750, not 1750.00.
        /// </summary>
        [Fact]
        public void AnImagePenEditedInItsDialogApplies()
        {
            OpenDatabase();
            var pen = new LaserImagePen { Name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8), Power = 60 };
            DA.LaserImagePens pens = new DA.LaserImagePens();
            Assert.True(pens.Open(false) && pens.Add(pen));
            try
            {
                using (PenImage dialog = new PenImage(pen))
                {
                    dialog.Show();
                    Field<Control>(dialog, "spinEdit_laserPower").Text = "70";
                    Field<Control>(dialog, "spinEdit_laserSpeed").Focus();
                    Application.DoEvents();
                    Field<BarItem>(dialog, "barButtonItem_apply").PerformClick();
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(70, dialog.LaserImagePen.Power);
                    Assert.Equal(pen.Speed, dialog.LaserImagePen.Speed);
                }
            }
            finally
            {
                pens.Delete(pen.ID);
            }
        }

        /// <summary>
        /// An image pen that the store cannot update (it holds no such pen) is not applied: the
        /// dialog closes with Cancel, so the pen management does not take it as saved.
        /// </summary>
        [Fact]
        public void AnImagePenTheStoreCannotUpdateClosesWithCancel()
        {
            OpenDatabase();
            using (PenImage dialog = new PenImage(new LaserImagePen { Name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8) }))
            {
                Field<BarItem>(dialog, "barButtonItem_apply").PerformClick();
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            }
        }

        /// <summary>
        /// Power typed over its maximum (100) and applied at once, the focus still in the box: the box keeps
        /// its limit, as when Tab is pressed first.
        /// </summary>
        [Fact]
        public void APowerTypedOverItsMaximumAndAppliedAtOnceKeepsTheMaximum()
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (PenText dialog = new PenText(new LaserTextPen { Name = name, Power = 100 }))
            {
                dialog.Show();
                Control power = Field<Control>(dialog, "spinEdit_laserPower");
                power.Focus();
                Application.DoEvents();
                // Typed: the text goes into the spin box's own text box.
                power.Controls.OfType<NumericUpDown>().Single().Controls.OfType<TextBox>().Single().Text = "1502";
                Field<BarItem>(dialog, "barButtonItem_apply").PerformClick();
                Assert.Equal(100, dialog.LaserTextPens.Power);
            }
        }

        /// <summary>
        /// Add Text Pen in the pen management, with Apply in the pen dialog, stores one pen.
        /// </summary>
        [Fact]
        public void ATextPenAddedInThePenManagementIsStoredOnce()
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DA.LaserTextPens pens = new DA.LaserTextPens();
            Assert.True(pens.Open(false));
            using (LaserPenManagement management = new LaserPenManagement())
            using (AnswerPenText(dialog =>
            {
                Field<Control>(dialog, "textEdit_penName").Text = name;
                Field<BarItem>(dialog, "barButtonItem_apply").PerformClick();
            }))
                Field<BarItem>(management, "addTextPen_ButtonItem").PerformClick();
            List<long> ids = pens.GetDataSetSortedByName().Tables[0].Rows.Cast<DataRow>().Where(row => (string)row[1] == name).Select(row => (long)row[0]).ToList();
            ids.ForEach(id => pens.Delete(id));
            Assert.Single(ids);
        }

        /// <summary>
        /// A pen picked in the pen management's grid is deleted by a mouse click on the ribbon's
        /// Delete: the click leaves the focus on the grid (whose Leave would drop the pick).
        /// </summary>
        [Fact]
        public void APenPickedInThePenManagementIsDeletedByAClickOnTheRibbonDelete()
        {
            Assert.True(DeletedByTheRibbon((management, grid, name) =>
            {
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView;
                grid.Focus();
                view.FocusedRowHandle = view.LocateByValue("Name", name);
                Application.DoEvents();
            }));
        }

        /// <summary>
        /// A pen's row clicked twice (its cell then edits), Edit Pen ▸ Apply, then the row clicked again: Delete
        /// removes the pen (the dialog's close leaves the grid, and the click enters it again).
        /// </summary>
        [Fact]
        public void APenPickedAgainAfterAnEditIsDeletedByTheRibbonDelete()
        {
            Assert.True(DeletedByTheRibbon((management, grid, name) =>
            {
                DataGridView table = grid.Controls.OfType<DataGridView>().Single();
                System.Drawing.Rectangle row = RowOf(grid, name);
                Click(table, row.X + 40, row.Y + 5);
                Click(table, row.X + 40, row.Y + 5);
                using (AnswerPenText(dialog => Click(All(dialog).OfType<ButtonBase>().Single(b => b.Text == "Apply"), 5, 5)))
                    Click(All(management).OfType<ButtonBase>().Single(b => b.Text == "Edit Pen"), 5, 5);
                Click(table, row.X + 40, row.Y + 5);
            }));
        }

        /// <summary>
        /// The shown pen management's ribbon shows its six buttons at once, all inside its page (the designer's
        /// 95 px left Add Image Pen and Copy Pen below the visible strip).
        /// </summary>
        [Fact]
        public void ThePenManagementRibbonShowsAllSixButtons()
        {
            OpenDatabase();
            using (LaserPenManagement management = new LaserPenManagement())
            {
                management.Show();
                Application.DoEvents();
                TabPage page = All(management).OfType<TabPage>().Single();
                System.Drawing.Rectangle shown = page.RectangleToScreen(page.ClientRectangle);
                Assert.Equal(new[] { "Add Image Pen", "Add Text Pen", "Copy Pen", "Delete", "Edit Pen", "Restore Default Pens" },
                    All(page).OfType<ButtonBase>().Where(b => shown.Contains(b.RectangleToScreen(b.ClientRectangle))).Select(b => b.Text).OrderBy(t => t));
            }
        }

        /// <summary>
        /// Only the pen grid that Delete acts on shows its picked row: on opening the text pens', after a click on
        /// an image pen's row the image pens', and Delete then removes that image pen.
        /// </summary>
        [Fact]
        public void OnlyTheGridDeleteActsOnShowsItsPickedRow()
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DA.LaserTextPens textPens = new DA.LaserTextPens();
            DA.LaserImagePens imagePens = new DA.LaserImagePens();
            Assert.True(textPens.Open(false) && textPens.Add(new LaserTextPen { Name = name }));
            Assert.True(imagePens.Open(false) && imagePens.Add(new LaserImagePen { Name = name }));
            try
            {
                using (LaserPenManagement management = new LaserPenManagement())
                {
                    management.Show();
                    Application.DoEvents();
                    GridControl text = Field<GridControl>(management, "TextPens_gridControl"), image = Field<GridControl>(management, "ImagePens_gridControl");
                    Assert.Equal(new[] { true, false }, new[] { Picked(text), Picked(image) });
                    DataGridView table = image.Controls.OfType<DataGridView>().Single();
                    System.Drawing.Rectangle row = RowOf(image, name);
                    Click(table, row.X + 40, row.Y + 5);
                    Assert.Equal(new[] { false, true }, new[] { Picked(text), Picked(image) });
                    Click(All(management).OfType<ButtonBase>().Single(b => b.Text == "Delete"), 5, 5);
                }
                Assert.True(textPens.FindByName(name));
                Assert.False(imagePens.FindByName(name));
            }
            finally
            {
                textPens.Delete(textPens.GetByName(name).ID);
                if (imagePens.FindByName(name))
                    imagePens.Delete(imagePens.GetByName(name).ID);
            }
        }

        /// <summary>
        /// A text pen renamed in the pen management's grid is stored when its row is left (a click on another
        /// pen's row); renamed to another pen's name, leaving its row is refused with the program's message, which
        /// asks whether to correct the value: Yes keeps the name typed in the row, No puts the stored name back.
        /// </summary>
        [Fact]
        public void APenRenamedInTheGridIsStoredAndOneGivenAnothersNameIsRefused()
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8), message = null;
            DA.LaserTextPens pens = new DA.LaserTextPens();
            Assert.True(pens.Open(false) && pens.Add(new LaserTextPen { Name = name }) && pens.Add(new LaserTextPen { Name = name + "b" }));
            try
            {
                using (LaserPenManagement management = new LaserPenManagement())
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    management.Show();
                    GridControl grid = Field<GridControl>(management, "TextPens_gridControl");
                    DataGridView table = grid.Controls.OfType<DataGridView>().Single();
                    var view = (DevExpress.XtraGrid.Views.Base.ColumnView)grid.MainView;
                    int index = view.LocateByValue("Name", name);
                    System.Drawing.Rectangle row = RowOf(grid, name), other = RowOf(grid, name + "b");
                    Action<string> rename = text =>
                    {
                        Click(table, row.X + 40, row.Y + 5);
                        Click(table, row.X + 40, row.Y + 5);
                        table.EditingControl.Text = text;
                        Click(table, other.X + 40, other.Y + 5);
                    };
                    rename(name + "a");
                    Assert.True(pens.FindByName(name + "a"));
                    // Mono's message box keeps its text in msgbox_text; asked whether to correct the value, the
                    // message is answered Yes, then No
                    var answers = new Queue<string>(new[] { "Yes", "No" });
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                            string answer = answers.Dequeue();
                            Button button = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                            if (button != null) button.PerformClick(); else box.Close();
                        }
                    };
                    timer.Start();
                    rename(name + "b");
                    // Yes: the row keeps the name typed and the focus
                    Assert.Equal(index, table.CurrentCell.RowIndex);
                    Assert.Equal(name + "b", view.GetRowCellValue(index, "Name"));
                    // No: the row's name is put back and the row is left
                    Click(table, other.X + 40, other.Y + 5);
                    Assert.Equal(name + "a", view.GetRowCellValue(index, "Name"));
                    Assert.NotEqual(index, table.CurrentCell.RowIndex);
                }
                Assert.Equal("A pen with this name already exists." + Environment.NewLine + Environment.NewLine + "Do you want to correct the value?", message);
                Assert.True(pens.FindByName(name + "a"));
            }
            finally
            {
                foreach (string pen in new[] { name, name + "a", name + "b" })
                    if (pens.FindByName(pen))
                        pens.Delete(pens.GetByName(pen).ID);
            }
        }

        /// <summary>Where the grid shows the pen named.</summary>
        private static System.Drawing.Rectangle RowOf(GridControl grid, string name) =>
            grid.Controls.OfType<DataGridView>().Single().GetRowDisplayRectangle(((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).LocateByValue("Name", name), false);

        /// <summary>A started timer that hands <paramref name="answer"/> the pen text dialog once it shows.</summary>
        private static System.Windows.Forms.Timer AnswerPenText(Action<PenText> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                PenText dialog = Application.OpenForms.OfType<PenText>().FirstOrDefault();
                if (dialog == null || !dialog.Visible)
                    return;
                timer.Stop();
                answer(dialog);
            };
            timer.Start();
            return timer;
        }

        /// <summary>Whether the screen shows the grid's focused row in the selection colour (at the row's blank right end).</summary>
        private static bool Picked(GridControl grid)
        {
            DataGridView table = grid.Controls.OfType<DataGridView>().Single();
            System.Drawing.Rectangle row = table.GetRowDisplayRectangle(((DevExpress.XtraGrid.Views.Base.ColumnView)grid.MainView).FocusedRowHandle, false);
            using (var shown = new System.Drawing.Bitmap(1, 1))
            using (var graphics = System.Drawing.Graphics.FromImage(shown))
            {
                graphics.CopyFromScreen(table.PointToScreen(new System.Drawing.Point(row.Right - 5, row.Y + row.Height / 2)), System.Drawing.Point.Empty, shown.Size);
                return shown.GetPixel(0, 0).ToArgb() == table.DefaultCellStyle.SelectionBackColor.ToArgb();
            }
        }

        /// <summary>
        /// A new text pen, picked in the shown pen management's grid by <paramref name="pick"/>, then a click on
        /// the ribbon's Delete: whether the pen is gone from the native database.
        /// </summary>
        private static bool DeletedByTheRibbon(Action<LaserPenManagement, GridControl, string> pick)
        {
            OpenDatabase();
            string name = "Pen " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DA.LaserTextPens pens = new DA.LaserTextPens();
            Assert.True(pens.Open(false));
            Assert.True(pens.Add(new LaserTextPen { Name = name }));
            using (LaserPenManagement management = new LaserPenManagement())
            {
                management.Show();
                pick(management, Field<GridControl>(management, "TextPens_gridControl"), name);
                Click(All(management).OfType<ButtonBase>().Single(b => b.Text == "Delete"), 5, 5);
            }
            pens = new DA.LaserTextPens();
            Assert.True(pens.Open(false));
            bool kept = pens.FindByName(name);
            if (kept)
                pens.Delete(pens.GetByName(name).ID);
            return !kept;
        }

        private static void OpenDatabase()
        {
            NativeDatabase.EnsureReady();
            if (!DA.Database.IsOpen)
            {
                DA.Database.PreOpen();
                DA.Database.Open();
            }
        }

        /// <summary>A left click at (<paramref name="x"/>, <paramref name="y"/>) as the mouse gives it.</summary>
        internal static void Click(Control control, int x, int y)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (int msg in new[] { 0x201, 0x202 })
                wndProc.Invoke(control, new object[] { Message.Create(control.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)(y << 16 | x)) });
            Application.DoEvents();
        }

        private static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
    }
}
