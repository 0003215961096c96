/*
 * Provides the settings panel for a number data field on a card design. Assigning DataFieldProps
 * copies the field's values into the editors through PopulateControl. When the host dialog closes,
 * PropertiesDialogClosing calls PopulateDataField, which builds a new DataFieldProperties from the
 * editors and child controls and assigns it back, so the editors are repopulated. The format combo
 * box is read by index into m_formatTable, so the two lists must stay in the same order. The
 * sequence checkbox and the hex-format handlers keep the related editors and the default value's
 * type consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.DataMapping;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
	public partial class NumberFieldSettingsControl : DevExpress.XtraEditors.XtraUserControl, IDataControl, ICancelablePropertiesControl, IPropertiesControl, IChangableReadOnlyStatus, IChangableNonPrintableStatus, ISupportsDataFieldMasking
	{
		#region Constructors
		/// <summary>
		/// Chains to the parameterless constructor so m_formatTable is filled before the
		/// DataFieldProps setter runs PopulateControl. AllowModifications is captured here and
		/// written back unchanged by PopulateDataField.
		/// </summary>
		public NumberFieldSettingsControl(DataSourceManager dataSourceManager, DataFieldProperties dataFieldProps)
			: this()
		{
			_originalAllowModifications = dataFieldProps.DataSourceProps.AllowModifications;
			dbFieldSettingsControl1.DataSourceManager = dataSourceManager;
			DataFieldProps = dataFieldProps;
		}

		public NumberFieldSettingsControl()
		{
			InitializeComponent();
			// Entries line up by index with the four combo items, and index 0 means no format. The
			// two Hex entries differ only by Key. Contains and IndexOf on a KeyValuePair compare
			// both Key and Value.
			m_formatTable.Add(new KeyValuePair<string, FormatType>("", FormatType.None));
			m_formatTable.Add(new KeyValuePair<string, FormatType>("C0", FormatType.Numeric));
			m_formatTable.Add(new KeyValuePair<string, FormatType>("[0-9A-F]*", FormatType.Hex));
			m_formatTable.Add(new KeyValuePair<string, FormatType>("0x[0-9A-F]*", FormatType.Hex));
		}
		#endregion

		#region Public Props
		internal DataSourceManager DataSourceManager
		{
			get { return dbFieldSettingsControl1.DataSourceManager; }
			set { dbFieldSettingsControl1.DataSourceManager = value; }
		}

		/// <summary>
		/// Reads the live checkbox, not the saved DataFieldProps value.
		/// </summary>
		internal bool IsAutoIncrementField
		{
			get { return sequenceCheckEdit.Checked; }
		}

		public bool EnableMaskFieldCheckbox
		{
			get { return maskPasswordCharsCheckEdit.Enabled; }
			set { maskPasswordCharsCheckEdit.Enabled = value; }
		}

		#endregion

		#region Public Events

		public event EventHandler<DataControlClosedEventArgs> CloseButtonPressed;

		public event EventHandler<ReadOnlyStatusEventArgs> ReadOnlyStatusChanged;

		public event EventHandler<NonPrintableStatusChangedEventArgs> NonPrintableStatusChanged;

		#endregion
		#region Private Member Variables
		private bool _readOnlyStatus;
		private bool _numberSequenceExists;
		/// <summary>
		/// Snapshot of MaskPasswordChars, taken on each DataFieldProps assignment.
		/// PropertiesDialogClosing compares against it to spot a newly checked mask box.
		/// </summary>
		private bool _originalMaskPasswordChars;
		private DataFieldProperties m_dataFieldProps;
		private readonly List<KeyValuePair<string, FormatType>> m_formatTable = new List<KeyValuePair<string, FormatType>>();
		/// <summary>
		/// Stays true when only the parameterless constructor is used.
		/// </summary>
		private bool _originalAllowModifications = true;
		#endregion

		#region Implementation of IDataControl

		public DataFieldProperties DataFieldProps
		{
			get { return m_dataFieldProps; }
			set
			{
				m_dataFieldProps = value;
				// This setter also runs at the end of PopulateDataField, so after a close the
				// snapshot matches the saved value.
				_originalMaskPasswordChars = m_dataFieldProps.MaskPasswordChars;
				PopulateControl();
			}
		}

		#endregion

		#region Implementation of IChangableReadOnlyStatus

		public bool ReadOnlyStatus
		{
			get { return _readOnlyStatus; }
			set
			{
				_readOnlyStatus = value;
				// Only the default-value editor is toggled here. sequenceCheckEdit_CheckedChanged
				// also consults this flag.
				defaultValueTextEdit.Enabled = !_readOnlyStatus;
			}
		}
		#endregion

		#region Implementation of ICancelablePropertiesControl

		public bool NumberSequenceExists
		{
			private get { return _numberSequenceExists; }
			set
			{
				_numberSequenceExists = value;
				// IsNumberSequenceCheckEditEnabled dereferences DataFieldProps, so DataFieldProps
				// must already be assigned. The sequence spin edits are not updated here.
				sequenceCheckEdit.Enabled = IsNumberSequenceCheckEditEnabled();
			}
		}
		#endregion

		#region Implementation of IPropertiesControl

		public bool SuppportsUnique
		{
			get { return true; }
		}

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
		/// sender must be a Form. NonPrintableStatusChanged fires only on OK when the mask box went
		/// from unchecked to checked; unchecking raises nothing. PopulateDataField runs whatever
		/// the DialogResult.
		/// </summary>
		public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
		{
			if ((sender as Form).DialogResult == DialogResult.OK)
			{
				if (maskPasswordCharsCheckEdit.Checked && _originalMaskPasswordChars != maskPasswordCharsCheckEdit.Checked)
				{
					if (NonPrintableStatusChanged != null)
					{
						if (maskPasswordCharsCheckEdit.Checked)
							NonPrintableStatusChanged.Invoke(this, new NonPrintableStatusChangedEventArgs(true));
					}
				}
			}
			PopulateDataField();
		}

		#endregion

		#region Private Methods

		private string Format
		{
			// With no selection, Format gives an empty string while FormatType gives Numeric.
			// Example: index 3 yields key "0x[0-9A-F]*" with Hex.
			get { return formatComboBox.SelectedIndex > -1 ? m_formatTable[formatComboBox.SelectedIndex].Key : ""; }
		}

		private FormatType FormatType
		{
			get { return formatComboBox.SelectedIndex > -1 ? m_formatTable[formatComboBox.SelectedIndex].Value : FormatType.Numeric; }
		}

		/// <summary>
		/// ReadOnly on the default value is only ever set here, never cleared. If the saved
		/// Format/FormatType pair is not in the table, the combo keeps its current selection.
		/// </summary>
		private void PopulateControl()
		{
			dbFieldSettingsControl1.PopulateControl(DataFieldProps);

			dataPrefixSuffixControl1.PopulateControl(DataFieldProps.DataPrefixSuffixProps);
			defaultValueTextEdit.EditValue = DataFieldProps.DefaultValue != null ? DataFieldProps.DefaultValue : "";
			maxCharSpinEdit.Value = DataFieldProps.MaxChars;
			minCharSpinEdit.Value = DataFieldProps.MinChars;
			maskPasswordCharsCheckEdit.Checked = DataFieldProps.MaskPasswordChars;
			sequenceCheckEdit.Checked = DataFieldProps.NumberIsSequence;
			sequenceInitialValueSpinEdit.Value = DataFieldProps.NumberSequenceInitialValue;
			sequenceIncrementBySpinEdit.Value = DataFieldProps.NumberSequenceInterval;
			sequenceCheckEdit.Enabled = IsNumberSequenceCheckEditEnabled();
			// Runs after Checked is set, which may fire sequenceCheckEdit_CheckedChanged. This
			// line then wins, so the spin edits follow whether the checkbox is enabled, not
			// whether it is checked.
			sequenceInitialValueSpinEdit.Enabled = sequenceIncrementBySpinEdit.Enabled = sequenceCheckEdit.Enabled;

			if (DataFieldProps.IsUnique)
			{
				defaultValueTextEdit.Properties.ReadOnly = true;
			}

			var pair = new KeyValuePair<string, FormatType>(DataFieldProps.Format, DataFieldProps.FormatType);
			if (m_formatTable.Contains(pair))
			{
				// Changing SelectedIndex fires formatComboBox_SelectedIndexChanged, which applies
				// the matching edit mask.
				formatComboBox.SelectedIndex = m_formatTable.IndexOf(pair);
			}

			if (Global.SystemFields.Contains(DataFieldProps.TemplateObjectFieldName))
			{
				dbFieldSettingsControl1.Enabled = groupControl2.Enabled = maxCharSpinEdit.Enabled = minCharSpinEdit.Enabled = maskPasswordCharsCheckEdit.Enabled = false;
			}
			
		}

		/// <summary>
		/// Only FieldExistsInCardDatabase and ChildBind are carried over from the current props.
		/// Everything else comes from the editors or is left at the constructor's values.
		/// </summary>
		private void PopulateDataField()
		{
			var dataFieldProps = new DataFieldProperties(dbFieldSettingsControl1.GetDataSourceProperties(), dataPrefixSuffixControl1.GetPrefixSuffixProperties(),
				DataFieldProps.FieldExistsInCardDatabase, DataFieldProps.ChildBind);

			dataFieldProps.DataSourceProps.AllowModifications = _originalAllowModifications;
			if (DataFieldProps.IsUnique)
			{
				dataFieldProps.DefaultValue = null;
			}
			else
			{
				ulong defaultValue;
				// Decimal is tried first, then hex. "255" gives 255, and "FF" fails as decimal but
				// gives 255 as hex. "0x1F" fails both, because AllowHexSpecifier rejects the
				// prefix, so DefaultValue keeps its constructor value. A hex-looking "10" is read
				// as decimal 10.
				if (ulong.TryParse(defaultValueTextEdit.EditValue.ToString(), out defaultValue))
				{
					dataFieldProps.DefaultValue = defaultValue;
				}
				else if (ulong.TryParse(defaultValueTextEdit.EditValue.ToString(), NumberStyles.AllowHexSpecifier, null, out defaultValue))
				{
					dataFieldProps.DefaultValue = defaultValue;
				}
			}
			// The designer caps both character spin edits at 20, so the int casts fit.
			dataFieldProps.MaxChars = (int)maxCharSpinEdit.Value;
			dataFieldProps.MinChars = (int)minCharSpinEdit.Value;
			dataFieldProps.MaskPasswordChars = maskPasswordCharsCheckEdit.Checked;
			dataFieldProps.NumberIsSequence = sequenceCheckEdit.Checked;
			dataFieldProps.NumberSequenceInitialValue = (int)sequenceInitialValueSpinEdit.Value;
			dataFieldProps.NumberSequenceInterval = (int)sequenceIncrementBySpinEdit.Value;
			dataFieldProps.Format = Format;
			dataFieldProps.FormatType = FormatType;

			// Triggers PopulateControl and resnapshots _originalMaskPasswordChars.
			DataFieldProps = dataFieldProps;
		}

		private void Close(DialogResult dialogResult)
		{
			if (CloseButtonPressed != null)
			{
				CloseButtonPressed.Invoke(this, new DataControlClosedEventArgs(dialogResult));
			}
		}


		private bool IsNumberSequenceCheckEditEnabled()
		{
			// Example: if another field already holds the sequence (NumberSequenceExists) and this
			// field is not it, the result is false. It is also always false once the field exists
			// in the card database.
			return !DataFieldProps.FieldExistsInCardDatabase && (!NumberSequenceExists || DataFieldProps.NumberIsSequence);
		}
		#endregion

		#region Private Event Handlers

		private void sequenceCheckEdit_CheckedChanged(object sender, EventArgs e)
		{

			// Checking the sequence box enables the sequence spin edits and disables the character
			// limits and default value. Database modifications are allowed only when the box is
			// unchecked and the field is not in the card database.
			sequenceInitialValueSpinEdit.Enabled = sequenceIncrementBySpinEdit.Enabled = sequenceCheckEdit.Checked;
			minCharSpinEdit.Enabled = maxCharSpinEdit.Enabled = !sequenceCheckEdit.Checked;
			defaultValueTextEdit.Enabled = !sequenceCheckEdit.Checked && !ReadOnlyStatus;
			dbFieldSettingsControl1.AllowModifications = !sequenceCheckEdit.Checked && !DataFieldProps.FieldExistsInCardDatabase;

			// Reported only while the panel is not already read-only. The event carries the
			// checkbox state as the new status.
			if (ReadOnlyStatusChanged != null && !ReadOnlyStatus)
			{
				ReadOnlyStatusChanged.Invoke(this, new ReadOnlyStatusEventArgs(sequenceCheckEdit.Checked));
			}
		}

		// begin support for masked numerical editing

		private void formatComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 (None) and -1 both take the else branch. Hex uses a Regular mask with the
			// regex key as its pattern, and index 1 uses a numeric "C0" mask.
			if (formatComboBox.SelectedIndex > 0)
			{
				defaultValueTextEdit.Properties.Mask.MaskType = FormatType == FormatType.Hex ? MaskType.Regular : MaskType.Numeric;
				defaultValueTextEdit.Properties.Mask.EditMask = Format;
				defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
				defaultValueTextEdit.Properties.Mask.PlaceHolder = ' ';
				defaultValueTextEdit.Properties.Mask.SaveLiteral = false;
			}
			else
			{
				defaultValueTextEdit.Properties.Mask.MaskType = MaskType.None;
				defaultValueTextEdit.Properties.Mask.EditMask = string.Empty;
				defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat = false;
				defaultValueTextEdit.Properties.Mask.SaveLiteral = false;
			}
		}

		private void defaultValueTextEdit_FormatEditValue(object sender, ConvertEditValueEventArgs e)
		{
			// Checks the saved DataFieldProps.FormatType, not the combo selection. Example: 255
			// displays as "FF". Values Convert.ToUInt64 cannot handle, such as an empty string,
			// throw, and the exception is swallowed, so the value is shown unchanged.
			if (DataFieldProps.FormatType == FormatType.Hex)
			{
				try
				{
					e.Value = Convert.ToUInt64(e.Value).ToString("X");

				}
				catch (System.Exception)
				{ }
			}
		}

		private void defaultValueTextEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			ulong value;
			// Turns a typed hex string into a ulong, so "FF" is stored as 255. Later, in
			// PopulateDataField, its ToString gives "255", which passes the decimal parse. Strings
			// that are not valid hex stay as strings.
			if (DataFieldProps.FormatType == FormatType.Hex && e.NewValue != null)
			{
				if (e.NewValue is string && ulong.TryParse(e.NewValue.ToString(), NumberStyles.AllowHexSpecifier, null, out value))
					e.NewValue = value;
			}
		}

		// end support for masked editing.

		#endregion
		private void NumberFieldSettingsControl_Load(object sender, EventArgs e)
		{
			// Resize this control is license level 9
			if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.fiveX)
			{
				// Widens the options group out to the database panel's right edge, then hides that
				// panel.
				numberOptionsGroupControl.Width = dbFieldSettingsControl1.Right - numberOptionsGroupControl.Left;
				dbFieldSettingsControl1.Visible = false;
			}
		}
	}

}
