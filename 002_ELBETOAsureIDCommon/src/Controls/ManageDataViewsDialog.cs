/*
 * Lists data view names and renames or deletes the selected one through DA.DataView, reloading the
 * list after each change. Each action looks the row up again by the selected name rather than
 * keeping rows. It stops without a message when nothing is selected or the lookup returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// Lists the saved data views and renames or deletes them. A view that templates still use
    /// is not deleted.
    /// </summary>
    public class ManageDataViewsDialog : XtraForm
    {
        private readonly ListBoxControl dataViewListBox = new ListBoxControl();

        public ManageDataViewsDialog()
        {
            Text = "Manage Data Views";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // ShowInTaskbar is set in the same chained assignment as the maximize and minimize
            // flags.
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 280);
            dataViewListBox.Name = "dataViewListBox";
            dataViewListBox.SetBounds(12, 12, 240, 256);
            var renameButton = new SimpleButton { Name = "renameButton", Text = "Rename..." };
            renameButton.SetBounds(262, 12, 86, 26);
            renameButton.Click += renameButton_Click;
            var deleteButton = new SimpleButton { Name = "deleteButton", Text = "Delete" };
            deleteButton.SetBounds(262, 44, 86, 26);
            deleteButton.Click += deleteButton_Click;
            var closeButton = new SimpleButton { Name = "closeButton", Text = "Close", DialogResult = DialogResult.OK };
            closeButton.SetBounds(262, 242, 86, 26);
            Controls.AddRange(new Control[] { dataViewListBox, renameButton, deleteButton, closeButton });
            // Close and Escape both end the dialog with OK, from closeButton's DialogResult; no
            // AcceptButton is set.
            CancelButton = closeButton;
            LoadNames();
        }

        private string SelectedName
        {
            get { return dataViewListBox.SelectedItem as string; }
        }

        private void LoadNames()
        {
            // DA.Database.Open is called on every reload, before the names are read.
            DA.Database.Open();
            dataViewListBox.Items.Clear();
            foreach (string name in DA.DataView.GetNameList())
            {
                dataViewListBox.Items.Add(name);
            }
        }

        private void renameButton_Click(object sender, EventArgs e)
        {
            AppData.DataView row = SelectedName == null ? null : DA.DataView.GetByName(SelectedName);
            if (row == null)
            {
                return;
            }
            using (var dialog = new TextEntryDialog { Text = "Rename Data View", TextEntry = row.DataViewName })
            {
                // Cancel, a blank entry or the unchanged name end the rename without touching the
                // row.
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.TextEntry) || dialog.TextEntry == row.DataViewName)
                {
                    return;
                }
                // The trimmed name is looked up first, and an existing view with that name stops
                // the rename with a warning.
                if (DA.DataView.GetByName(dialog.TextEntry.Trim()) != null)
                {
                    XtraMessageBox.Show("A data view with this name already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                row.DataViewName = dialog.TextEntry.Trim();
                DA.DataView.Update(row);
            }
            LoadNames();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            AppData.DataView row = SelectedName == null ? null : DA.DataView.GetByName(SelectedName);
            if (row == null)
            {
                return;
            }
            // A view that any template still uses is refused before the user is asked to confirm.
            if (DA.Template.GetListByDataViewName(row.DataViewName).Count > 0)
            {
                XtraMessageBox.Show("Templates use this data view, so it cannot be deleted.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (XtraMessageBox.Show(string.Format("Delete the data view {0}?", row.DataViewName), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The row is deleted by its ID, then the list is reloaded; choosing No changes
                // neither.
                DA.DataView.Delete(row.DataViewID);
                LoadNames();
            }
        }
    }
}
