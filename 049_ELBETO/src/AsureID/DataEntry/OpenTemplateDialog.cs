/*
 * A modal chooser filled from CardSearch.GetTemplateNameList when it loads, with the first entry
 * preselected. OK, Enter, or a double-click on a selected entry closes it with DialogResult.OK,
 * and the caller then reads TemplateOpenName. Cancel and Escape return DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// Lists the templates of the application database; the one chosen is opened.
    /// </summary>
    public class OpenTemplateDialog : DevExpress.XtraEditors.XtraForm
    {
        private ListBoxControl templateListBox;
        private SimpleButton okButton;
        private SimpleButton cancelButton;

        public OpenTemplateDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the name of the template chosen (null when none is)
        /// </summary>
        public string TemplateOpenName
        {
            // Null when nothing is selected, for example when the list is empty.
            get { return templateListBox.SelectedItem as string; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The list is filled on load, so each showing reads the current names.
            foreach (string templateName in CardSearch.GetTemplateNameList())
                templateListBox.Items.Add(templateName);
            if (templateListBox.ItemCount > 0)
                templateListBox.SelectedIndex = 0;
        }

        private void templateListBox_DoubleClick(object sender, EventArgs e)
        {
            // A double-click with no selection leaves the dialog open.
            if (TemplateOpenName != null)
                DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.templateListBox = new ListBoxControl();
            this.okButton = new SimpleButton();
            this.cancelButton = new SimpleButton();
            this.SuspendLayout();
            this.templateListBox.Location = new Point(12, 12);
            this.templateListBox.Size = new Size(300, 240);
            this.templateListBox.DoubleClick += new EventHandler(this.templateListBox_DoubleClick);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(156, 262);
            this.okButton.Text = "OK";
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(237, 262);
            this.cancelButton.Text = "Cancel";
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(324, 296);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { this.templateListBox, this.okButton, this.cancelButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strOpenTemplate;
            this.ResumeLayout(false);
        }
    }
}
