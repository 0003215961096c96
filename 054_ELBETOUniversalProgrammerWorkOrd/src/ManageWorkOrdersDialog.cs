/*
 * Lists existing work orders and lets the user delete or rename one, depending on the mode passed
 * in. The mode only controls which hyperlink is visible, and both handlers act on the single
 * selected entry. The list is filled on Load from the manager behind the supplied
 * WorkOrderManagerControl. Each change goes to that manager or control first, and the list entry
 * is then updated to match. Deleting the work order that is currently open also closes it through
 * the control.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.UniversalProgrammer.Core;
using ELBETO.UniversalProgrammer.WorkOrderControl.Properties;
using System;
using System.Collections.Generic;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public class ManageWorkOrdersDialog : XtraForm
    {
        /// <summary>
        /// Supplied by the two-argument constructor. The Load handler and both link handlers reach
        /// the manager through it.
        /// </summary>
        private WorkOrderManagerControl _workOrderManagerControl;
        private System.ComponentModel.IContainer components;
        protected DevExpress.XtraEditors.SimpleButton okButton;
        protected DevExpress.XtraEditors.ImageListBoxControl workOrderItemListBox;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.HyperLinkEdit deleteHyperLinkEdit;
        private DevExpress.XtraEditors.HyperLinkEdit renameHyperLink;

        public ManageWorkOrdersDialog()
        {
            this.InitializeComponent();
        }

        public ManageWorkOrdersDialog(ManageWorkOrderMode mode, WorkOrderManagerControl workOrderManagerControl) : this()
        {
            // One link is shown for Delete and the other for Rename. Any other mode value hides
            // both.
            this.deleteHyperLinkEdit.Visible = mode == ManageWorkOrderMode.Delete;
            this.renameHyperLink.Visible = mode == ManageWorkOrderMode.Rename;
            this._workOrderManagerControl = workOrderManagerControl;
        }

        private WorkOrderRecord SelectedWorkOrder
        {
            get
            {
                // Returns null when nothing is selected, and in that case the handlers do nothing.
                if (this.workOrderItemListBox.SelectedItem != null)
                {
                    return this.workOrderItemListBox.SelectedValue as WorkOrderRecord;
                }
                return null;
            }
        }
        private void LoadWorkOrders()
        {
            foreach (WorkOrderRecord record in this._workOrderManagerControl.WorkOrderManager.GetList(false))
            {
                this.workOrderItemListBox.Items.Add(record);
            }
            if (this.workOrderItemListBox.Items.Count > 0)
            {
                // Preselects the first entry in sorted order, so a link click has a target right
                // away.
                this.workOrderItemListBox.SelectedIndex = 0;
            }
        }

        private void deleteHyperLinkEdit_OpenLink(object sender, OpenLinkEventArgs e)
        {
            WorkOrderRecord selectedWorkOrder = this.SelectedWorkOrder;
            if (selectedWorkOrder != null)
            {
                this._workOrderManagerControl.WorkOrderManager.Remove(selectedWorkOrder);
                // Compares names rather than references, so the open work order is closed even
                // when it is held as a different record object with the same name.
                if (((this._workOrderManagerControl != null) && (this._workOrderManagerControl.CurrentWorkOrder != null)) && (this._workOrderManagerControl.CurrentWorkOrder.Name == selectedWorkOrder.Name))
                {
                    this._workOrderManagerControl.CloseWorkOrder();
                }
                // Removes the list entry only after the manager call returns, which keeps the list
                // and the store in step.
                this.workOrderItemListBox.Items.RemoveAt(this.workOrderItemListBox.SelectedIndex);
                this.workOrderItemListBox.Refresh();
            }
        }

        private void renameHyperLink_OpenLink(object sender, OpenLinkEventArgs e)
        {
            WorkOrderRecord selectedWorkOrder = this.SelectedWorkOrder;
            if (selectedWorkOrder != null)
            {
                using (ELBETO.AsureID.Common.Controls.TextEntryDialog form = new ELBETO.AsureID.Common.Controls.TextEntryDialog())
                {
                    form.Text = Resources.NewWorkOrderName;
                    form.TextEntry = selectedWorkOrder.Name;
                    if (form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        // Fetches the stored XML by ID into the record, so the record passed to
                        // RenameWorkOrder carries its data.
                        selectedWorkOrder.WorkOrderData = this._workOrderManagerControl.WorkOrderManager.GetWorkOrderXml(selectedWorkOrder.ID);
                        if (this._workOrderManagerControl.RenameWorkOrder(selectedWorkOrder, form.TextEntry))
                        {
                            // The record takes the new name only when RenameWorkOrder returns
                            // true. Cancel or a false result leaves both the record and the list
                            // entry unchanged.
                            selectedWorkOrder.Name = form.TextEntry;
                            // Replaces the entry with a new item that wraps the same record, so
                            // the list shows the new name.
                            this.workOrderItemListBox.Items[this.workOrderItemListBox.SelectedIndex] = new ImageListBoxItem(selectedWorkOrder);
                            this.workOrderItemListBox.Refresh();
                        }
                    }
                }
            }
        }

        private void ManageWorkOrdersDialog_Load(object sender, EventArgs e)
        {
            this.LoadWorkOrders();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageWorkOrdersDialog));
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.workOrderItemListBox = new DevExpress.XtraEditors.ImageListBoxControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.renameHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.deleteHyperLinkEdit = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.workOrderItemListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.renameHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteHyperLinkEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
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
            this.workOrderItemListBox.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.renameHyperLink);
            this.groupControl1.Controls.Add(this.deleteHyperLinkEdit);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // renameHyperLink
            // 
            resources.ApplyResources(this.renameHyperLink, "renameHyperLink");
            this.renameHyperLink.Name = "renameHyperLink";
            this.renameHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("renameHyperLink.Properties.Appearance.BackColor")));
            this.renameHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.renameHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.renameHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.renameHyperLink_OpenLink);
            // 
            // deleteHyperLinkEdit
            // 
            resources.ApplyResources(this.deleteHyperLinkEdit, "deleteHyperLinkEdit");
            this.deleteHyperLinkEdit.Name = "deleteHyperLinkEdit";
            this.deleteHyperLinkEdit.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("deleteHyperLinkEdit.Properties.Appearance.BackColor")));
            this.deleteHyperLinkEdit.Properties.Appearance.Options.UseBackColor = true;
            this.deleteHyperLinkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.deleteHyperLinkEdit.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.deleteHyperLinkEdit_OpenLink);
            // 
            // ManageWorkOrdersDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.workOrderItemListBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageWorkOrdersDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ManageWorkOrdersDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.workOrderItemListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.renameHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteHyperLinkEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
