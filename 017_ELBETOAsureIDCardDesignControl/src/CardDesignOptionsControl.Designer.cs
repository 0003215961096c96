using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls.Options;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
namespace ELBETO.AsureID.CardDesign.Control
{
    public class CardDesignOptionsControl : DevExpress.XtraEditors.XtraUserControl, ELBETO.RibbonApp.IOptionsDialogControl
    {
	    public CardDesignOptionsControl()
	    {
		    InitializeComponent();

		    if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Basic)
		    {
			    dataFieldPreviewGroup.Visible = false;
			    dataFieldFormattingControl.Visible = false;

			    textLabelPreviewGroup.Visible = false;
			    textLabelFormattingControl.Visible = false;

			    compoundPreviewGroup.Visible = false;
			    compoundFormattingControl.Visible = false;
		    }
		    else
		    {
			    dataFieldRestrictionLabel.Visible = false;
			    textLabelRestrictionLabel.Visible = false;
				compoundRestrictionLabel.Visible = false;
		    }
	    }

	    private bool _controlSelectedByUser;

	    #region IOptionsDialogControl Members

	    public void OnOptionControlSelected(bool selected)
		{
			if (selected && _controlSelectedByUser == false)
			{
				TemplateObjectText templateDataFieldObject = AsDesignControl.DefaultDataFieldFormat;
				TemplateObjectText templateTextLabelObject = AsDesignControl.DefaultTextLabelFormat;
				TemplateObjectText templateCompoundFieldObject = AsDesignControl.DefaultCompoundFieldFormat;
				SetFormatControlFromTemplateText(ref dataFieldFormattingControl, templateDataFieldObject);
				SetFormatControlFromTemplateText(ref textLabelFormattingControl, templateTextLabelObject);
				SetFormatControlFromTemplateText(ref compoundFormattingControl, templateCompoundFieldObject);
				_controlSelectedByUser = true;
			}
		}

		public void OnOptionsDialogClosing(System.Windows.Forms.DialogResult dialogResult)
		{
			if (dialogResult == System.Windows.Forms.DialogResult.OK && _controlSelectedByUser)
			{
				TemplateObjectText templateDataFieldObject = AsDesignControl.DefaultDataFieldFormat;
				TemplateObjectText templateTextLabelObject = AsDesignControl.DefaultTextLabelFormat;
				TemplateObjectText templateCompoundFieldObject = AsDesignControl.DefaultCompoundFieldFormat;
				SetTemplateTextFromFormatControl(dataFieldFormattingControl, ref templateDataFieldObject);
				SetTemplateTextFromFormatControl(textLabelFormattingControl, ref templateTextLabelObject);
				SetTemplateTextFromFormatControl(compoundFormattingControl, ref templateCompoundFieldObject);
				SettingsUtils.SaveDefaultFieldFormattingToSettings(this, "DefaultDataFieldFormat", templateDataFieldObject);
				SettingsUtils.SaveDefaultFieldFormattingToSettings(this, "DefaultTextLabelFormat", templateTextLabelObject);
				SettingsUtils.SaveDefaultFieldFormattingToSettings(this, "DefaultCompoundFieldFormat", templateCompoundFieldObject);
			}
		}

		public System.Windows.Forms.Control OptionControl
		{
			get { return defaultFormattingTabControl; }
		}

		public string OptionName
		{
			get { return Properties.Resources.CardDesign; }
		}

		private static void SetFormatControlFromTemplateText(ref TextFormattingControl textFieldFormattingControl,
			TemplateObjectText templateObjectText)
		{
			textFieldFormattingControl.AutoSizeStaticText = templateObjectText.AutoSizeStaticText;
			textFieldFormattingControl.FillColor = templateObjectText.FillColor.A == 0 ? Color.Transparent : templateObjectText.FillColor;
			textFieldFormattingControl.FontColor = templateObjectText.TextColor;
			textFieldFormattingControl.FontHeight = templateObjectText.FontHeight;
			textFieldFormattingControl.FontStyle = templateObjectText.FontStyle;
			textFieldFormattingControl.FontName = templateObjectText.FontName;
			textFieldFormattingControl.FrameColor = templateObjectText.FrameColour.A == 0
				? Color.Transparent
				: templateObjectText.FrameColour;
			textFieldFormattingControl.FrameWidth = templateObjectText.FrameWidth;
			textFieldFormattingControl.HAlign = templateObjectText.HorizontalAlignment;
			textFieldFormattingControl.Panel = templateObjectText.Panel;
			textFieldFormattingControl.ReduceFontSizeToFit = templateObjectText.ReduceToFit;
			textFieldFormattingControl.RotationAngle = templateObjectText.Rotation;
			textFieldFormattingControl.Coordinates = new System.Drawing.Rectangle(new System.Drawing.Point(0, 0), templateObjectText.Size);
			textFieldFormattingControl.VAlign = templateObjectText.VerticalAlignment;
			textFieldFormattingControl.WordWrap = templateObjectText.WordWrap;
			textFieldFormattingControl.PenId = templateObjectText.PenId;
		}

