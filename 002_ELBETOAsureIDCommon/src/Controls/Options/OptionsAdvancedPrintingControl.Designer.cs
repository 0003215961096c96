namespace ELBETO.AsureID.Common.Controls.Options
{
    partial class OptionsAdvancedPrintingControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( OptionsAdvancedPrintingControl ) );
            this.ddlPrinterName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.btnNew = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.lblPrinterName = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.txtFeedCardToMiFARE = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblFeedCardToContact = new DevExpress.XtraEditors.LabelControl();
            this.txtFeedCardToContact = new DevExpress.XtraEditors.TextEdit();
            this.lblEjectCard = new DevExpress.XtraEditors.LabelControl();
            this.txtEjectCard = new DevExpress.XtraEditors.TextEdit();
            this.lblFeedCardToPrint = new DevExpress.XtraEditors.LabelControl();
            this.txtFeedCardToPrint = new DevExpress.XtraEditors.TextEdit();
            this.lblFeedCardToContactless = new DevExpress.XtraEditors.LabelControl();
            this.txtFeedCardToContactless = new DevExpress.XtraEditors.TextEdit();
            this.lblFeedCardToProx = new DevExpress.XtraEditors.LabelControl();
            this.txtFeedCardToProx = new DevExpress.XtraEditors.TextEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.txtEndTrack3 = new DevExpress.XtraEditors.TextEdit();
            this.lblEndTrack3 = new DevExpress.XtraEditors.LabelControl();
            this.txtStartTrack3 = new DevExpress.XtraEditors.TextEdit();
            this.lblStartTrack3 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.txtEndTrack2 = new DevExpress.XtraEditors.TextEdit();
            this.lblEndTrack2 = new DevExpress.XtraEditors.LabelControl();
            this.txtStartTrack2 = new DevExpress.XtraEditors.TextEdit();
            this.lblStartTrack2 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.txtEndTrack1 = new DevExpress.XtraEditors.TextEdit();
            this.lblEndTrack1 = new DevExpress.XtraEditors.LabelControl();
            this.txtStartTrack1 = new DevExpress.XtraEditors.TextEdit();
            this.lblStartTrack1 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl7 = new DevExpress.XtraEditors.GroupControl();
            this.lblMagTildaOnBack = new DevExpress.XtraEditors.LabelControl();
            this.chkMagTildaOnBack = new DevExpress.XtraEditors.CheckEdit();
            this.txtKeyWords = new DevExpress.XtraEditors.MemoEdit();
            this.lblKeyWords = new DevExpress.XtraEditors.LabelControl();
            this.groupControl8 = new DevExpress.XtraEditors.GroupControl();
            this.encodeAsyncCheckEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl9 = new DevExpress.XtraEditors.GroupControl();
            this.laserSupportLevelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl10 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtEncodeDelay = new DevExpress.XtraEditors.TextEdit();
            ( (System.ComponentModel.ISupportInitialize)( this.ddlPrinterName.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl1 ) ).BeginInit();
            this.groupControl1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl2 ) ).BeginInit();
            this.groupControl2.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToMiFARE.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToContact.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEjectCard.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToPrint.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToContactless.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToProx.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl3 ) ).BeginInit();
            this.groupControl3.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl6 ) ).BeginInit();
            this.groupControl6.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack3.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack3.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl5 ) ).BeginInit();
            this.groupControl5.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack2.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack2.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl4 ) ).BeginInit();
            this.groupControl4.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack1.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack1.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl7 ) ).BeginInit();
            this.groupControl7.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.chkMagTildaOnBack.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtKeyWords.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl8 ) ).BeginInit();
            this.groupControl8.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.encodeAsyncCheckEdit1.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl9 ) ).BeginInit();
            this.groupControl9.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.laserSupportLevelComboBox.Properties ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl10 ) ).BeginInit();
            this.groupControl10.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEncodeDelay.Properties ) ).BeginInit();
            this.SuspendLayout();
            // 
            // ddlPrinterName
            // 
            resources.ApplyResources( this.ddlPrinterName, "ddlPrinterName" );
            this.ddlPrinterName.Name = "ddlPrinterName";
            this.ddlPrinterName.Properties.AutoComplete = false;
            this.ddlPrinterName.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "ddlPrinterName.Properties.Buttons" ) ) ) )} );
            this.ddlPrinterName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlPrinterName.SelectedIndexChanged += new System.EventHandler( this.ddlPrinterName_SelectedIndexChanged );
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add( this.btnNew );
            this.groupControl1.Controls.Add( this.btnSave );
            this.groupControl1.Controls.Add( this.btnDelete );
            this.groupControl1.Controls.Add( this.lblPrinterName );
            this.groupControl1.Controls.Add( this.ddlPrinterName );
            resources.ApplyResources( this.groupControl1, "groupControl1" );
            this.groupControl1.Name = "groupControl1";
            // 
            // btnNew
            // 
            resources.ApplyResources( this.btnNew, "btnNew" );
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler( this.btnNew_Click );
            // 
            // btnSave
            // 
            resources.ApplyResources( this.btnSave, "btnSave" );
            this.btnSave.Name = "btnSave";
            this.btnSave.Click += new System.EventHandler( this.btnSave_Click );
            // 
            // btnDelete
            // 
            resources.ApplyResources( this.btnDelete, "btnDelete" );
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new System.EventHandler( this.btnDelete_Click );
            // 
            // lblPrinterName
            // 
            resources.ApplyResources( this.lblPrinterName, "lblPrinterName" );
            this.lblPrinterName.Name = "lblPrinterName";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add( this.txtFeedCardToMiFARE );
            this.groupControl2.Controls.Add( this.labelControl1 );
            this.groupControl2.Controls.Add( this.lblFeedCardToContact );
            this.groupControl2.Controls.Add( this.txtFeedCardToContact );
            this.groupControl2.Controls.Add( this.lblEjectCard );
            this.groupControl2.Controls.Add( this.txtEjectCard );
            this.groupControl2.Controls.Add( this.lblFeedCardToPrint );
            this.groupControl2.Controls.Add( this.txtFeedCardToPrint );
            this.groupControl2.Controls.Add( this.lblFeedCardToContactless );
            this.groupControl2.Controls.Add( this.txtFeedCardToContactless );
            this.groupControl2.Controls.Add( this.lblFeedCardToProx );
            this.groupControl2.Controls.Add( this.txtFeedCardToProx );
            resources.ApplyResources( this.groupControl2, "groupControl2" );
            this.groupControl2.Name = "groupControl2";
            // 
            // txtFeedCardToMiFARE
            // 
            resources.ApplyResources( this.txtFeedCardToMiFARE, "txtFeedCardToMiFARE" );
            this.txtFeedCardToMiFARE.Name = "txtFeedCardToMiFARE";
            this.txtFeedCardToMiFARE.Properties.Mask.EditMask = resources.GetString( "txtFeedCardToMiFARE.Properties.Mask.EditMask" );
            this.txtFeedCardToMiFARE.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtFeedCardToMiFARE.Properties.Mask.MaskType" ) ) );
            // 
            // labelControl1
            // 
            resources.ApplyResources( this.labelControl1, "labelControl1" );
            this.labelControl1.Name = "labelControl1";
            // 
            // lblFeedCardToContact
            // 
            resources.ApplyResources( this.lblFeedCardToContact, "lblFeedCardToContact" );
            this.lblFeedCardToContact.Name = "lblFeedCardToContact";
            // 
            // txtFeedCardToContact
            // 
            resources.ApplyResources( this.txtFeedCardToContact, "txtFeedCardToContact" );
            this.txtFeedCardToContact.Name = "txtFeedCardToContact";
            this.txtFeedCardToContact.Properties.Mask.EditMask = resources.GetString( "txtFeedCardToContact.Properties.Mask.EditMask" );
            this.txtFeedCardToContact.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtFeedCardToContact.Properties.Mask.MaskType" ) ) );
            // 
            // lblEjectCard
            // 
            resources.ApplyResources( this.lblEjectCard, "lblEjectCard" );
            this.lblEjectCard.Name = "lblEjectCard";
            // 
            // txtEjectCard
            // 
            resources.ApplyResources( this.txtEjectCard, "txtEjectCard" );
            this.txtEjectCard.Name = "txtEjectCard";
            this.txtEjectCard.Properties.Mask.EditMask = resources.GetString( "txtEjectCard.Properties.Mask.EditMask" );
            this.txtEjectCard.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtEjectCard.Properties.Mask.MaskType" ) ) );
            // 
            // lblFeedCardToPrint
            // 
            resources.ApplyResources( this.lblFeedCardToPrint, "lblFeedCardToPrint" );
            this.lblFeedCardToPrint.Name = "lblFeedCardToPrint";
            // 
            // txtFeedCardToPrint
            // 
            resources.ApplyResources( this.txtFeedCardToPrint, "txtFeedCardToPrint" );
            this.txtFeedCardToPrint.Name = "txtFeedCardToPrint";
            this.txtFeedCardToPrint.Properties.Mask.EditMask = resources.GetString( "txtFeedCardToPrint.Properties.Mask.EditMask" );
            this.txtFeedCardToPrint.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtFeedCardToPrint.Properties.Mask.MaskType" ) ) );
            // 
            // lblFeedCardToContactless
            // 
            resources.ApplyResources( this.lblFeedCardToContactless, "lblFeedCardToContactless" );
            this.lblFeedCardToContactless.Name = "lblFeedCardToContactless";
            // 
            // txtFeedCardToContactless
            // 
            resources.ApplyResources( this.txtFeedCardToContactless, "txtFeedCardToContactless" );
            this.txtFeedCardToContactless.Name = "txtFeedCardToContactless";
            this.txtFeedCardToContactless.Properties.Mask.EditMask = resources.GetString( "txtFeedCardToContactless.Properties.Mask.EditMask" );
            this.txtFeedCardToContactless.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtFeedCardToContactless.Properties.Mask.MaskType" ) ) );
            // 
            // lblFeedCardToProx
            // 
            resources.ApplyResources( this.lblFeedCardToProx, "lblFeedCardToProx" );
            this.lblFeedCardToProx.Name = "lblFeedCardToProx";
            // 
            // txtFeedCardToProx
            // 
            resources.ApplyResources( this.txtFeedCardToProx, "txtFeedCardToProx" );
            this.txtFeedCardToProx.Name = "txtFeedCardToProx";
            this.txtFeedCardToProx.Properties.Mask.EditMask = resources.GetString( "txtFeedCardToProx.Properties.Mask.EditMask" );
            this.txtFeedCardToProx.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtFeedCardToProx.Properties.Mask.MaskType" ) ) );
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add( this.groupControl6 );
            this.groupControl3.Controls.Add( this.groupControl5 );
            this.groupControl3.Controls.Add( this.groupControl4 );
            this.groupControl3.Controls.Add( this.groupControl7 );
            resources.ApplyResources( this.groupControl3, "groupControl3" );
            this.groupControl3.Name = "groupControl3";
            // 
            // groupControl6
            // 
            resources.ApplyResources( this.groupControl6, "groupControl6" );
            this.groupControl6.CaptionLocation = DevExpress.Utils.Locations.Bottom;
            this.groupControl6.Controls.Add( this.txtEndTrack3 );
            this.groupControl6.Controls.Add( this.lblEndTrack3 );
            this.groupControl6.Controls.Add( this.txtStartTrack3 );
            this.groupControl6.Controls.Add( this.lblStartTrack3 );
            this.groupControl6.Name = "groupControl6";
            // 
            // txtEndTrack3
            // 
            resources.ApplyResources( this.txtEndTrack3, "txtEndTrack3" );
            this.txtEndTrack3.Name = "txtEndTrack3";
            // 
            // lblEndTrack3
            // 
            resources.ApplyResources( this.lblEndTrack3, "lblEndTrack3" );
            this.lblEndTrack3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEndTrack3.Name = "lblEndTrack3";
            // 
            // txtStartTrack3
            // 
            resources.ApplyResources( this.txtStartTrack3, "txtStartTrack3" );
            this.txtStartTrack3.Name = "txtStartTrack3";
            // 
            // lblStartTrack3
            // 
            resources.ApplyResources( this.lblStartTrack3, "lblStartTrack3" );
            this.lblStartTrack3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStartTrack3.Name = "lblStartTrack3";
            // 
            // groupControl5
            // 
            resources.ApplyResources( this.groupControl5, "groupControl5" );
            this.groupControl5.CaptionLocation = DevExpress.Utils.Locations.Bottom;
            this.groupControl5.Controls.Add( this.txtEndTrack2 );
            this.groupControl5.Controls.Add( this.lblEndTrack2 );
            this.groupControl5.Controls.Add( this.txtStartTrack2 );
            this.groupControl5.Controls.Add( this.lblStartTrack2 );
            this.groupControl5.Name = "groupControl5";
            // 
            // txtEndTrack2
            // 
            resources.ApplyResources( this.txtEndTrack2, "txtEndTrack2" );
            this.txtEndTrack2.Name = "txtEndTrack2";
            // 
            // lblEndTrack2
            // 
            resources.ApplyResources( this.lblEndTrack2, "lblEndTrack2" );
            this.lblEndTrack2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEndTrack2.Name = "lblEndTrack2";
            // 
            // txtStartTrack2
            // 
            resources.ApplyResources( this.txtStartTrack2, "txtStartTrack2" );
            this.txtStartTrack2.Name = "txtStartTrack2";
            // 
            // lblStartTrack2
            // 
            resources.ApplyResources( this.lblStartTrack2, "lblStartTrack2" );
            this.lblStartTrack2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStartTrack2.Name = "lblStartTrack2";
            // 
            // groupControl4
            // 
            resources.ApplyResources( this.groupControl4, "groupControl4" );
            this.groupControl4.CaptionLocation = DevExpress.Utils.Locations.Bottom;
            this.groupControl4.Controls.Add( this.txtEndTrack1 );
            this.groupControl4.Controls.Add( this.lblEndTrack1 );
            this.groupControl4.Controls.Add( this.txtStartTrack1 );
            this.groupControl4.Controls.Add( this.lblStartTrack1 );
            this.groupControl4.Name = "groupControl4";
            // 
            // txtEndTrack1
            // 
            resources.ApplyResources( this.txtEndTrack1, "txtEndTrack1" );
            this.txtEndTrack1.Name = "txtEndTrack1";
            // 
            // lblEndTrack1
            // 
            resources.ApplyResources( this.lblEndTrack1, "lblEndTrack1" );
            this.lblEndTrack1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblEndTrack1.Name = "lblEndTrack1";
            // 
            // txtStartTrack1
            // 
            resources.ApplyResources( this.txtStartTrack1, "txtStartTrack1" );
            this.txtStartTrack1.Name = "txtStartTrack1";
            // 
            // lblStartTrack1
            // 
            resources.ApplyResources( this.lblStartTrack1, "lblStartTrack1" );
            this.lblStartTrack1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblStartTrack1.Name = "lblStartTrack1";
            // 
            // groupControl7
            // 
            resources.ApplyResources( this.groupControl7, "groupControl7" );
            this.groupControl7.CaptionLocation = DevExpress.Utils.Locations.Bottom;
            this.groupControl7.Controls.Add( this.lblMagTildaOnBack );
            this.groupControl7.Controls.Add( this.chkMagTildaOnBack );
            this.groupControl7.Name = "groupControl7";
            // 
            // lblMagTildaOnBack
            // 
            resources.ApplyResources( this.lblMagTildaOnBack, "lblMagTildaOnBack" );
            this.lblMagTildaOnBack.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMagTildaOnBack.Name = "lblMagTildaOnBack";
            // 
            // chkMagTildaOnBack
            // 
            resources.ApplyResources( this.chkMagTildaOnBack, "chkMagTildaOnBack" );
            this.chkMagTildaOnBack.Name = "chkMagTildaOnBack";
            this.chkMagTildaOnBack.Properties.Caption = resources.GetString( "chkMagTildaOnBack.Properties.Caption" );
            // 
            // txtKeyWords
            // 
            resources.ApplyResources( this.txtKeyWords, "txtKeyWords" );
            this.txtKeyWords.Name = "txtKeyWords";
            // 
            // lblKeyWords
            // 
            resources.ApplyResources( this.lblKeyWords, "lblKeyWords" );
            this.lblKeyWords.Name = "lblKeyWords";
            // 
            // groupControl8
            // 
            this.groupControl8.Controls.Add( this.encodeAsyncCheckEdit1 );
            resources.ApplyResources( this.groupControl8, "groupControl8" );
            this.groupControl8.Name = "groupControl8";
            // 
            // encodeAsyncCheckEdit1
            // 
            resources.ApplyResources( this.encodeAsyncCheckEdit1, "encodeAsyncCheckEdit1" );
            this.encodeAsyncCheckEdit1.Name = "encodeAsyncCheckEdit1";
            this.encodeAsyncCheckEdit1.Properties.AutoWidth = true;
            this.encodeAsyncCheckEdit1.Properties.Caption = resources.GetString( "encodeAsyncCheckEdit1.Properties.Caption" );
            // 
            // groupControl9
            // 
            this.groupControl9.Controls.Add( this.laserSupportLevelComboBox );
            resources.ApplyResources( this.groupControl9, "groupControl9" );
            this.groupControl9.Name = "groupControl9";
            // 
            // laserSupportLevelComboBox
            // 
            resources.ApplyResources( this.laserSupportLevelComboBox, "laserSupportLevelComboBox" );
            this.laserSupportLevelComboBox.Name = "laserSupportLevelComboBox";
            this.laserSupportLevelComboBox.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton( ( (DevExpress.XtraEditors.Controls.ButtonPredefines)( resources.GetObject( "laserSupportLevelComboBox.Properties.Buttons" ) ) ) )} );
            this.laserSupportLevelComboBox.Properties.Items.AddRange( new object[] {
            resources.GetString( "laserSupportLevelComboBox.Properties.Items" ),
            resources.GetString( "laserSupportLevelComboBox.Properties.Items1" ),
            resources.GetString( "laserSupportLevelComboBox.Properties.Items2" )} );
            this.laserSupportLevelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // groupControl10
            // 
            resources.ApplyResources( this.groupControl10, "groupControl10" );
            this.groupControl10.Controls.Add( this.labelControl2 );
            this.groupControl10.Controls.Add( this.txtEncodeDelay );
            this.groupControl10.Name = "groupControl10";
            // 
            // labelControl2
            // 
            resources.ApplyResources( this.labelControl2, "labelControl2" );
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.Name = "labelControl2";
            // 
            // txtEncodeDelay
            // 
            resources.ApplyResources( this.txtEncodeDelay, "txtEncodeDelay" );
            this.txtEncodeDelay.Name = "txtEncodeDelay";
            this.txtEncodeDelay.Properties.Mask.EditMask = resources.GetString( "txtEncodeDelay.Properties.Mask.EditMask" );
            this.txtEncodeDelay.Properties.Mask.MaskType = ( (DevExpress.XtraEditors.Mask.MaskType)( resources.GetObject( "txtEncodeDelay.Properties.Mask.MaskType" ) ) );
            this.txtEncodeDelay.Properties.Mask.UseMaskAsDisplayFormat = ( (bool)( resources.GetObject( "txtEncodeDelay.Properties.Mask.UseMaskAsDisplayFormat" ) ) );
            // 
            // OptionsAdvancedPrintingControl
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.groupControl10 );
            this.Controls.Add( this.groupControl9 );
            this.Controls.Add( this.groupControl8 );
            this.Controls.Add( this.lblKeyWords );
            this.Controls.Add( this.txtKeyWords );
            this.Controls.Add( this.groupControl3 );
            this.Controls.Add( this.groupControl2 );
            this.Controls.Add( this.groupControl1 );
            this.Name = "OptionsAdvancedPrintingControl";
            ( (System.ComponentModel.ISupportInitialize)( this.ddlPrinterName.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl1 ) ).EndInit();
            this.groupControl1.ResumeLayout( false );
            this.groupControl1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl2 ) ).EndInit();
            this.groupControl2.ResumeLayout( false );
            this.groupControl2.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToMiFARE.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToContact.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEjectCard.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToPrint.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToContactless.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtFeedCardToProx.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl3 ) ).EndInit();
            this.groupControl3.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl6 ) ).EndInit();
            this.groupControl6.ResumeLayout( false );
            this.groupControl6.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack3.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack3.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl5 ) ).EndInit();
            this.groupControl5.ResumeLayout( false );
            this.groupControl5.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack2.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack2.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl4 ) ).EndInit();
            this.groupControl4.ResumeLayout( false );
            this.groupControl4.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.txtEndTrack1.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtStartTrack1.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl7 ) ).EndInit();
            this.groupControl7.ResumeLayout( false );
            this.groupControl7.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.chkMagTildaOnBack.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.txtKeyWords.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl8 ) ).EndInit();
            this.groupControl8.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.encodeAsyncCheckEdit1.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl9 ) ).EndInit();
            this.groupControl9.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.laserSupportLevelComboBox.Properties ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( this.groupControl10 ) ).EndInit();
            this.groupControl10.ResumeLayout( false );
            ( (System.ComponentModel.ISupportInitialize)( this.txtEncodeDelay.Properties ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit ddlPrinterName;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl lblPrinterName;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnNew;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl lblEjectCard;
        private DevExpress.XtraEditors.TextEdit txtEjectCard;
        private DevExpress.XtraEditors.LabelControl lblFeedCardToPrint;
        private DevExpress.XtraEditors.TextEdit txtFeedCardToPrint;
        private DevExpress.XtraEditors.LabelControl lblFeedCardToContactless;
        private DevExpress.XtraEditors.TextEdit txtFeedCardToContactless;
        private DevExpress.XtraEditors.LabelControl lblFeedCardToProx;
        private DevExpress.XtraEditors.TextEdit txtFeedCardToProx;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.LabelControl lblStartTrack1;
        private DevExpress.XtraEditors.TextEdit txtStartTrack1;
        private DevExpress.XtraEditors.TextEdit txtEndTrack1;
        private DevExpress.XtraEditors.LabelControl lblEndTrack1;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.TextEdit txtEndTrack2;
        private DevExpress.XtraEditors.LabelControl lblEndTrack2;
        private DevExpress.XtraEditors.TextEdit txtStartTrack2;
        private DevExpress.XtraEditors.LabelControl lblStartTrack2;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.TextEdit txtEndTrack3;
        private DevExpress.XtraEditors.TextEdit txtStartTrack3;
        private DevExpress.XtraEditors.LabelControl lblStartTrack3;
        private DevExpress.XtraEditors.MemoEdit txtKeyWords;
        private DevExpress.XtraEditors.LabelControl lblKeyWords;
        private DevExpress.XtraEditors.LabelControl lblEndTrack3;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private DevExpress.XtraEditors.LabelControl lblFeedCardToContact;
        private DevExpress.XtraEditors.TextEdit txtFeedCardToContact;
        private DevExpress.XtraEditors.TextEdit txtFeedCardToMiFARE;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl8;
        private DevExpress.XtraEditors.CheckEdit encodeAsyncCheckEdit1;
        private DevExpress.XtraEditors.GroupControl groupControl9;
        private DevExpress.XtraEditors.ComboBoxEdit laserSupportLevelComboBox;
        private DevExpress.XtraEditors.LabelControl lblMagTildaOnBack;
        private DevExpress.XtraEditors.CheckEdit chkMagTildaOnBack;
        private DevExpress.XtraEditors.GroupControl groupControl10;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtEncodeDelay;
    }
}
