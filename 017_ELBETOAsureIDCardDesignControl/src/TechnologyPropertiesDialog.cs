using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.iDirector;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of an iDirector chip technology: one page per active application (or only
    /// the given one), each an iDirectorAppControl. OK saves every page. A chip being added
    /// gets its first application here.
    /// </summary>
    public class TechnologyPropertiesDialog : Form
    {
        private List<iDirectorAppControl> m_appControls = new List<iDirectorAppControl>();
        private bool m_added;

        internal TechnologyPropertiesDialog(DataSourceManager dataSourceManager, AsDesignObjectTechnology technology, bool addingObject, uint? appID)
        {
            Text = Properties.Resources.ChipProperties;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 480);

            // A new chip takes its first application from the application wizard, on the driver
            // registered for it; a driver that can't be opened shows its own error, and the chip
            // is not added.
            if (addingObject)
            {
                try
                {
                    m_added = technology.AddApplicationToChip(dataSourceManager) != null;
                }
                catch (DirException e)
                {
                    XtraMessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                Load += delegate
                {
                    if (!m_added)
                        DialogResult = DialogResult.Cancel;
                };
            }

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (KeyValuePair<uint, DirApplicationObject> application in technology.TemplateIDirectorObject.ActiveApplicationObjects)
            {
                if (appID.HasValue && application.Key != appID.Value)
                    continue;
                iDirectorAppControl appControl = new iDirectorAppControl(application.Value, technology, dataSourceManager);
                appControl.Dock = DockStyle.Fill;
                // A field added on the page gets its data field, or only its link, as the fields
                // of an application added to the chip do.
                appControl.FieldAdded += (sender, parentAppObj, addedField, fieldDataType, fieldAccess, autoCreateDataField, textFieldIsUnicode, maxTextChars) =>
                {
                    if (autoCreateDataField)
                        technology.CreateDataFieldForAppField(dataSourceManager, parentAppObj, addedField, fieldDataType, fieldAccess, textFieldIsUnicode, maxTextChars);
                    else
                        technology.TemplateIDirectorObject.SetDataFieldInfo(parentAppObj.ID, addedField, string.Empty, fieldAccess);
                    technology.UpdateTechnologyTree();
                };
                TabPage page = new TabPage(application.Value.Name);
                page.Controls.Add(appControl);
                tabs.TabPages.Add(page);
                m_appControls.Add(appControl);
            }

            DialogLayout.AddOkCancel(this, tabs, delegate
            {
                foreach (iDirectorAppControl appControl in m_appControls)
                    appControl.SaveProperties();
                DialogResult = DialogResult.OK;
            });
        }
    }
}
