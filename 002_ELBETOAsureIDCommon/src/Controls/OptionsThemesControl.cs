using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// The Appearance page of the options dialog: the skin the program is drawn with, stored as
    /// the SkinName setting that the main form applies at start.
    /// </summary>
    public class OptionsThemesControl : XtraUserControl, IOptionsDialogControl
    {
        private static readonly string[] s_skinNames =
        {
            "Blue", "Black", "Caramel", "Money Twins", "Lilian", "The Asphalt World", "iMaginary",
            "Office 2007 Blue", "Office 2007 Black", "Office 2007 Silver", "Office 2010 Blue",
            "Office 2010 Black", "Office 2010 Silver", "Seven", "Seven Classic", "DevExpress Style"
        };

        private readonly ListBoxControl skinListBox = new ListBoxControl();

        public OptionsThemesControl()
        {
            Size = new Size(380, 300);
            var group = new GroupControl { Text = "Skin", Dock = DockStyle.Fill, Name = "skinGroupControl" };
            skinListBox.Name = "skinListBox";
            skinListBox.Dock = DockStyle.Fill;
            skinListBox.Items.AddRange(s_skinNames);
            if (!skinListBox.Items.Contains(UserLookAndFeel.Default.SkinName))
            {
                skinListBox.Items.Add(UserLookAndFeel.Default.SkinName);
            }
            skinListBox.SelectedItem = UserLookAndFeel.Default.SkinName;
            group.Controls.Add(skinListBox);
            Controls.Add(group);
        }

        public string OptionName
        {
            get { return "Appearance"; }
        }

        public Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected(bool selected)
        {
        }

        /// <summary>
        /// On OK the chosen skin is applied at once and stored for the next start.
        /// </summary>
        public void OnOptionsDialogClosing(DialogResult dialogResult)
        {
            string skinName = skinListBox.SelectedItem as string;
            if (dialogResult == DialogResult.OK && !string.IsNullOrEmpty(skinName))
            {
                UserLookAndFeel.Default.SkinName = skinName;
                DA.Config.Update("SkinName", skinName);
            }
        }
    }
}
