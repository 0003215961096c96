/*
 * Lets the user choose which work orders to export and whether custom keys and formats are
 * exported with them. The manager-taking constructor fills the list box and a name-keyed table
 * from a single GetList(false) call. SelectWorkOrderByName uses the table as a quick membership
 * check before it scans the list. After the dialog closes, the caller reads SelectedWorkOrders,
 * ExportCustomKeys and ExportFormats, which report the controls' state at that moment. The
 * Selected and All check edits share RadioGroupIndex 1, so they act as a radio pair, and checking
 * All disables the list.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.UniversalProgrammer.Base;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public class ExportWorkOrderDialog : XtraForm
    {
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.ImageListBoxControl workOrderItemListBox;
        private DevExpress.XtraEditors.CheckEdit selectedWorkOrdersCheckEdit;
        private DevExpress.XtraEditors.CheckEdit allWorkOrdersCheckEdit;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit exportFormatsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit exportKeysCheckEdit;
        /// <summary>
        /// Keyed by record name. SortedList.Add throws ArgumentException if two records share a
        /// name, so names from the manager must be unique.
        /// </summary>
        private SortedList<string, WorkOrderRecord> _workOrderTable = new SortedList<string, WorkOrderRecord>();

        public ExportWorkOrderDialog()
        {
            this.InitializeComponent();
        }

        public ExportWorkOrderDialog(IWorkOrderManager workOrderManager) : this()
        {
            foreach (WorkOrderRecord record in workOrderManager.GetList(false))
            {
                this.workOrderItemListBox.Items.Add(record);
                this._workOrderTable.Add(record.Name, record);
            }
            if (this.workOrderItemListBox.ItemCount > 0)
            {
                // Clears any selection, so the user starts with nothing picked.
                this.workOrderItemListBox.SelectedIndex = -1;
            }
        }

        public bool ExportCustomKeys
        {
            get
            {
                return this.exportKeysCheckEdit.Checked;
            }
        }

        public bool ExportFormats
        {
            get
            {
                return this.exportFormatsCheckEdit.Checked;
            }
        }
        public List<WorkOrderRecord> SelectedWorkOrders
        {
            get
            {
                List<WorkOrderRecord> list = new List<WorkOrderRecord>();
                // Only highlighted entries count when Selected is checked. Otherwise every entry
                // is returned, including when neither option is checked. For example, with 5
                // entries listed and 2 highlighted, All gives 5 and Selected gives 2.
                if (this.selectedWorkOrdersCheckEdit.Checked)
                {
                    foreach (ListBoxItem item in this.workOrderItemListBox.SelectedItems)
                    {
                        list.Add(item.Value as WorkOrderRecord);
                    }
                }
                else
                {
                    foreach (ListBoxItem item in this.workOrderItemListBox.Items)
                    {
                        list.Add(item.Value as WorkOrderRecord);
                    }
                }
                return list;
            }
        }
        public void SelectWorkOrderByName(string name)
        {
            // A null, empty or unknown name does nothing, and no list scan is made for it.
            if (!string.IsNullOrEmpty(name) && this._workOrderTable.ContainsKey(name))
            {
                foreach (ListBoxItem item in this.workOrderItemListBox.Items)
                {
                    if ((item.Value as WorkOrderRecord).Name == name)
                    {
                        this.workOrderItemListBox.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void allWorkOrdersCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Selection does not matter while All is checked, so the list is greyed out.
            this.workOrderItemListBox.Enabled = !this.allWorkOrdersCheckEdit.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportWorkOrderDialog));
            this.workOrderItemListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.selectedWorkOrdersCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.allWorkOrdersCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.exportKeysCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.exportFormatsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.workOrderItemListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedWorkOrdersCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.allWorkOrdersCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.exportKeysCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFormatsCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // workOrderItemListBox
            // 
            this.workOrderItemListBox.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("workOrderItemListBox.Appearance.BackColor")));
            this.workOrderItemListBox.Appearance.Options.UseBackColor = true;
            this.workOrderItemListBox.HighlightedItemStyle = DevExpress.XtraEditors.HighlightStyle.Skinned;
            this.workOrderItemListBox.HotTrackItems = true;
            this.workOrderItemListBox.HotTrackSelectMode = DevExpress.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
            resources.ApplyResources(this.workOrderItemListBox, "workOrderItemListBox");
            this.workOrderItemListBox.Name = "workOrderItemListBox";
            this.workOrderItemListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.workOrderItemListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // selectedWorkOrdersCheckEdit
            // 
            resources.ApplyResources(this.selectedWorkOrdersCheckEdit, "selectedWorkOrdersCheckEdit");
            this.selectedWorkOrdersCheckEdit.Name = "selectedWorkOrdersCheckEdit";
            this.selectedWorkOrdersCheckEdit.Properties.Caption = resources.GetString("selectedWorkOrdersCheckEdit.Properties.Caption");
            this.selectedWorkOrdersCheckEdit.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.selectedWorkOrdersCheckEdit.Properties.RadioGroupIndex = 1;
            // 
            // allWorkOrdersCheckEdit
            // 
            resources.ApplyResources(this.allWorkOrdersCheckEdit, "allWorkOrdersCheckEdit");
            this.allWorkOrdersCheckEdit.Name = "allWorkOrdersCheckEdit";
            this.allWorkOrdersCheckEdit.Properties.Caption = resources.GetString("allWorkOrdersCheckEdit.Properties.Caption");
            this.allWorkOrdersCheckEdit.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this.allWorkOrdersCheckEdit.Properties.RadioGroupIndex = 1;
            this.allWorkOrdersCheckEdit.TabStop = false;
            this.allWorkOrdersCheckEdit.CheckedChanged += new System.EventHandler(this.allWorkOrdersCheckEdit_CheckedChanged);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.exportFormatsCheckEdit);
            this.groupControl1.Controls.Add(this.exportKeysCheckEdit);
            this.groupControl1.Name = "groupControl1";
            // 
            // exportKeysCheckEdit
            // 
            resources.ApplyResources(this.exportKeysCheckEdit, "exportKeysCheckEdit");
            this.exportKeysCheckEdit.Name = "exportKeysCheckEdit";
            this.exportKeysCheckEdit.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption1");
            // 
            // exportFormatsCheckEdit
            // 
            resources.ApplyResources(this.exportFormatsCheckEdit, "exportFormatsCheckEdit");
            this.exportFormatsCheckEdit.Name = "exportFormatsCheckEdit";
            this.exportFormatsCheckEdit.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // ExportWorkOrderDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.allWorkOrdersCheckEdit);
            this.Controls.Add(this.selectedWorkOrdersCheckEdit);
            this.Controls.Add(this.workOrderItemListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportWorkOrderDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.workOrderItemListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedWorkOrdersCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.allWorkOrdersCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.exportKeysCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exportFormatsCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
