/*
 * Binds a barcode object's settings to a tabbed editor, so a properties dialog can read and write
 * them through internal properties that each wrap one designer control or a child control.
 * Choosing a barcode type drives the rest. The combo's SelectedIndexChanged handler loads that
 * type's check-character options, fills in a sample test string and shows one of four option
 * groups. It then picks a default fill colour and narrows which data fields may be chosen. The
 * data source manager and active field list given to the constructor are kept and reused on every
 * type change, so the field selection is recomputed from that first list each time. When the
 * dialog closes with OK, PropertiesDialogClosing keeps it open while no field is chosen, or while
 * the field name is empty or clashes with another field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.CardDesign.Control.Properties;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.CardDesign.Control
{
   
	public partial class BarcodePropertiesControl : DevExpress.XtraEditors.XtraUserControl, ICancelablePropertiesControl, IPropertiesControl
	{
       
		/// <summary>
		/// InitializeComponent builds the controls, then the combo items are filled, and only then
		/// are the data source and active fields handed to the child controls. No barcode type is
		/// selected here, so the type-dependent setup waits for the BarcodeType setter or the Load
		/// handler.
		/// </summary>
		public BarcodePropertiesControl(DataSourceManager dataSourceManager, List<string> activeFieldNames)
		{
			InitializeComponent();
            
            // Default font shown until a caller assigns TextFontName.
            textFontEdit.EditValue = "Arial";
             
            // The BarcodeType getter and setter translate between these resource strings and the
            // enum, so each string added here needs a matching branch in both.
            barcodeTypeComboBox.Properties.Items.AddRange(new string[] { 
            Resources.BarcodeCode39,
            Resources.BarcodeExtendedCode39,
            Resources.BarcodeCodabar,             
            Resources.BarcodeInterleaved2of5,

            Resources.BarcodeCode93,
            Resources.BarcodeExtendedCode93,
            Resources.BarcodeCode128,
            Resources.BarcodeUccEAN128,
            Resources.BarcodeEan13,
            Resources.BarcodeEan13_Plus_2,
            Resources.BarcodeEAN13_Plus_5,
            Resources.BarcodeEan8,
            Resources.BarcodeEAN8_Plus_2,
            Resources.BarcodeEAN8_Plus_5,
            Resources.BarcodeUpcA,
            Resources.BarcodeUPCA_Plus_2,
            Resources.BarcodeUPCA_Plus_5,
            Resources.BarcodeIsbn,
            Resources.BarcodeCode11,
            Resources.BarcodeUpcE});
            
            // correct license would allow Code 2D barcode stuff
            if (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AsureIDAdvEnt ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CardDesignAdNET ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AsureIDCenter ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CardDesignNET ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AsureIDLaser ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.AsureIDAdvCntr ||
                LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.CardDesignAdvCnt)
            {
                // The three 2D types are appended after the twenty linear ones, so whether they
                // can be picked depends on the licence level at construction time.
                barcodeTypeComboBox.Properties.Items.AddRange(new string[] { 
                Resources.BarcodePDF417,
                Resources.BarcodeDatastrip,
                Resources.BarcodeQRCode});
            }

            // The PDFCompactionMode property casts SelectedIndex straight to the enum, so these
            // six entries must stay in the same order as the PDFCompactionMode values.
            pdfDataCompactionModeComboBox.Properties.Items.AddRange(new string[] {
            Resources.CompactionModeExc_Alpha,
            Resources.CompactionModeExc_Lower,
            Resources.CompactionModeExc_Mixed,
            Resources.CompactionModeExc_Punctuation,
            Resources.CompactionModeBinary,
            Resources.CompactionModeNumeric
            });

            // Versions 1 to 40 are added as boxed ints, not strings. This lets the QrVersion
            // getter cast SelectedItem back to int and lets its setter select an item by an int
            // value.
            for(int count = 1; count <= 40; count += 1)
            {
                qrVersionComboBox.Properties.Items.Add(count);
            }   
                
			// Kept for barcodeTypeComboBox_SelectedIndexChanged, which rebuilds the field chooser
			// from this manager and refilters this original list of active fields on every type
			// change.
			m_dataSourceManger = dataSourceManager;
            m_activeFields = activeFieldNames;
            
            dbFieldOptionsControl1.DataSourceManager = dataSourceManager;
            fieldChooserControl1.DataSourceManager = dataSourceManager;
  			// Selects the caller's fields in the chooser before any type filter has run; the first
  			// type change replaces this selection with the subset whose field types that barcode
  			// type supports.
  			ActiveDataFields = activeFieldNames;
  
			// Overrides the designer setting, which enables this checkbox.
			dbFieldOptionsControl1.NonPrintableEntryCheckboxEnabled = false;
			// Keeps the position control's panel in step when the user picks a print panel in the
			// field options.
			dbFieldOptionsControl1.PrintPanelChanged += new EventHandler<PrintPanelEventArgs>(dbFieldOptionsControl1_PrintPanelChanged);
		}

        /// <summary>
        /// Backed by the field options control rather than the m_dataSourceManger field. The
        /// constructor gives both the same manager, and PropertiesDialogClosing uses this one for
        /// the field name clash check.
        /// </summary>
        private DataSourceManager DataSourceManager
        {
            get
            {
                return dbFieldOptionsControl1.DataSourceManager;
            }
            set
            {
                dbFieldOptionsControl1.DataSourceManager = value;
            }
        }
        /// <summary>
        /// Together with PropertyControl, AcceptButton and CancelButton, this lets the hosting
        /// dialog show the control, title it and wire its OK and Cancel buttons, which the designer
        /// gives the OK and Cancel dialog results.
        /// </summary>
        public string PropertyCaption
		{
			get
			{
				return Resources.PropertyCaptionBarcode;
			}
		}

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        /// <summary>
        /// Gets the cancel button.
        /// </summary>
        public IButtonControl CancelButton
        {
            get { return cancelButton; }
        }

        /// <summary>
        /// Runs while the hosting form closes, and only an OK result is checked. Setting e.Cancel
        /// keeps the form open so the user can correct the input. The no-field check runs first and
        /// returns, so at most one message appears per attempt.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
		{
            if ((sender as Form).DialogResult == DialogResult.OK)
            {
                if (fieldChooserControl1.SelectedFields.Count == 0)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Resources.BarcodeNoActiveFieldsError, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

          		// The clash lookup is skipped while the name still equals the one first loaded, so
          		// keeping an object's own name passes. For example, if it was loaded as "Code1"
          		// and the user types "Code2" while a field named "Code2" exists, the dialog stays
          		// open with the text selected. An empty name is refused whatever the original was.
          		if ((fieldNameTextEdit.Text.Length == 0) || (!fieldNameTextEdit.Text.Equals(m_originalFieldName) && this.DataSourceManager.ContainsFieldWithName(fieldNameTextEdit.Text)))
          		{
          			XtraMessageBox.Show(Resources.FieldNameChangeWarning, Resources.WarningDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          			fieldNameTextEdit.Focus();
          			fieldNameTextEdit.SelectAll();
          			e.Cancel = true;
          		}             
            }
		}

        /// <summary>
        /// Casts the combo's index straight to the enum, so the four rotation items from the
        /// resources must stay in enum order; with nothing selected the index is -1 and is cast as
        /// is.
        /// </summary>
        internal TemplateObjectBarcode.RotationValue Rotation
        {
            get { return (TemplateObjectBarcode.RotationValue)rotationComboBox.SelectedIndex; }
            set { rotationComboBox.SelectedIndex = (int)value; }
        }

		internal bool ShowText
		{
			get
			{
				return ShowBarcodeTextcheckEdit.Checked;
			}
			set
			{
				ShowBarcodeTextcheckEdit.Checked = value;
			}
		}

        /// <summary>
        /// Reads the editor's displayed text but writes EditValue, the same way the constructor
        /// sets its "Arial" default.
        /// </summary>
        internal string TextFontName
        {
            get { return textFontEdit.Text; }
            set { textFontEdit.EditValue = value; }
        }

        /// <summary>
        /// The designer limits the spin edit to whole values from 1 to 36 for user input; the value
        /// is converted from decimal to float on read and back on write.
        /// </summary>
        internal float TextFontHeight
        {
            get { return (float)TextFontHeightSpinEdit.Value; }
            set { TextFontHeightSpinEdit.Value = (decimal)value; }
        }

		internal string TestString
		{
			get { return BarcodeTestStringTextEdit.Text; }
			set { BarcodeTestStringTextEdit.Text = value; }
		}

        internal TemplateBooleanExpression ConditionExpression
        {
            get { return dbFieldOptionsControl1.ConditionExpression; }
            set { dbFieldOptionsControl1.ConditionExpression = value; }
        }

        internal FieldVisibility FieldVisibility
        {
            get { return dbFieldOptionsControl1.FieldVisibility;}
            set { dbFieldOptionsControl1.FieldVisibility = value; }
        }

        /// <summary>
        /// The checkbox itself holds this state; the setter also updates whether the width spin
        /// edit can be used.
        /// </summary>
        internal bool QuietZones
        {
            get { return quietZonesCheckEdit.Checked; }
            set
            {
                quietZonesCheckEdit.Checked = value;
                // Calling the handler directly keeps the width spin edit's Enabled state right
                // even when the assigned value equals the current one, since then no
                // CheckedChanged event fires.
                quietZonesCheckEdit_CheckedChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The designer allows at most 30 here in steps of 0.1, and the spin edit is enabled only
        /// while quiet zones are on.
        /// </summary>
        internal float QuietZonesWidth
        {
            get { return (float)BarcodeQuietZoneSpinEdit.Value; }
            set
            {
                BarcodeQuietZoneSpinEdit.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Reads and writes the text box directly, so text typed by the user is what
        /// PropertiesDialogClosing validates and what the getter returns.
        /// </summary>
        internal string FieldName
        {
            get
            {
                return fieldNameTextEdit.Text;
            }
            set
            {
                fieldNameTextEdit.Text = value;
                // Only the first non-empty assignment is remembered as the original name. For
                // example, setting "Code1" and later "Code2" leaves m_originalFieldName as
                // "Code1"; an initial "" leaves it empty, so the next assignment is recorded. User
                // typing does not pass through here and never changes it.
                if (m_originalFieldName.Length == 0)
                {
                    m_originalFieldName = value;
                }
            }
        }


     
        private List<string> AvailableDataFields
        {
            get { return fieldChooserControl1.Fields; }
        }
        /// <summary>
        /// Exposes the chooser's current selection, which barcodeTypeComboBox_SelectedIndexChanged
        /// overwrites after each type change, so a selection assigned before BarcodeType is
        /// replaced by the filtered constructor list.
        /// </summary>
        internal List<string> ActiveDataFields
        {
            get { return fieldChooserControl1.SelectedFields; }
            set { fieldChooserControl1.SelectedFields = value; }
        }
        
        /// <summary>
        /// Transparent and null are treated as one value: the getter returns null for Transparent
        /// and the setter stores Transparent for null, so a transparent colour cannot be told apart
        /// from no colour.
        /// </summary>
        internal System.Nullable<Color> FrameColor
        {
            get { return BarColorDropdown.SelectedColor == Color.Transparent ? null : new Nullable<Color>(BarColorDropdown.SelectedColor); }
            set { BarColorDropdown.SelectedColor = value.HasValue ? value.Value : Color.Transparent; }
        }

        /// <summary>
        /// Uses the same mapping as FrameColor. barcodeTypeComboBox_SelectedIndexChanged sets this
        /// dropdown to White for the retail linear types and Transparent for the rest, so a fill
        /// colour assigned before the type is replaced.
        /// </summary>
        internal System.Nullable<Color> FillColor
        {
            get { return FillColorDropdown.SelectedColor == Color.Transparent ? null : new Nullable<Color>(FillColorDropdown.SelectedColor); }
            set { FillColorDropdown.SelectedColor = value.HasValue ? value.Value : Color.Transparent; }
        }

        internal Rectangle Position
        {
            get { return objectPositionControl1.ObjectPosition; }
            set { objectPositionControl1.ObjectPosition = value; }
        }
		/// <summary>
		/// Writing the panel moves the position control to it and sets PrintObjectOnKPanel to true
		/// only when the panel is Back.
		/// </summary>
		public PanelType Panel
		{
			get
			{
				return objectPositionControl1.Panel;
			}
			set
			{
				objectPositionControl1.Panel = value;
				dbFieldOptionsControl1.PrintObjectOnKPanel = (value == PanelType.Back);
			}
		}
        internal bool ReduceToFit
        {

            get { return FitToFrameCheckEdit.Checked; }
            set
            {
                FitToFrameCheckEdit.Checked = value;
            }
        }
		public GraphicsUnit ViewGraphicsUnit
		{
			get
			{
				return objectPositionControl1.ViewGraphicsUnit;
			}
			set
			{
				objectPositionControl1.ViewGraphicsUnit = value;
			}
		}
		public long PenId
		{
			get
			{
				return dbFieldOptionsControl1.PenId;
			}
			set
			{
				dbFieldOptionsControl1.PenId = value;
			}
		}

		/// <summary>
		/// Compares the selected resource string against each known type in turn; a string that
		/// matches none falls back to Code39. Because every branch compares against the localised
		/// strings, the combo must hold the same Resources values the constructor added.
		/// </summary>
		internal BarcodeHelper.BarcodeType BarcodeType
		{
			get
			{
				 if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeCode39))
				{
					return BarcodeHelper.BarcodeType.Code39;
				}
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeExtendedCode39))
                {
                    return BarcodeHelper.BarcodeType.ExtendedCode39;
                }
				else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeCodabar))
				{
					return BarcodeHelper.BarcodeType.Codabar;
				}
				else if(barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeStandard2of5))
				{
					return BarcodeHelper.BarcodeType.StandardTwoOfFive;
				}
				else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeInterleaved2of5))
				{
					return BarcodeHelper.BarcodeType.InterleavedTwoOfFive;
				}
            
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeCode93))
                {
                    return BarcodeHelper.BarcodeType.Code93;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeExtendedCode93))
                {
                    return BarcodeHelper.BarcodeType.ExtendedCode93;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeCode128))
                {
                    return BarcodeHelper.BarcodeType.Code128;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeUccEAN128))
                {
                    return BarcodeHelper.BarcodeType.UccEan128;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEan13))
                {
                    return BarcodeHelper.BarcodeType.Ean13;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEan13_Plus_2))
                {
                    return BarcodeHelper.BarcodeType.Ean13_Plus_2;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEAN13_Plus_5))
                {
                    return BarcodeHelper.BarcodeType.Ean13_Plus_5;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEan8))
                {
                    return BarcodeHelper.BarcodeType.Ean8;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEAN8_Plus_2))
                {
                    return BarcodeHelper.BarcodeType.Ean8_Plus_2;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeEAN8_Plus_5))
                {
                    return BarcodeHelper.BarcodeType.Ean8_Plus_5;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeUpcA))
                {
                    return BarcodeHelper.BarcodeType.UpcA;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeUPCA_Plus_2))
                {
                    return BarcodeHelper.BarcodeType.UpcA_Plus_2;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeUPCA_Plus_5))
                {
                    return BarcodeHelper.BarcodeType.UpcA_Plus_5;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeIsbn))
                {
                    return BarcodeHelper.BarcodeType.Isbn;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeCode11))
                {
                    return BarcodeHelper.BarcodeType.Code11;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeUpcE))
                {
                    return BarcodeHelper.BarcodeType.UpcE;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodePDF417))
                {
                    return BarcodeHelper.BarcodeType.Pdf417;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeDatastrip))
                {
                    return BarcodeHelper.BarcodeType.DataStrip;
                }
                else if (barcodeTypeComboBox.SelectedItem.Equals(Resources.BarcodeQRCode))
                {
                    return BarcodeHelper.BarcodeType.QRCode;
                }
				else
				{
                    return BarcodeHelper.BarcodeType.Code39;
				}
			}
			// Selects the resource string for the given type. Picking a different item raises
			// SelectedIndexChanged, so setting this property also resets the test string, option
			// groups, fill colour and field selection; values meant to survive must be assigned
			// afterwards.
			set
			{
				switch (value)
				{
                    case BarcodeHelper.BarcodeType.Code39:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeCode39;
                        break;

                    case BarcodeHelper.BarcodeType.ExtendedCode39:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeExtendedCode39;
                        break;

                    case BarcodeHelper.BarcodeType.Codabar:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeCodabar;
                        break;

                    case BarcodeHelper.BarcodeType.StandardTwoOfFive:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeStandard2of5;
                        break;

                    case BarcodeHelper.BarcodeType.InterleavedTwoOfFive:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeInterleaved2of5;
                        break;

                    case BarcodeHelper.BarcodeType.Code93:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeCode93;
                        break;

                    case BarcodeHelper.BarcodeType.ExtendedCode93:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeExtendedCode93;
                        break;

                    case BarcodeHelper.BarcodeType.Code128:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeCode128;
                        break;

                    case BarcodeHelper.BarcodeType.UccEan128:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeUccEAN128;
                        break;

                    case BarcodeHelper.BarcodeType.Ean13:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEan13;
                        break;

                    case BarcodeHelper.BarcodeType.Ean13_Plus_2:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEan13_Plus_2;
                        break;

                    case BarcodeHelper.BarcodeType.Ean13_Plus_5:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEAN13_Plus_5;
                        break;

                    case BarcodeHelper.BarcodeType.Ean8:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEan8;
                        break;

                    case BarcodeHelper.BarcodeType.Ean8_Plus_2:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEAN8_Plus_2;
                        break;

                    case BarcodeHelper.BarcodeType.Ean8_Plus_5:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeEAN8_Plus_5;
                        break;

                    case BarcodeHelper.BarcodeType.UpcA:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeUpcA;
                        break;

                    case BarcodeHelper.BarcodeType.UpcA_Plus_2:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeUPCA_Plus_2;
                        break;

                    case BarcodeHelper.BarcodeType.UpcA_Plus_5:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeUPCA_Plus_5;
                        break;

                    case BarcodeHelper.BarcodeType.Isbn:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeIsbn;
                        break;

                    case BarcodeHelper.BarcodeType.Code11:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeCode11;
                        break;

                    case BarcodeHelper.BarcodeType.UpcE:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeUpcE;
                        break;

                    case BarcodeHelper.BarcodeType.Pdf417:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodePDF417;
                        break;

                    case BarcodeHelper.BarcodeType.DataStrip:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeDatastrip;
                        break;

                    case BarcodeHelper.BarcodeType.QRCode:
                        barcodeTypeComboBox.SelectedItem = Resources.BarcodeQRCode;
                        break;

                    // Any other enum value leaves the current selection untouched.
                    default:
                        break;
                 }                     
               
			}
		}

        internal bool CheckCharacter
        {
            get
            {
                return checkCharCheckEdit.Checked;
            }
            set
            {
                checkCharCheckEdit.Checked = value;              
            }
        }
        /// <summary>
        /// Wired to checkCharCheckEdit in the designer; the list of check types can be used only
        /// while the checkbox is ticked.
        /// </summary>
        private void checkCharCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            listBoxCheckCharTypes.Enabled = checkCharCheckEdit.Checked;
        }

		/// <summary>
		/// The list's items come from the CheckType data source bound in LoadCheckCharProperties,
		/// so the selected item is cast back to the enum; with nothing selected the getter reports
		/// None.
		/// </summary>
		internal BarcodeHelper.CheckDigitType CheckDigitType
		{
			get
			{
				if(listBoxCheckCharTypes.SelectedItem == null)
				{
                    return BarcodeHelper.CheckDigitType.None;
				}
				return (BarcodeHelper.CheckDigitType)listBoxCheckCharTypes.SelectedItem;
			}
			set
			{
				listBoxCheckCharTypes.SelectedItem = value;
			}
		}
        #region Datastrip Props
        internal int DatastripFeatureWidth
        {
            get
            {
                return (int)datastripFeatureWidthSpinEdit.Value;
            }
            set
            {
                datastripFeatureWidthSpinEdit.Value = value;
            }
        }

        internal int DatastripFeatureLength
        {
            get
            {
                return (int)datastripFeatureLengthSpinEdit.Value;
            }
            set
            {
                datastripFeatureLengthSpinEdit.Value = value;
            }
        }

        internal int DatastripErrorCorrection
        {
            get
            {
                return (int)datastripErrorCorrectionSpinEdit.Value;
            }
            set
            {
                datastripErrorCorrectionSpinEdit.Value = value;
            }
        }
        /// <summary>
        /// Packs the checkbox and the level into one int: -1 means compression is off, otherwise it
        /// is the spin edit's level, which the designer caps at 100.
        /// </summary>
        internal int DatastripCompression
        {
            get
            {
                if (!datastripCompressCheckEdit.Checked)
                {
                    return -1;
                }
                return (int) datastripCompressionLevelSpinEdit.Value;
            }
            set
            {
                // For example, 40 sets the level to 40 and ticks the box. -1 sets the level to 0
                // through Math.Max and clears the box, whose CheckedChanged handler then disables
                // the level spin edit. Any other negative value also becomes 0 but leaves the box
                // ticked.
                datastripCompressionLevelSpinEdit.Value = Math.Max(value, 0);
                datastripCompressCheckEdit.Checked = value != -1;
            }
        }
        #endregion
        #region PDF 417 Props
        /// <summary>
        /// Maps by position, so it relies on the six items the constructor adds staying in enum
        /// order.
        /// </summary>
        internal TemplateObjectBarcode.PDFCompactionMode PDFCompactionMode
        {
            get
            {
                return (TemplateObjectBarcode.PDFCompactionMode)pdfDataCompactionModeComboBox.SelectedIndex;
            }
            set
            {
                pdfDataCompactionModeComboBox.SelectedIndex = (int) value;
            }
        }
        internal bool PDFCreateTruncatedSymbols
        {
            get
            {
                return pdfCreateTruncatedSymbolsCheckEdit.Checked;
            }
            set
            {
                pdfCreateTruncatedSymbolsCheckEdit.Checked = value;
            }
        }
        /// <summary>
        /// The designer caps this at 8 and turns off typing, so only the spin buttons change it.
        /// </summary>
        internal int PDFErrorCorrection
        {
            get
            {
                return (int)PDFErrorCorrectionLevelspinEdit.Value;
            }
            set
            {
                PDFErrorCorrectionLevelspinEdit.Value = value;
            }
        }
        /// <summary>
        /// The designer caps the column count at 30.
        /// </summary>
        internal int PDFColumns
        {
            get
            {
                return (int)pdfMaxColumnsSpinEdit.Value;
            }
            set
            {
                pdfMaxColumnsSpinEdit.Value = value;
            }
        }
        #endregion
        #region QR Code Props
        /// <summary>
        /// An empty selection reads as version 1; the setter selects the matching boxed int added
        /// by the constructor.
        /// </summary>
        internal int QrVersion
        {
            get
            {
                return(qrVersionComboBox.SelectedItem is null ? 1 : (int)qrVersionComboBox.SelectedItem);
            }
            set
            {
                qrVersionComboBox.SelectedItem = value;
            }
        }
        /// <summary>
        /// Index -1 (nothing selected) reads as Ultra; otherwise the four resource items must stay
        /// in enum order, since the index is cast directly.
        /// </summary>
        internal BarcodeHelper.QrCorrectionLevel QrCorrectionLvl
        {
            get
            {
                return (qrCorrectionLevelComboBox.SelectedIndex < 0 ? BarcodeHelper.QrCorrectionLevel.Ultra : (BarcodeHelper.QrCorrectionLevel)qrCorrectionLevelComboBox.SelectedIndex);
            }
            set
            {
                qrCorrectionLevelComboBox.SelectedIndex = (int)value;
            }
        }
        /// <summary>
        /// Index -1 reads as Auto; the three resource items map to the enum by position.
        /// </summary>
        internal BarcodeHelper.QrEncodingType QrEncoding
        {
            get
            {
                return (qrEncodingComboBox.SelectedIndex < 0 ? BarcodeHelper.QrEncodingType.Auto : (BarcodeHelper.QrEncodingType)qrEncodingComboBox.SelectedIndex);
            }
            set
            {
                qrEncodingComboBox.SelectedIndex = (int)value;
            }
        }
        /// <summary>
        /// The designer limits the scale to whole values up to 10.
        /// </summary>
        internal int QrScale
        {
            get
            {
                return (int)qrScaleSpinEdit.Value;
            }
            set
            {
                qrScaleSpinEdit.Value = value;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the level spin edit enabled only while compression is ticked.
        /// </summary>
        private void datastripCompressCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            datastripCompressionLevelSpinEdit.Enabled = datastripCompressCheckEdit.Checked;
        }

        /// <summary>
        /// Reads the type's entry in BarcodeProperties.BarcodeList to decide how the
        /// check-character controls behave. The list is bound to that type's CheckType values, then
        /// CheckMode sets the checkbox and the group.
        /// </summary>
        private void LoadCheckCharProperties(BarcodeHelper.BarcodeType BCType)
		{
			// Any exception from the lookup or binding is caught and ignored, leaving the controls
			// as the steps before it set them.
			try
			{
				
					listBoxCheckCharTypes.DataSource = BarcodeProperties.BarcodeList[BCType].CheckType;
               
					// None unticks the box and locks the group; RequiredAndNotVisible ticks it and
					// locks the group; Optional unlocks the group but keeps the user's current
					// tick. Other modes change neither.
					if (BarcodeProperties.BarcodeList[BCType].CheckMode == BarcodeHelper.CheckDigitMode.None)
					{
                        checkCharCheckEdit.Checked = false;
                        groupControlCheckChar.Enabled = false;
					}
					else if (BarcodeProperties.BarcodeList[BCType].CheckMode == BarcodeHelper.CheckDigitMode.RequiredAndNotVisible)
					{
                        checkCharCheckEdit.Checked = true;
                        groupControlCheckChar.Enabled = false;
					}
					else if (BarcodeProperties.BarcodeList[BCType].CheckMode == BarcodeHelper.CheckDigitMode.Optional)
					{
						groupControlCheckChar.Enabled = true;
					}
				
                // Runs after the mode branches so the type list follows the checkbox, including
                // when the Optional branch left the tick unchanged.
                listBoxCheckCharTypes.Enabled = checkCharCheckEdit.Checked;
   
			}
			catch(Exception )
			{
			}
		}

		/// <summary>
		/// The central reaction to a type change, also called from the Load handler and raised when
		/// BarcodeType is set. The steps run in a fixed order: check characters, then the per-type
		/// test string and option group, then fill colour, then supported field types. The field
		/// selection comes last because it depends on the supported types just set.
		/// </summary>
		private void barcodeTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
            // Runs before the switch so the later forced ticks for the UccEan128, EAN and UPC
            // types win over whatever LoadCheckCharProperties set.
            LoadCheckCharProperties(BarcodeType);

            // Every case overwrites the test string with that type's sample and shows exactly one
            // of the four option groups: linear, PDF417, datastrip or QR. Rotation is enabled for
            // all types except DataStrip and QRCode.
            switch (BarcodeType)
			{
                case BarcodeHelper.BarcodeType.Code39:
					BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE39_DEFAULT;
					linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
					break;
                case BarcodeHelper.BarcodeType.ExtendedCode39:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE39_EXTENDED;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

				case BarcodeHelper.BarcodeType.Codabar:
					BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODABAR_DEFAULT;
					linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
					break;

					 
				case BarcodeHelper.BarcodeType.StandardTwoOfFive:
					BarcodeTestStringTextEdit.Text = Resources.BARCODE_2OF5_DEFAULT;
					linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
					break;

				case BarcodeHelper.BarcodeType.InterleavedTwoOfFive:
					BarcodeTestStringTextEdit.Text = Resources.BARCODE_2OF5_DEFAULT;
					linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;                    
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
					break;

                case BarcodeHelper.BarcodeType.Code93:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE93_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;                    
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.ExtendedCode93:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE93_EXTENDED_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;                    
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Code128:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE128_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;                    
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.UccEan128:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_GS1_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // Forced on here and, below, for the EAN, UPC-A and UPC-E families; this
                    // raises CheckedChanged, which enables the check type list.
                    checkCharCheckEdit.Checked = true;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean13:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_13_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean13_Plus_2:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_13_Plus_2_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean13_Plus_5:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_13_Plus_5_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean8:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_8_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean8_Plus_2:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_8_Plus_2_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Ean8_Plus_5:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_EAN_8_Plus_5_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.UpcA:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_UPCA_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.UpcA_Plus_2:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_UPCA_PLUS_2_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.UpcA_Plus_5:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_UPCA_PLUS_5_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    checkCharCheckEdit.Checked = true;
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Isbn:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_ISBN_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    //allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Code11:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_CODE11_DEFAULT;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    //allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.UpcE:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_UPCE_DEFAULT;
                    //UPC_E takes check digit 'only' as option
                    checkCharCheckEdit.Checked = true;
                    linearBarcodeGroup.Visible = true;
                    pdf417Group.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.Pdf417:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_PDF417;
                    pdf417Group.Visible = true;
                    linearBarcodeGroup.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = false;
                    // allow barcode rotation
                    rotationComboBox.Enabled = true;
                    break;

                case BarcodeHelper.BarcodeType.DataStrip:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_DATASTRIP;
                    pdf417Group.Visible = false;
                    linearBarcodeGroup.Visible = false;
                    datastripGroup.Visible = true;
                    qrBarcodeGroup.Visible = false;
                    //'datastrip' is not suitable for rorating yet...
                    rotationComboBox.Enabled = false;
                    break;

                case BarcodeHelper.BarcodeType.QRCode:
                    BarcodeTestStringTextEdit.Text = Resources.BARCODE_QRCODE;
                    pdf417Group.Visible = false;
                    linearBarcodeGroup.Visible = false;
                    datastripGroup.Visible = false;
                    qrBarcodeGroup.Visible = true;
                    // 'QRCode' is not suitable for rorating yet...
                    rotationComboBox.Enabled = false;
                    break;
			}
            // Reading Handle makes WinForms create the control's window handle if it does not
            // exist yet, before the fill colour and field list are changed; the existing note asks
            // that it stay.
            this.Handle.ToString();//do nt remove this
            // The UccEan128, EAN, UPC and ISBN types get White; all others get Transparent, which
            // FillColor reports as null.
            switch (BarcodeType)
            {
                case BarcodeHelper.BarcodeType.UccEan128:
                case BarcodeHelper.BarcodeType.Ean13:
                case BarcodeHelper.BarcodeType.Ean13_Plus_2:
                case BarcodeHelper.BarcodeType.Ean13_Plus_5:
                case BarcodeHelper.BarcodeType.Ean8:
                case BarcodeHelper.BarcodeType.Ean8_Plus_2:
                case BarcodeHelper.BarcodeType.Ean8_Plus_5:
                case BarcodeHelper.BarcodeType.UpcA:
                case BarcodeHelper.BarcodeType.UpcA_Plus_2:
                case BarcodeHelper.BarcodeType.UpcA_Plus_5:
                case BarcodeHelper.BarcodeType.Isbn:
                case BarcodeHelper.BarcodeType.UpcE:
                    this.FillColorDropdown.SelectedColor = Color.White;
                    break;
                default:
                    this.FillColorDropdown.SelectedColor = Color.Transparent;
                    break;
            }

			// Only DataStrip accepts SingleLine, Integer and MultiLineCalendared fields; every
			// other type removes them from the chooser's supported types.
			if (BarcodeType != BarcodeHelper.BarcodeType.DataStrip)
			{
				fieldChooserControl1.SupportedDataFieldTypes.Remove(DataFieldType.MultiLineCalendared);
				fieldChooserControl1.SupportedDataFieldTypes.Remove(DataFieldType.Integer);
				fieldChooserControl1.SupportedDataFieldTypes.Remove(DataFieldType.SingleLine);
			}
			else
			{
				// The Contains checks keep the list free of duplicates when DataStrip is picked
				// more than once.
				if (!fieldChooserControl1.SupportedDataFieldTypes.Contains(DataFieldType.SingleLine))
				{
					fieldChooserControl1.SupportedDataFieldTypes.Add(DataFieldType.SingleLine);
				}
				if (!fieldChooserControl1.SupportedDataFieldTypes.Contains(DataFieldType.Integer))
				{
					fieldChooserControl1.SupportedDataFieldTypes.Add(DataFieldType.Integer);
				}
				if (!fieldChooserControl1.SupportedDataFieldTypes.Contains(DataFieldType.MultiLineCalendared))
				{
					fieldChooserControl1.SupportedDataFieldTypes.Add(DataFieldType.MultiLineCalendared);
				}
			}
			

			// Rebuilds the chooser's field list against the updated supported types before the
			// selection is recomputed.
			fieldChooserControl1.ResetFiledChooser(m_dataSourceManger);
            List<string> selectedFields = new List<string>();
            // Filters the constructor's list, not the current selection, so switching types back
            // and forth does not lose fields. For example, a field of type Integer is dropped on
            // switching to Code128 and selected again on switching back to DataStrip. Names that
            // no longer resolve to a template field are dropped.
            foreach (string fieldName in m_activeFields)
            {
                ITemplateDataContainer dataField = m_dataSourceManger.DesignControl.TemplateDataFieldList.FindByName(fieldName);
                if ((dataField != null) &&
                    fieldChooserControl1.SupportedDataFieldTypes.Contains(dataField.FieldType))
                {
                    selectedFields.Add(fieldName);
                }
            }
            // Replaces whatever the user had selected in the chooser.
            ActiveDataFields = selectedFields;
		}
        /// <summary>
        /// Enables the width spin edit only while bearer bars are shown.
        /// </summary>
        private void ShowBearerBarsCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (ShowBearerBarsCheckEdit.Checked)
            {
                BearerBarWidthSpinEdit.Enabled = true;
            }
            else
            {
                BearerBarWidthSpinEdit.Enabled = false;
            }
        }

        /// <summary>
        /// The designer limits the width to whole values up to 20; it converts from decimal to
        /// float on read.
        /// </summary>
        internal float BearerBarWidth
        {
            get
            {
                return (float)BearerBarWidthSpinEdit.Value;
            }
            set
            {
                BearerBarWidthSpinEdit.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Gets/sets whether or not bearer bars should be shown for the barcode.
        /// </summary>
        internal bool ShowBearerBars
        {
            get { return ShowBearerBarsCheckEdit.Checked; }
            set
            {
                ShowBearerBarsCheckEdit.Checked = value;
                // Called directly for the same reason as in QuietZones: no CheckedChanged fires
                // when the assigned value equals the current one.
                ShowBearerBarsCheckEdit_CheckedChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Enables the quiet zone width only while quiet zones are ticked; QuietZones also calls
        /// this directly.
        /// </summary>
        private void quietZonesCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            if (quietZonesCheckEdit.Checked)
            {
                BarcodeQuietZoneSpinEdit.Enabled = true;
            }
            else
            {
                BarcodeQuietZoneSpinEdit.Enabled = false;
            }
        }

		/// <summary>
		/// An empty test string means no type change has run yet, so the handler is called once to
		/// apply the current type's defaults. A string filled in earlier is left alone, for example
		/// one assigned after BarcodeType was set, so a loaded object keeps its test string.
		/// </summary>
		private void BarcodePropertiesControl_Load(object sender, EventArgs e)
		{
			if(string.IsNullOrEmpty(BarcodeTestStringTextEdit.Text))
			{
				barcodeTypeComboBox_SelectedIndexChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Mirrors a panel chosen in the field options onto the position control; the Panel setter
		/// updates both controls itself.
		/// </summary>
		private void dbFieldOptionsControl1_PrintPanelChanged(object sender, PrintPanelEventArgs e)
		{
			objectPositionControl1.Panel = e.PrintPanel;
		}

		/// <summary>
		/// Hides all laser functionalities
		/// </summary>
		public void HideLaserFunctionalities()
		{
			// Forwards to both child controls that show laser options.
			dbFieldOptionsControl1.HideLaserFunctionalities();
			fieldChooserControl1.HideLaserFunctionalities();
		}
	}

}
