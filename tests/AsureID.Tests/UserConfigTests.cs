using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.UserConfig.Control;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The user configuration forms (059): users, groups and their template assignment.</summary>
    public class UserConfigTests
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>A group stored as ManageGroup stores it: a row of the group table, id from the name.</summary>
        private static string AddGroup(string name)
        {
            DA.Database.Open();
            System.Data.DataTable groups = DA.Group.GetDataTable();
            System.Data.DataRow row = groups.NewRow();
            row["User ID"] = name;
            row["Name"] = name;
            groups.Rows.Add(row);
            DA.Group.UpdateRecords(groups);
            Assert.True(DA.Group.IsName(name));
            return name;
        }

        /// <summary>The assign form, showing the templates of that filter (0: All), assigning the one template to the group.</summary>
        private static void AssignInForm(string groupID, long templateID, int filterBy)
        {
            using (var form = new TemplateAssignToGroup())
            {
                form.Show();
                Application.DoEvents();
                var groups = Field<ComboBoxEdit>(form, "cmbGroup");
                Field<ComboBoxEdit>(form, "cmbFilterBy").SelectedIndex = filterBy;
                groups.SelectedIndex = groups.Properties.Items.IndexOf(groupID);
                Application.DoEvents();
                Field<ListBoxControl>(form, "lstAvailableTemplate").SelectedValue = "T" + templateID;
                Click(form, "btnAssigned_Click");
            }
        }

        [Fact]
        public void TemplateAssignedToANewGroupIsSavedWithTheGroup()
        {
            NativeDatabase.EnsureReady();
            string name = "UcGroup" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string groupID = AddGroup(name);
            var template = new ELBETO.AsureID.AppData.Template { Name = name };
            Assert.True(DA.Template.Add(template));

            AssignInForm(groupID, template.TemplateID, 1);
            Assert.Equal(template.TemplateID.ToString(), DA.Group.Get(groupID).TemplateID);
            // A template row without a design would end the reports that open every template.
            DA.Template.Delete(template.TemplateID);
        }

        /// <summary>In All, one template whose ID holds two zeros (as the 100th's does) assigned to a group: the group gets it alone.</summary>
        [Fact]
        public void TemplateWithTwoZerosInItsIDIsAssignedAlone()
        {
            NativeDatabase.EnsureReady();
            string name = "UcZero" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string groupID = AddGroup(name);
            var template = new ELBETO.AsureID.AppData.Template { Name = name };
            var other = new ELBETO.AsureID.AppData.Template { Name = name + "b" };
            Assert.True(DA.Template.Add(other));
            Assert.True(DA.Template.Add(template));
            // added again until the database gives it an ID holding "00"
            while (!template.TemplateID.ToString().Contains("00"))
            {
                DA.Template.Delete(template.TemplateID);
                Assert.True(DA.Template.Add(template));
            }

            AssignInForm(groupID, template.TemplateID, 0);
            Assert.Equal(template.TemplateID.ToString(), DA.Group.Get(groupID).TemplateID);
            DA.Template.Delete(template.TemplateID);
            DA.Template.Delete(other.TemplateID);
        }

        /// <summary>The users control on a shown form, filled from the native database.</summary>
        private static AsUsersControl ShowUsers(Form form)
        {
            NativeDatabase.EnsureReady();
            var control = new AsUsersControl { Dock = DockStyle.Fill };
            form.Controls.Add(control);
            // wide enough for all the columns: in a form's default 300x300 Mono's table painted itself without end
            // (its paint showing and hiding the scroll bars in turn) once the users the tests add filled it
            if (form.Width < 800) form.Size = new System.Drawing.Size(1000, 700);
            form.Show();
            control.PopulateControl();
            Application.DoEvents();
            return control;
        }

        /// <summary>Adds a row as the Add User button does, fills it as the editors would, saves.</summary>
        private static void AddUser(AsUsersControl control, string userID, string name, bool reports)
        {
            control.AddUserRecord();
            var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
            view.SetRowCellValue(view.FocusedRowHandle, "User ID", userID);
            view.SetRowCellValue(view.FocusedRowHandle, "Name", name);
            view.SetRowCellValue(view.FocusedRowHandle, "Reports", reports);
            view.SetRowCellValue(view.FocusedRowHandle, "Data Entry", 2L);
            control.SaveUsers();
        }

        [Fact]
        public void UserAddedInTheControlIsSavedWithItsRightsAndASecondOfTheSameIDIsRefused()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                AddUser(control, id, "Ann", true);
                Assert.False(control.DataModified);

                AddUser(control, id, "Bob", false);
            }
            User user = DA.User.Get(id);
            Assert.Equal("Ann", user.Name);
            Assert.True(user.ReportsAuth);
            Assert.False(user.CardDesignAuth);
            Assert.Equal(2, user.DataEntryAuthLevel);
        }

        [Fact]
        public void RemovingTheAdminUserIsRefusedWithTheReason()
        {
            string message = null;
            using (var form = new Form())
            using (var timer = new Timer { Interval = 50 })
            {
                var control = ShowUsers(form);
                var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).Single(i => view.GetRowCellDisplayText(i, view.Columns[0]) == "admin");
                // Mono's message box paints its text, which it keeps in msgbox_text.
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                        box.Close();
                    }
                };
                timer.Start();
                control.DeleteUserRecord();
            }
            Assert.Contains("cannot be removed", message);
            Assert.NotNull(DA.User.Get("admin"));
        }

        [Fact]
        public void UsersGridCaptionsTheUserIDColumnUserID()
        {
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                var view = (ColumnView)Field<GridControl>(control, "gridControl1").MainView;
                Assert.Equal("User ID", view.Columns["User ID"].Caption);
                Assert.Equal("Name", view.Columns["Name"].Caption);
            }
        }

        [Fact]
        public void UserIsPutInAGroupPickedInItsGroupNameCell()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                string group = AddGroup("UcPick" + id);
                control.PopulateControl();
                AddUser(control, id, "Dee", false);
                var grid = Field<GridControl>(control, "gridControl1");
                var view = (ColumnView)grid.FocusedView;
                view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).First(h => id.Equals(view.GetRowCellValue(h, "User ID")));
                var table = grid.Controls.OfType<DataGridView>().Single();
                table.CurrentCell = table.Rows[view.FocusedRowHandle].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "Group Name");
                table.BeginEdit(true);
                Application.DoEvents();
                var cell = table.Controls.OfType<ComboBoxEdit>().Single();
                cell.SelectedIndex = Enumerable.Range(0, cell.Properties.Items.Count).First(i => cell.Properties.Items[i].ToString() == group);
                control.SaveUsers();
            }
            Assert.Equal("UcPick" + id, DA.User.Get(id).GroupID);
        }

        [Fact]
        public void ChangedPasswordLogsInAndTheOldOneNoLonger()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                AddUser(control, id, "Cy", false);
                ChangePassword(control, "n3w");
            }
            var login = new LoginDialog(null);
            Assert.True(login.ValidateUser(id, "n3w"));
            Assert.False(login.ValidateUser(id, string.Empty));
        }

        /// <summary>A saved user's User ID changed in the users grid is stored by Save Users: the new ID logs in, the old one is gone.</summary>
        [Fact]
        public void RenamedUserIDIsStoredAndLogsIn()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                AddUser(control, id, "Hal", false);
                var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
                view.SetRowCellValue(view.LocateByValue("User ID", id), "User ID", id + "2");
                control.SaveUsers();
            }
            Assert.Null(DA.User.Get(id));
            Assert.True(new LoginDialog(null).ValidateUser(id + "2", string.Empty));
        }

        /// <summary>A user highlighted by a click on its row header gets the changed password.</summary>
        [Fact]
        public void PasswordChangeReachesTheUserPickedByItsRowHeader()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form { Size = new System.Drawing.Size(800, 600) })
            {
                var control = ShowUsers(form);
                AddUser(control, id + "a", "Ann", false);
                AddUser(control, id + "b", "Bob", false);
                var grid = Field<GridControl>(control, "gridControl1");
                var view = (ColumnView)grid.FocusedView;
                view.FocusedRowHandle = view.LocateByValue("User ID", id + "b");
                var table = grid.Controls.OfType<DataGridView>().Single();
                var header = table.GetRowDisplayRectangle(view.LocateByValue("User ID", id + "a"), false);
                MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                foreach (int msg in new[] { 0x201, 0x202 })
                    wndProc.Invoke(table, new object[] { Message.Create(table.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)((header.Y + 5) << 16 | (header.X + 5))) });
                Application.DoEvents();
                ChangePassword(control, "n3w");
            }
            var login = new LoginDialog(null);
            Assert.True(login.ValidateUser(id + "a", "n3w"));
            Assert.True(login.ValidateUser(id + "b", string.Empty));
        }

        /// <summary>The users grid's cell of a user's field, the user's row focused.</summary>
        private static DataGridViewCell FocusCell(AsUsersControl control, string userID, string field)
        {
            var grid = Field<GridControl>(control, "gridControl1");
            var view = (ColumnView)grid.FocusedView;
            view.FocusedRowHandle = view.LocateByValue("User ID", userID);
            var table = grid.Controls.OfType<DataGridView>().Single();
            return table.Rows[view.FocusedRowHandle].Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == field);
        }

        /// <summary>A user without a group, saved and the users grid opened again, has its rights edited (its empty group reads None).</summary>
        [Fact]
        public void RightsOfASavedUserWithoutAGroupEditAfterReopening()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
                AddUser(ShowUsers(form), id, "Fay", false);
            using (var form = new Form())
            {
                DataGridViewCell cell = FocusCell(ShowUsers(form), id, "Card Printing");
                cell.DataGridView.CurrentCell = cell;
                Assert.True(cell.DataGridView.BeginEdit(true));
            }
        }

        /// <summary>A right ticked in the users grid is saved by Save Users while its row keeps the focus.</summary>
        [Fact]
        public void RightTickedIsSavedWithoutLeavingItsRow()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form { Size = new System.Drawing.Size(800, 600) })
            {
                var control = ShowUsers(form);
                AddUser(control, id, "Gil", false);
                DataGridViewCell cell = FocusCell(control, id, "Card Printing");
                // ticked as a click ticks it: the cell in edit, its value changed but not yet posted
                cell.DataGridView.CurrentCell = cell;
                Assert.True(cell.DataGridView.BeginEdit(true));
                ((IDataGridViewEditingCell)cell).EditingCellFormattedValue = true;
                cell.DataGridView.NotifyCurrentCellDirty(true);
                control.SaveUsers();
            }
            Assert.True(DA.User.Get(id).CardPrintingAuth);
        }

        /// <summary>The error the users grid shows on the focused row's User ID cell.</summary>
        private static string UserIDError(AsUsersControl control)
        {
            var table = Field<GridControl>(control, "gridControl1").Controls.OfType<DataGridView>().Single();
            return table.CurrentRow.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "User ID").ErrorText;
        }

        /// <summary>Windows authentication ticked for a user no Windows account has: the program's check marks its User ID cell.</summary>
        [Fact]
        public void WindowsAuthenticationTickedForAnUnknownUserMarksItsUserID()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form { Size = new System.Drawing.Size(800, 600) })
            {
                var control = ShowUsers(form);
                // as the applet listens (the check tells it whether the user may change a password)
                control.userControlEvents += (sender, e) => { };
                AddUser(control, id, "Hal", false);
                DataGridViewCell cell = FocusCell(control, id, "Use Windows Authentication");
                // a click on the check box
                cell.DataGridView.CurrentCell = cell;
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cell.DataGridView, new object[] { new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex) });
                Assert.Equal("Invalid Windows User", UserIDError(control));
            }
        }

        /// <summary>Save Users with an added user's User ID left empty saves nothing and marks its User ID cell with the reason.</summary>
        [Fact]
        public void UserWithoutAUserIDIsNotSavedAndItsCellShowsWhy()
        {
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                control.AddUserRecord();
                control.SaveUsers();
                Assert.Equal("Value required 'User ID'", UserIDError(control));
            }
            Assert.Null(DA.User.Get(string.Empty));
        }

        /// <summary>Add User Template pressed three times: the added user without a User ID stays the one added, its cell marked.</summary>
        [Fact]
        public void UserAddedAgainBeforeTheAddedOneHasAUserIDIsRefusedWithItsCellMarked()
        {
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
                int rows = view.RowCount;
                for (int i = 0; i < 3; i++)
                    control.AddUserRecord();
                Assert.Equal(rows + 1, view.RowCount);
                Assert.Equal("Value required 'User ID'", UserIDError(control));
            }
        }

        /// <summary>
        /// "admin" typed as an added user's User ID in the applet's grid and Tab pressed: the program's refusal shows
        /// once (closing it gives the applet's ribbon the focus), the added row goes and the applet goes on.
        /// </summary>
        [Fact]
        public void AdminTypedAsAnAddedUsersIDIsRefusedOnceAndTheRowGoes()
        {
            NativeDatabase.EnsureReady();
            var messages = new List<string>();
            using (var host = new DataEntryTests.Host())
            using (var applet = new ELBETO.AsureID.UserConfig.UserConfigApplet { AppletParentForm = host })
            {
                host.Globals["CurrentUser"] = new User();
                applet.Show();
                applet.AppletSelectionNotification(true);
                var control = Field<AsUsersControl>(applet, "usersControl");
                var grid = Field<GridControl>(control, "gridControl1");
                var view = (ColumnView)grid.FocusedView;
                int rows = view.RowCount;
                control.AddUserRecord();
                var table = grid.Controls.OfType<DataGridView>().Single();
                table.CurrentCell = table.CurrentRow.Cells.Cast<DataGridViewCell>().Single(c => c.OwningColumn.DataPropertyName == "User ID");
                table.BeginEdit(true);
                table.EditingControl.Text = "admin";
                using (DataEntryTests.CloseBoxes(messages))
                    typeof(DataGridView).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { Keys.Tab });
                Assert.Equal(new[] { "Changes to the admin user are not allowed." }, messages);
                Assert.Equal(rows, view.RowCount);
            }
        }

        /// <summary>A User ID entered after Save Users refused the empty one is saved by the next Save Users.</summary>
        [Fact]
        public void UserIDEnteredAfterTheEmptyOneWasRefusedIsSaved()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new Form())
            {
                var control = ShowUsers(form);
                control.AddUserRecord();
                control.SaveUsers();
                var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
                view.SetRowCellValue(view.FocusedRowHandle, "User ID", id);
                control.SaveUsers();
                Assert.Empty(UserIDError(control));
            }
            Assert.NotNull(DA.User.Get(id));
        }

        /// <summary>Change Password with the new password entered in its dialog, then Save.</summary>
        private static void ChangePassword(AsUsersControl control, string password)
        {
            EventHandler answer = null;
            answer = (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open is ChangePasswordDialog dialog && dialog.Visible)
                    {
                        Application.Idle -= answer;
                        Field<TextEdit>(dialog, "newPasswdTextEdit").Text = password;
                        Field<TextEdit>(dialog, "confirmNewPasswdTextEdit").Text = password;
                        dialog.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            Application.Idle += answer;
            // No encoder is attached: rolling the SAM keys reports so, the password still changes.
            control.ChangeUserPassword();
            control.SaveUsers();
        }

        [Fact]
        public void GroupAddedInManageGroupIsSaved()
        {
            NativeDatabase.EnsureReady();
            DA.Database.Open();
            string name = "UcNew" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var form = new ManageGroup())
            {
                form.Show();
                Application.DoEvents();
                Click(form, "btnAddGroup_Click");
                var view = Field<DevExpress.XtraGrid.Views.Layout.LayoutView>(form, "layoutView1");
                view.SetRowCellValue(view.FocusedRowHandle, "Name", name);
                view.SetRowCellValue(view.FocusedRowHandle, "Reports", true);
                Click(form, "smpBtnSave_Click");
            }
            Assert.True(DA.Group.IsName(name));
            Assert.True(DA.Group.Get(name).ReportsAuth);
        }

        /// <summary>Reports ▸ User list shows who added a user in the users grid and who last changed its rights, and when.</summary>
        [Fact]
        public void UserListShowsWhoAddedAndWhoLastChangedAUser()
        {
            string id = "uc" + Guid.NewGuid().ToString("N").Substring(0, 8), current = ELBETO.AsureID.Common.Global.CurrentUserID;
            DateTime start = DateTime.Now.AddSeconds(-1);
            try
            {
                using (var form = new Form())
                {
                    var control = ShowUsers(form);
                    ELBETO.AsureID.Common.Global.CurrentUserID = "admin";
                    AddUser(control, id, "Eve", false);
                    ELBETO.AsureID.Common.Global.CurrentUserID = id + "x";
                    var view = (ColumnView)Field<GridControl>(control, "gridControl1").FocusedView;
                    view.SetRowCellValue(view.LocateByValue("User ID", id), "Reports", true);
                    control.SaveUsers();
                }
            }
            finally
            {
                ELBETO.AsureID.Common.Global.CurrentUserID = current;
            }
            string error;
            System.Data.DataRow row = new ELBETO.AsureID.ReportsControl.Reports.UserListReport().GenerateReport(out error).Tables["User"].Rows.Cast<System.Data.DataRow>().Single(r => (string)r["UserID"] == id);
            Assert.Equal(new object[] { "admin", id + "x" }, new[] { row["CreateBy"], row["ModifyBy"] });
            Assert.All(new[] { row["CreateDateTime"], row["ModifyDateTime"] }, date => Assert.InRange((DateTime)date, start, DateTime.Now.AddSeconds(1)));
        }
    }
}
