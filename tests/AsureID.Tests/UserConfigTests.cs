using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.UserConfig.Control;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The user configuration forms (059): groups and their template assignment.</summary>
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

        [Fact]
        public void TemplateAssignedToANewGroupIsSavedWithTheGroup()
        {
            NativeDatabase.EnsureReady();
            string name = "UcGroup" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string groupID = AddGroup(name);
            var template = new ELBETO.AsureID.AppData.Template { Name = name };
            Assert.True(DA.Template.Add(template));

            using (var form = new TemplateAssignToGroup())
            {
                form.Show();
                Application.DoEvents();
                var groups = Field<ComboBoxEdit>(form, "cmbGroup");
                Field<ComboBoxEdit>(form, "cmbFilterBy").SelectedIndex = 1;
                groups.SelectedIndex = groups.Properties.Items.IndexOf(groupID);
                Application.DoEvents();
                var available = Field<ListBoxControl>(form, "lstAvailableTemplate");
                available.SelectedValue = "T" + template.TemplateID;
                Click(form, "btnAssigned_Click");
            }
            Assert.Equal(template.TemplateID.ToString(), DA.Group.Get(groupID).TemplateID);
        }
    }
}
