/*
 * Edits the settings of a date data field: display format, default date source, a specific default
 * date and time, a before/after offset, and the child controls for data source and prefix/suffix.
 * Assigning DataFieldProps runs PopulateControl, which copies the properties into the editors.
 * When the host dialog closes, PopulateDataField builds a new properties object from the editors
 * and assigns it back, which repopulates the editors. The three default-source check edits share
 * radio group 1, while the laser engrave check box sits outside it and takes priority over them
 * when read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template.DataField;
using DefaultDateFieldSource = ELBETO.AsureID.Template.DataField.DefaultDateFieldSource;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class DateTimeSettingControl : XtraUserControl, IDataControl, ICancelablePropertiesControl, IPropertiesControl
    {
        internal DataSourceManager DataSourceManager
        {
            get { return dbFieldSettingsControl1.DataSourceManager; }
            set { dbFieldSettingsControl1.DataSourceManager = value; }
        }

        /// <summary>
        /// Maps the combo box text to the stored format through FormatLookupTable; text that is not
        /// a key there is returned unchanged as the format.
        /// </summary>
        internal string EnglishFormat
        {
            get
            {
                if (!FormatLookupTable.ContainsKey(formatComboBox.Text))
                    return formatComboBox.Text;
                return FormatLookupTable[formatComboBox.Text];
            }
        }

        private const int MAX_DATEFORMAT = 25;
        private const string NEW_DATE_FORMAT = "Add new format";
        /// <summary>
        /// Display text to format; ReverseFormatLookupTable holds the opposite direction and is
        /// used when loading a stored format.
        /// </summary>
        private SortedList<string, string> FormatLookupTable
        {
            get { return m_formatLookupTable; }
            set { m_formatLookupTable = value; }
        }
        private SortedList<string, string> ReverseFormatLookupTable
        {
            get { return m_reverseFormatLookupTable; }
            set { m_reverseFormatLookupTable = value; }
        }

        private SortedList<string, string> m_formatLookupTable = new SortedList<string, string>(10);
        private SortedList<string, string> m_reverseFormatLookupTable = new SortedList<string, string>(10);

        internal DefaultDateFieldSource DefaultDateType
        {
            // The laser engrave check box is tested first, so it wins over whichever radio is
            // checked; then Today, then print date, and SpecificDate when none of those holds.
            get
            {
                if (chkUpdateLaserEngraveLiveLinkfield.Checked)
                {
                    return DefaultDateFieldSource.UpdateOnLaserEngraveDate;
                }
                if (!todaysDateCheckEdit.Checked)
                {
                    if (!SetPrintDateOnLiveLink.Checked)
                        return DefaultDateFieldSource.SpecificDate;
                    return DefaultDateFieldSource.Printing;
                }
                return DefaultDateFieldSource.Today;
            }
            set
            {
                switch (value)
                {
                    // Today and any value not listed below both land here. Checking one radio
                    // unchecks the others in group 1, firing their CheckedChanged handlers.
                    default:
                        todaysDateCheckEdit.Checked = true;
                        break;
                    case DefaultDateFieldSource.SpecificDate:
                        specifyDateCheckEdit.Checked = true;
                        break;
                    case DefaultDateFieldSource.Printing:
                        SetPrintDateOnLiveLink.Checked = true;
                        break;
                    case DefaultDateFieldSource.UpdateOnLaserEngraveDate:
                        chkUpdateLaserEngraveLiveLinkfield.Checked = true;
                        break;
                }
            }
        }

        internal DateOffsetType OffsetType
        {
            // Index 0 is Before; any other index, including -1 when nothing is selected, reads as
            // After.
            get { return offsetRadioGroup.SelectedIndex == 0 ? DateOffsetType.Before : DateOffsetType.After; }
            set { offsetRadioGroup.SelectedIndex = (value == DateOffsetType.Before ? 0 : 1); }
        }

        #region Constructor

        /// <summary>
        /// Calls the parameterless constructor first, so the editors and format list exist before
        /// the DataFieldProps setter populates them. DataSourceManager is assigned first, so it is
        /// already in place when that setter populates the child control.
        /// </summary>
        public DateTimeSettingControl(DataSourceManager dataSourceManager, DataFieldProperties dataFieldProps)
            : this()
        {
            DataSourceManager = dataSourceManager;
            DataFieldProps = dataFieldProps;
        }

        public DateTimeSettingControl()
        {
            InitializeComponent();
            LoadDateFormats();
            // The Description values come from resources at run time and replace the captions
            // loaded in InitializeComponent.
            specificDateEdit.DateTime = DateTime.Now;
            offsetRadioGroup.Properties.Items[0].Description = Resources.DateOffsetBefore;
            offsetRadioGroup.Properties.Items[1].Description = Resources.DateOffsetAfter;
        }

        #endregion
        #region IDataControl

        public event EventHandler<DataControlClosedEventArgs> CloseButtonPressed;

        private DataFieldProperties m_dataFieldProps;

        public DataFieldProperties DataFieldProps
        {
            get { return m_dataFieldProps; }
            // Each assignment, including the one at the end of PopulateDataField, reloads every
            // editor from the new value.
            set
            {
                m_dataFieldProps = value;
                PopulateControl();
            }
        }

        public bool ReadOnlyStatus
        {
            // Only the default-source group is toggled; format, offset and data source editors
            // stay editable.
            get { return !defaultsGroupControl.Enabled; }
            set { defaultsGroupControl.Enabled = !value; }
        }

        public bool NumberSequenceExists
        {
            set { }
        }

        public bool SuppportsUnique
        {
            get { return false; }
        }

        #endregion
        #region ICancelablePropertiesControl

        public string PropertyCaption
        {
            get { return ""; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return cancelButton; }
        }

        /// <summary>
        /// Runs for any closing reason; the event arguments are not inspected.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            PopulateDataField();
        }

        #endregion

        private void PopulateControl()
        {
            dbFieldSettingsControl1.PopulateControl(DataFieldProps);
            dataPrefixSuffixControl1.PopulateControl(DataFieldProps.DataPrefixSuffixProps);
            // A stored format with a display name in the reverse table selects that name, if it is
            // in the list; otherwise the raw format string is put in the text.
            if (!string.IsNullOrEmpty(DataFieldProps.Format))
            {
                bool lookupedUp = false;
                if (ReverseFormatLookupTable.ContainsKey(DataFieldProps.Format))
                {
                    string lookedupFormat = ReverseFormatLookupTable[DataFieldProps.Format];
                    if (formatComboBox.Properties.Items.Contains(lookedupFormat))
                    {
                        formatComboBox.SelectedItem = lookedupFormat;
                        lookupedUp = true;
                    }
                }
                if (!lookupedUp)
                {
                    formatComboBox.Text = DataFieldProps.Format;
                }
            }
            DefaultDateType = DataFieldProps.DefaultDateType;

            // The `is DateTime` test alone already rejects null. Print date clears both editors,
            // laser engrave drops the default value from the properties object without touching
            // the editors, and every other case falls back to FieldDate.DEFAULT_VALUE.
            if (DataFieldProps.DefaultValue != null && DataFieldProps.DefaultValue is DateTime)
            {
                SetDateAndTimeEditorValues((DateTime)DataFieldProps.DefaultValue);
            }
            else if (DataFieldProps.DefaultDateType == DefaultDateFieldSource.Printing)
            {
                specificTimeEdit.EditValue = null;
                specificDateEdit.EditValue = null;
            }
            else if (DataFieldProps.DefaultDateType == DefaultDateFieldSource.UpdateOnLaserEngraveDate)
            {
                DataFieldProps.DefaultValue = null;
            }                
            else
            {
                SetDateAndTimeEditorValues(FieldDate.DEFAULT_VALUE);
            }

            OffsetType = DataFieldProps.DateOffset;
            // Days, hours, minutes and seconds come from one TimeSpan; months and years are held
            // separately because their length varies.
            daysSpinEdit.Value = DataFieldProps.DateTimeOffset.Days;
            hoursSpinEdit.Value = DataFieldProps.DateTimeOffset.Hours;
            minutesSpinEdit.Value = DataFieldProps.DateTimeOffset.Minutes;
            secondsSpinEdit.Value = DataFieldProps.DateTimeOffset.Seconds;
            monthsSpinEdit.Value = DataFieldProps.DateMonthOffset;
            yearsSpinEdit.Value = DataFieldProps.DateYearOffset;
            chkOffsetToRecord.Checked = DataFieldProps.AddOffSetValueToRecord;

            // Fields listed in Global.SystemFields get their data source, default and offset
            // groups disabled.
            if (Global.SystemFields.Contains(DataFieldProps.TemplateObjectFieldName))
            {
                dbFieldSettingsControl1.Enabled = defaultsGroupControl.Enabled = groupControl1.Enabled = groupControl2.Enabled = false;
            }
        }

        private void SetDateAndTimeEditorValues(DateTime dateTime)
        {
            // The time editor gets a value at the minimum date carrying only the time of day, e.g.
            // a default at 14:30 gives 14:30 there while the date editor holds that day at
            // midnight.
            specificDateEdit.EditValue = dateTime.Date;
            specificTimeEdit.EditValue = new DateTime(dateTime.TimeOfDay.Ticks);
        }

        private void PopulateDataField()
        {
            // Data source, prefix/suffix, FieldExistsInCardDatabase and ChildBind are carried into
            // a fresh object; everything else is rebuilt from the editors below.
            DataFieldProperties props = new DataFieldProperties(dbFieldSettingsControl1.GetDataSourceProperties(), dataPrefixSuffixControl1.GetPrefixSuffixProperties(),
                                                                DataFieldProps.FieldExistsInCardDatabase, DataFieldProps.ChildBind);
            //Text Property - be sure to use English format
            props.Format = EnglishFormat;
            //Offset properties
            props.AddOffSetValueToRecord = chkOffsetToRecord.Checked;
            props.DefaultValue = FieldDate.DEFAULT_VALUE;
            props.DefaultDateType = DefaultDateType;
            // Both print date and laser engrave sources make the field read-only.
            if (DefaultDateType == DefaultDateFieldSource.Printing)
            {
                props.IsReadOnlyField = true;
            }
            if (chkUpdateLaserEngraveLiveLinkfield.Checked)
            {
                props.IsReadOnlyField = true;
            }


            //Only if the Date is null
            if (specificDateEdit.EditValue == null)
            {
                props.DefaultValue = null;
            }
            else
            {
                // Only the date editor's value is taken as the day. The time editor adds its time
                // of day, so a day at midnight plus 14:30 gives that day at 14:30; an empty time
                // editor adds none.
                DateTime date = (DateTime)specificDateEdit.EditValue;
                // A time editor that is empty or not holding a DateTime gives MinValue, whose time
                // of day is zero.
                DateTime time = specificTimeEdit.EditValue as DateTime? ?? DateTime.MinValue;
                props.DefaultValue = date.AddTicks(time.TimeOfDay.Ticks);
            }

            props.DateOffset = OffsetType;
            // The TimeSpan constructor normalises the parts: 0 days and 25 hours become 1 day 1
            // hour, which PopulateControl later shows as days 1, hours 1. The decimal spin values
            // are truncated by the int casts.
            props.DateTimeOffset = new TimeSpan((int)daysSpinEdit.Value, (int)hoursSpinEdit.Value, (int)minutesSpinEdit.Value, (int)secondsSpinEdit.Value);
            props.DateMonthOffset = (int)monthsSpinEdit.Value;
            props.DateYearOffset = (int)yearsSpinEdit.Value;
            // Assigning through the property repopulates the editors from the saved values.
            DataFieldProps = props;
        }

        private void Close(DialogResult dialogResult)
        {
            // Raised only when a handler is attached; the dialog result is passed on in the event
            // arguments.
            if (CloseButtonPressed != null)
            {
                CloseButtonPressed(this, new DataControlClosedEventArgs(dialogResult));
            }
        }

        private void formatComboBox_EditValueChanged(object sender, EventArgs e)
        {
            // Picking the last entry opens a dialog for a new format string.
            if (Equals(formatComboBox.EditValue, NEW_DATE_FORMAT))
            {
                using (NewDateFormatForm dateFormatForm = new NewDateFormatForm())
                {
                    if (dateFormatForm.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            specificDateEdit.Properties.DisplayFormat.FormatString = dateFormatForm._newDateFormat;
                            // Count includes the trailing "Add new format" entry, so with three
                            // saved formats Count is 4 and the key becomes "DateFormat_3".
                            int newIndex = formatComboBox.Properties.Items.Count - 1;
                            Config.Add("DateFormat_" + newIndex, dateFormatForm._newDateFormat);
                        }
                        catch
                        {
                            // Any exception from applying or saving the format shows an error box;
                            // the list is still reloaded afterwards.
                            XtraMessageBox.Show(Resources.InvalidDateFromat, Resources.Error);
                        }
                        LoadDateFormats();
                    }
                }
            }
            // Whatever entry is now selected sets the display format, edit format and edit mask of
            // the date editor alike.
            specificDateEdit.Properties.DisplayFormat.FormatString = EnglishFormat;
            specificDateEdit.Properties.EditFormat.FormatString = EnglishFormat;
            specificDateEdit.Properties.EditMask = EnglishFormat;
            specificDateEdit.Refresh();

        }

        private void todaysDateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Only the transition to checked resets the editors; unchecking leaves their values as
            // they are.
            if (todaysDateCheckEdit.Checked)
            {
                SetDateAndTimeEditorValues(FieldDate.DEFAULT_VALUE);
            }
        }

        private void specifyDateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // The specific date and time editors can be used only while this radio is checked.
            defaultDateTimePanel.Enabled = specifyDateCheckEdit.Checked;
        }

        private void SetPrintDateOnLiveLink_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both checking and unchecking, so leaving the print date option also empties
            // the editors.
            specificDateEdit.EditValue = null;
            specificTimeEdit.EditValue = null;
        }

        private void LoadDateFormats()
        {
            // Rebuilds the list from every config entry found with the "DateFormat_" prefix, then
            // appends "Add new format" as the last item.
            formatComboBox.Properties.Items.Clear();
            formatComboBox.Properties.Items.AddRange(Config.Search("DateFormat_"));
            formatComboBox.Properties.Items.Add(NEW_DATE_FORMAT);
            // Selecting the first entry changes the edit value, which runs
            // formatComboBox_EditValueChanged and applies that format to the date editor.
            formatComboBox.SelectedIndex = 0;

        }

        private void DateTimeSettingControl_Load(object sender, EventArgs e)
        {
            // At the BadgeEZ license level the data source settings are hidden and the date
            // options group is widened to the hidden control's right edge.
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.BadgeEZ)
            {
                dateOptionsGroupControl.Width = dbFieldSettingsControl1.Right - dateOptionsGroupControl.Left;
                dbFieldSettingsControl1.Visible = false;
            }

        }

        private void chkUpdateLaserEngraveLiveLinkfield_CheckedChanged(object sender, EventArgs e)
        {
            // The option is refused when no data field is selected; unchecking fires this handler
            // again, but with Checked false it does nothing.
            if ((string.IsNullOrEmpty(this.dbFieldSettingsControl1.SelectedFieldName)) && this.chkUpdateLaserEngraveLiveLinkfield.Checked)
            {
                XtraMessageBox.Show(Resources.UpdateColumnAfterLaserEngraverSucess, Resources.Information, MessageBoxButtons.OK);
                this.chkUpdateLaserEngraveLiveLinkfield.Checked = false;
            }
        }
    }
}
