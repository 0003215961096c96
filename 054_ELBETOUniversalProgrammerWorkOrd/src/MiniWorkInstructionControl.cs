/*
 * Shows one work instruction as a hyperlink labelled with its plugin's name and description, and
 * reports user actions to its owner through events. Clicking the link raises
 * ModifyWorkInstruction, and deleteButton_Click raises RemoveWorkInstruction. Both events pass
 * this control as sender, so a handler can read WorkInstruction to tell which instruction is
 * meant.
 */
using DevExpress.XtraEditors;
using ELBETO.UniversalProgrammer.Base;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public class MiniWorkInstructionControl : UserControl
    {
        private IWorkOrderInstruction _workInstruction;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.HyperLinkEdit editWorkInstructionHyperLink;

        public event EventHandler RemoveWorkInstruction;

        public event EventHandler ModifyWorkInstruction;

        public MiniWorkInstructionControl(IWorkOrderInstruction workInstruction)
        {
            this.InitializeComponent();

            // Assigned through the property, so the link text is built at construction time.
            this.WorkInstruction = workInstruction;
        }

        public IWorkOrderInstruction WorkInstruction
        {
            get
            {
                return this._workInstruction;
            }
            set
            {
                this._workInstruction = value;
                // The value must be non-null, and its PluginID must resolve in PluginList. The
                // text and the tooltip get the same string. For example, plugin name Writer with
                // description Step 1 gives "Writer: Step 1".
                this.editWorkInstructionHyperLink.Text = (this.editWorkInstructionHyperLink.ToolTip = (PluginManager.Instance.PluginList[this._workInstruction.PluginID].PluginName + ": " + this._workInstruction.Description));
                
            }
        }
        private void editWorkInstructionHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            if (ModifyWorkInstruction != null)
            {
                ModifyWorkInstruction(this, EventArgs.Empty);
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (RemoveWorkInstruction != null)
            {
                RemoveWorkInstruction(this, EventArgs.Empty);
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MiniWorkInstructionControl));
            this.editWorkInstructionHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            ((System.ComponentModel.ISupportInitialize)(this.editWorkInstructionHyperLink.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // editWorkInstructionHyperLink
            // 
            resources.ApplyResources(this.editWorkInstructionHyperLink, "editWorkInstructionHyperLink");
            this.editWorkInstructionHyperLink.Name = "editWorkInstructionHyperLink";
            this.editWorkInstructionHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("editWorkInstructionHyperLink.Properties.Appearance.BackColor")));
            this.editWorkInstructionHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.editWorkInstructionHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.editWorkInstructionHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.editWorkInstructionHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.editWorkInstructionHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.editWorkInstructionHyperLink_OpenLink);
            // 
            // MiniWorkInstructionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.editWorkInstructionHyperLink);
            this.Name = "MiniWorkInstructionControl";
            ((System.ComponentModel.ISupportInitialize)(this.editWorkInstructionHyperLink.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
