/*
 * Options page for printing settings, shown inside an options dialog. The constructor fills the
 * three radio groups in a fixed order, and that order is what gives each stored config index its
 * meaning. When the page is selected, saved config values are loaded into the controls and the
 * values they started with are kept in fields. When the dialog closes with OK, the control values
 * are written back to config, but only if the page was loaded first.
 */
using System;
using ELBETO.AsureID.Printing;
using static ELBETO.AsureID.Common.Settings;
using ELBETO.RibbonApp;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.Common.Controls.Options
{
    public partial class OptionsPrintingControl : DevExpress.XtraEditors.XtraUserControl, IOptionsDialogControl
    {
        public OptionsPrintingControl()
        {
            InitializeComponent();
            // Splits the rendering group into two equal halves, using the container width as set
            // up by InitializeComponent from resources.
            this.splitContainer1.SplitterDistance = this.splitContainer1.Width / 2;
           
             // These items carry no values, so the selected index itself is what gets stored under
             // PrintMethod: 0 auto-detect, 1 native commands, 2 flatten. Reordering these lines
             // changes how stored settings are read.
             this.renderOptionsRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.RenderOptionAutoDetect));
            this.renderOptionsRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.RenderOptionNativeCommands));

            this.renderOptionsRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.RenderOptionFlatten));

            // The same applies here for PrintPosition: 0 stretch, 1 center, 2 no adjustment.
            this.printPositionRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.PrintPositionStretch));
            this.printPositionRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.PrintPositionCenter));
            this.printPositionRadioGroup.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem(null, ELBETO.AsureID.Common.Properties.Resources.PrintPositionNoAdjustment));

            // The loading and saving code uses SelectedIndex, not the item values, and compares it
            // with the enum cast to int. The order of these items must therefore match the enum's
            // numeric values.
            this.radioSetPrintButton.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem((int)AsureID.Printing.PrintCardRecords.CurrentCard, ELBETO.AsureID.Common.Properties.Resources.PrintCurrentCard));
            this.radioSetPrintButton.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem((int)AsureID.Printing.PrintCardRecords.AllCards, ELBETO.AsureID.Common.Properties.Resources.PrintAllCards));
            this.radioSetPrintButton.Properties.Items.Add(new DevExpress.XtraEditors.Controls.RadioGroupItem((int)AsureID.Printing.PrintCardRecords.SelectedCards, ELBETO.AsureID.Common.Properties.Resources.PrintSelectedCards));
            // For the eCO license level the print-button group stays visible but cannot be edited.
            // Other levels are handled when the page is selected.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.eCO)
            {
                this.groupControlSetPrintButtonGroup.Enabled = false;
            }
        }

        #region IOptionsDialogControl implementation

        /// <summary>
        /// Called when control is about to be displayed.
        /// </summary>
        /// <param name="selected">True if control is being displayed.</param>
        void IOptionsDialogControl.OnOptionControlSelected(bool selected)
        {
            if (selected)
            {
                // Keeps the loaded values so that closing can tell whether the user changed them.
                _printCardRecords = (PrintCardRecords)ELBETO.AsureID.AppData.DA.Config.GetIntValue("PrintCardRecords");
                radioSetPrintButton.SelectedIndex = (int)_printCardRecords;

                _showPrintSettingBox = ELBETO.AsureID.AppData.DA.Config.GetBoolValue("ShowPrintSettingBox");
                chkShowPrintDialog.Checked = _showPrintSettingBox;
                
                _DisablePrintIfMandatoryFieldIsEmpty = ELBETO.AsureID.AppData.DA.Config.GetBoolValue("DisablePrintIfMandatoryFieldIsEmpty");
                chkDonotAllowPrint.Checked = _DisablePrintIfMandatoryFieldIsEmpty;

                chkEnableNonBlockingPrinting.Checked = ELBETO.AsureID.AppData.DA.Config.GetBoolValue("EnableNonBlockingAdvancedPrintingMode");

                this.renderOptionsRadioGroup.SelectedIndex = ELBETO.AsureID.AppData.DA.Config.GetIntValue("PrintMethod");
                this.printPositionRadioGroup.SelectedIndex = ELBETO.AsureID.AppData.DA.Config.GetIntValue("PrintPosition");

                // For the CS-family license levels the whole print-button group is hidden instead
                // of disabled.
                switch (LicenseTracker.Instance.LicenseLevel)
                {
                    case AsureIDLicenseLevel.eCSN:
                    case AsureIDLicenseLevel.eCS:
                    case AsureIDLicenseLevel.eCSUpgrade:
                    case AsureIDLicenseLevel.eCSTestCards:
                        this.groupControlSetPrintButtonGroup.Visible = false;
                        break;
                    default:
                        break;
                }
                // Set only after every control has been filled from config. This way, closing with
                // OK without ever opening this page does not write the controls' default values
                // over the stored settings.
                _formLoaded = true;
            }
        }

        /// <summary>
        /// Called when the options dialog is closing.
        /// </summary>
        void IOptionsDialogControl.OnOptionsDialogClosing(System.Windows.Forms.DialogResult dialogResult)
        {
            if (_formLoaded && dialogResult == System.Windows.Forms.DialogResult.OK)
            {
                AppData.DA.Config.Update("PrintMethod", this.renderOptionsRadioGroup.SelectedIndex);
                AppData.DA.Config.Update("PrintPosition", this.printPositionRadioGroup.SelectedIndex);
                // Both keys are written together, and only when either of them differs from the
                // value loaded at selection.
                if (radioSetPrintButton.SelectedIndex != (int)_printCardRecords || chkShowPrintDialog.Checked != _showPrintSettingBox)
                {
                    ELBETO.AsureID.AppData.DA.Config.Update("PrintCardRecords", radioSetPrintButton.SelectedIndex);
                    ELBETO.AsureID.AppData.DA.Config.Update("ShowPrintSettingBox", chkShowPrintDialog.Checked);

                }
                // If the key is missing it is added with the bool's string form ("True" or
                // "False"); otherwise it is updated with the bool value.
                if (!AppData.DA.Config.Find("DisablePrintIfMandatoryFieldIsEmpty"))
                    AppData.DA.Config.Add("DisablePrintIfMandatoryFieldIsEmpty", chkDonotAllowPrint.Checked.ToString());                
                else
                    AppData.DA.Config.Update("DisablePrintIfMandatoryFieldIsEmpty", chkDonotAllowPrint.Checked);

                // Unlike the print-button settings, this key is written on every OK, whether or
                // not it changed.
                AppData.DA.Config.Update("EnableNonBlockingAdvancedPrintingMode", this.chkEnableNonBlockingPrinting.Checked);               
            }
        }

        /// <summary>
        /// The dialog hosts this control itself as the page content.
        /// </summary>
        System.Windows.Forms.Control IOptionsDialogControl.OptionControl
        {
            get { return this; }
        }

        string IOptionsDialogControl.OptionName
        {
            get { return ELBETO.AsureID.Common.Properties.Resources.OptionsNamePrinting; }
        }

        #endregion

        private void PopulateCliMliAngleSpinEdit(string cliMliAngleConfigKey, DevExpress.XtraEditors.SpinEdit cliMliAngleSpinEdit)
        {
            // The spin editor is left unchanged when the key yields an empty or null string. A
            // non-numeric string makes Convert.ToDecimal throw.
            string stringVal = AppData.DA.Config.GetStringValue(cliMliAngleConfigKey);
            if (!String.IsNullOrEmpty(stringVal))
            {
                cliMliAngleSpinEdit.Value = Convert.ToDecimal(stringVal);
            }
        }

        private void UpdateConfigDbCliMliValue(string cliMliAngleConfigKey, DevExpress.XtraEditors.SpinEdit cliAngle1SpinEdit)
        {
            // Adds the key if it is absent and updates it otherwise. The value is formatted with
            // "n0", so 12.6 becomes "13", using the current culture's number format.
            if (!AppData.DA.Config.Find(cliMliAngleConfigKey))
                AppData.DA.Config.Add(cliMliAngleConfigKey, cliAngle1SpinEdit.Value.ToString("n0"));
            else
                AppData.DA.Config.Update(cliMliAngleConfigKey, cliAngle1SpinEdit.Value.ToString("n0"));

        }

        /// <summary>
        /// Value loaded at selection time, used as the baseline for the change check on closing.
        /// </summary>
        private PrintCardRecords _printCardRecords;
        private bool _showPrintSettingBox;
        private bool _formLoaded = false;
        /// <summary>
        /// Holds the loaded value. Saving reads the checkbox directly.
        /// </summary>
        private bool _DisablePrintIfMandatoryFieldIsEmpty = false;
    }
}
