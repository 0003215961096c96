/*
 * Modal picker listing the names of persisted data views, sorted in ascending order. OK is enabled
 * only while an item is selected, and a double-click presses OK. After OK, the caller reads
 * SelectedDataViewName.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.DataMapping
{
    public class DataViewSelectionDialog : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.ImageListBoxControl dataViewsListBox;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;

        /// <summary>
        /// Returns the selected item's text, or an empty string when nothing is selected.
        /// </summary>
        public string SelectedDataViewName
        {
            get
            {
                if (dataViewsListBox.SelectedItem != null)
                    return dataViewsListBox.SelectedItem.ToString();

                return string.Empty;
            }
        }

        public DataViewSelectionDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            LoadDataViews();
            // Sets the starting state of OK from whatever is selected after loading.
            okButton.Enabled = dataViewsListBox.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Load all the data views to the list box.
        /// </summary>
        private void LoadDataViews()
        {
            // Show the persisted dataviews.
            foreach (string dataView in DataView.GetDataViewList())
                dataViewsListBox.Items.Add(dataView);
        }

        /// <summary>
        /// Routes the double-click through the OK button, so the dialog closes with its OK result.
        /// </summary>
        private void dataViewsListBox_DoubleClick(object sender, EventArgs e)
        {
            okButton.PerformClick();
        }

        private void dataViewsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps OK in step with the selection each time it changes.
            okButton.Enabled = dataViewsListBox.SelectedItems.Count > 0;
        }

        #region Cleanup

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: OK and Cancel serve as the accept and cancel buttons and carry the OK
        /// and Cancel dialog results.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataViewSelectionDialog));
            this.dataViewsListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dataViewsListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dataViewsListBox
            // 
            this.dataViewsListBox.Appearance.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dataViewsListBox.Appearance.Options.UseBackColor = true;
            this.dataViewsListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinning;
            this.dataViewsListBox.HotTrackItems = true;
            this.dataViewsListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
            resources.ApplyResources(this.dataViewsListBox, "dataViewsListBox");
            this.dataViewsListBox.Name = "dataViewsListBox";
            this.dataViewsListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.dataViewsListBox.DoubleClick += new System.EventHandler(this.dataViewsListBox_DoubleClick);
            this.dataViewsListBox.SelectedIndexChanged += new System.EventHandler(this.dataViewsListBox_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            // 
            // DataViewSelectionDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dataViewsListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DataViewSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dataViewsListBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
