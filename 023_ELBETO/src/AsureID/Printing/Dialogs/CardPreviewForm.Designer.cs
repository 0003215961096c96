namespace ELBETO.AsureID.Printing.Dialogs
{
partial class CardPreviewForm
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
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardPreviewForm));
        this.panel1 = new System.Windows.Forms.Panel();
        this._toolBar = new System.Windows.Forms.ToolBar();
        this._rotateButton = new System.Windows.Forms.ToolBarButton();
        this._zoomInButton = new System.Windows.Forms.ToolBarButton();
        this._zoomNoneButton = new System.Windows.Forms.ToolBarButton();
        this._zoomOutButton = new System.Windows.Forms.ToolBarButton();
        this.ribbonControl1 = new DevExpress.XtraBars.Ribbon.RibbonControl();
        this.barButtonItemViewFront = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemViewBack = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemZoomIn = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemZoomToFit = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemZoomOut = new DevExpress.XtraBars.BarButtonItem();
        this.barButtonItemQuickPrint = new DevExpress.XtraBars.BarButtonItem();
        this.ribbonPageHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
        this.ribbonPageGroupView = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
        ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).BeginInit();
        this.SuspendLayout();
        // 
        // panel1
        // 
        resources.ApplyResources(this.panel1, "panel1");
        this.panel1.Name = "panel1";
        this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
        // 
        // _toolBar
        // 
        resources.ApplyResources(this._toolBar, "_toolBar");
        this._toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._rotateButton,
            this._zoomInButton,
            this._zoomNoneButton,
            this._zoomOutButton});
        this._toolBar.Cursor = System.Windows.Forms.Cursors.Default;
        this._toolBar.Divider = false;
        this._toolBar.Name = "_toolBar";
        // 
        // _rotateButton
        // 
        resources.ApplyResources(this._rotateButton, "_rotateButton");
        this._rotateButton.Name = "_rotateButton";
        // 
        // _zoomInButton
        // 
        resources.ApplyResources(this._zoomInButton, "_zoomInButton");
        this._zoomInButton.Name = "_zoomInButton";
        // 
        // _zoomNoneButton
        // 
        resources.ApplyResources(this._zoomNoneButton, "_zoomNoneButton");
        this._zoomNoneButton.Name = "_zoomNoneButton";
        // 
        // _zoomOutButton
        // 
        resources.ApplyResources(this._zoomOutButton, "_zoomOutButton");
        this._zoomOutButton.Name = "_zoomOutButton";
        // 
        // ribbonControl1
        // 
        this.ribbonControl1.ExpandCollapseItem.Id = 8;
        this.ribbonControl1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
        this.barButtonItemViewFront,
        this.barButtonItemViewBack,
        this.barButtonItemZoomIn,
        this.barButtonItemZoomToFit,
        this.barButtonItemZoomOut,
        this.barButtonItemQuickPrint,
        this.ribbonControl1.ExpandCollapseItem,
        this.ribbonControl1.SearchEditItem});
        resources.ApplyResources(this.ribbonControl1, "ribbonControl1");
        this.ribbonControl1.MaxItemId = 9;
        this.ribbonControl1.Name = "ribbonControl1";
        this.ribbonControl1.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
        this.ribbonPageHome});
        this.ribbonControl1.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonControl1.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
        this.ribbonControl1.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
        this.ribbonControl1.ShowToolbarCustomizeItem = false;
        this.ribbonControl1.Toolbar.ShowCustomizeItem = false;
        this.ribbonControl1.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
        // 
        // barButtonItemViewFront
        // 
        resources.ApplyResources(this.barButtonItemViewFront, "barButtonItemViewFront");
        this.barButtonItemViewFront.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
        this.barButtonItemViewFront.Down = true;
        this.barButtonItemViewFront.Id = 1;
        this.barButtonItemViewFront.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Card;
        this.barButtonItemViewFront.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Card;
        this.barButtonItemViewFront.Name = "barButtonItemViewFront";
        this.barButtonItemViewFront.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemViewFront_ItemClick);
        // 
        // barButtonItemViewBack
        // 
        resources.ApplyResources(this.barButtonItemViewBack, "barButtonItemViewBack");
        this.barButtonItemViewBack.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
        this.barButtonItemViewBack.Id = 2;
        this.barButtonItemViewBack.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.CardBack;
        this.barButtonItemViewBack.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.CardBack;
        this.barButtonItemViewBack.Name = "barButtonItemViewBack";
        this.barButtonItemViewBack.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemViewBack_ItemClick);
        // 
        // barButtonItemZoomIn
        // 
        resources.ApplyResources(this.barButtonItemZoomIn, "barButtonItemZoomIn");
        this.barButtonItemZoomIn.Id = 3;
        this.barButtonItemZoomIn.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Zoom_in;
        this.barButtonItemZoomIn.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Zoom_in;
        this.barButtonItemZoomIn.Name = "barButtonItemZoomIn";
        this.barButtonItemZoomIn.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemZoomIn_ItemClick);
        // 
        // barButtonItemZoomToFit
        // 
        resources.ApplyResources(this.barButtonItemZoomToFit, "barButtonItemZoomToFit");
        this.barButtonItemZoomToFit.Id = 4;
        this.barButtonItemZoomToFit.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.FitCardToView;
        this.barButtonItemZoomToFit.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.FitCardToView;
        this.barButtonItemZoomToFit.Name = "barButtonItemZoomToFit";
        this.barButtonItemZoomToFit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemZoomToFit_ItemClick);
        // 
        // barButtonItemZoomOut
        // 
        resources.ApplyResources(this.barButtonItemZoomOut, "barButtonItemZoomOut");
        this.barButtonItemZoomOut.Id = 5;
        this.barButtonItemZoomOut.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Zoom_out;
        this.barButtonItemZoomOut.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Zoom_out;
        this.barButtonItemZoomOut.Name = "barButtonItemZoomOut";
        this.barButtonItemZoomOut.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemZoomOut_ItemClick);
        // 
        // barButtonItemQuickPrint
        // 
        resources.ApplyResources(this.barButtonItemQuickPrint, "barButtonItemQuickPrint");
        this.barButtonItemQuickPrint.Id = 6;
        this.barButtonItemQuickPrint.ImageOptions.Image = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Print;
        this.barButtonItemQuickPrint.ImageOptions.LargeImage = global::ELBETO.AsureID.Printing.Dialogs.Properties.Resources.Print;
        this.barButtonItemQuickPrint.Name = "barButtonItemQuickPrint";
        this.barButtonItemQuickPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemQuickPrint_ItemClick);
        // 
        // ribbonPageHome
        // 
        this.ribbonPageHome.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
        this.ribbonPageGroupView});
        this.ribbonPageHome.Name = "ribbonPageHome";
        resources.ApplyResources(this.ribbonPageHome, "ribbonPageHome");
        // 
        // ribbonPageGroupView
        // 
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemViewFront);
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemViewBack);
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemZoomIn);
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemZoomToFit);
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemZoomOut);
        this.ribbonPageGroupView.ItemLinks.Add(this.barButtonItemQuickPrint);
        this.ribbonPageGroupView.Name = "ribbonPageGroupView";
        this.ribbonPageGroupView.ShowCaptionButton = false;
        this.ribbonPageGroupView.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
        resources.ApplyResources(this.ribbonPageGroupView, "ribbonPageGroupView");
        // 
        // CardPreviewForm
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.ribbonControl1);
        this.Controls.Add(this._toolBar);
        this.Controls.Add(this.panel1);
        this.Name = "CardPreviewForm";
        this.ShowInTaskbar = false;
        ((System.ComponentModel.ISupportInitialize)(this.ribbonControl1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

	#endregion

	private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.ToolBar _toolBar;
    private System.Windows.Forms.ToolBarButton _zoomInButton;
    private System.Windows.Forms.ToolBarButton _zoomNoneButton;
    private System.Windows.Forms.ToolBarButton _zoomOutButton;
    private System.Windows.Forms.ToolBarButton _rotateButton;
    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPageHome;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroupView;
    private DevExpress.XtraBars.BarButtonItem barButtonItemViewFront;
    private DevExpress.XtraBars.BarButtonItem barButtonItemViewBack;
    private DevExpress.XtraBars.BarButtonItem barButtonItemZoomIn;
    private DevExpress.XtraBars.BarButtonItem barButtonItemZoomToFit;
    private DevExpress.XtraBars.BarButtonItem barButtonItemZoomOut;
    private DevExpress.XtraBars.BarButtonItem barButtonItemQuickPrint;
}
}
