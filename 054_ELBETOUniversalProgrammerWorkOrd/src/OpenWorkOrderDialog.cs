/*
 * Lists the work order records from a work order manager and lets the user pick one, exposing the
 * choice as a record or by name. The constructor fills the list box and a name-keyed table and
 * preselects the first entry. Selection changes look up the selected item's text in that table.
 * The Load handler moves the highlight onto any record assigned before the form is shown.
 * Double-clicking confirms through the OK or Cancel button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public class OpenWorkOrderDialog : DevExpress.XtraEditors.XtraForm
    {
        private WorkOrderRecord _selectedWorkOrder;
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        protected DevExpress.XtraEditors.SimpleButton cancelButton;
        protected DevExpress.XtraEditors.SimpleButton okButton;
        protected DevExpress.XtraEditors.ImageListBoxControl templateItemListBox;

        /// <summary>
        /// Order with keys that can be enumerated.
        /// </summary>
        private SortedList<string, WorkOrderRecord> _workOrderTable = new SortedList<string, WorkOrderRecord>();
        public OpenWorkOrderDialog()
        {
            this.InitializeComponent();
        }

        public OpenWorkOrderDialog(IWorkOrderManager workOrderManager)
            : this()
        {
            foreach (WorkOrderRecord rec in workOrderManager.GetList(false))
            {
                templateItemListBox.Items.Add(rec);
                // SortedList.Add throws when two records share a Name, which ends construction.
                _workOrderTable.Add(rec.Name, rec);
            }
            if (templateItemListBox.Items.Count > 0)
            {
                // The list box sorts ascending, so index 0 is the entry whose text sorts first,
                // not necessarily the first record returned.
                templateItemListBox.SelectedIndex = 0;
                this.SelectedWorkOrder = templateItemListBox.Items[0].Value as WorkOrderRecord;
            }
            else
            {
                templateItemListBox.SelectedIndex = -1;
            }
        }

        public string TemplateOpenName
        {
            get
            {
                if (this.SelectedWorkOrder == null)
                    return "";
                return this.SelectedWorkOrder.Name;
            }
            set
            {
                // An empty or unknown name clears the selection instead of throwing. For example,
                // a name absent from the table yields null, and the getter then returns "".
                if (string.IsNullOrEmpty(value) || !_workOrderTable.ContainsKey(value))
                    this.SelectedWorkOrder = null;
                else
                    this.SelectedWorkOrder = _workOrderTable[value];
            }
        }

        public WorkOrderRecord SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set { _selectedWorkOrder = value; }
        }

        /// <summary>
        /// Handle double+clicking on the Work Order selection dialog.
        /// </summary>
        private void templateItemListBox_DoubleClick(object sender, EventArgs e)
        {
            if(templateItemListBox.SelectedIndex > -1)
            {
                // Retain the selection and close the dialog
                okButton.PerformClick();
            }
            else
            {
                // Don't delete prior selection, if any; behave as cancel
                cancelButton.PerformClick();
            }
        }

        private void templateItemListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // At index -1 nothing is selected, and the prior selection is kept.
            if (templateItemListBox.SelectedIndex > -1)
            {
                // The display text serves as the table key, so it resolves only when it equals a
                // record's Name; otherwise the selection becomes null.
                string text = templateItemListBox.GetItemText(templateItemListBox.SelectedIndex);
                this.SelectedWorkOrder = (_workOrderTable.ContainsKey(text)) ? _workOrderTable[text] : null;
            }
        }

        private void OpenTemplateDialog_Load(object sender, EventArgs e)
        {
            // This runs at Load, so a TemplateOpenName or SelectedWorkOrder set after construction
            // is shown highlighted.
            if (this.SelectedWorkOrder != null)
            {
                for (int i = 0; i < templateItemListBox.Items.Count; i++)
                {
                    if (templateItemListBox.GetItemText(i).Equals(this.SelectedWorkOrder.Name))
                    {
                        templateItemListBox.SelectedIndex = i;
                        break;
                    }
                }
                // If no item text matched, the index left by the constructor is scrolled into view
                // instead.
                templateItemListBox.MakeItemVisible(templateItemListBox.SelectedIndex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenWorkOrderDialog));
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.templateItemListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.labelControl1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl1.Name = "labelControl1";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // templateItemListBox
            // 
            resources.ApplyResources(this.templateItemListBox, "templateItemListBox");
            this.templateItemListBox.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("templateItemListBox.Appearance.BackColor")));
            this.templateItemListBox.Appearance.Options.UseBackColor = true;
            this.templateItemListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.templateItemListBox.HorizontalScrollbar = true;
            this.templateItemListBox.HotTrackItems = true;
            this.templateItemListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
            this.templateItemListBox.Name = "templateItemListBox";
            this.templateItemListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.templateItemListBox.SelectedIndexChanged += new System.EventHandler(this.templateItemListBox_SelectedIndexChanged);
            this.templateItemListBox.DoubleClick += new System.EventHandler(this.templateItemListBox_DoubleClick);
            // 
            // OpenWorkOrderDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.templateItemListBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OpenWorkOrderDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OpenTemplateDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.templateItemListBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
