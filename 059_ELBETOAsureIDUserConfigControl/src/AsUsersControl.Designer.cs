namespace ELBETO.AsureID.UserConfig.Control
{
    partial class AsUsersControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public class CustomGridLocalizer : DevExpress.XtraGrid.Localization.GridLocalizer
        {
            public override string GetLocalizedString(DevExpress.XtraGrid.Localization.GridStringId id)
            {
                var result = "";
                if (id == DevExpress.XtraGrid.Localization.GridStringId.MenuGroupNewGroupCaption)
                {
                    return ELBETO.AsureID.UserConfig.Control.Properties.Resources.strNewUserCaption;
                }
                else
                {
                    result = base.GetLocalizedString(id);
                    return result;
                }
            }
        }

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            layoutView1 = new DevExpress.XtraGrid.Views.Layout.LayoutView();
            layoutViewCard1 = new DevExpress.XtraGrid.Views.Layout.LayoutViewCard();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewCard1).BeginInit();
            SuspendLayout();
            //
            // gridControl1
            //
            gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            gridControl1.EmbeddedNavigator.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Enabled = false;
            gridControl1.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.Edit.Enabled = false;
            gridControl1.EmbeddedNavigator.Buttons.Edit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.EndEdit.Enabled = false;
            gridControl1.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.NextPage.Enabled = false;
            gridControl1.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            gridControl1.EmbeddedNavigator.Buttons.PrevPage.Enabled = false;
            gridControl1.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            gridControl1.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(gridControl1_EmbeddedNavigator_ButtonClick);
            gridControl1.Location = new System.Drawing.Point(0, 0);
            gridControl1.MainView = layoutView1;
            gridControl1.Name = "gridControl1";
            gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemTextEdit1 });
            gridControl1.Size = new System.Drawing.Size(505, 295);
            gridControl1.TabIndex = 7;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1, layoutView1 });
            gridControl1.Load += new System.EventHandler(OnLoadGridControl);
            // 
            // gridView1
            // 
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowIncrementalSearch = true;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowQuickHideColumns = false;
            gridView1.OptionsFilter.UseNewCustomFilterDialog = true;
            gridView1.OptionsMenu.EnableColumnMenu = false;
            gridView1.OptionsNavigation.AutoFocusNewRow = true;
            gridView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.gridView1_ShowingEditor);
            gridView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(gridControl_InitNewRow);
            gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(CellValueChanged);
            gridView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(CellValueChanging);
            gridView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            gridView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(ValidateRow);
            gridView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(layoutView1_RowUpdated);
            gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(ValidatingEditor);
            gridView1.Layout += new System.EventHandler(gridView1_Layout);
            // 
            // repositoryItemTextEdit1
            // 
            repositoryItemTextEdit1.AutoHeight = false;
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // layoutView1
            // 
            layoutView1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            layoutView1.GridControl = gridControl1;
            layoutView1.Name = "layoutView1";
            layoutView1.OptionsBehavior.AutoFocusCardOnScrolling = true;
            layoutView1.OptionsBehavior.AutoFocusNewCard = true;
            layoutView1.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.CacheAll;
            layoutView1.OptionsBehavior.FocusLeaveOnTab = true;
            layoutView1.OptionsCustomization.AllowFilter = false;
            layoutView1.OptionsCustomization.AllowSort = false;
            layoutView1.OptionsFilter.UseNewCustomFilterDialog = true;
            layoutView1.OptionsHeaderPanel.ShowCarouselModeButton = false;
            layoutView1.OptionsHeaderPanel.ShowColumnModeButton = false;
            layoutView1.OptionsHeaderPanel.ShowCustomizeButton = false;
            layoutView1.OptionsHeaderPanel.ShowMultiColumnModeButton = false;
            layoutView1.OptionsHeaderPanel.ShowMultiRowModeButton = false;
            layoutView1.OptionsHeaderPanel.ShowRowModeButton = false;
            layoutView1.OptionsHeaderPanel.ShowSingleModeButton = false;
            layoutView1.OptionsSelection.MultiSelect = true;
            layoutView1.OptionsView.ShowViewCaption = true;
            layoutView1.OptionsView.ViewMode = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.SingleRecord;
            layoutView1.TemplateCard = layoutViewCard1;
            layoutView1.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewCustomRowCellEditEventHandler(layoutView1_CustomRowCellEdit);
            layoutView1.CustomFieldValueStyle += new DevExpress.XtraGrid.Views.Layout.Events.LayoutViewFieldValueStyleEventHandler(layoutView1_CustomFieldValueStyle);
            layoutView1.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.layoutView1_ShowingEditor);
            layoutView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(gridControl_InitNewRow);
            layoutView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            layoutView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(CellValueChanged);
            layoutView1.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(CellValueChanging);
            layoutView1.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.gridView1_InvalidRowException);
            layoutView1.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(ValidateRow);
            layoutView1.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(layoutView1_RowUpdated);
            layoutView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(ValidatingEditor);
            layoutView1.Layout += new System.EventHandler(layoutView1_Layout);
            //
            // layoutViewCard1
            // 
            layoutViewCard1.ExpandButtonLocation = DevExpress.Utils.GroupElementLocation.AfterText;
            layoutViewCard1.Name = "layoutViewTemplateCard";
            //
            // AsUsersControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(gridControl1);
            Name = "AsUsersControl";
            Size = new System.Drawing.Size(505, 295);
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutViewCard1).EndInit();
            ResumeLayout(false);
        }

        #endregion
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Layout.LayoutView layoutView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraGrid.Views.Layout.LayoutViewCard layoutViewCard1;
    }
}
