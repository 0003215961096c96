/*
 * Shows a modal list of card templates and lets the user rename or delete one. The templates come
 * from the CMS access layer under ActiveIdentity licensing, and from the application database
 * otherwise. The constructor opens the database and fills a sorted table keyed by the text shown
 * in the list box. Selecting an entry maps that text back through the table to the item used by
 * the rename and delete links. After a successful rename or delete the list is rebuilt and an
 * event carrying the names is raised. Rename first raises a cancellable pre-rename event. Deletion
 * is also a static method that can be called without the dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.ActivIdentity;
using System.Collections.ObjectModel;
using System.Collections;

namespace ELBETO.AsureID.Common.Controls
{
    public class ManageTemplatesDialog : XtraForm
    {
        private IContainer components;
        protected SimpleButton okButton;
        protected ImageListBoxControl templateItemListBox;
        protected LabelControl labelControl1;
        private GroupControl groupControl1;
        private HyperLinkEdit deleteTemplateHyperLink;
        private HyperLinkEdit renameTemplateHyperLink;

        public event EventHandler<TemplateDeletedEventArgs> TemplateDeleted;
        public event EventHandler<TemplateRenamedEventArgs> TemplateRenamed;
        public event EventHandler<PreTemplateRenamedEventArgs> PreTemplateRename;

        /// <summary>
        /// Keys must equal the strings added to the list box, because the selection handler looks
        /// the selected text up here. Add rejects a duplicate key, which is why the CMS branch
        /// checks ContainsKey before adding.
        /// </summary>
        private SortedList<string, TemplateListItem> m_templateItemTable = new SortedList<string, TemplateListItem>();
        /// <summary>
        /// Starts as an item with an empty name rather than null, so TemplateOpenName yields an
        /// empty string. Both link handlers skip empty names, so this placeholder never reaches
        /// rename or delete.
        /// </summary>
        private TemplateListItem m_selectedItem = new TemplateListItem("", "");
        public ManageTemplatesDialog()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // The database must be open before RepopulateLists, whose non-ActiveIdentity
                // branch reads the template list from it.
                AppData.DA.Database.Open();

                RepopulateLists();

                // Clears the selection after filling, so no template starts selected and the
                // detail label starts empty.
                templateItemListBox.SelectedIndex = -1;
                ItemDetailText = "";
            }
        }

        #region Properties
        /// <summary>
        /// In CMS mode this is the full stored name, including any extension, not the shorter text
        /// shown in the list.
        /// </summary>
        public string TemplateOpenName
        {
            get 
            {
                if (this.SelectedItem == null)
                    return "";

                return this.SelectedItem.TemplateName;                 
            }
        }

        private TemplateListItem SelectedItem
        {
            get { return m_selectedItem; }
            // Stores the item and pushes it into the list box in one statement, so the field and
            // the visible selection are set together.
            set { templateItemListBox.SelectedItem = (m_selectedItem = value); }
        }

        private string ItemDetailText
        {
            get { return this.labelControl1.Text; }
            set { this.labelControl1.Text = value; }
        }
        #endregion

        /// <summary>
        /// Returns true only when the template is actually removed. Under ActiveIdentity, a name
        /// with no database row is deleted from the CMS alone. Otherwise the database row and the
        /// CMS copy are both deleted. In the other mode a database row and an openable template are
        /// required, and deletion is refused while any of its child template IDs still exists in
        /// the database. Exceptions from opening or deleting are swallowed and give false.
        /// </summary>
        public static bool DeleteTemplate(string templateName)
        {
            AppData.DA.Database.Open();
            AppData.Template oldTemplate = null;
            if (CardTemplate.TemplateNameExists(templateName))
            {
                oldTemplate = AppData.DA.Template.GetByName(templateName);
            }

            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActiveIdentity)
            {
                if (oldTemplate == null)
                {
                    //Because user has CMS templates so there is no template in the database.
                    return CMSAccess.DeleteTemplate(templateName);
                }
                // Because of &&, the CMS copy is deleted only if the database delete succeeds. If
                // the CMS delete then fails, the result is false even though the row is already
                // gone.
                return AppData.DA.Template.Delete(oldTemplate.TemplateID) && CMSAccess.DeleteTemplate(templateName);
            }
            else
            {
                // Looked up again here whatever TemplateNameExists returned, so this branch
                // depends only on the database row.
                oldTemplate = AppData.DA.Template.GetByName(templateName);
                if (oldTemplate != null)
                {
                    try
                    {
                        CardTemplate oldCardTemplate = CardTemplate.Open(templateName);

                        if (oldCardTemplate != null)
                        {
                            // A single surviving child blocks the delete. With child IDs {5, 9},
                            // where 5 was already deleted but 9 is still in the database, the
                            // warning is shown and false is returned.
                            if (oldCardTemplate.ChildTemplateIDList.Count > 0)
                            {
                                List<AppData.Template> templates = AppData.DA.Template.GetList();
                                foreach (AppData.Template tempItem in templates)
                                {
                                    if (oldCardTemplate.ChildTemplateIDList.Contains(tempItem.TemplateID))
                                    {
                                        XtraMessageBox.Show(string.Format("{0}\n\n{1}",
                                            Properties.Resources.MasterTemplateDeleteResrtiction,
                                            Properties.Resources.UnbindChildTemplatesFirst),
                                            Properties.Resources.WarningText, MessageBoxButtons.OK,
                                            MessageBoxIcon.Warning);
                                        return false;
                                    }
                                }
                            }
                            // The card record table is dropped only after the template row is
                            // deleted, so a failed row delete leaves the records untouched.
                            if (AppData.DA.Template.Delete(oldTemplate.TemplateID))
                            {
                                if (oldCardTemplate.DataFieldManager != null)
                                {
                                    try
                                    {
                                        var precardDatabase = new CardDatabase(oldCardTemplate.TableName,
                                            oldCardTemplate.DataFieldManager);
                                        if (precardDatabase.CardRecordTableExits())
                                        {
                                            precardDatabase.RemoveCardRecordTable();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure to drop the table is only shown to the user.
                                        // The method still returns true, since the template row is
                                        // gone.
                                        MessageBox.Show(ex.Message);
                                    }
                                }
                                return true;
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when storage was changed. On success the list is rebuilt and
        /// TemplateRenamed fires with the old and new names. Cancellation, an unchanged or invalid
        /// name, a declined overwrite and any failed step all return false.
        /// </summary>
        private bool RenameTemplate(string templateName)
        {
            if (PreTemplateRename != null)
            {
                PreTemplateRenamedEventArgs e = new PreTemplateRenamedEventArgs(templateName);
                // All subscribers share one args object, so the Cancel value left after every
                // handler has run decides. A cancel happens before any dialog or storage access.
                PreTemplateRename(this, e);

                if (e.Cancel)
                    return false;
            }

            AppData.DA.Database.Open();
            AppData.Template oldTemplate = null;

            if (CardTemplate.TemplateNameExists(templateName))
            {

                oldTemplate = AppData.DA.Template.GetByName(templateName);
            }

            using (TextEntryDialog textDialog = new TextEntryDialog())
            {
                textDialog.Text = Properties.Resources.RenameTemplateDialogText;
                // The entry box is seeded without the extension, so CMS names appear as they do in
                // the list.
                textDialog.TextEntry = Path.GetFileNameWithoutExtension(templateName);
                textDialog.MaxTextEntryLength = SaveTemplateDialog.TEMPLATE_NAME_MAX_CHARS;
                if (textDialog.ShowDialog(this) == DialogResult.OK)
                {
                    string newTemplateName = textDialog.TextEntry;
                    //if template does not change
                    if (newTemplateName == templateName || newTemplateName == Path.GetFileNameWithoutExtension(templateName))
                        return false;

                    if (!SaveTemplateDialog.TemplateNameIsValid(newTemplateName))
                        return false;

                    // The check runs against the table keys, which are display names. Choosing Yes
                    // deletes the existing template first. If that delete fails, an error is shown
                    // and the rename stops before anything is renamed.
                    if (m_templateItemTable.ContainsKey(newTemplateName))
                    {
                        switch (XtraMessageBox.Show(this, TemplateResources.TemplateSaveAsOverwritePrompt, TemplateResources.WarningText,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
                        {
                            case DialogResult.Yes:
                                if (!ManageTemplatesDialog.DeleteTemplate(newTemplateName))
                                {
                                    XtraMessageBox.Show(TemplateResources.TemplateDeleteError, TemplateResources.ErrorText,
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    return false;
                                }
                                break;

                            case DialogResult.No:
                                return false;
                        }
                    }
                    if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActiveIdentity)
                    {

                        // The template is rebuilt from the CMS bytes, and only its in-memory name
                        // is changed before saving.
                        CardTemplate cardTemplate = CardTemplate.Open(CMSAccess.GetTemplate(templateName));
                        if (cardTemplate == null)
                            return false;
                        // The new system entry is saved before the old copies are removed. If the
                        // save fails, the template stays under its old name.
                        cardTemplate.TemplateName = newTemplateName;
                        if (CMSAccess.SaveTemplate(newTemplateName, cardTemplate.ToByteArray()))
                        {
                            // The results of the database and CMS deletes are not checked, so the
                            // method reports success once the new copy is saved.
                            if (oldTemplate != null)
                            {
                                AppData.DA.Template.Delete(oldTemplate.TemplateID);
                            }
                            CMSAccess.DeleteTemplate(templateName);
                            RepopulateLists();
                            if (TemplateRenamed != null)
                            {
                                TemplateRenamed(this, new TemplateRenamedEventArgs(templateName, newTemplateName));
                            }
                            return true;
                        }
                        return false;
                    }
                    else
                    {
                        // This mode needs a database row for the old name. CardTemplate.Rename
                        // does the actual rename, and any exception it throws turns into false.
                        if (oldTemplate != null)
                        {
                            try
                            {
                                CardTemplate cardTemplate = CardTemplate.Open(templateName);

                                if (cardTemplate != null)
                                {
                                    if (cardTemplate.Rename(newTemplateName))
                                    {
                                        // The list is rebuilt before the event fires, so handlers
                                        // see the new name in the dialog.
                                        RepopulateLists();

                                        if (TemplateRenamed != null)
                                        {
                                            TemplateRenamed(this, new TemplateRenamedEventArgs(templateName, newTemplateName));
                                        }

                                        return true;
                                    }
                                }
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears the list box and the table, then refills both from the store chosen by the
        /// license level. The list box sorts its items ascending, so the display order does not
        /// follow the order of addition.
        /// </summary>
        private void RepopulateLists()
        {
            this.templateItemListBox.Items.Clear();

            m_templateItemTable.Clear();

            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.ActiveIdentity)
            {
                List<string> list = CMSAccess.GetTemplateList();

                if (list.Count > 0)
                {
                    foreach (string template in list)
                    {
                        // The key and display text drop the extension. The item keeps the full
                        // name, so rename and delete get the name the system uses. Of two names
                        // that are equal once extensions are dropped, only the first is listed.
                        if (m_templateItemTable.ContainsKey(Path.GetFileNameWithoutExtension(template)))
                            continue;
                        m_templateItemTable.Add(Path.GetFileNameWithoutExtension(template), new TemplateListItem(template, string.Empty));
                        templateItemListBox.Items.Add(Path.GetFileNameWithoutExtension(template));
                    }
                }
                // This early return skips the closing lines, so in CMS mode the links keep
                // whatever enabled state they already had.
                return;
            }
            else
            {
                // Only this branch reaches the closing lines, which enable the links when at least
                // one template was listed.
                List<AppData.Template> list = AppData.DA.Template.GetList();

                if (list.Count > 0)
                {
                    foreach (AppData.Template template in list)
                    {
                        // Keys and display text are the plain template names. The detail text is
                        // built from the database record and shown when the entry is selected.
                        m_templateItemTable.Add(template.Name, new TemplateListItem(template.Name, TemplateListItem.CreateTemplateDetailString(template)));
                        this.templateItemListBox.Items.Add(template.Name);
                    }
                }
            }

            // enable buttons
            this.renameTemplateHyperLink.Enabled = this.deleteTemplateHyperLink.Enabled = m_templateItemTable.Count > 0;
            this.templateItemListBox.Refresh();
        }

        /// <summary>
        /// A selection looks up its text in the table and shows the item's detail. A text missing
        /// from the table gives a null item and an empty detail, but the links are still enabled.
        /// With no selection the links are disabled, and the detail label keeps its previous text.
        /// </summary>
        private void templateItemListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.templateItemListBox.SelectedIndex > -1)
            {
                // Reads the display text at the selected index, which is the table key added in
                // RepopulateLists.
                string key = this.templateItemListBox.GetItemText(this.templateItemListBox.SelectedIndex);

                this.SelectedItem = m_templateItemTable.ContainsKey(key) ? m_templateItemTable[key] : null;

                this.ItemDetailText = (this.SelectedItem != null) ? this.SelectedItem.TemplateDetail : "";

                this.renameTemplateHyperLink.Enabled = this.deleteTemplateHyperLink.Enabled = true;
            }
            else
            {
                this.SelectedItem = null;

                this.renameTemplateHyperLink.Enabled = this.deleteTemplateHyperLink.Enabled = false;
            }
        }

        private void renameTemplateHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The null and length checks keep the empty placeholder item and a cleared selection
            // from reaching RenameTemplate.
            if (this.SelectedItem != null && this.SelectedItem.TemplateName != null && this.SelectedItem.TemplateName.Length > 0)
            {
                this.RenameTemplate(string.Copy(this.SelectedItem.TemplateName));
            }
        }

        private void deleteTemplateHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            if (this.SelectedItem != null && this.SelectedItem.TemplateName != null && this.SelectedItem.TemplateName.Length > 0)
            {
                // Nothing is deleted unless the user confirms with Yes.
                if (XtraMessageBox.Show(Properties.Resources.DeleteTemplateWarning + Environment.NewLine + Properties.Resources.AreYouSureYouWantToDoThis,
                    Properties.Resources.WarningText, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    string templateName = string.Copy(this.SelectedItem.TemplateName);

                    // A failed delete does nothing more here. Any warning shown comes from
                    // DeleteTemplate itself, and the list and events are left unchanged.
                    if (DeleteTemplate(templateName))
                    {
                        this.RepopulateLists();

                        if (TemplateDeleted != null)
                        {
                            TemplateDeleted(this, new TemplateDeletedEventArgs(templateName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container when it exists, then lets the base form
        /// release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls from the form's resources. It wires the list selection
        /// handler and the two OpenLink handlers. The OK button serves as both accept and cancel
        /// button, so Enter and Esc close the dialog with DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageTemplatesDialog));
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.templateItemListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.deleteTemplateHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.renameTemplateHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deleteTemplateHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameTemplateHyperLink.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // templateItemListBox
            // 
            this.templateItemListBox.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("templateItemListBox.Appearance.BackColor")));
            this.templateItemListBox.Appearance.Options.UseBackColor = true;
            this.templateItemListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.templateItemListBox.HotTrackItems = true;
            this.templateItemListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnClick;
            resources.ApplyResources(this.templateItemListBox, "templateItemListBox");
            this.templateItemListBox.Name = "templateItemListBox";
            this.templateItemListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.templateItemListBox.SelectedIndexChanged += new System.EventHandler(this.templateItemListBox_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.deleteTemplateHyperLink);
            this.groupControl1.Controls.Add(this.renameTemplateHyperLink);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // deleteTemplateHyperLink
            // 
            resources.ApplyResources(this.deleteTemplateHyperLink, "deleteTemplateHyperLink");
            this.deleteTemplateHyperLink.Name = "deleteTemplateHyperLink";
            this.deleteTemplateHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("deleteTemplateHyperLink.Properties.Appearance.BackColor")));
            this.deleteTemplateHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.deleteTemplateHyperLink.Properties.AutoHeight = ((bool)(resources.GetObject("deleteTemplateHyperLink.Properties.AutoHeight")));
            this.deleteTemplateHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.deleteTemplateHyperLink.Properties.Mask.EditMask = resources.GetString("deleteTemplateHyperLink.Properties.Mask.EditMask");
            this.deleteTemplateHyperLink.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("deleteTemplateHyperLink.Properties.Mask.IgnoreMaskBlank")));
            this.deleteTemplateHyperLink.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("deleteTemplateHyperLink.Properties.Mask.SaveLiteral")));
            this.deleteTemplateHyperLink.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("deleteTemplateHyperLink.Properties.Mask.ShowPlaceHolders")));
            this.deleteTemplateHyperLink.Properties.NullValuePrompt = resources.GetString("deleteTemplateHyperLink.Properties.NullValuePrompt");
            this.deleteTemplateHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.deleteTemplateHyperLink_OpenLink);
            // 
            // renameTemplateHyperLink
            // 
            resources.ApplyResources(this.renameTemplateHyperLink, "renameTemplateHyperLink");
            this.renameTemplateHyperLink.Name = "renameTemplateHyperLink";
            this.renameTemplateHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("renameTemplateHyperLink.Properties.Appearance.BackColor")));
            this.renameTemplateHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.renameTemplateHyperLink.Properties.AutoHeight = ((bool)(resources.GetObject("renameTemplateHyperLink.Properties.AutoHeight")));
            this.renameTemplateHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.renameTemplateHyperLink.Properties.Mask.EditMask = resources.GetString("renameTemplateHyperLink.Properties.Mask.EditMask");
            this.renameTemplateHyperLink.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("renameTemplateHyperLink.Properties.Mask.IgnoreMaskBlank")));
            this.renameTemplateHyperLink.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("renameTemplateHyperLink.Properties.Mask.SaveLiteral")));
            this.renameTemplateHyperLink.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("renameTemplateHyperLink.Properties.Mask.ShowPlaceHolders")));
            this.renameTemplateHyperLink.Properties.NullValuePrompt = resources.GetString("renameTemplateHyperLink.Properties.NullValuePrompt");
            this.renameTemplateHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.renameTemplateHyperLink_OpenLink);
            // 
            // ManageTemplatesDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.templateItemListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageTemplatesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deleteTemplateHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.renameTemplateHyperLink.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the name of a template that was deleted, as passed to DeleteTemplate.
    /// </summary>
    public class TemplateDeletedEventArgs : EventArgs
    {
        public string TemplateName;

        public TemplateDeletedEventArgs(string templateName)
        {
            this.TemplateName = templateName;
        }
    }

    /// <summary>
    /// Carries the stored name before a rename and the name the user entered.
    /// </summary>
    public class TemplateRenamedEventArgs : EventArgs
    {
        public string OldTemplateName;
        public string NewTemplateName;

        public TemplateRenamedEventArgs(string oldTemplateName, 
            string newTemplateName)
        {
            this.OldTemplateName = oldTemplateName;
            this.NewTemplateName = newTemplateName;
        }
    }

    /// <summary>
    /// Raised before the rename dialog opens. A handler sets Cancel to true to stop the rename.
    /// </summary>
    public class PreTemplateRenamedEventArgs : EventArgs
    {
        public string TemplateName;
        /// <summary>
        /// Starts false, so the rename proceeds unless a handler sets it.
        /// </summary>
        public bool Cancel;

        public PreTemplateRenamedEventArgs(string templateName)
        {
            this.Cancel = false;
            this.TemplateName = templateName;
        }
    }

}
