namespace ELBETO.AsureID.CardDesign.Control
{
    partial class AsCardSideControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer dragDropTimeoutTimer;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsCardSideControl));
            this.dragDropTimeoutTimer = new System.Windows.Forms.Timer(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barLinkContainerItem1 = new DevExpress.XtraBars.BarLinkContainerItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.objectPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.backgroundPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPopupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // dragDropTimeoutTimer
            // 
            this.dragDropTimeoutTimer.Interval = 500;
            this.dragDropTimeoutTimer.Tick += new System.EventHandler(this.dragDropTimeoutTimer_Tick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItem1,
            this.barLinkContainerItem1,
            this.barButtonItem2,
            this.barButtonItem3});
            this.barManager1.MaxItemId = 4;
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 0;
            this.barButtonItem1.Name = "barButtonItem1";
            resources.ApplyResources(this.barLinkContainerItem1, "barLinkContainerItem1");
            this.barLinkContainerItem1.Id = 1;
            this.barLinkContainerItem1.Name = "barLinkContainerItem1";
            resources.ApplyResources(this.barButtonItem2, "barButtonItem2");
            this.barButtonItem2.Id = 2;
            this.barButtonItem2.Name = "barButtonItem2";
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 3;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // objectPopupMenu
            // 
            this.objectPopupMenu.Manager = this.barManager1;
            this.objectPopupMenu.Name = "objectPopupMenu";
            this.objectPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.objectPopupMenu_BeforePopup);
            // 
            // backgroundPopupMenu
            // 
            this.backgroundPopupMenu.Manager = this.barManager1;
            this.backgroundPopupMenu.Name = "backgroundPopupMenu";
            this.backgroundPopupMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.backgroundPopupMenu_BeforePopup);
            // 
            // AsCardSideControl
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPopupMenu)).EndInit();
            this.ResumeLayout(false);

        }
     

        #endregion
        DevExpress.XtraBars.BarManager barManager1;
        DevExpress.XtraBars.BarDockControl barDockControlTop;
        DevExpress.XtraBars.BarDockControl barDockControlBottom;
        DevExpress.XtraBars.BarDockControl barDockControlLeft;
        DevExpress.XtraBars.BarDockControl barDockControlRight;
        DevExpress.XtraBars.BarButtonItem barButtonItem1;
        DevExpress.XtraBars.PopupMenu objectPopupMenu;
        DevExpress.XtraBars.BarLinkContainerItem barLinkContainerItem1;
        DevExpress.XtraBars.BarButtonItem barButtonItem2;
        DevExpress.XtraBars.BarButtonItem barButtonItem3;
        DevExpress.XtraBars.PopupMenu backgroundPopupMenu;
    }
}
