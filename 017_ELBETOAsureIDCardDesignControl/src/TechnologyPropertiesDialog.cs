using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.iDirector;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of an iDirector chip technology: one page per active application (or only
    /// the given one), each an iDirectorAppControl. OK saves every page.
    /// </summary>
    public class TechnologyPropertiesDialog : Form
    {
        private List<iDirectorAppControl> m_appControls = new List<iDirectorAppControl>();

        internal TechnologyPropertiesDialog(DataSourceManager dataSourceManager, AsDesignObjectTechnology technology, bool addingObject, uint? appID)
        {
            Text = Properties.Resources.ChipProperties;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 480);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            foreach (KeyValuePair<uint, DirApplicationObject> application in technology.TemplateIDirectorObject.ActiveApplicationObjects)
            {
                if (appID.HasValue && application.Key != appID.Value)
                    continue;
                iDirectorAppControl appControl = new iDirectorAppControl(application.Value, technology, dataSourceManager);
                appControl.Dock = DockStyle.Fill;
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
