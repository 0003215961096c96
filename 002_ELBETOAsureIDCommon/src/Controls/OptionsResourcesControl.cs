using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// The Shared Resources page of the options dialog: the applets the program has loaded, each
    /// with its version and the file it was loaded from. Nothing on it is edited.
    /// </summary>
    public class OptionsResourcesControl : XtraUserControl, IOptionsDialogControl
    {
        public OptionsResourcesControl(List<IRibbonApplet> applets)
        {
            Size = new Size(380, 300);
            var list = new ListView { Name = "appletListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Applet", 140);
            list.Columns.Add("Version", 80);
            list.Columns.Add("File", 150);
            foreach (IRibbonApplet applet in applets)
            {
                list.Items.Add(new ListViewItem(new[]
                {
                    applet.AppletName,
                    applet.AppletVersion != null ? applet.AppletVersion.ToString() : string.Empty,
                    System.IO.Path.GetFileName(applet.GetType().Assembly.Location)
                }));
            }
            Controls.Add(list);
        }

        public string OptionName
        {
            get { return "Shared Resources"; }
        }

        public Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected(bool selected)
        {
        }

        public void OnOptionsDialogClosing(DialogResult dialogResult)
        {
        }
    }
}
