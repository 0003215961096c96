/*
 * Dialog for picking the name a template is saved under. Existing names come from the CMS template
 * list or from the local database, depending on the license level. Picking a list entry fills the
 * name box, and typing a name that matches a listed key highlights that entry. The two handlers
 * reach each other through TemplateSaveName. OK, Enter or a double-click on an entry validates the
 * name, asks before overwriting a listed name, and then closes with DialogResult.OK so the caller
 * can read TemplateSaveName.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.AppData;
using System.IO;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.ActivIdentity;
using System.Collections.Generic;

namespace ELBETO.AsureID.Common.Controls
{
	/// <summary>
	/// Summary description for SaveTemplateDialog.
	/// </summary>
	public partial class SaveTemplateDialog : DevExpress.XtraEditors.XtraForm
	{
    /// <summary>
    /// Keys are exactly the strings shown in the list box. A typed name counts as existing only if
    /// it equals a key under the SortedList's default comparer, which is case-sensitive.
    /// </summary>
    SortedList<string, TemplateListItem> m_templateItemTable = new SortedList<string, TemplateListItem>();
    static public int TEMPLATE_NAME_MAX_CHARS = 30;
    TemplateListItem m_selectedItem = new TemplateListItem("", "");

    public SaveTemplateDialog()
		{

      InitializeComponent();
      templateItemListBox.SelectedIndex = -1;
      // The editor stops typing past the limit, and TemplateNameIsValid checks the same limit
      // again for names set in code.
      templateNameTextEdit.Properties.MaxLength = TEMPLATE_NAME_MAX_CHARS;

      if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CMSPanel)
      {
        // For a CMS name such as "Badge.xml", the key and list text are "Badge" while the item
        // keeps the full "Badge.xml".
        List<string> templateNames = CMSAccess.GetTemplateList();
        if (templateNames.Count > 0)
        {
          foreach (string templateName in templateNames)
            {
              // Two names that are equal once extensions are dropped give the same key, so only
              // the first of them is listed.
              if (m_templateItemTable.ContainsKey(Path.GetFileNameWithoutExtension(templateName)))
                continue;
              m_templateItemTable.Add(Path.GetFileNameWithoutExtension(templateName), new TemplateListItem(templateName, string.Empty));
              templateItemListBox.Items.Add(Path.GetFileNameWithoutExtension(templateName));
            }
        }
      }
      else
      {
        // The database is opened before its templates are read, and each template name serves as
        // both the list text and the key.
        ELBETO.AsureID.AppData.DA.Database.Open();
        List<AppData.Template> dbTemplates = AppData.DA.Template.GetList();

        foreach (AppData.Template t in dbTemplates)
        {
          templateItemListBox.Items.Add(t.Name);
          m_templateItemTable.Add(t.Name, new TemplateListItem(t.Name, ""));
        }
      }
		}
    
    public string TemplateSaveName
    {
      set
      {
        // The guard keeps SelectedIndexChanged and EditValueChanged from setting each other's
        // value over and over. Equal text raises no further change event.
        if (!templateNameTextEdit.Text.Equals(value))
        {
          templateNameTextEdit.Text = value;
        }
      }
      get
      {
        return templateNameTextEdit.Text;
      }
    }

    /// <summary>
    /// Shows a message for the first rule the name breaks and returns false; the rules run in
    /// order: empty, longer than TEMPLATE_NAME_MAX_CHARS, then reserved. Returns true only if the
    /// name passes all three.
    /// </summary>
    public static bool TemplateNameIsValid(string newTemplateName)
    {
      if (newTemplateName.Length == 0)
      {
        XtraMessageBox.Show(TemplateResources.TemplateSaveEmptyStringPrompt, TemplateResources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      if (newTemplateName.Length > TEMPLATE_NAME_MAX_CHARS)
      {
        XtraMessageBox.Show(TemplateResources.TemplateSaveMaxStringPrompt, TemplateResources.WarningText, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      // Bugzilla 8448: make sure our new template name does not 
      // match any names the client table name may use.  any name in 
      // the reserved list will cause bad memory accesses later.
      foreach (string reservedName in Database.RESERVED_TABLE_NAMES)
      {
        // The case-insensitive compare means any upper- or lower-case spelling of a reserved name
        // is refused.
        if (string.Compare(reservedName, newTemplateName, true) == 0)
        {
          XtraMessageBox.Show(TemplateResources.TemplateSaveReservedTableNameError,
                               TemplateResources.ErrorText, 
                               MessageBoxButtons.OK, 
                               MessageBoxIcon.Stop);
          return false;
        }
      }
      return true;
    }
    #region Event Handlers

    private void templateItemListBox_DoubleClick(object sender, EventArgs e)
    {
      // A double-click with no entry selected cancels the dialog instead of saving.
      if (templateItemListBox.SelectedIndex > -1)
        okButton.PerformClick();
      else
        cancelButton.PerformClick();
    }

    private void templateItemListBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (templateItemListBox.SelectedIndex > -1)
      {
        // The display text is the table key, so the lookup below finds the entry that was picked.
        string ItemText = templateItemListBox.GetItemText(templateItemListBox.SelectedIndex);

        if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CMSPanel)
        {
          TemplateSaveName = m_templateItemTable.ContainsKey(ItemText) ? m_templateItemTable[ItemText].TemplateName : "";
          // The extension is stripped so the box shows "Badge" rather than "Badge.xml", which
          // keeps it equal to the list key.
          TemplateSaveName = Path.GetFileNameWithoutExtension(TemplateSaveName);
        }
        else
        {
          TemplateSaveName = m_templateItemTable.ContainsKey(ItemText) ? m_templateItemTable[ItemText].TemplateName : "";
        }
      }
    }

    private void templateNameTextEdit_EditValueChanged(object sender, EventArgs e)
    {
      if (m_templateItemTable.ContainsKey(TemplateSaveName))
      {
        // Selecting the entry raises SelectedIndexChanged, which writes back the same text; the
        // setter's guard stops it there.
        templateItemListBox.SelectedItem = TemplateSaveName;
      }
      else
      {
        // Clearing the selection means a later edit is not overwritten by a stale entry; index -1
        // is ignored by SelectedIndexChanged.
        templateItemListBox.SelectedIndex = -1;
      }
    }

    private void okButton_Click(object sender, EventArgs e)
    {
      if (TemplateNameIsValid(TemplateSaveName) == false)
      {
        // error happened and was reported already
        return;
      }

      // Answering No returns without setting DialogResult, so the dialog stays open for another
      // name.
      if (m_templateItemTable.ContainsKey(TemplateSaveName))
      {
        string PromptText = TemplateResources.TemplateSaveAsOverwritePrompt;

        DialogResult response = XtraMessageBox.Show(PromptText, TemplateResources.WarningText, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
        if (response == DialogResult.No)
          return;
      }
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void templateNameTextEdit_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Character 13 is the carriage return that the Enter key produces in KeyPress.
      const int returnKeyValue = 13;

      if (e.KeyChar == returnKeyValue)
      {
        okButton.PerformClick();
      }
    }

    private void templateItemListBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      const int returnKeyValue = 13;

      // Enter in the list box acts like OK, so the selected entry's name goes through the same
      // validation and overwrite prompt.
      if (e.KeyChar == returnKeyValue)
      {
        okButton.PerformClick();
      }
    }

    #endregion
  }
}
