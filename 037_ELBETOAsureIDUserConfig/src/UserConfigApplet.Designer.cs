namespace ELBETO.AsureID.UserConfig
{
    partial class UserConfigApplet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Control.AsUsersControl usersControl;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu1;
        private DevExpress.XtraBars.BarButtonItem barButtonAddUser;
        private DevExpress.XtraBars.BarButtonItem barButtonUpdateUser;
        private DevExpress.XtraBars.BarButtonItem barButtonRemoveUser;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupUsers;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageView;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupView;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupRecordViews;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupLayout;
        private DevExpress.XtraBars.BarButtonItem barButtonRecord;
        private DevExpress.XtraBars.BarButtonItem barButtonTable;
        private DevExpress.XtraBars.BarButtonItem barButtonSingleRow;
        private DevExpress.XtraBars.BarButtonItem barButtonCarousel;
        private DevExpress.XtraBars.BarButtonItem barButtonCustomize;
        private DevExpress.XtraBars.BarButtonGroup statusBarViewGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupClipboard;
        private DevExpress.XtraBars.BarButtonItem barButtonCut;
        private DevExpress.XtraBars.BarButtonItem barButtonCopy;
        private DevExpress.XtraBars.BarButtonItem barButtonPaste;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroupPassword;
        private DevExpress.XtraBars.BarButtonItem barButtonChangePassword;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup groupManagement;
        private DevExpress.XtraBars.BarButtonItem barButtonManageGroup;
        private DevExpress.XtraBars.BarButtonItem barButtonAssignTemplateToGroup;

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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserConfigApplet));
            this.applicationMenu1 = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.barButtonAddUser = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonUpdateUser = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonRemoveUser = new DevExpress.XtraBars.BarButtonItem();
            this.usersControl = new ELBETO.AsureID.UserConfig.Control.AsUsersControl();
            this.ribbonGroupUsers = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageView = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonGroupView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonRecord = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonTable = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupRecordViews = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonCarousel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonSingleRow = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupLayout = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonCustomize = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.statusBarViewGroup = new DevExpress.XtraBars.BarButtonGroup();
            this.ribbonGroupClipboard = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonCut = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonPaste = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonGroupPassword = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonChangePassword = new DevExpress.XtraBars.BarButtonItem();
            this.groupManagement = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.barButtonManageGroup = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonAssignTemplateToGroup = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).BeginInit();
            this.clientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonStatusBar
            resources.ApplyResources(this.ribbonStatusBar, "ribbonStatusBar");
            this.ribbonStatusBar.ItemLinks.Add(this.statusBarViewGroup);
            // 
            // clientPanel
            this.clientPanel.Controls.Add(this.usersControl);
            resources.ApplyResources(this.clientPanel, "clientPanel");
            // 
            // homePage
            this.homePage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupClipboard,
            this.ribbonGroupUsers,
            this.ribbonGroupPassword,
            this.groupManagement});
            // 
            // ribbon
            this.ribbon.ApplicationButtonDropDownControl = this.applicationMenu1;
            this.ribbon.ExpandCollapseItem.Id = 0;
            this.ribbon.ExpandCollapseItem.Name = "";
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.statusBarViewGroup,
            this.barButtonAddUser,
            this.barButtonUpdateUser,
            this.barButtonRemoveUser,
            this.barButtonRecord,
            this.barButtonTable,
            this.barButtonSingleRow,
            this.barButtonCarousel,
            this.barButtonCustomize,
            this.barButtonCut,
            this.barButtonCopy,
            this.barButtonPaste,
            this.barButtonChangePassword,
            this.barButtonManageGroup,
            this.barButtonAssignTemplateToGroup});
            this.ribbon.MaxItemId = 21;
            this.ribbon.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPageView});
            resources.ApplyResources(this.ribbon, "ribbon");
            // 
            // ribbon.Toolbar
            // 
            this.ribbon.Toolbar.ItemLinks.Add(this.barButtonUpdateUser);
            // 
            // applicationMenu1
            this.applicationMenu1.ItemLinks.Add(this.barButtonAddUser);
            this.applicationMenu1.ItemLinks.Add(this.barButtonUpdateUser);
            this.applicationMenu1.ItemLinks.Add(this.barButtonRemoveUser);
            this.applicationMenu1.Name = "applicationMenu1";
            this.applicationMenu1.Ribbon = this.ribbon;
            // 
            // barButtonAddUser
            // 
            this.barButtonAddUser.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strAddUser;
            this.barButtonAddUser.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.UserAdd_32;
            this.barButtonAddUser.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strAddUserHint;
            this.barButtonAddUser.Id = 1;
            this.barButtonAddUser.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Insert | System.Windows.Forms.Keys.Control));
            this.barButtonAddUser.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.UserAdd_32;
            this.barButtonAddUser.Name = "barButtonAddUser";
            this.barButtonAddUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addUserButtonItem_ItemClick);
            // 
            // barButtonUpdateUser
            // 
            this.barButtonUpdateUser.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strSaveUsers;
            this.barButtonUpdateUser.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Save_24;
            this.barButtonUpdateUser.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strSaveUsersHint;
            this.barButtonUpdateUser.Id = 2;
            this.barButtonUpdateUser.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control);
            this.barButtonUpdateUser.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.UsersSave;
            this.barButtonUpdateUser.Name = "barButtonUpdateUser";
            this.barButtonUpdateUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonUpdateUser_ItemClick);
            // 
            // barButtonRemoveUser
            // 
            this.barButtonRemoveUser.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strRemoveUser;
            this.barButtonRemoveUser.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.UserDelete_32;
            this.barButtonRemoveUser.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strRemoveUserHint;
            this.barButtonRemoveUser.Id = 3;
            this.barButtonRemoveUser.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Delete | System.Windows.Forms.Keys.Control));
            this.barButtonRemoveUser.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.UserDelete_32;
            this.barButtonRemoveUser.Name = "barButtonRemoveUser";
            this.barButtonRemoveUser.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeUserButtonItem_ItemClick);
            // 
            // usersControl
            this.usersControl.CurrentUser = null;
            this.usersControl.DataModified = false;
            resources.ApplyResources(this.usersControl, "usersControl");
            this.usersControl.LayoutView = DevExpress.XtraGrid.Views.Layout.LayoutViewMode.Row;
            this.usersControl.Name = "usersControl";
            // 
            // ribbonGroupUsers
            // 
            this.ribbonGroupUsers.AllowTextClipping = false;
            this.ribbonGroupUsers.ItemLinks.Add(this.barButtonAddUser);
            this.ribbonGroupUsers.ItemLinks.Add(this.barButtonRemoveUser);
            this.ribbonGroupUsers.ItemLinks.Add(this.barButtonUpdateUser);
            this.ribbonGroupUsers.Name = "ribbonGroupUsers";
            this.ribbonGroupUsers.ShowCaptionButton = false;
            this.ribbonGroupUsers.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strAsureIDUsers;
            // 
            // ribbonPageView
            this.ribbonPageView.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroupView,
            this.ribbonGroupRecordViews,
            this.ribbonGroupLayout});
            this.ribbonPageView.Name = "ribbonPageView";
            this.ribbonPageView.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strView;
            // 
            // ribbonGroupView
            this.ribbonGroupView.AllowTextClipping = false;
            this.ribbonGroupView.ItemLinks.Add(this.barButtonRecord);
            this.ribbonGroupView.ItemLinks.Add(this.barButtonTable);
            this.ribbonGroupView.Name = "ribbonGroupView";
            this.ribbonGroupView.ShowCaptionButton = false;
            this.ribbonGroupView.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strView;
            // 
            // barButtonRecord
            this.barButtonRecord.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonRecord.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strRecord;
            this.barButtonRecord.Down = true;
            this.barButtonRecord.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Record_48;
            this.barButtonRecord.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strRecordHint;
            this.barButtonRecord.Id = 7;
            this.barButtonRecord.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control);
            this.barButtonRecord.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Record_48;
            this.barButtonRecord.Name = "barButtonRecord";
            this.barButtonRecord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewCardButtonItem_ItemClick);
            // 
            // barButtonTable
            this.barButtonTable.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonTable.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strTable;
            this.barButtonTable.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Table;
            this.barButtonTable.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strTableHint;
            this.barButtonTable.Id = 8;
            this.barButtonTable.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control);
            this.barButtonTable.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Table;
            this.barButtonTable.Name = "barButtonTable";
            this.barButtonTable.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewTableButtonItem_ItemClick);
            // 
            // ribbonGroupRecordViews
            this.ribbonGroupRecordViews.AllowTextClipping = false;
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonCarousel);
            this.ribbonGroupRecordViews.ItemLinks.Add(this.barButtonSingleRow);
            this.ribbonGroupRecordViews.Name = "ribbonGroupRecordViews";
            this.ribbonGroupRecordViews.ShowCaptionButton = false;
            this.ribbonGroupRecordViews.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strRecordViews;
            // 
            // barButtonCarousel
            this.barButtonCarousel.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonCarousel.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCarousel;
            this.barButtonCarousel.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.RecordView_Carousel;
            this.barButtonCarousel.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCarouselHint;
            this.barButtonCarousel.Id = 10;
            this.barButtonCarousel.Name = "barButtonCarousel";
            this.barButtonCarousel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewCarouselButtonItem_ItemClick);
            // 
            // barButtonSingleRow
            this.barButtonSingleRow.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.barButtonSingleRow.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strSingleRow;
            this.barButtonSingleRow.Down = true;
            this.barButtonSingleRow.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.RecordView_OneRow;
            this.barButtonSingleRow.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strSingleRowHint;
            this.barButtonSingleRow.Id = 9;
            this.barButtonSingleRow.Name = "barButtonSingleRow";
            this.barButtonSingleRow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.viewOneRowButtonItem_ItemClick);
            // 
            // ribbonGroupLayout
            this.ribbonGroupLayout.AllowTextClipping = false;
            this.ribbonGroupLayout.ItemLinks.Add(this.barButtonCustomize);
            this.ribbonGroupLayout.Name = "ribbonGroupLayout";
            this.ribbonGroupLayout.ShowCaptionButton = false;
            this.ribbonGroupLayout.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strLayout;
            // 
            // barButtonCustomize
            this.barButtonCustomize.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCustomize;
            this.barButtonCustomize.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.CustomizeLayout;
            this.barButtonCustomize.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCustomizeHint;
            this.barButtonCustomize.Id = 11;
            this.barButtonCustomize.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.CustomizeLayout;
            this.barButtonCustomize.Name = "barButtonCustomize";
            this.barButtonCustomize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.customizeRecordButtonItem_ItemClick);
            // 
            // ribbonPageGroup1
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            this.ribbonPageGroup1.ShowCaptionButton = false;
            this.ribbonPageGroup1.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strView;
            // 
            // statusBarViewGroup
            this.statusBarViewGroup.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.statusBarViewGroup.Id = 13;
            this.statusBarViewGroup.ItemLinks.Add(this.barButtonRecord);
            this.statusBarViewGroup.ItemLinks.Add(this.barButtonTable);
            this.statusBarViewGroup.Name = "statusBarViewGroup";
            // 
            // ribbonGroupClipboard
            this.ribbonGroupClipboard.AllowTextClipping = false;
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonCut);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonCopy);
            this.ribbonGroupClipboard.ItemLinks.Add(this.barButtonPaste);
            this.ribbonGroupClipboard.Name = "ribbonGroupClipboard";
            this.ribbonGroupClipboard.ShowCaptionButton = false;
            this.ribbonGroupClipboard.Text = global::ELBETO.AsureID.UserConfig.Properties.Resources.strClipboard;
            // 
            // barButtonCut
            this.barButtonCut.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCut;
            this.barButtonCut.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Cut;
            this.barButtonCut.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCutHint;
            this.barButtonCut.Id = 14;
            this.barButtonCut.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control);
            this.barButtonCut.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Cut;
            this.barButtonCut.Name = "barButtonCut";
            this.barButtonCut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCut_ItemClick);
            // 
            // barButtonCopy
            this.barButtonCopy.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCopy;
            this.barButtonCopy.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Copy;
            this.barButtonCopy.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strCopyHint;
            this.barButtonCopy.Id = 15;
            this.barButtonCopy.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control);
            this.barButtonCopy.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Copy;
            this.barButtonCopy.Name = "barButtonCopy";
            this.barButtonCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonCopy_ItemClick);
            // 
            // barButtonPaste
            this.barButtonPaste.Caption = global::ELBETO.AsureID.UserConfig.Properties.Resources.strPaste;
            this.barButtonPaste.Glyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Paste;
            this.barButtonPaste.Hint = global::ELBETO.AsureID.UserConfig.Properties.Resources.strPasteHint;
            this.barButtonPaste.Id = 16;
            this.barButtonPaste.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control);
            this.barButtonPaste.LargeGlyph = global::ELBETO.AsureID.UserConfig.Properties.Resources.Paste;
            this.barButtonPaste.Name = "barButtonPaste";
            this.barButtonPaste.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonPaste_ItemClick);
            // 
            // ribbonGroupPassword
            this.ribbonGroupPassword.AllowTextClipping = false;
            this.ribbonGroupPassword.ItemLinks.Add(this.barButtonChangePassword);
            this.ribbonGroupPassword.Name = "ribbonGroupPassword";
            this.ribbonGroupPassword.ShowCaptionButton = false;
            resources.ApplyResources(this.ribbonGroupPassword, "ribbonGroupPassword");
            // 
            // barButtonChangePassword
            resources.ApplyResources(this.barButtonChangePassword, "barButtonChangePassword");
            this.barButtonChangePassword.Glyph = Properties.Resources.Key;
            this.barButtonChangePassword.Id = 17;
            this.barButtonChangePassword.LargeGlyph = Properties.Resources.Key;
            this.barButtonChangePassword.Name = "barButtonChangePassword";
            this.barButtonChangePassword.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonChangePassword_ItemClick);
            // 
            // groupManagement
            this.groupManagement.AllowMinimize = false;
            this.groupManagement.AllowTextClipping = false;
            this.groupManagement.ItemLinks.Add(this.barButtonManageGroup);
            this.groupManagement.ItemLinks.Add(this.barButtonAssignTemplateToGroup);
            this.groupManagement.Name = "groupManagement";
            this.groupManagement.ShowCaptionButton = false;
            resources.ApplyResources(this.groupManagement, "groupManagement");
            // 
            // barButtonManageGroup
            resources.ApplyResources(this.barButtonManageGroup, "barButtonManageGroup");
            this.barButtonManageGroup.Glyph = Properties.Resources.Group;
            this.barButtonManageGroup.Id = 19;
            this.barButtonManageGroup.LargeGlyph = Properties.Resources.Group;
            this.barButtonManageGroup.Name = "barButtonManageGroup";
            this.barButtonManageGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonManageGroup_ItemClick);
            // 
            // barButtonAssignTemplateToGroup
            resources.ApplyResources(this.barButtonAssignTemplateToGroup, "barButtonAssignTemplateToGroup");
            this.barButtonAssignTemplateToGroup.Glyph = Properties.Resources.TemplateGroup;
            this.barButtonAssignTemplateToGroup.Id = 20;
            this.barButtonAssignTemplateToGroup.LargeGlyph = Properties.Resources.TemplateGroup;
            this.barButtonAssignTemplateToGroup.Name = "barButtonAssignTemplateToGroup";
            this.barButtonAssignTemplateToGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonAssignTemplateToGroup_ItemClick);
            // 
            // UserConfigApplet
            this.AppletApplicationShortcut = System.Windows.Forms.Keys.U | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt;
            this.AppletIconImage = ((global::System.Drawing.Image)(Properties.Resources.AppletIcon));
            this.AppletName = Properties.Resources.AppletName;
            resources.ApplyResources(this, "$this");
            this.DataBindings.Add(new System.Windows.Forms.Binding("AppletName", global::ELBETO.AsureID.UserConfig.Properties.Settings.Default, "UserConfigAppletName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "UserConfigApplet";
            ((System.ComponentModel.ISupportInitialize)(this.clientPanel)).EndInit();
            this.clientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
