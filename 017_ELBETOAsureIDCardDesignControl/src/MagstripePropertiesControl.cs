/*
 * Edits a magnetic stripe's settings on a tabbed page: stripe position, encoding type, zero fill
 * and the data fields for three tracks. Property setters load values into the child controls, and
 * getters read them back from those controls. The three track field choosers are built in
 * InitializeComponent, then given the same allowed field types and the same DataSourceManager.
 * When the dialog is closing with OK and the ISO type is selected, the closing handler checks each
 * track for ISO compliance and keeps the dialog open with an error message if one fails.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class MagstripePropertiesControl : XtraUserControl, ICancelablePropertiesControl
    {
        private DataSourceManager _dataSourceManager;

        public MagstripePropertiesControl(DataSourceManager dataSourceManager)
        {
            // The track choosers are created in InitializeComponent, so it must run before they
            // are configured.
            InitializeComponent();

            // All three choosers get the same static list instance, so changing it would affect
            // every track.
            this.track1FieldChooserControl.SupportedDataFieldTypes = SUPPORTED_TRACK_TYPES;
            this.track2FieldChooserControl.SupportedDataFieldTypes = SUPPORTED_TRACK_TYPES;
            this.track3FieldChooserControl.SupportedDataFieldTypes = SUPPORTED_TRACK_TYPES;
            this.DataSourceManager = dataSourceManager;
            this.track1FieldChooserControl.DataSourceManager = dataSourceManager;
            this.track2FieldChooserControl.DataSourceManager = dataSourceManager;
            this.track3FieldChooserControl.DataSourceManager = dataSourceManager;
        }

        #region Properties
        internal DataSourceManager DataSourceManager
        {
            get
            {
                return this._dataSourceManager;
            }
            set
            {
                this._dataSourceManager = value;
            }
        }

        internal TemplateObjectMagstripe.StripePosition Position
        {
            get
            {
                // Remove wins over bottom if both boxes are checked, and neither box checked means
                // TOP.
                if (removeMagstripeCheckEdit.Checked)
                    return TemplateObjectMagstripe.StripePosition.OFF;
                else if (magstripeOnBottomCheckEdit.Checked)
                    return TemplateObjectMagstripe.StripePosition.BOTTOM;
                else
                    return TemplateObjectMagstripe.StripePosition.TOP;
            }
            set
            {
                // Setting TOP clears both boxes, which the getter then reads back as TOP.
                removeMagstripeCheckEdit.Checked = value == TemplateObjectMagstripe.StripePosition.OFF;
                magstripeOnBottomCheckEdit.Checked = value == TemplateObjectMagstripe.StripePosition.BOTTOM;
            }
        }

        internal TemplateObjectMagstripe.MagstripeType Type
        {
            get
            {
                // The enum values must follow the radio items' order, so reordering the items
                // changes the mapping.
                return (TemplateObjectMagstripe.MagstripeType)isoTypeRadioGroup.SelectedIndex;
            }
            set
            {
                isoTypeRadioGroup.SelectedIndex = (int)value;
            }
        }

        internal bool ZeroFill
        {
            get
            {
                return fillUnusedSpaceWithZerosCheckBox.Checked;
            }
            set
            {
                fillUnusedSpaceWithZerosCheckBox.Checked = value;
            }
        }

        internal List<string> Track1DataFieldNames
        {
            get
            {
                return this.track1FieldChooserControl.SelectedFields;
            }
            set
            {
                // A null list is replaced with a new empty list, so the chooser always receives a
                // list.
                this.track1FieldChooserControl.SelectedFields = value != null ? value : new List<string>(0);
            }
        }

        internal List<string> Track2DataFieldNames
        {
            get
            {
                return this.track2FieldChooserControl.SelectedFields;
            }
            set
            {
                this.track2FieldChooserControl.SelectedFields = value != null ? value : new List<string>(0);
            }
        }

        internal List<string> Track3DataFieldNames
        {
            get
            {
                return this.track3FieldChooserControl.SelectedFields;
            }
            set
            {
                this.track3FieldChooserControl.SelectedFields = value != null ? value : new List<string>(0);
            }
        }

        /// <summary>
        /// Tracks accept only track 1 and track 2/3 data field types.
        /// </summary>
        internal static List<DataFieldType> SUPPORTED_TRACK_TYPES = new List<DataFieldType>(new DataFieldType[] { DataFieldType.MAGSTRIPE_TRACK_1, DataFieldType.MAGSTRIPE_TRACK_2_3 });
        #endregion

        #region ICancelablePropertiesControl Members

        public string PropertyCaption
        {
            get
            {
                return Resources.PropertyCaptionMagstripe;
            }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get { return this.okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return this.cancelButton; }
        }

        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only on OK with the ISO type selected, so Cancel or any other type
            // closes without checks.
            if ((sender as Form).DialogResult == System.Windows.Forms.DialogResult.OK && Type == TemplateObjectMagstripe.MagstripeType.ISO)
            {
                string error;
                ICard c = DataSourceManager.DesignControl;
                // Because of short-circuit evaluation, checking stops at the first failing track,
                // and error holds that track's message.
                if (!TemplateObjectMagstripe.TrackIsISOCompliant(TemplateObjectMagstripe.TrackNumber.TRACK_1,
                        track1FieldChooserControl.SelectedFields, c, 0, out error) ||
                    !TemplateObjectMagstripe.TrackIsISOCompliant(TemplateObjectMagstripe.TrackNumber.TRACK_2,
                        track2FieldChooserControl.SelectedFields, c, 0, out error) ||
                    !TemplateObjectMagstripe.TrackIsISOCompliant(TemplateObjectMagstripe.TrackNumber.TRACK_3,
                        track3FieldChooserControl.SelectedFields, c, 0, out error))
                {
                    XtraMessageBox.Show(error, Resources.Error, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    // Cancelling the closing event keeps the dialog open so the user can correct
                    // the track fields.
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
