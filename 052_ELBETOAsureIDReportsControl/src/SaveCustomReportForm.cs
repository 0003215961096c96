/*
 * A dialog that asks for a custom report's name and whether it is public or private. The OK and
 * Cancel buttons close it through their DialogResult, and Enter and Escape trigger them through
 * AcceptButton and CancelButton. The caller then reads ReportName and ReportAccessLevel.
 */
namespace ELBETO.AsureID.ReportsControl
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Views.Grid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraEditors;

	using ELBETO.AsureID.Template;

	public class SaveCustomReportForm : XtraForm
	{
		public SaveCustomReportForm()
		{
			InitializeComponent();

			// Set after InitializeComponent so it applies to the editor created there; names are
			// capped at 50 characters.
			reportNameTextEdit.Properties.MaxLength = 50;
		}

		#region properties.properties

		public string ReportName
		{
			get { return reportNameTextEdit.Text; }
			set { reportNameTextEdit.Text = value; }
		}

		public CustomReportAccessLevel ReportAccessLevel
		{
			get
			{
				// Both check edits share RadioGroupIndex 0 and so act as radio buttons; only the
				// public one is read, so the result is Private whenever it is unchecked.
				if(!publicReportCheckEdit.Checked)
					return CustomReportAccessLevel.Private;
				else
					return CustomReportAccessLevel.Public;
			}
		}

		#endregion


		#region Dispose and InitializeComponent methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components can be null because InitializeComponent never assigns it.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveCustomReportForm));
			this.reportNameTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.publicReportCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.privateReportCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)(this.reportNameTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.publicReportCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.privateReportCheckEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// reportNameTextEdit
			// 
			resources.ApplyResources(this.reportNameTextEdit, "reportNameTextEdit");
			this.reportNameTextEdit.Name = "reportNameTextEdit";
			// 
			// publicReportCheckEdit
			// 
			resources.ApplyResources(this.publicReportCheckEdit, "publicReportCheckEdit");
			this.publicReportCheckEdit.Name = "publicReportCheckEdit";
			this.publicReportCheckEdit.Properties.Caption = resources.GetString("publicReportCheckEdit.Properties.Caption");
			this.publicReportCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Select;
			this.publicReportCheckEdit.Properties.RadioGroupIndex = 0;
			this.publicReportCheckEdit.TabStop = false;
			// 
			// privateReportCheckEdit
			// 
			resources.ApplyResources(this.privateReportCheckEdit, "privateReportCheckEdit");
			this.privateReportCheckEdit.Name = "privateReportCheckEdit";
			this.privateReportCheckEdit.Properties.Caption = resources.GetString("privateReportCheckEdit.Properties.Caption");
			this.privateReportCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Select;
			this.privateReportCheckEdit.Properties.RadioGroupIndex = 0;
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
			// labelControl1
			// 
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			// 
			// SaveCustomReportForm
			// 
			this.AcceptButton = this.okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.privateReportCheckEdit);
			this.Controls.Add(this.publicReportCheckEdit);
			this.Controls.Add(this.reportNameTextEdit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SaveCustomReportForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.reportNameTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.publicReportCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.privateReportCheckEdit.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		#region control members

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.TextEdit reportNameTextEdit;
		private DevExpress.XtraEditors.CheckEdit publicReportCheckEdit;
		private DevExpress.XtraEditors.CheckEdit privateReportCheckEdit;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.LabelControl labelControl1;

		#endregion
	}
}
