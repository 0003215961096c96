/*
 * Options page for template and rendering settings. The constructor fills the image-format radio
 * group and two drop-down menus from fixed lists plus the value already stored in Config.
 * OnOptionControlSelected copies the stored settings into the editors and hides some groups
 * depending on the license level. OnOptionsDialogClosing writes the editors back to Config, but
 * only after an OK and only if the page was selected at least once. The menu click handlers only
 * change button text, and that text is what gets saved.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using static ELBETO.AsureID.AppData.DA;
using static ELBETO.AsureID.CardData.DataSource;
using ELBETO.AsureID.Common.Properties;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.QuantrakServerUtility;
using ELBETO.RibbonApp;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls.Options
{
    public class OptionsRenderingControl : DevExpress.XtraEditors.XtraUserControl, IOptionsDialogControl
    {
        /// <summary>
        /// Set only in OnOptionControlSelected. If the page was never shown, its editors still hold
        /// their initial values, and saving them would overwrite the stored settings.
        /// </summary>
        bool _binded = false;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.RadioGroup defaultImageFormatRadioGroup;
        private DevExpress.XtraEditors.CheckEdit restoreLastTemplateCheckEdit;
        private DevExpress.XtraEditors.GroupControl dataQueryOptionsGroup;
        private DevExpress.XtraEditors.LabelControl lblMaxQueryRecords;
        private DevExpress.XtraEditors.TextEdit txtMaxQueryRecords;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.GroupControl advanceOptionsGroup;
        private DevExpress.XtraEditors.CheckEdit showDataFieldsInCompoundFieldCheckEdit;
        private DevExpress.XtraEditors.GroupControl grpImageSettings;
        private DevExpress.XtraEditors.LabelControl lblImageHeightAndWidth;
        private DevExpress.XtraEditors.DropDownButton ddlWidthAndHeight;
        private DevExpress.XtraEditors.CheckEdit forceQuickFilterCheckEdit;
        private DevExpress.XtraEditors.DropDownButton ddlWildCardPosition;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl grpWildCardCharOptions;
        private DevExpress.XtraEditors.CheckEdit doNotDisplayPhotoCropDialogCheckEdit;

        /// <summary>
        /// Menu captions are saved to the "ImageWidthAndHeight" key exactly as written, so changing
        /// a string changes which stored values count as presets.
        /// </summary>
        string[] ImageWidthAndHeight = { "640 * 480", "1024 * 768", "1280 * 1024", "1600 * 1200", "Use Image Width & Height" };
        /// <summary>
        /// These captions are stored verbatim under "WildCardPosition", in the same way as the
        /// image sizes.
        /// </summary>
        string[] WildCardOperatorPosition = { "Front", "End", "Both Side" };

        public OptionsRenderingControl()
        {
            InitializeComponent();
            foreach (ImageFormat fmt in Enum.GetValues(typeof(ImageFormat)))
            {
                // Any (a folder source's wild card) is no format to save in, and Jpeg is JPG's other name.
                if (fmt == ImageFormat.Any || defaultImageFormatRadioGroup.Properties.Items.GetItemIndexByValue(fmt) >= 0)
                    continue;
                // Each item's value is the enum itself and its caption is the file extension, so
                // closing can cast Value straight back to ImageFormat.
                defaultImageFormatRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(fmt, ImageConverter.GetExtensionForImageFormat(fmt)));
            }

            string WidthAnd_Height = Config.GetStringValue("ImageWidthAndHeight");
            bool isNew = false;

            DXPopupMenu menu = new DXPopupMenu();
            int k = 0;
            // k is declared outside the loop so that afterwards it equals the preset count, which
            // is the insert position for any extra entry.
            for (k = 0; k < ImageWidthAndHeight.Length; k++)
            {
                menu.Items.Insert(k, new DXMenuItem(ImageWidthAndHeight[k], OnItemClick));

                if (string.Compare(ImageWidthAndHeight[k], WidthAnd_Height) == 0)
                {
                    isNew = true;
                }
            }
            // isNew is true when the stored text matches a preset. A stored value of "800 * 600"
            // matches none, so it is added as a sixth menu item and stays selectable.
            if (!isNew && !string.IsNullOrEmpty(WidthAnd_Height))
            {
                menu.Items.Insert(k, new DXMenuItem(WidthAnd_Height, OnItemClick));
            }
            if (string.IsNullOrEmpty(WidthAnd_Height))
            {
                // With nothing stored, the button shows this preset. The menu still has only the
                // five fixed items.
                ddlWidthAndHeight.Text = "1280 * 1024";
            }
            else
            {
                ddlWidthAndHeight.Text = WidthAnd_Height;
            }

            ddlWidthAndHeight.DropDownControl = menu;



            string WildCardPosition = Config.GetStringValue("WildCardPosition");
            bool isNewItem = false;

            DXPopupMenu wildCardMenu = new DXPopupMenu();
            int i = 0;
            for (i = 0; i < WildCardOperatorPosition.Length; i++)
            {
                wildCardMenu.Items.Insert(i, new DXMenuItem(WildCardOperatorPosition[i], OnWildCardItemClick));

                if (string.Compare(WildCardOperatorPosition[i], WildCardPosition) == 0)
                {
                    isNewItem = true;
                }
            }
            // Same rule as the image size. An unknown stored position such as "Middle" becomes a
            // fourth item, and an empty value falls back to "Both Side" below.
            if (!isNewItem && !string.IsNullOrEmpty(WildCardPosition))
            {
                wildCardMenu.Items.Insert(i, new DXMenuItem(WildCardPosition, OnWildCardItemClick));
            }
            if (string.IsNullOrEmpty(WildCardPosition))
            {
                ddlWildCardPosition.Text = "Both Side";
            }
            else
            {
                ddlWildCardPosition.Text = WildCardPosition;
            }

            ddlWildCardPosition.DropDownControl = wildCardMenu;
        }

        private void OnWildCardItemClick(object sender, EventArgs e)
        {
            DXMenuItem item = sender as DXMenuItem;
            // The button text is the only record of the choice. OnOptionsDialogClosing reads it
            // back.
            ddlWildCardPosition.Text = item.Caption;
        }

        private void OnItemClick(object sender, EventArgs e)
        {
            DXMenuItem item = sender as DXMenuItem;
            // Copies the chosen caption into the button, and that text is later saved as-is.
            ddlWidthAndHeight.Text = item.Caption;
        }

        #region IOptionsDialogControl Members

        public string OptionName
        {
            get { return Resources.OptionsNameTemplatesAndRendering; }
        }

        public System.Windows.Forms.Control OptionControl
        {
            get { return this; }
        }

        /// <summary>
        /// Reloads from Config every time the page is selected, so edits made elsewhere show up. A
        /// call with false does nothing and leaves _binded as it was.
        /// </summary>
        public void OnOptionControlSelected(bool selected)
        {
            if (selected)
            {
                restoreLastTemplateCheckEdit.Checked = Config.GetBoolValue("RestoreLastUsedTemplateAtStartup");
                forceQuickFilterCheckEdit.Checked = Config.GetBoolValue("ForceQuickFilterOnTemplateOpen");
                showDataFieldsInCompoundFieldCheckEdit.Checked = Config.GetBoolValue("CardDesignShowDataFieldsInCompoundFields");
                doNotDisplayPhotoCropDialogCheckEdit.Checked = Config.GetBoolValue("DoNotDisplayPhotoCropDialogOnCapture");
                ImageFormat fmt = SettingsUtils.LoadDefaultImageFormatFromSettings();
                // If the loaded format has no radio item, GetItemIndexByValue yields a negative
                // index.
                defaultImageFormatRadioGroup.SelectedIndex = defaultImageFormatRadioGroup.Properties.Items.GetItemIndexByValue(fmt);
                txtMaxQueryRecords.Text = Global.MaxQueryRecords.ToString();

                // These four levels hide the query, crop-dialog, quick-filter and wildcard
                // options. The image group is then widened to the right edge of
                // advanceOptionsGroup and docked to the top. Hidden editors keep their loaded
                // values, so an OK writes those same values back.
                if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Essentials
                    || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Express
                    || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.StandardPlus
                    || LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Professional)
                {
                    dataQueryOptionsGroup.Visible = false;
                    doNotDisplayPhotoCropDialogCheckEdit.Visible = false;
                    forceQuickFilterCheckEdit.Visible = false;
                    grpWildCardCharOptions.Visible = false;
                    grpImageSettings.Width = advanceOptionsGroup.Right - grpImageSettings.Left;
                    grpImageSettings.Dock = DockStyle.Top;
                }
                if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.Express)
                {
                    // Express also hides the format choice. It still falls under the previous
                    // branch, so it loses both sets of controls.
                    defaultImageFormatRadioGroup.Visible = false;
                }

                _binded = true;
            }
        }

        /// <summary>
        /// Only an OK on a page that was bound saves anything. Cancel, or a page never opened,
        /// leaves Config untouched.
        /// </summary>
        public void OnOptionsDialogClosing(System.Windows.Forms.DialogResult dialogResult)
        {
            if (dialogResult == DialogResult.OK && _binded)
            {
                Config.Update("RestoreLastUsedTemplateAtStartup", restoreLastTemplateCheckEdit.Checked);
                Config.Update("ForceQuickFilterOnTemplateOpen", forceQuickFilterCheckEdit.Checked);
                Config.Update("CardDesignShowDataFieldsInCompoundFields", showDataFieldsInCompoundFieldCheckEdit.Checked);
                Config.Update("DoNotDisplayPhotoCropDialogOnCapture", doNotDisplayPhotoCropDialogCheckEdit.Checked);
                SettingsUtils.SaveDefaultImageFormatSetting((ImageFormat)defaultImageFormatRadioGroup.Properties.Items[defaultImageFormatRadioGroup.SelectedIndex].Value);
                int newMaxQueryRecordsValue = 0;
                if (int.TryParse(txtMaxQueryRecords.Text, out newMaxQueryRecordsValue))
                {
                    // A new limit is accepted only if it differs from the current one and lies
                    // between 50 and Global.MaxRecords. Text "30" parses but is ignored, and "abc"
                    // fails to parse. In both cases neither Global nor Config changes and no
                    // message is shown.
                    if (newMaxQueryRecordsValue != Global.MaxQueryRecords && newMaxQueryRecordsValue <= Global.MaxRecords && newMaxQueryRecordsValue >= 50)
                    {
                        // Global is updated too, so the new limit applies right away and not only
                        // after Config is reloaded.
                        Global.MaxQueryRecords = newMaxQueryRecordsValue;
                        Config.Update("MaxQueryRecords", newMaxQueryRecordsValue);
                    }
                }
                // The key may not exist in Config yet, so it is created with Add when Find reports
                // it missing. Otherwise it is overwritten.
                if (Config.Find("ImageWidthAndHeight"))
                {
                    Config.Update("ImageWidthAndHeight", ddlWidthAndHeight.Text);
                }
                else
                {
                    Config.Add("ImageWidthAndHeight", ddlWidthAndHeight.Text);
                }
                if (Config.Find("WildCardPosition"))
                {
                    Config.Update("WildCardPosition", ddlWildCardPosition.Text);
                }
                else
                {
                    Config.Add("WildCardPosition", ddlWildCardPosition.Text);
                }
            }
        }

        #endregion

        /// <summary>
        /// Only marks the field through the error provider. e is not cancelled, so focus can still
        /// leave, and closing runs its own range check. Text that does not parse leaves any
        /// existing error as it was.
        /// </summary>
        private void txtMaxQueryRecords_Validating(object sender, CancelEventArgs e)
        {
            int maxQueryRecords = 0;
            if (int.TryParse((sender as DevExpress.XtraEditors.TextEdit).EditValue.ToString(), out maxQueryRecords))
            {
                if (maxQueryRecords < 50 || maxQueryRecords > Global.MaxRecords)
                {
                    dxErrorProvider1.SetError(sender as Control, String.Format(Resources.MaxQueryRecordsOutOfRange, 50, Global.MaxRecords));
                }
                else
                {
                    // ClearErrors removes every error on this provider, not just the one on this
                    // text box.
                    dxErrorProvider1.ClearErrors();
                }
            }
        }

        private void labelControl1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// components owns dxErrorProvider1, which was created with it, so disposing the container
        /// releases the provider as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, positions and captions come from the resource file, and the Validating handler is
        /// wired here. Each BeginInit/SuspendLayout has a matching EndInit/ResumeLayout at the end,
        /// so layout runs once after all children have been added.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsRenderingControl));
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.defaultImageFormatRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.restoreLastTemplateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.dataQueryOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.lblMaxQueryRecords = new DevExpress.XtraEditors.LabelControl();
            this.txtMaxQueryRecords = new DevExpress.XtraEditors.TextEdit();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.advanceOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.doNotDisplayPhotoCropDialogCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.forceQuickFilterCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.showDataFieldsInCompoundFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.grpImageSettings = new DevExpress.XtraEditors.GroupControl();
            this.ddlWidthAndHeight = new DevExpress.XtraEditors.DropDownButton();
            this.lblImageHeightAndWidth = new DevExpress.XtraEditors.LabelControl();
            this.ddlWildCardPosition = new DevExpress.XtraEditors.DropDownButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.grpWildCardCharOptions = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.defaultImageFormatRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.restoreLastTemplateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataQueryOptionsGroup)).BeginInit();
            this.dataQueryOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxQueryRecords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.advanceOptionsGroup)).BeginInit();
            this.advanceOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.doNotDisplayPhotoCropDialogCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.forceQuickFilterCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDataFieldsInCompoundFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpImageSettings)).BeginInit();
            this.grpImageSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpWildCardCharOptions)).BeginInit();
            this.grpWildCardCharOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.defaultImageFormatRadioGroup);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // defaultImageFormatRadioGroup
            // 
            resources.ApplyResources(this.defaultImageFormatRadioGroup, "defaultImageFormatRadioGroup");
            this.defaultImageFormatRadioGroup.Name = "defaultImageFormatRadioGroup";
            this.defaultImageFormatRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.defaultImageFormatRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.defaultImageFormatRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // restoreLastTemplateCheckEdit
            // 
            resources.ApplyResources(this.restoreLastTemplateCheckEdit, "restoreLastTemplateCheckEdit");
            this.restoreLastTemplateCheckEdit.Name = "restoreLastTemplateCheckEdit";
            this.restoreLastTemplateCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.restoreLastTemplateCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.restoreLastTemplateCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.restoreLastTemplateCheckEdit.Properties.Caption = resources.GetString("restoreLastTemplateCheckEdit.Properties.Caption");
            // 
            // dataQueryOptionsGroup
            // 
            this.dataQueryOptionsGroup.Controls.Add(this.lblMaxQueryRecords);
            this.dataQueryOptionsGroup.Controls.Add(this.txtMaxQueryRecords);
            resources.ApplyResources(this.dataQueryOptionsGroup, "dataQueryOptionsGroup");
            this.dataQueryOptionsGroup.Name = "dataQueryOptionsGroup";
            // 
            // lblMaxQueryRecords
            // 
            resources.ApplyResources(this.lblMaxQueryRecords, "lblMaxQueryRecords");
            this.lblMaxQueryRecords.Appearance.Options.UseTextOptions = true;
            this.lblMaxQueryRecords.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMaxQueryRecords.Name = "lblMaxQueryRecords";
            // 
            // txtMaxQueryRecords
            // 
            resources.ApplyResources(this.txtMaxQueryRecords, "txtMaxQueryRecords");
            this.txtMaxQueryRecords.Name = "txtMaxQueryRecords";
            this.txtMaxQueryRecords.Properties.Mask.EditMask = resources.GetString("txtMaxQueryRecords.Properties.Mask.EditMask");
            this.txtMaxQueryRecords.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtMaxQueryRecords.Properties.Mask.MaskType")));
            this.txtMaxQueryRecords.Properties.ValidateOnEnterKey = true;
            this.txtMaxQueryRecords.Validating += new System.ComponentModel.CancelEventHandler(this.txtMaxQueryRecords_Validating);
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // advanceOptionsGroup
            // 
            this.advanceOptionsGroup.Controls.Add(this.doNotDisplayPhotoCropDialogCheckEdit);
            this.advanceOptionsGroup.Controls.Add(this.forceQuickFilterCheckEdit);
            this.advanceOptionsGroup.Controls.Add(this.showDataFieldsInCompoundFieldCheckEdit);
            this.advanceOptionsGroup.Controls.Add(this.restoreLastTemplateCheckEdit);
            resources.ApplyResources(this.advanceOptionsGroup, "advanceOptionsGroup");
            this.advanceOptionsGroup.Name = "advanceOptionsGroup";
            // 
            // doNotDisplayPhotoCropDialogCheckEdit
            // 
            resources.ApplyResources(this.doNotDisplayPhotoCropDialogCheckEdit, "doNotDisplayPhotoCropDialogCheckEdit");
            this.doNotDisplayPhotoCropDialogCheckEdit.Name = "doNotDisplayPhotoCropDialogCheckEdit";
            this.doNotDisplayPhotoCropDialogCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.doNotDisplayPhotoCropDialogCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.doNotDisplayPhotoCropDialogCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.doNotDisplayPhotoCropDialogCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("doNotDisplayPhotoCropDialogCheckEdit.Properties.AutoHeight")));
            this.doNotDisplayPhotoCropDialogCheckEdit.Properties.Caption = resources.GetString("doNotDisplayPhotoCropDialogCheckEdit.Properties.Caption");
            // 
            // forceQuickFilterCheckEdit
            // 
            resources.ApplyResources(this.forceQuickFilterCheckEdit, "forceQuickFilterCheckEdit");
            this.forceQuickFilterCheckEdit.Name = "forceQuickFilterCheckEdit";
            this.forceQuickFilterCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.forceQuickFilterCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.forceQuickFilterCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.forceQuickFilterCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("forceQuickFilterCheckEdit.Properties.AutoHeight")));
            this.forceQuickFilterCheckEdit.Properties.Caption = resources.GetString("forceQuickFilterCheckEdit.Properties.Caption");
            // 
            // showDataFieldsInCompoundFieldCheckEdit
            // 
            resources.ApplyResources(this.showDataFieldsInCompoundFieldCheckEdit, "showDataFieldsInCompoundFieldCheckEdit");
            this.showDataFieldsInCompoundFieldCheckEdit.Name = "showDataFieldsInCompoundFieldCheckEdit";
            this.showDataFieldsInCompoundFieldCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.showDataFieldsInCompoundFieldCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.showDataFieldsInCompoundFieldCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.showDataFieldsInCompoundFieldCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("showDataFieldsInCompoundFieldCheckEdit.Properties.AutoHeight")));
            this.showDataFieldsInCompoundFieldCheckEdit.Properties.Caption = resources.GetString("showDataFieldsInCompoundFieldCheckEdit.Properties.Caption");
            // 
            // grpImageSettings
            // 
            this.grpImageSettings.Controls.Add(this.ddlWidthAndHeight);
            this.grpImageSettings.Controls.Add(this.lblImageHeightAndWidth);
            resources.ApplyResources(this.grpImageSettings, "grpImageSettings");
            this.grpImageSettings.Name = "grpImageSettings";
            // 
            // ddlWidthAndHeight
            // 
            resources.ApplyResources(this.ddlWidthAndHeight, "ddlWidthAndHeight");
            this.ddlWidthAndHeight.Name = "ddlWidthAndHeight";
            // 
            // lblImageHeightAndWidth
            // 
            resources.ApplyResources(this.lblImageHeightAndWidth, "lblImageHeightAndWidth");
            this.lblImageHeightAndWidth.Name = "lblImageHeightAndWidth";
            // 
            // ddlWildCardPosition
            // 
            resources.ApplyResources(this.ddlWildCardPosition, "ddlWildCardPosition");
            this.ddlWildCardPosition.Name = "ddlWildCardPosition";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Click += new System.EventHandler(this.labelControl1_Click);
            // 
            // grpWildCardCharOptions
            // 
            this.grpWildCardCharOptions.Controls.Add(this.labelControl1);
            this.grpWildCardCharOptions.Controls.Add(this.ddlWildCardPosition);
            resources.ApplyResources(this.grpWildCardCharOptions, "grpWildCardCharOptions");
            this.grpWildCardCharOptions.Name = "grpWildCardCharOptions";
            // 
            // OptionsRenderingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpWildCardCharOptions);
            this.Controls.Add(this.grpImageSettings);
            this.Controls.Add(this.advanceOptionsGroup);
            this.Controls.Add(this.dataQueryOptionsGroup);
            this.Controls.Add(this.groupControl2);
            this.Name = "OptionsRenderingControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.defaultImageFormatRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.restoreLastTemplateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataQueryOptionsGroup)).EndInit();
            this.dataQueryOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMaxQueryRecords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.advanceOptionsGroup)).EndInit();
            this.advanceOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.doNotDisplayPhotoCropDialogCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.forceQuickFilterCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showDataFieldsInCompoundFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpImageSettings)).EndInit();
            this.grpImageSettings.ResumeLayout(false);
            this.grpImageSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpWildCardCharOptions)).EndInit();
            this.grpWildCardCharOptions.ResumeLayout(false);
            this.grpWildCardCharOptions.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