		private static void SetTemplateTextFromFormatControl(TextFormattingControl textFieldFormattingControl,
			ref TemplateObjectText templateObjectText)
		{
			templateObjectText.AutoSizeStaticText = textFieldFormattingControl.AutoSizeStaticText;
			templateObjectText.FillColor = textFieldFormattingControl.FillColor ?? Color.Transparent;
			templateObjectText.TextColor = textFieldFormattingControl.FontColor;
			templateObjectText.FontHeight = textFieldFormattingControl.FontHeight;
			templateObjectText.FontStyle = textFieldFormattingControl.FontStyle;
			templateObjectText.FontName = textFieldFormattingControl.FontName;
			templateObjectText.FrameColour = textFieldFormattingControl.FrameColor ?? Color.Transparent;
			templateObjectText.FrameWidth = textFieldFormattingControl.FrameWidth;
			templateObjectText.HorizontalAlignment = textFieldFormattingControl.HAlign;
			templateObjectText.Panel = textFieldFormattingControl.Panel;
			templateObjectText.ReduceToFit = textFieldFormattingControl.ReduceFontSizeToFit;
			templateObjectText.Rotation = textFieldFormattingControl.RotationAngle;
			templateObjectText.Size = textFieldFormattingControl.Coordinates.Size;
			templateObjectText.VerticalAlignment = textFieldFormattingControl.VAlign;
			templateObjectText.WordWrap = textFieldFormattingControl.WordWrap;
			templateObjectText.PenId = textFieldFormattingControl.PenId;
		}

		private static void UpdatePreviewWindowForFormatControl(ref DevExpress.XtraEditors.MemoEdit fieldPreviewMemoEdit,
			TextFormattingControl fieldFormattingControl)
		{
			fieldPreviewMemoEdit.Font = new System.Drawing.Font(fieldFormattingControl.FontName,
				fieldFormattingControl.FontHeight, fieldFormattingControl.FontStyle);
			fieldPreviewMemoEdit.Properties.WordWrap = fieldFormattingControl.WordWrap;

			switch (fieldFormattingControl.HAlign)
			{
				case System.Drawing.StringAlignment.Near:
					fieldPreviewMemoEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
					break;
				case System.Drawing.StringAlignment.Center:
					fieldPreviewMemoEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
					break;
				case System.Drawing.StringAlignment.Far:
					fieldPreviewMemoEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
					break;
			}

			fieldPreviewMemoEdit.Refresh();
		}

		private void dataFieldFormattingControl_FormattingPropertyChanged(Object sender, EventArgs e)
		{
			UpdatePreviewWindowForFormatControl(ref dataFieldPreviewMemoEdit, dataFieldFormattingControl);
		}

		private void textLabelFormattingControl_FormattingPropertyChanged(Object sender, EventArgs e)
		{
			UpdatePreviewWindowForFormatControl(ref textLabelPreviewMemoEdit, textLabelFormattingControl);
		}

