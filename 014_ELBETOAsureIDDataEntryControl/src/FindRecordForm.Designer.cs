namespace ELBETO.AsureID.DataEntry.Control
{
    partial class FindRecordForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindRecordForm));
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.FindRecordFormConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.ckWildcards = new DevExpress.XtraEditors.CheckEdit();
            this.ckWholeWord = new DevExpress.XtraEditors.CheckEdit();
            this.txtFind = new DevExpress.XtraEditors.TextEdit();
            this.txtReplace = new DevExpress.XtraEditors.TextEdit();
            this.ckReplaceAll = new DevExpress.XtraEditors.CheckEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemFind = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSearchColumn = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemReplaceAll = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemReplaceWith = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemWholeWord = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnReplace = new DevExpress.XtraEditors.SimpleButton();
            this.btnOK = new ELBETO.AsureID.Common.Controls.ShortcutSimpleButton(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FindRecordFormConvertedLayout)).BeginInit();
            this.FindRecordFormConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckWildcards.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWholeWord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplace.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckReplaceAll.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFind)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSearchColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReplaceAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReplaceWith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWholeWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.EnterMoveNextControl = true;
            resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBoxEdit1.StyleController = this.FindRecordFormConvertedLayout;
            this.comboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // FindRecordFormConvertedLayout
            // 
            this.FindRecordFormConvertedLayout.AllowCustomizationMenu = false;
            resources.ApplyResources(this.FindRecordFormConvertedLayout, "FindRecordFormConvertedLayout");
            this.FindRecordFormConvertedLayout.Controls.Add(this.ckWildcards);
            this.FindRecordFormConvertedLayout.Controls.Add(this.ckWholeWord);
            this.FindRecordFormConvertedLayout.Controls.Add(this.txtFind);
            this.FindRecordFormConvertedLayout.Controls.Add(this.comboBoxEdit1);
            this.FindRecordFormConvertedLayout.Controls.Add(this.txtReplace);
            this.FindRecordFormConvertedLayout.Controls.Add(this.ckReplaceAll);
            this.FindRecordFormConvertedLayout.Name = "FindRecordFormConvertedLayout";
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.AllowHandleDeleteKey = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.EnableUndoManager = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.ShowLayoutTreeView = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.ShowLoadButton = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.ShowRedoButton = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.ShowSaveButton = false;
            this.FindRecordFormConvertedLayout.OptionsCustomizationForm.ShowUndoButton = false;
            this.FindRecordFormConvertedLayout.Root = this.layoutControlGroup1;
            this.FindRecordFormConvertedLayout.GroupExpandChanged += new DevExpress.XtraLayout.Utils.LayoutGroupEventHandler(this.FindRecordFormConvertedLayout_GroupExpandChanged);
            // 
            // ckWildcards
            // 
            resources.ApplyResources(this.ckWildcards, "ckWildcards");
            this.ckWildcards.Name = "ckWildcards";
            this.ckWildcards.Properties.Caption = resources.GetString("ckWildcards.Properties.Caption");
            this.ckWildcards.StyleController = this.FindRecordFormConvertedLayout;
            this.ckWildcards.CheckedChanged += new System.EventHandler(this.ckWildcards_CheckedChanged);
            // 
            // ckWholeWord
            // 
            resources.ApplyResources(this.ckWholeWord, "ckWholeWord");
            this.ckWholeWord.Name = "ckWholeWord";
            this.ckWholeWord.Properties.Caption = resources.GetString("ckWholeWord.Properties.Caption");
            this.ckWholeWord.StyleController = this.FindRecordFormConvertedLayout;
            this.ckWholeWord.CheckedChanged += new System.EventHandler(this.ckWholeWord_CheckedChanged);
            // 
            // txtFind
            // 
            this.txtFind.EnterMoveNextControl = true;
            resources.ApplyResources(this.txtFind, "txtFind");
            this.txtFind.Name = "txtFind";
            this.txtFind.StyleController = this.FindRecordFormConvertedLayout;
            this.txtFind.EditValueChanged += new System.EventHandler(this.textEdit1_EditValueChanged);
            this.txtFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFind_KeyDown);
            // 
            // txtReplace
            // 
            this.txtReplace.EnterMoveNextControl = true;
            resources.ApplyResources(this.txtReplace, "txtReplace");
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.StyleController = this.FindRecordFormConvertedLayout;
            this.txtReplace.EditValueChanged += new System.EventHandler(this.txtReplace_EditValueChanged);
            // 
            // ckReplaceAll
            // 
            resources.ApplyResources(this.ckReplaceAll, "ckReplaceAll");
            this.ckReplaceAll.Name = "ckReplaceAll";
            this.ckReplaceAll.Properties.Caption = resources.GetString("ckReplaceAll.Properties.Caption");
            this.ckReplaceAll.StyleController = this.FindRecordFormConvertedLayout;
            this.ckReplaceAll.CheckedChanged += new System.EventHandler(this.ckReplaceAll_CheckedChanged);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemFind,
            this.layoutControlItemSearchColumn,
            this.layoutControlItemReplaceAll,
            this.layoutControlItemReplaceWith,
            this.layoutControlItemWholeWord,
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(323, 191);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItemFind
            // 
            this.layoutControlItemFind.Control = this.txtFind;
            resources.ApplyResources(this.layoutControlItemFind, "layoutControlItemFind");
            this.layoutControlItemFind.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItemFind.Name = "layoutControlItemFind";
            this.layoutControlItemFind.Size = new System.Drawing.Size(323, 40);
            this.layoutControlItemFind.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemFind.TextSize = new System.Drawing.Size(75, 13);
            // 
            // layoutControlItemSearchColumn
            // 
            this.layoutControlItemSearchColumn.Control = this.comboBoxEdit1;
            resources.ApplyResources(this.layoutControlItemSearchColumn, "layoutControlItemSearchColumn");
            this.layoutControlItemSearchColumn.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemSearchColumn.Name = "layoutControlItemSearchColumn";
            this.layoutControlItemSearchColumn.Size = new System.Drawing.Size(323, 40);
            this.layoutControlItemSearchColumn.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemSearchColumn.TextSize = new System.Drawing.Size(75, 13);
            // 
            // layoutControlItemReplaceAll
            // 
            this.layoutControlItemReplaceAll.Control = this.ckReplaceAll;
            resources.ApplyResources(this.layoutControlItemReplaceAll, "layoutControlItemReplaceAll");
            this.layoutControlItemReplaceAll.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItemReplaceAll.Name = "layoutControlItemReplaceAll";
            this.layoutControlItemReplaceAll.Size = new System.Drawing.Size(323, 23);
            this.layoutControlItemReplaceAll.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemReplaceAll.TextToControlDistance = 0;
            this.layoutControlItemReplaceAll.TextVisible = false;
            // 
            // layoutControlItemReplaceWith
            // 
            this.layoutControlItemReplaceWith.Control = this.txtReplace;
            resources.ApplyResources(this.layoutControlItemReplaceWith, "layoutControlItemReplaceWith");
            this.layoutControlItemReplaceWith.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItemReplaceWith.Name = "layoutControlItemReplaceWith";
            this.layoutControlItemReplaceWith.Size = new System.Drawing.Size(323, 40);
            this.layoutControlItemReplaceWith.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemReplaceWith.TextSize = new System.Drawing.Size(75, 13);
            // 
            // layoutControlItemWholeWord
            // 
            this.layoutControlItemWholeWord.Control = this.ckWholeWord;
            resources.ApplyResources(this.layoutControlItemWholeWord, "layoutControlItemWholeWord");
            this.layoutControlItemWholeWord.Location = new System.Drawing.Point(0, 143);
            this.layoutControlItemWholeWord.Name = "layoutControlItemWholeWord";
            this.layoutControlItemWholeWord.Size = new System.Drawing.Size(323, 23);
            this.layoutControlItemWholeWord.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemWholeWord.TextToControlDistance = 0;
            this.layoutControlItemWholeWord.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ckWildcards;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 166);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(323, 25);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.btnReplace);
            this.panelControl1.Controls.Add(this.btnOK);
            this.panelControl1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // btnReplace
            // 
            resources.ApplyResources(this.btnReplace, "btnReplace");
            this.btnReplace.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Manager = this.barManager1;
            this.btnOK.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnOK.Name = "btnOK";
            this.btnOK.Shortcut = System.Windows.Forms.Keys.F3;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.MinimumSize = new System.Drawing.Size(0, 23);
            this.btnCancel.Name = "btnCancel";
            // 
            // FindRecordForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.FindRecordFormConvertedLayout);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindRecordForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.FindRecordForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindRecordForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FindRecordFormConvertedLayout)).EndInit();
            this.FindRecordFormConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ckWildcards.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckWholeWord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFind.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReplace.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckReplaceAll.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFind)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSearchColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReplaceAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemReplaceWith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemWholeWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.TextEdit txtFind;
        private ELBETO.AsureID.Common.Controls.ShortcutSimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.TextEdit txtReplace;
        private DevExpress.XtraEditors.SimpleButton btnReplace;
        private DevExpress.XtraEditors.CheckEdit ckReplaceAll;
        private DevExpress.XtraLayout.LayoutControl FindRecordFormConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFind;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSearchColumn;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemReplaceAll;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemReplaceWith;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraEditors.CheckEdit ckWholeWord;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemWholeWord;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.CheckEdit ckWildcards;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
