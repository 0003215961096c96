namespace ELBETO.AsureID.CompactNativeAccessDatabase
{
    partial class CompactDatabaseWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompactDatabaseWizard));
            DevExpress.XtraCharts.SimpleDiagram3D simpleDiagram3D1 = new DevExpress.XtraCharts.SimpleDiagram3D();
            DevExpress.XtraCharts.Series series1 = new DevExpress.XtraCharts.Series();
            DevExpress.XtraCharts.Pie3DSeriesLabel pie3DSeriesLabel1 = new DevExpress.XtraCharts.Pie3DSeriesLabel();
            DevExpress.XtraCharts.PiePointOptions piePointOptions1 = new DevExpress.XtraCharts.PiePointOptions();
            DevExpress.XtraCharts.SeriesPoint seriesPoint1 = new DevExpress.XtraCharts.SeriesPoint("Used", new object[] { ((object)(20D)) }, 0);
            DevExpress.XtraCharts.SeriesPoint seriesPoint2 = new DevExpress.XtraCharts.SeriesPoint("Available", new object[] { ((object)(80D)) }, 1);
            DevExpress.XtraCharts.Pie3DSeriesView pie3DSeriesView1 = new DevExpress.XtraCharts.Pie3DSeriesView();
            DevExpress.XtraCharts.Pie3DSeriesLabel pie3DSeriesLabel2 = new DevExpress.XtraCharts.Pie3DSeriesLabel();
            DevExpress.XtraCharts.Pie3DSeriesView pie3DSeriesView2 = new DevExpress.XtraCharts.Pie3DSeriesView();
            DevExpress.XtraCharts.ChartTitle chartTitle1 = new DevExpress.XtraCharts.ChartTitle();
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.compactAndRepairWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.compactButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.dbUtilizationWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.freeSpaceTextEdit = new System.Windows.Forms.TextBox();
            this.usedSpaceTextEdit = new System.Windows.Forms.TextBox();
            this.dbLocationTextEdit = new System.Windows.Forms.TextBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.warningLabel = new DevExpress.XtraEditors.LabelControl();
            this.freeSpaceLabel = new DevExpress.XtraEditors.LabelControl();
            this.usedSpaceLabel = new DevExpress.XtraEditors.LabelControl();
            this.chartControl1 = new DevExpress.XtraCharts.ChartControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.compactAndRepairWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).BeginInit();
            this.dbUtilizationWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram3D1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView2)).BeginInit();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Appearance.Page.BackColor = ((System.Drawing.Color)(resources.GetObject("wizardControl1.Appearance.Page.BackColor")));
            this.wizardControl1.Appearance.Page.Options.UseBackColor = true;
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.compactAndRepairWizardPage);
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.dbUtilizationWizardPage);
            resources.ApplyResources(this.wizardControl1, "wizardControl1");
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.dbUtilizationWizardPage,
            this.compactAndRepairWizardPage,
            this.completionWizardPage1});
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.CancelClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_CancelClick);
            this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
            this.wizardControl1.NextClick += new DevExpress.XtraWizard.WizardCommandButtonClickEventHandler(this.wizardControl1_NextClick);
            // 
            // welcomeWizardPage1
            // 
            resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            // 
            // compactAndRepairWizardPage
            // 
            this.compactAndRepairWizardPage.Controls.Add(this.compactButton);
            this.compactAndRepairWizardPage.Controls.Add(this.labelControl2);
            this.compactAndRepairWizardPage.Controls.Add(this.memoEdit1);
            resources.ApplyResources(this.compactAndRepairWizardPage, "compactAndRepairWizardPage");
            this.compactAndRepairWizardPage.Name = "compactAndRepairWizardPage";
            // 
            // compactButton
            // 
            resources.ApplyResources(this.compactButton, "compactButton");
            this.compactButton.Name = "compactButton";
            this.compactButton.Click += new System.EventHandler(this.compactButton_Click);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // memoEdit1
            // 
            resources.ApplyResources(this.memoEdit1, "memoEdit1");
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Properties.ReadOnly = true;
            // 
            // completionWizardPage1
            // 
            this.completionWizardPage1.Name = "completionWizardPage1";
            resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
            // 
            // dbUtilizationWizardPage
            // 
            this.dbUtilizationWizardPage.Controls.Add(this.freeSpaceTextEdit);
            this.dbUtilizationWizardPage.Controls.Add(this.usedSpaceTextEdit);
            this.dbUtilizationWizardPage.Controls.Add(this.dbLocationTextEdit);
            this.dbUtilizationWizardPage.Controls.Add(this.labelControl1);
            this.dbUtilizationWizardPage.Controls.Add(this.warningLabel);
            this.dbUtilizationWizardPage.Controls.Add(this.freeSpaceLabel);
            this.dbUtilizationWizardPage.Controls.Add(this.usedSpaceLabel);
            this.dbUtilizationWizardPage.Controls.Add(this.chartControl1);
            resources.ApplyResources(this.dbUtilizationWizardPage, "dbUtilizationWizardPage");
            this.dbUtilizationWizardPage.Name = "dbUtilizationWizardPage";
            // 
            // freeSpaceTextEdit
            // 
            resources.ApplyResources(this.freeSpaceTextEdit, "freeSpaceTextEdit");
            this.freeSpaceTextEdit.Name = "freeSpaceTextEdit";
            this.freeSpaceTextEdit.ReadOnly = true;
            // 
            // usedSpaceTextEdit
            // 
            resources.ApplyResources(this.usedSpaceTextEdit, "usedSpaceTextEdit");
            this.usedSpaceTextEdit.Name = "usedSpaceTextEdit";
            this.usedSpaceTextEdit.ReadOnly = true;
            // 
            // dbLocationTextEdit
            // 
            resources.ApplyResources(this.dbLocationTextEdit, "dbLocationTextEdit");
            this.dbLocationTextEdit.Name = "dbLocationTextEdit";
            this.dbLocationTextEdit.ReadOnly = true;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // warningLabel
            // 
            this.warningLabel.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("warningLabel.Appearance.ForeColor")));
            this.warningLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.warningLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.warningLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.warningLabel.AutoEllipsis = true;
            resources.ApplyResources(this.warningLabel, "warningLabel");
            this.warningLabel.Name = "warningLabel";
            // 
            // freeSpaceLabel
            // 
            resources.ApplyResources(this.freeSpaceLabel, "freeSpaceLabel");
            this.freeSpaceLabel.Name = "freeSpaceLabel";
            // 
            // usedSpaceLabel
            // 
            resources.ApplyResources(this.usedSpaceLabel, "usedSpaceLabel");
            this.usedSpaceLabel.Name = "usedSpaceLabel";
            // 
            // chartControl1
            // 
            this.chartControl1.BackColor = System.Drawing.Color.Transparent;
            this.chartControl1.BorderOptions.Color = System.Drawing.Color.Transparent;
            this.chartControl1.BorderOptions.Visible = false;
            simpleDiagram3D1.RotationMatrixSerializable = "0.999111970846696;0.0116726101848226;-0.0404848105133814;0;-0.0319887780157623;0.835507664946981;-0.548546862078258;0;0.0274223958087091;0.549354796089302;0.835139102318766;0;0;0;0;1";
            this.chartControl1.Diagram = simpleDiagram3D1;
            this.chartControl1.Legend.Visible = false;
            resources.ApplyResources(this.chartControl1, "chartControl1");
            this.chartControl1.Name = "chartControl1";
            pie3DSeriesLabel1.LineVisible = true;
            pie3DSeriesLabel1.Position = DevExpress.XtraCharts.PieSeriesLabelPosition.Inside;
            series1.Label = pie3DSeriesLabel1;
            resources.ApplyResources(series1, "series1");
            piePointOptions1.PointView = DevExpress.XtraCharts.PointView.ArgumentAndValues;
            piePointOptions1.ValueNumericOptions.Format = DevExpress.XtraCharts.NumericFormat.Percent;
            piePointOptions1.ValueNumericOptions.Precision = 0;
            series1.PointOptions = piePointOptions1;
            series1.Points.AddRange(new DevExpress.XtraCharts.SeriesPoint[] {
            seriesPoint1,
            seriesPoint2});
            pie3DSeriesView1.Depth = 10;
            series1.View = pie3DSeriesView1;
            this.chartControl1.SeriesSerializable = new DevExpress.XtraCharts.Series[] {
            series1};
            pie3DSeriesLabel2.LineVisible = true;
            this.chartControl1.SeriesTemplate.Label = pie3DSeriesLabel2;
            this.chartControl1.SeriesTemplate.View = pie3DSeriesView2;
            resources.ApplyResources(chartTitle1, "chartTitle1");
            chartTitle1.WordWrap = true;
            this.chartControl1.Titles.AddRange(new DevExpress.XtraCharts.ChartTitle[] {
            chartTitle1});
            // 
            // CompactDatabaseWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl1);
            this.Name = "CompactDatabaseWizard";
            this.Load += new System.EventHandler(this.CompactDatabaseWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.compactAndRepairWizardPage.ResumeLayout(false);
            this.compactAndRepairWizardPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoEdit1.Properties)).EndInit();
            this.dbUtilizationWizardPage.ResumeLayout(false);
            this.dbUtilizationWizardPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(simpleDiagram3D1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(series1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pie3DSeriesView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage compactAndRepairWizardPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraEditors.SimpleButton compactButton;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraWizard.WizardPage dbUtilizationWizardPage;
        private DevExpress.XtraCharts.ChartControl chartControl1;
        private System.Windows.Forms.TextBox freeSpaceTextEdit;
        private System.Windows.Forms.TextBox usedSpaceTextEdit;
        private System.Windows.Forms.TextBox dbLocationTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl warningLabel;
        private DevExpress.XtraEditors.LabelControl freeSpaceLabel;
        private DevExpress.XtraEditors.LabelControl usedSpaceLabel;
    }
}