		private void compoundFormattingControl_FormattingPropertyChanged(object sender, EventArgs e)
		{
			UpdatePreviewWindowForFormatControl(ref compoundPreviewMemoEdit, compoundFormattingControl);
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
	    private void InitializeComponent()
	    {
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardDesignOptionsControl));
		    this.dataFieldFormattingControl = new TextFormattingControl();
		    this.defaultFormattingTabControl = new DevExpress.XtraTab.XtraTabControl();
		    this.textLabelFormattingTabPage = new DevExpress.XtraTab.XtraTabPage();
		    this.textLabelRestrictionLabel = new DevExpress.XtraEditors.LabelControl();
		    this.textLabelFormattingControl = new TextFormattingControl();
		    this.textLabelPreviewGroup = new DevExpress.XtraEditors.GroupControl();
		    this.textLabelPreviewMemoEdit = new DevExpress.XtraEditors.MemoEdit();
		    this.dataFieldFormattingTabPage = new DevExpress.XtraTab.XtraTabPage();
		    this.dataFieldRestrictionLabel = new DevExpress.XtraEditors.LabelControl();
		    this.dataFieldPreviewGroup = new DevExpress.XtraEditors.GroupControl();
		    this.dataFieldPreviewMemoEdit = new DevExpress.XtraEditors.MemoEdit();
		    this.compoundFieldFormattingTabPage = new DevExpress.XtraTab.XtraTabPage();
		    this.compoundRestrictionLabel = new DevExpress.XtraEditors.LabelControl();
		    this.compoundFormattingControl = new TextFormattingControl();
		    this.compoundPreviewGroup = new DevExpress.XtraEditors.GroupControl();
		    this.compoundPreviewMemoEdit = new DevExpress.XtraEditors.MemoEdit();
		    ((System.ComponentModel.ISupportInitialize)(this.defaultFormattingTabControl)).BeginInit();
		    this.defaultFormattingTabControl.SuspendLayout();
		    this.textLabelFormattingTabPage.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.textLabelPreviewGroup)).BeginInit();
		    this.textLabelPreviewGroup.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.textLabelPreviewMemoEdit.Properties)).BeginInit();
		    this.dataFieldFormattingTabPage.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.dataFieldPreviewGroup)).BeginInit();
		    this.dataFieldPreviewGroup.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.dataFieldPreviewMemoEdit.Properties)).BeginInit();
		    this.compoundFieldFormattingTabPage.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.compoundPreviewGroup)).BeginInit();
		    this.compoundPreviewGroup.SuspendLayout();
		    ((System.ComponentModel.ISupportInitialize)(this.compoundPreviewMemoEdit.Properties)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // dataFieldFormattingControl
		    // 
		    this.dataFieldFormattingControl.AutoSizeStaticText = false;
		    this.dataFieldFormattingControl.AutoSizingMode = AutoSizingMode.ReduceToFit;
		    this.dataFieldFormattingControl.Coordinates = new System.Drawing.Rectangle(0, 0, 0, 0);
		    this.dataFieldFormattingControl.DataSourceManager = null;
		    this.dataFieldFormattingControl.DisplayCondition = null;
		    resources.ApplyResources(this.dataFieldFormattingControl, "dataFieldFormattingControl");
		    this.dataFieldFormattingControl.EnablePositionControls = false;
		    this.dataFieldFormattingControl.FillColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.dataFieldFormattingControl.FontColor = System.Drawing.Color.Empty;
		    this.dataFieldFormattingControl.FontHeight = 12F;
		    this.dataFieldFormattingControl.FontName = "Arial";
		    this.dataFieldFormattingControl.FontStyle = System.Drawing.FontStyle.Regular;
		    this.dataFieldFormattingControl.FrameColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.dataFieldFormattingControl.FrameWidth = ((uint)(0u));
		    this.dataFieldFormattingControl.HAlign = System.Drawing.StringAlignment.Near;
		    this.dataFieldFormattingControl.Name = "dataFieldFormattingControl";
		    this.dataFieldFormattingControl.Panel = PanelType.Front;
		    this.dataFieldFormattingControl.ReduceFontSizeToFit = false;
		    this.dataFieldFormattingControl.RotationAngle = 0;
		    this.dataFieldFormattingControl.ShowPrintOptions = false;
		    this.dataFieldFormattingControl.VAlign = System.Drawing.StringAlignment.Near;
		    this.dataFieldFormattingControl.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
		    this.dataFieldFormattingControl.Visibility = FieldVisibility.Both;
		    this.dataFieldFormattingControl.WordWrap = true;
		    this.dataFieldFormattingControl.WordWrapEnabled = true;
		    this.dataFieldFormattingControl.FormattingPropertyChanged += new System.EventHandler(this.dataFieldFormattingControl_FormattingPropertyChanged);
		    //
		    //defaultFormattingTabControl
		    //
		    resources.ApplyResources(this.defaultFormattingTabControl, "defaultFormattingTabControl");
		    this.defaultFormattingTabControl.Name = "defaultFormattingTabControl";
		    this.defaultFormattingTabControl.SelectedTabPage = this.textLabelFormattingTabPage;
		    this.defaultFormattingTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.textLabelFormattingTabPage,
            this.dataFieldFormattingTabPage,
			this.compoundFieldFormattingTabPage});
		    //
		    //textLabelFormattingTabPage
		    //
		    this.textLabelFormattingTabPage.Controls.Add(this.textLabelRestrictionLabel);
		    this.textLabelFormattingTabPage.Controls.Add(this.textLabelFormattingControl);
		    this.textLabelFormattingTabPage.Controls.Add(this.textLabelPreviewGroup);
		    this.textLabelFormattingTabPage.Name = "textLabelFormattingTabPage";
		    resources.ApplyResources(this.textLabelFormattingTabPage, "textLabelFormattingTabPage");
		    //
		    //textLabelRestrictionLabel
		    //
		    this.textLabelRestrictionLabel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("textLabelRestrictionLabel.Appearance.BackColor")));
		    this.textLabelRestrictionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("textLabelRestrictionLabel.Appearance.Font")));
		    this.textLabelRestrictionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		    this.textLabelRestrictionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		    this.textLabelRestrictionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		    resources.ApplyResources(this.textLabelRestrictionLabel, "textLabelRestrictionLabel");
		    this.textLabelRestrictionLabel.Name = "textLabelRestrictionLabel";
		    //
		    //textLabelFormattingControl
		    //
		    this.textLabelFormattingControl.AutoSizeStaticText = false;
		    this.textLabelFormattingControl.AutoSizingMode = AutoSizingMode.ReduceToFit;
		    this.textLabelFormattingControl.Coordinates = new System.Drawing.Rectangle(0, 0, 0, 0);
		    this.textLabelFormattingControl.DataSourceManager = null;
		    this.textLabelFormattingControl.DisplayCondition = null;
		    resources.ApplyResources(this.textLabelFormattingControl, "textLabelFormattingControl");
		    this.textLabelFormattingControl.EnablePositionControls = false;
		    this.textLabelFormattingControl.FillColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.textLabelFormattingControl.FontColor = System.Drawing.Color.Empty;
		    this.textLabelFormattingControl.FontHeight = 12F;
		    this.textLabelFormattingControl.FontName = "Arial";
		    this.textLabelFormattingControl.FontStyle = System.Drawing.FontStyle.Regular;
		    this.textLabelFormattingControl.FrameColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.textLabelFormattingControl.FrameWidth = ((uint)(0u));
		    this.textLabelFormattingControl.HAlign = System.Drawing.StringAlignment.Near;
		    this.textLabelFormattingControl.Name = "textLabelFormattingControl";
		    this.textLabelFormattingControl.Panel = PanelType.Front;
		    this.textLabelFormattingControl.ReduceFontSizeToFit = false;
		    this.textLabelFormattingControl.RotationAngle = 0;
		    this.textLabelFormattingControl.ShowPrintOptions = false;
		    this.textLabelFormattingControl.VAlign = System.Drawing.StringAlignment.Near;
		    this.textLabelFormattingControl.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
		    this.textLabelFormattingControl.Visibility = FieldVisibility.Both;
		    this.textLabelFormattingControl.WordWrap = true;
		    this.textLabelFormattingControl.WordWrapEnabled = true;
		    this.textLabelFormattingControl.FormattingPropertyChanged += new System.EventHandler(this.textLabelFormattingControl_FormattingPropertyChanged);
		    //
		    //textLabelPreviewGroup
		    //
		    this.textLabelPreviewGroup.Controls.Add(this.textLabelPreviewMemoEdit);
		    resources.ApplyResources(this.textLabelPreviewGroup, "textLabelPreviewGroup");
		    this.textLabelPreviewGroup.Name = "textLabelPreviewGroup";
		    //
		    //textLabelPreviewMemoEdit
		    //
		    resources.ApplyResources(this.textLabelPreviewMemoEdit, "textLabelPreviewMemoEdit");
		    this.textLabelPreviewMemoEdit.Name = "textLabelPreviewMemoEdit";
		    this.textLabelPreviewMemoEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("textLabelPreviewMemoEdit.Properties.Appearance.Font")));
		    this.textLabelPreviewMemoEdit.Properties.Appearance.Options.UseFont = true;
		    this.textLabelPreviewMemoEdit.Properties.HideSelection = false;
		    this.textLabelPreviewMemoEdit.Properties.WordWrap = false;
		    //
		    //dataFieldFormattingTabPage
		    //
		    this.dataFieldFormattingTabPage.Controls.Add(this.dataFieldRestrictionLabel);
		    this.dataFieldFormattingTabPage.Controls.Add(this.dataFieldFormattingControl);		    
			this.dataFieldFormattingTabPage.Controls.Add(this.dataFieldPreviewGroup);
		    this.dataFieldFormattingTabPage.Name = "dataFieldFormattingTabPage";
		    resources.ApplyResources(this.dataFieldFormattingTabPage, "dataFieldFormattingTabPage");
		    //
		    //dataFieldRestrictionLabel
		    //
		    this.dataFieldRestrictionLabel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("dataFieldRestrictionLabel.Appearance.BackColor")));
		    this.dataFieldRestrictionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("dataFieldRestrictionLabel.Appearance.Font")));
		    this.dataFieldRestrictionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		    this.dataFieldRestrictionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		    this.dataFieldRestrictionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		    resources.ApplyResources(this.dataFieldRestrictionLabel, "dataFieldRestrictionLabel");
		    this.dataFieldRestrictionLabel.Name = "dataFieldRestrictionLabel";		    
			//
			//dataFieldPreviewGroup
			//
			this.dataFieldPreviewGroup.Controls.Add(this.dataFieldPreviewMemoEdit);
		    resources.ApplyResources(this.dataFieldPreviewGroup, "dataFieldPreviewGroup");
		    this.dataFieldPreviewGroup.Name = "dataFieldPreviewGroup";
		    //
		    //dataFieldPreviewMemoEdit
		    //
		    resources.ApplyResources(this.dataFieldPreviewMemoEdit, "dataFieldPreviewMemoEdit");
		    this.dataFieldPreviewMemoEdit.Name = "dataFieldPreviewMemoEdit";
		    this.dataFieldPreviewMemoEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("dataFieldPreviewMemoEdit.Properties.Appearance.Font")));
		    this.dataFieldPreviewMemoEdit.Properties.Appearance.Options.UseFont = true;
		    this.dataFieldPreviewMemoEdit.Properties.HideSelection = false;
		    this.dataFieldPreviewMemoEdit.Properties.WordWrap = false;
		    //
		    //compoundFieldFormattingTabPage
		    //
		    this.compoundFieldFormattingTabPage.Controls.Add(this.compoundRestrictionLabel);
		    this.compoundFieldFormattingTabPage.Controls.Add(this.compoundFormattingControl);
		    this.compoundFieldFormattingTabPage.Controls.Add(this.compoundPreviewGroup);
		    this.compoundFieldFormattingTabPage.Name = "compoundFieldFormattingTabPage";
		    resources.ApplyResources(this.compoundFieldFormattingTabPage, "compoundFieldFormattingTabPage");
		    //
		    //compoundRestrictionLabel
		    //
		    this.compoundRestrictionLabel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("compoundRestrictionLabel.Appearance.BackColor")));
		    this.compoundRestrictionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("compoundRestrictionLabel.Appearance.Font")));
		    this.compoundRestrictionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
		    this.compoundRestrictionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
		    this.compoundRestrictionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
		    resources.ApplyResources(this.compoundRestrictionLabel, "compoundRestrictionLabel");
		    this.compoundRestrictionLabel.Name = "compoundRestrictionLabel";
		    //
		    //compoundFormattingControl
		    //
		    this.compoundFormattingControl.AutoSizeStaticText = false;
		    this.compoundFormattingControl.AutoSizingMode = AutoSizingMode.ReduceToFit;
		    this.compoundFormattingControl.Coordinates = new System.Drawing.Rectangle(0, 0, 0, 0);
		    this.compoundFormattingControl.DataSourceManager = null;
		    this.compoundFormattingControl.DisplayCondition = null;
		    resources.ApplyResources(this.compoundFormattingControl, "compoundFormattingControl");
		    this.compoundFormattingControl.EnablePositionControls = false;
		    this.compoundFormattingControl.FillColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.compoundFormattingControl.FontColor = System.Drawing.Color.Empty;
		    this.compoundFormattingControl.FontHeight = 12F;
		    this.compoundFormattingControl.FontName = "Arial";
		    this.compoundFormattingControl.FontStyle = System.Drawing.FontStyle.Regular;
		    this.compoundFormattingControl.FrameColor = new System.Drawing.Color?(System.Drawing.Color.Empty);
		    this.compoundFormattingControl.FrameWidth = ((uint)(0u));
		    this.compoundFormattingControl.HAlign = System.Drawing.StringAlignment.Near;
		    this.compoundFormattingControl.Name = "compoundFormattingControl";
		    this.compoundFormattingControl.Panel = PanelType.Front;
		    this.compoundFormattingControl.ReduceFontSizeToFit = false;
		    this.compoundFormattingControl.RotationAngle = 0;
		    this.compoundFormattingControl.ShowPrintOptions = false;
		    this.compoundFormattingControl.VAlign = System.Drawing.StringAlignment.Near;
		    this.compoundFormattingControl.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
		    this.compoundFormattingControl.Visibility = FieldVisibility.Both;
		    this.compoundFormattingControl.WordWrap = true;
		    this.compoundFormattingControl.WordWrapEnabled = true;
		    this.compoundFormattingControl.FormattingPropertyChanged += new System.EventHandler(this.compoundFormattingControl_FormattingPropertyChanged);
		    //
		    //compoundPreviewGroup
		    //
		    this.compoundPreviewGroup.Controls.Add(this.compoundPreviewMemoEdit);
		    resources.ApplyResources(this.compoundPreviewGroup, "compoundPreviewGroup");
		    this.compoundPreviewGroup.Name = "compoundPreviewGroup";
		    //
		    //compoundPreviewMemoEdit
		    //
		    resources.ApplyResources(this.compoundPreviewMemoEdit, "compoundPreviewMemoEdit");
		    this.compoundPreviewMemoEdit.Name = "compoundPreviewMemoEdit";
		    this.compoundPreviewMemoEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("compoundPreviewMemoEdit.Properties.Appearance.Font")));
		    this.compoundPreviewMemoEdit.Properties.Appearance.Options.UseFont = true;
		    this.compoundPreviewMemoEdit.Properties.HideSelection = false;
		    this.compoundPreviewMemoEdit.Properties.WordWrap = false;
		    //
		    //CardDesignOptionsControl
		    //
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.Controls.Add(this.defaultFormattingTabControl);
		    this.Name = "CardDesignOptionsControl";
		    ((System.ComponentModel.ISupportInitialize)(this.defaultFormattingTabControl)).EndInit();
		    this.defaultFormattingTabControl.ResumeLayout(false);
		    this.textLabelFormattingTabPage.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.textLabelPreviewGroup)).EndInit();
		    this.textLabelPreviewGroup.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.textLabelPreviewMemoEdit.Properties)).EndInit();
		    this.dataFieldFormattingTabPage.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.dataFieldPreviewGroup)).EndInit();
		    this.dataFieldPreviewGroup.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.dataFieldPreviewMemoEdit.Properties)).EndInit();
		    this.compoundFieldFormattingTabPage.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.compoundPreviewGroup)).EndInit();
		    this.compoundPreviewGroup.ResumeLayout(false);
		    ((System.ComponentModel.ISupportInitialize)(this.compoundPreviewMemoEdit.Properties)).EndInit();
		    this.ResumeLayout(false);

	    }
	    #endregion

	    private TextFormattingControl dataFieldFormattingControl;
	    private DevExpress.XtraTab.XtraTabControl defaultFormattingTabControl;
	    private DevExpress.XtraTab.XtraTabPage dataFieldFormattingTabPage;
		private DevExpress.XtraEditors.GroupControl dataFieldPreviewGroup;
		private DevExpress.XtraEditors.MemoEdit dataFieldPreviewMemoEdit;
		private DevExpress.XtraTab.XtraTabPage textLabelFormattingTabPage;
		private DevExpress.XtraEditors.LabelControl dataFieldRestrictionLabel;
		private DevExpress.XtraTab.XtraTabPage compoundFieldFormattingTabPage;
		private DevExpress.XtraEditors.LabelControl textLabelRestrictionLabel;
		private TextFormattingControl textLabelFormattingControl;
		private DevExpress.XtraEditors.GroupControl textLabelPreviewGroup;
		private DevExpress.XtraEditors.MemoEdit textLabelPreviewMemoEdit;
		private DevExpress.XtraEditors.LabelControl compoundRestrictionLabel;
		private TextFormattingControl compoundFormattingControl;
		private DevExpress.XtraEditors.GroupControl compoundPreviewGroup;
		private DevExpress.XtraEditors.MemoEdit compoundPreviewMemoEdit;
    }
}
