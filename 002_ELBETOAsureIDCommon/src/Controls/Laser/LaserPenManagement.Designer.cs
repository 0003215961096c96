using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
namespace ELBETO.AsureID.Common.Controls.Laser
{
   partial class LaserPenManagement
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaserPenManagement));
            this.MenuControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.addTextPen_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addImagePen_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.EditPen_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.Delete_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.CopyPen_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.restoreDefaultPens_ButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.new_PageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.Actions_PageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.Delete_PageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.TextPens_gridControl = new DevExpress.XtraGrid.GridControl();
            this.TextPens_bandedGridView = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.TextPen_gridBand = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Description_bandedGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Speed_bandedGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Power_bandedGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Frequency_bandedGridColumn = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.ImagePens_gridControl = new DevExpress.XtraGrid.GridControl();
            this.ImagePens_bandedGridView = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView();
            this.gridBand2 = new DevExpress.XtraGrid.Views.BandedGrid.GridBand();
            this.Description_bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Speed_bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Power_bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.Frequency_bandedGridColumn1 = new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.MenuControl)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TextPens_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextPens_bandedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePens_gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePens_bandedGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // MenuControl
            // 
            this.MenuControl.ExpandCollapseItem.Id = 0;
            this.MenuControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.MenuControl.ExpandCollapseItem,
            this.MenuControl.SearchEditItem,
            this.addTextPen_ButtonItem,
            this.addImagePen_ButtonItem,
            this.EditPen_ButtonItem,
            this.Delete_ButtonItem,
            this.CopyPen_ButtonItem,
            this.restoreDefaultPens_ButtonItem});
            this.MenuControl.Location = new System.Drawing.Point(0, 0);
            this.MenuControl.MaxItemId = 7;
            this.MenuControl.Name = "MenuControl";
            this.MenuControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.MenuControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.True;
            this.MenuControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.MenuControl.Size = new System.Drawing.Size(800, 95);
            this.MenuControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            this.MenuControl.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.MenuControl_ShowCustomizationMenu);
            // 
            // addTextPen_ButtonItem
            // 
            this.addTextPen_ButtonItem.Caption = "Add Text Pen";
            this.addTextPen_ButtonItem.Id = 1;
            this.addTextPen_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("addTextPen_ButtonItem.ImageOptions.SvgImage")));
            this.addTextPen_ButtonItem.Name = "addTextPen_ButtonItem";
            this.addTextPen_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addTextPen_ButtonItem_ItemClick);
            // 
            // addImagePen_ButtonItem
            // 
            this.addImagePen_ButtonItem.Caption = "Add Image Pen";
            this.addImagePen_ButtonItem.Id = 2;
            this.addImagePen_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("addImagePen_ButtonItem.ImageOptions.SvgImage")));
            this.addImagePen_ButtonItem.Name = "addImagePen_ButtonItem";
            this.addImagePen_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addImagePen_ButtonItem_ItemClick);
            // 
            // EditPen_ButtonItem
            // 
            this.EditPen_ButtonItem.Caption = "Edit Pen";
            this.EditPen_ButtonItem.Id = 3;
            this.EditPen_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("EditPen_ButtonItem.ImageOptions.SvgImage")));
            this.EditPen_ButtonItem.Name = "EditPen_ButtonItem";
            this.EditPen_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.EditPen_ButtonItem_ItemClick);
            // 
            // Delete_ButtonItem
            // 
            this.Delete_ButtonItem.Caption = "Delete";
            this.Delete_ButtonItem.Id = 4;
            this.Delete_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("Delete_ButtonItem.ImageOptions.SvgImage")));
            this.Delete_ButtonItem.Name = "Delete_ButtonItem";
            this.Delete_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Delete_ButtonItem_ItemClick);
            // 
            // CopyPen_ButtonItem
            // 
            this.CopyPen_ButtonItem.Caption = "Copy Pen";
            this.CopyPen_ButtonItem.Id = 5;
            this.CopyPen_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("CopyPen_ButtonItem.ImageOptions.SvgImage")));
            this.CopyPen_ButtonItem.Name = "CopyPen_ButtonItem";
            this.CopyPen_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.CopyPen_ButtonItem_ItemClick);
            // 
            // restoreDefaultPens_ButtonItem
            // 
            this.restoreDefaultPens_ButtonItem.Caption = "Restore Default Pens";
            this.restoreDefaultPens_ButtonItem.Id = 6;
            this.restoreDefaultPens_ButtonItem.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("restoreDefaultPens_ButtonItem.ImageOptions.SvgImage")));
            this.restoreDefaultPens_ButtonItem.Name = "restoreDefaultPens_ButtonItem";
            this.restoreDefaultPens_ButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.restoreDefaultPens_ButtonItem_ItemClick);
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.new_PageGroup,
            this.Actions_PageGroup,
            this.Delete_PageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            this.ribbonPage1.Text = "Laser Pens";
            // 
            // new_PageGroup
            // 
            this.new_PageGroup.ItemLinks.Add(this.addTextPen_ButtonItem);
            this.new_PageGroup.ItemLinks.Add(this.addImagePen_ButtonItem);
            this.new_PageGroup.Name = "new_PageGroup";
            this.new_PageGroup.ShowCaptionButton = false;
            this.new_PageGroup.Text = "New";
            // 
            // Actions_PageGroup
            // 
            this.Actions_PageGroup.ItemLinks.Add(this.EditPen_ButtonItem);
            this.Actions_PageGroup.ItemLinks.Add(this.CopyPen_ButtonItem);
            this.Actions_PageGroup.ItemLinks.Add(this.restoreDefaultPens_ButtonItem);
            this.Actions_PageGroup.Name = "Actions_PageGroup";
            this.Actions_PageGroup.ShowCaptionButton = false;
            this.Actions_PageGroup.Text = "Actions";
            // 
            // Delete_PageGroup
            // 
            this.Delete_PageGroup.ItemLinks.Add(this.Delete_ButtonItem);
            this.Delete_PageGroup.Name = "Delete_PageGroup";
            this.Delete_PageGroup.ShowCaptionButton = false;
            this.Delete_PageGroup.Text = "Delete";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.TextPens_gridControl);
            this.flowLayoutPanel1.Controls.Add(this.ImagePens_gridControl);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 95);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(800, 400);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // TextPens_gridControl
            // 
            this.TextPens_gridControl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TextPens_gridControl.Location = new System.Drawing.Point(0, 0);
            this.TextPens_gridControl.MainView = this.TextPens_bandedGridView;
            this.TextPens_gridControl.Margin = new System.Windows.Forms.Padding(0);
            this.TextPens_gridControl.MenuManager = this.MenuControl;
            this.TextPens_gridControl.Name = "TextPens_gridControl";
            this.TextPens_gridControl.Size = new System.Drawing.Size(800, 200);
            this.TextPens_gridControl.TabIndex = 0;
            this.TextPens_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.TextPens_bandedGridView});
            this.TextPens_gridControl.Click += new System.EventHandler(this.TextPens_gridControl_Click);
            this.TextPens_gridControl.Enter += new System.EventHandler(this.TextPens_gridControl_Enter);
            this.TextPens_gridControl.Leave += new System.EventHandler(this.TextPens_gridControl_Leave);
            // 
            // TextPens_bandedGridView
            // 
            this.TextPens_bandedGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.TextPen_gridBand});
            this.TextPens_bandedGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.Description_bandedGridColumn,
            this.Speed_bandedGridColumn,
            this.Power_bandedGridColumn,
            this.Frequency_bandedGridColumn});
            this.TextPens_bandedGridView.GridControl = this.TextPens_gridControl;
            this.TextPens_bandedGridView.Name = "TextPens_bandedGridView";
            this.TextPens_bandedGridView.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.TextPens_bandedGridView.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.TextPens_bandedGridView.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.True;
            this.TextPens_bandedGridView.OptionsView.ShowGroupPanel = false;
            this.TextPens_bandedGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.TextPens_bandedGridView_ValidateRow);
            this.TextPens_bandedGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.TextPens_bandedGridView_RowUpdated);
            this.TextPens_bandedGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Pens_bandedGridView_MouseWheel);
            // 
            // TextPen_gridBand
            // 
            this.TextPen_gridBand.Caption = "Text Pens";
            this.TextPen_gridBand.Columns.Add(this.Description_bandedGridColumn);
            this.TextPen_gridBand.Columns.Add(this.Speed_bandedGridColumn);
            this.TextPen_gridBand.Columns.Add(this.Power_bandedGridColumn);
            this.TextPen_gridBand.Columns.Add(this.Frequency_bandedGridColumn);
            this.TextPen_gridBand.Name = "TextPen_gridBand";
            this.TextPen_gridBand.VisibleIndex = 0;
            this.TextPen_gridBand.Width = 300;
            // 
            // Description_bandedGridColumn
            // 
            this.Description_bandedGridColumn.Caption = "Description";
            this.Description_bandedGridColumn.FieldName = "Name";
            this.Description_bandedGridColumn.Name = "Description_bandedGridColumn";
            this.Description_bandedGridColumn.Visible = true;
            // 
            // Speed_bandedGridColumn
            // 
            this.Speed_bandedGridColumn.Caption = "Speed";
            this.Speed_bandedGridColumn.FieldName = "Speed";
            this.Speed_bandedGridColumn.Name = "Speed_bandedGridColumn";
            this.Speed_bandedGridColumn.Visible = true;
            // 
            // Power_bandedGridColumn
            // 
            this.Power_bandedGridColumn.Caption = "Power";
            this.Power_bandedGridColumn.FieldName = "Power";
            this.Power_bandedGridColumn.Name = "Power_bandedGridColumn";
            this.Power_bandedGridColumn.Visible = true;
            // 
            // Frequency_bandedGridColumn
            // 
            this.Frequency_bandedGridColumn.Caption = "Frequency";
            this.Frequency_bandedGridColumn.FieldName = "Frequency";
            this.Frequency_bandedGridColumn.Name = "Frequency_bandedGridColumn";
            this.Frequency_bandedGridColumn.Visible = true;
            // 
            // ImagePens_gridControl
            // 
            this.ImagePens_gridControl.Location = new System.Drawing.Point(0, 200);
            this.ImagePens_gridControl.MainView = this.ImagePens_bandedGridView;
            this.ImagePens_gridControl.Margin = new System.Windows.Forms.Padding(0);
            this.ImagePens_gridControl.MenuManager = this.MenuControl;
            this.ImagePens_gridControl.Name = "ImagePens_gridControl";
            this.ImagePens_gridControl.Size = new System.Drawing.Size(800, 200);
            this.ImagePens_gridControl.TabIndex = 1;
            this.ImagePens_gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ImagePens_bandedGridView});
            this.ImagePens_gridControl.Enter += new System.EventHandler(this.ImagePens_gridControl_Enter);
            this.ImagePens_gridControl.Leave += new System.EventHandler(this.ImagePens_gridControl_Leave);
            // 
            // ImagePens_bandedGridView
            // 
            this.ImagePens_bandedGridView.Bands.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.GridBand[] {
            this.gridBand2});
            this.ImagePens_bandedGridView.Columns.AddRange(new DevExpress.XtraGrid.Views.BandedGrid.BandedGridColumn[] {
            this.Description_bandedGridColumn1,
            this.Speed_bandedGridColumn1,
            this.Power_bandedGridColumn1,
            this.Frequency_bandedGridColumn1});
            this.ImagePens_bandedGridView.GridControl = this.ImagePens_gridControl;
            this.ImagePens_bandedGridView.Name = "ImagePens_bandedGridView";
            this.ImagePens_bandedGridView.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.True;
            this.ImagePens_bandedGridView.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.True;
            this.ImagePens_bandedGridView.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.True;
            this.ImagePens_bandedGridView.OptionsCustomization.AllowBandMoving = false;
            this.ImagePens_bandedGridView.OptionsCustomization.AllowBandResizing = false;
            this.ImagePens_bandedGridView.OptionsCustomization.AllowGroup = false;
            this.ImagePens_bandedGridView.OptionsCustomization.AllowMergedGrouping = DevExpress.Utils.DefaultBoolean.True;
            this.ImagePens_bandedGridView.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this.ImagePens_bandedGridView.OptionsView.ShowGroupPanel = false;
            this.ImagePens_bandedGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.ImagePens_bandedGridView_ValidateRow);
            this.ImagePens_bandedGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.ImagePens_bandedGridView_RowUpdated);
            this.ImagePens_bandedGridView.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Pens_bandedGridView_MouseWheel);
            // 
            // gridBand2
            // 
            this.gridBand2.Caption = "Image Pens";
            this.gridBand2.Columns.Add(this.Description_bandedGridColumn1);
            this.gridBand2.Columns.Add(this.Speed_bandedGridColumn1);
            this.gridBand2.Columns.Add(this.Power_bandedGridColumn1);
            this.gridBand2.Columns.Add(this.Frequency_bandedGridColumn1);
            this.gridBand2.Name = "gridBand2";
            this.gridBand2.VisibleIndex = 0;
            this.gridBand2.Width = 300;
            // 
            // Description_bandedGridColumn1
            // 
            this.Description_bandedGridColumn1.Caption = "Description";
            this.Description_bandedGridColumn1.FieldName = "Name";
            this.Description_bandedGridColumn1.Name = "Description_bandedGridColumn1";
            this.Description_bandedGridColumn1.Visible = true;
            // 
            // Speed_bandedGridColumn1
            // 
            this.Speed_bandedGridColumn1.Caption = "Speed";
            this.Speed_bandedGridColumn1.FieldName = "Speed";
            this.Speed_bandedGridColumn1.Name = "Speed_bandedGridColumn1";
            this.Speed_bandedGridColumn1.Visible = true;
            // 
            // Power_bandedGridColumn1
            // 
            this.Power_bandedGridColumn1.Caption = "Power";
            this.Power_bandedGridColumn1.FieldName = "Power";
            this.Power_bandedGridColumn1.Name = "Power_bandedGridColumn1";
            this.Power_bandedGridColumn1.Visible = true;
            // 
            // Frequency_bandedGridColumn1
            // 
            this.Frequency_bandedGridColumn1.Caption = "Frequency";
            this.Frequency_bandedGridColumn1.FieldName = "Frequency";
            this.Frequency_bandedGridColumn1.Name = "Frequency_bandedGridColumn1";
            this.Frequency_bandedGridColumn1.Visible = true;
            // 
            // LaserPenManagement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 495);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.MenuControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "LaserPenManagement";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Laser Pen Management";
            ((System.ComponentModel.ISupportInitialize)(this.MenuControl)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TextPens_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextPens_bandedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePens_gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePens_bandedGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

      }

      #endregion

      private DevExpress.XtraBars.Ribbon.RibbonControl MenuControl;
      private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
      private DevExpress.XtraBars.Ribbon.RibbonPageGroup new_PageGroup;
      private DevExpress.XtraBars.Ribbon.RibbonPageGroup Actions_PageGroup;
      private DevExpress.XtraBars.BarButtonItem addTextPen_ButtonItem;
      private DevExpress.XtraBars.BarButtonItem addImagePen_ButtonItem;
      private DevExpress.XtraBars.BarButtonItem EditPen_ButtonItem;
      private DevExpress.XtraBars.BarButtonItem Delete_ButtonItem;
      private DevExpress.XtraBars.Ribbon.RibbonPageGroup Delete_PageGroup;
      private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
      private DevExpress.XtraGrid.GridControl TextPens_gridControl;
      private BandedGridView TextPens_bandedGridView;
      private GridBand TextPen_gridBand;
      private BandedGridColumn Description_bandedGridColumn;
      private BandedGridColumn Speed_bandedGridColumn;
      private BandedGridColumn Power_bandedGridColumn;
      private BandedGridColumn Frequency_bandedGridColumn;
      private DevExpress.XtraGrid.GridControl ImagePens_gridControl;
      private BandedGridView ImagePens_bandedGridView;
      private GridBand gridBand2;
      private BandedGridColumn Description_bandedGridColumn1;
      private BandedGridColumn Speed_bandedGridColumn1;
      private BandedGridColumn Power_bandedGridColumn1;
      private BandedGridColumn Frequency_bandedGridColumn1;
      private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
      private DevExpress.XtraBars.BarButtonItem CopyPen_ButtonItem;
      private DevExpress.XtraBars.BarButtonItem restoreDefaultPens_ButtonItem;
   }
}
