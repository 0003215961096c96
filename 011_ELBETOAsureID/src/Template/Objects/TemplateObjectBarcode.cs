/*
 * Renders one template barcode object by turning the text of its bound data fields into an image
 * and drawing that image on a card side. DrawContent is the entry point: it sizes the target area
 * and calls DrawBarcodeImage, which picks an encoder by Type (the Abcnetpdf PDF417 component, the
 * DataStrip encoder that writes a bitmap file, the ThoughtWorks QR encoder, or the linear Abcnet
 * component). DrawContent then rotates, scales and clips that image into place. GetData supplies
 * the encoded text in every branch and falls back to TestString while designing. Many setters call
 * FirePropertiesChanged, some only when the value actually differs, and ValidateQRBarcode writes
 * the QR mode and version it settles on back into QrEncoding and QrVersion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using ELBETO.AsureID.Core.Properties;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template.DataField;

using DATASTRIP2DELib;
using AbcnetpdfLib;
using AbcnetLib;

using ThoughtWorks.QRCode.Codec;

using AppGlobal = ELBETO.AsureID.Common.Global;

namespace ELBETO.AsureID.Template.Objects
{


    public class TemplateObjectBarcode : TemplateObjectVisualBase, INamedObject
    {

        /// <summary>
        /// Reads a device capability of a GDI device context; DrawContent passes the DeviceCap
        /// indexes to get the screen's logical pixels per inch when drawing in Print and Preview
        /// modes.
        /// </summary>
        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetDeviceCaps(IntPtr hDC, int nIndex);

        /// <summary>
        /// The constructor gives this wrapper a null manager, and the DataStrip print path reads
        /// raw image bytes through Field.DataFieldManager, so a manager has to be assigned before
        /// that path runs.
        /// </summary>
        private TemplateDataFieldWrapper m_Field;

        private string m_strDefaultValue;

        /// <summary>
        /// GetData concatenates the drawn strings of these fields, in list order, to form the
        /// barcode text.
        /// </summary>
        private List<string> m_DataFields = new List<string>(0);

		/// <summary>
		/// Starts empty, not null, and the FieldName setter calls Equals on the current value.
		/// </summary>
		private string m_FieldName = "";

		private string m_FontName = "Arial";

		private float m_FontHeight = 12f;

		private bool m_bReduce = true;

		private bool m_bMandatory = false;

		private string m_strComment = String.Empty;

		private bool m_bQuietZones = true;

		/// <summary>
		/// Margin passed to the linear and PDF417 components while QuietZones is true; with
		/// QuietZones false they get 0 instead.
		/// </summary>
		private float m_QuietZoneWidth = 1f;

		private RotationValue m_Rotation = RotationValue.None;

		/// <summary>
		/// Selects the encoder branch in DrawBarcodeImage; Code39 and every type other than PDF417,
		/// DataStrip and QR_Code go to the linear component.
		/// </summary>
		private ELBETO.AsureID.Template.Objects.BarcodeHelper.BarcodeType m_Type = ELBETO.AsureID.Template.Objects.BarcodeHelper.BarcodeType.Code39;

		private Color m_BarColor = Color.Black;

		/// <summary>
		/// Background handed to the encoders; laser drawing replaces it with white.
		/// </summary>
		private Color m_backColor = Color.Transparent;

		private bool m_bShowBarcodeText = false;

		// code 39, 3 of 9
		private bool m_bCheckCharacter = false;

		/// <summary>
		/// Read only while m_bCheckCharacter is true: Default lets the linear component add its own
		/// check digit, and Mod10 has BarcodeHelper compute it.
		/// </summary>
		private ELBETO.AsureID.Template.Objects.BarcodeHelper.CheckDigitType m_CheckCharType = ELBETO.AsureID.Template.Objects.BarcodeHelper.CheckDigitType.Default;

		// Code 128
		private bool m_DisplayCode = false;

		private bool m_bShowBearerBars = false;

		/// <summary>
		/// Handed to the linear component only while m_bShowBearerBars is set; otherwise a bearer
		/// size of 0 is sent.
		/// </summary>
		private float m_BearerBarWidth = 0.05f;

		// PDF417
		private PDFCompactionMode m_PdfCompaction = PDFCompactionMode.Exc_Alpha;

		private bool m_bTruncatePDF = false;

        /// <summary>
        /// Copied unchanged into the Abcnetpdf Columns property; m_PdfErrorCorrection below goes to
        /// SecurityLevel the same way.
        /// </summary>
        private int m_PdfColumns = 0;

        private int m_PdfErrorCorrection = 2;

        #region QR Code Options

        /// <summary>
        /// Starting QR version; ValidateQRBarcode raises it one step at a time, up to 40, until the
        /// data fits, and stores the result back here.
        /// </summary>
        private int _qrVersion = 1;

        private ELBETO.AsureID.Template.Objects.BarcodeHelper.QrCorrectionLevel _qrCorrectionLvl = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrCorrectionLevel.L;

        /// <summary>
        /// Initial QR mode only; ValidateQRBarcode replaces it by inspecting the data each time a
        /// QR image is built.
        /// </summary>
        private ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType _qrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.AlphaNumeric;

        private int _qrCodeScale = 3;

        #endregion
        #region Text Options

        private StringAlignment m_alignHorz = StringAlignment.Near;

		private StringAlignment m_alignVert = StringAlignment.Center;

		#endregion

		/// <summary>
		/// Raised by the FieldName setter with the old and new names, after FirePropertiesChanged
		/// has run.
		/// </summary>
		public event EventHandler<ObjectChangedEventArgs<string>> FieldNameChanged;

		public TemplateObjectBarcode() 
		{
			// Starts with no DataFieldManager; callers set one through the DataFieldManager
			// property, which forwards to this wrapper.
			m_Field = new TemplateDataFieldWrapper((DataFieldManager)null);

			m_panel = PanelType.K_PANEL;
		}

		#region Properties


		[Browsable(false), XmlIgnore]
		public TemplateDataFieldWrapper Field {
			get { return m_Field; }
			set { m_Field = value; }
		}

		[XmlIgnore]
		public virtual DataFieldManager DataFieldManager {
			get { return Field.DataFieldManager; }
			set { Field.DataFieldManager = value;  }
		}

		int m_nMaxLength = 100;	// Code 128C
		public int MaxLength 
		{
			get { return m_nMaxLength; }
			set 
			{
				if (value != m_nMaxLength) {
					m_nMaxLength = value;
					FirePropertiesChanged();
				}
			}
		}

		int m_nMaxPDF = 400;
		int m_nMaxRows = 30;
		int m_nMaxCols =90;

		/// <summary>
		/// DataStrip settings, cast to short when handed to the encoder as StripFeatureLengthPels,
		/// StripFeatureWidthPels and ErrorCorrectionPercent.
		/// </summary>
		int m_nFeatureLength = 3;
		int m_nFeatureWidth = 2;
		int m_nCorrection = 25;
		int m_nCompression = -1;

		public BarcodeHelper.BarcodeType Type {
			get { return m_Type; }
			set {
				if (value != m_Type) {
					m_Type = value;
					FirePropertiesChanged();
				}
			}
		}

		public string TextFontName {
			get { return m_FontName; }
			set {
				if (value != m_FontName) {
					m_FontName = value;
					FirePropertiesChanged();
				}
			}
		}

		public float TextFontHeight {
			get { return m_FontHeight; }
			set 
			{
				if (value != m_FontHeight) 
				{
					m_FontHeight = value;
					FirePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// Not serialized directly; sForeColor carries the same value as an HTML color string for
		/// XML.
		/// </summary>
		[XmlIgnore]
		public Color ForeColor {
			get { return m_BarColor; }
			set { m_BarColor = value; }
		}

		/// <summary>
		/// Round-trips m_BarColor through ColorTranslator, so the color is stored as text when the
		/// object is serialized to XML.
		/// </summary>
		public string sForeColor {
            get { return System.Drawing.ColorTranslator.ToHtml(m_BarColor); }
			set { m_BarColor = System.Drawing.ColorTranslator.FromHtml(value); }
		}

		[XmlIgnore]
		public Color BackColor 
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		/// <summary>
		/// Same HTML string form, used for m_backColor.
		/// </summary>
		public string sBackColor {
            get { return System.Drawing.ColorTranslator.ToHtml(m_backColor); }
			set { m_backColor = System.Drawing.ColorTranslator.FromHtml(value); }
		}

		/// <summary>
		/// Concatenates each listed field's drawn string in list order and skips names that are not
		/// found. In Print and Preview every field counts. In Design and DesignPreview, the first
		/// non-label field returns TestString at once. Any exception ends the loop and returns what
		/// was built so far, so an empty result can mean no fields, no matches or an early failure.
		/// Example: fields [First, Last] with drawn strings "ANN" and "LEE" give "ANNLEE" in Print
		/// mode.
		/// </summary>
		public virtual string GetData(CardMode mode, DataFieldList dataFields)
		{
			string sData = String.Empty;
			try {
				foreach (string sFieldName in DataFieldNames) {
					ITemplateDataContainer dataField = dataFields.FindByName(sFieldName);
					if (dataField != null) {
						switch (mode) {
						case CardMode.Preview:
						case CardMode.Print:
							sData += dataField.GetDrawString(mode);
							break;
						case CardMode.Design:
						case CardMode.DesignPreview:
							if (dataField.FieldType != DataFieldType.Label) {
								// Returns TestString as it is, discarding any label text gathered
								// before this field; this value may be null.
								return m_strTest;
							}
							sData += dataField.GetDrawString(mode);
							break;
						}
					}
				}
			} catch (Exception) { }
			return sData;
		}

		/// <summary>
		/// When true, DrawContent shrinks the target area to the image's aspect ratio before
		/// drawing; when false the image is stretched over the whole unrotated area.
		/// </summary>
		public bool ReduceToFit {
			get { return m_bReduce; }
			set {
				if (m_bReduce != value) {
					m_bReduce = value;
					FirePropertiesChanged();
				}
			}
		}

		public StringAlignment HorizontalAlignment {
			get { return m_alignHorz; }
			set {
				if (value != m_alignHorz) {
					m_alignHorz = value;
					FirePropertiesChanged();
				}
			}
		}

		public StringAlignment VerticalAlignment {
			get { return m_alignVert; }
			set {
				if (value != m_alignVert) {
					m_alignVert = value;
					FirePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// Exposes the list itself, so callers that add or remove names change this object; Clone
		/// copies it into a new list.
		/// </summary>
		public List<string> DataFieldNames {
			get { return m_DataFields; }
			set { m_DataFields = value; }
		}

		public string FieldName {
			get { return m_FieldName; }

			set {
                if (!(m_FieldName.Equals(value)))
                {

                    // Save old value and update field name
                    string sOldName = string.Copy(m_FieldName);
                    m_FieldName = value;

                    // Property-changed listeners run before FieldNameChanged subscribers see the
                    // rename.
                    FirePropertiesChanged();

                    // Raise Event
                    if (FieldNameChanged != null)
                    {
                        FieldNameChanged(this, new ObjectChangedEventArgs<string>(sOldName, m_FieldName));
                    }
                }
			}
		}

		public string DefaultValue {
			get { return m_strDefaultValue; }
			set 
			{
				if (value != m_strDefaultValue) {
					m_strDefaultValue = value;
					FirePropertiesChanged();
				}
			}
		}

		public bool Mandatory {
			get { return m_bMandatory; }
			set { m_bMandatory = value; }
		}

		/// <summary>
		/// Setters in this group fire FirePropertiesChanged on every assignment, even when the
		/// value is unchanged.
		/// </summary>
		public bool QuietZones {
			get { return m_bQuietZones; }
			set {
				m_bQuietZones = value;
				FirePropertiesChanged();
			}
		}

		public float QuietZoneWidth {
			get { return m_QuietZoneWidth; }
			set {
				m_QuietZoneWidth = value;
				FirePropertiesChanged();
			}
		}

		public RotationValue Rotation {
			get { return m_Rotation; }
			set {
				if (m_Rotation != value) {
					m_Rotation = value;
					FirePropertiesChanged();
				}
			}
		}

		string m_strTest;
		/// <summary>
		/// Sample text used when there is no real data. GetData returns it in design modes for
		/// non-label fields, and the PDF417, QR and linear branches use it when GetData yields an
		/// empty string outside Print.
		/// </summary>
		public string TestString {
			get { return m_strTest; }
			set {
				if (m_strTest != value) {
					m_strTest = value;
					FirePropertiesChanged();
				}
			}
		}

        #region Linear Options

		/// <summary>
		/// Turns check digits on for the linear branch; CheckCharType then decides whether the
		/// component or BarcodeHelper computes them.
		/// </summary>
		[Category("LinearOptions")]
		public bool CheckCharacter {
			get { return m_bCheckCharacter; }
			set {
				m_bCheckCharacter = value;
				FirePropertiesChanged();
			}
		}

		[Category("LinearOptions")]
		public BarcodeHelper.CheckDigitType CheckCharType {
			get { return m_CheckCharType; }
			set {
				m_CheckCharType = value;
				FirePropertiesChanged();
			}
		}

		[Category("LinearOptions")]
		public bool ShowBearerBars {
			get { return m_bShowBearerBars; }
			set {
				m_bShowBearerBars = value;
				FirePropertiesChanged();
			}
		}

		[Category("LinearOptions")]
		public float BearerBarWidth {
			get { return m_BearerBarWidth; }
			set {
				m_BearerBarWidth = value;
				FirePropertiesChanged();
			}
		}

		[Category("LinearOptions")]
		public bool DisplayCode {
			get { return m_DisplayCode; }
			set {
				m_DisplayCode = value;
				FirePropertiesChanged();
			}
		}

		/// <summary>
		/// Passed to the linear component as ShowText. When the component also adds the check digit
		/// itself, ShowCheckdigit is turned on so the printed text includes that digit.
		/// </summary>
		[Category("LinearOptions")]
		public bool ShowBarcodeText {
			get { return m_bShowBarcodeText; }
			set {
				if (m_bShowBarcodeText != value) {
					m_bShowBarcodeText = value;
					FirePropertiesChanged();
				}
			}
		}

        #endregion

        #region Pdf417 Options

		/// <summary>
		/// Converted with Convert.ToInt32 into the PDF417 StartMode, so the component receives the
		/// enum's numeric value, not its name.
		/// </summary>
		public PDFCompactionMode CompactionMode {
			get { return m_PdfCompaction; }
			set {
				if (m_PdfCompaction != value) {
					m_PdfCompaction = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("PDFOptions")]
		public int MaxPDFData 
		{
			get { return m_nMaxPDF; }
			set {
				if (m_nMaxPDF != value) {
					m_nMaxPDF = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("PDFOptions")]
		public int MaxDataRows {
			get { return m_nMaxRows; }
			set {
				if (m_nMaxRows != value) {
					m_nMaxRows = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("PDFOptions")]
		public int MaxDataColumns 
		{
			get { return m_nMaxCols; }
			set {
				if (m_nMaxCols != value) {
					m_nMaxCols = value;
					FirePropertiesChanged();
				}
			}
		}

		/// <summary>
		/// True selects the component's bSmall code type, false selects bNormal.
		/// </summary>
		[Category("PDFOptions")]
		public bool CreateTruncatedPDF {
			get { return m_bTruncatePDF; }
			set {
				if (m_bTruncatePDF != value) {
					m_bTruncatePDF = value;
					FirePropertiesChanged();
				}
			}
		}

        [Category("PDFOptions")]
        public int PDF417Columns
        {
            get { return m_PdfColumns; }
            set
            {
                m_PdfColumns = value;
                FirePropertiesChanged();
            }
        }

        [Category("PDFOptions")]
        public int PDFErrorCorrection
        {
            get { return m_PdfErrorCorrection; }
            set
            {
                m_PdfErrorCorrection = value;
                FirePropertiesChanged();
            }
        }

        #endregion Pdf417 Options

        #region DataStrip Options

        // Datastrip
        [Category("DatastripOptions")]
		public int DatastripFeatureLength {
			get { return m_nFeatureLength; }
			set {
				if (m_nFeatureLength != value) {
					m_nFeatureLength = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("DatastripOptions")]
		public int DatastripFeatureWidth {
			get { return m_nFeatureWidth; }
			set {
				if (m_nFeatureWidth != value) {
					m_nFeatureWidth = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("DatastripOptions")]
		public int DatastripErrorCorrection {
			get { return m_nCorrection; }
			set {
				if (m_nCorrection != value) {
					m_nCorrection = value;
					FirePropertiesChanged();
				}
			}
		}

		[Category("DatastripOptions")]
		public int DatastripCompressionLevel {
			get { return m_nCompression; }
			set {
				if (m_nCompression != value) {
					m_nCompression = value;
					FirePropertiesChanged();
				}
			}
		}

        #endregion

        #region QR Code Options

        /// <summary>
        /// These QR properties raise no property-changed notification, and ValidateQRBarcode
        /// overwrites QrEncoding and QrVersion while drawing.
        /// </summary>
        public BarcodeHelper.QrEncodingType QrEncoding
        {
            get { return _qrEncoding; }
            set { _qrEncoding = value; }
        }

        public BarcodeHelper.QrCorrectionLevel QrCorrectionLvl
        {
            get { return _qrCorrectionLvl; }
            set { _qrCorrectionLvl = value; }
        }

        public int QrVersion
        {
            get { return _qrVersion; }
            set { _qrVersion = value; }
        }

        public int QrCodeScale
        {
            get { return _qrCodeScale; }
            set { _qrCodeScale = value; }
        }

        #endregion

        #endregion

        #region Frame is not currently supported for this item
        /// <summary>
        /// Frames are off for barcodes: HasFrame is false, FrameWidth always reads 0 and its setter
        /// ignores values, so the frame inflate steps in DrawContent move by zero.
        /// </summary>
        public override bool HasFrame
		{
			get { return false; }
		}
		[Browsable(false)]
		public override uint FrameWidth
		{
			get { return 0; }
			set {}
		}
		#endregion Frame not implemented

		/// <summary>
		/// Copies all properties of the object.
		/// </summary>
		/// <returns>Returns a copy of the object.</returns>
		public override object Clone()
		{
			// object shallow copy 
			TemplateObjectBarcode barcode = (TemplateObjectBarcode)base.Clone();
			// Values go through the public setters, so the copy's FirePropertiesChanged runs for
			// every setter that fires on assignment or on a differing value.
			barcode.TextFontName = TextFontName;
			barcode.TextFontHeight = TextFontHeight;
			barcode.HorizontalAlignment = HorizontalAlignment;
			barcode.Mandatory = Mandatory;
			barcode.FieldName = (string)FieldName.Clone();
			// The names are copied into a new list, so edits to one object's field list do not
			// reach the other.
			barcode.DataFieldNames = new List<string>((string[])DataFieldNames.ToArray().Clone());
			barcode.DefaultValue = DefaultValue;
			barcode.ReduceToFit = ReduceToFit;
			barcode.TestString = TestString;
			barcode.Type = Type;
			barcode.VerticalAlignment = VerticalAlignment;
			barcode.QuietZones = QuietZones;
			barcode.QuietZoneWidth = QuietZoneWidth;
			barcode.Rotation = Rotation;
			barcode.BackColor = BackColor;
			barcode.ForeColor = ForeColor;
			barcode.PenId = PenId;
			barcode.CheckCharacter = CheckCharacter;
			barcode.BearerBarWidth = BearerBarWidth;
			barcode.ShowBearerBars = ShowBearerBars;
			barcode.DisplayCode = DisplayCode;
			barcode.ShowBarcodeText = ShowBarcodeText;
			barcode.MaxDataColumns = MaxDataColumns;
			barcode.MaxDataRows = MaxDataRows;
			barcode.MaxLength = MaxLength;
			barcode.MaxPDFData = MaxPDFData;
			barcode.CompactionMode = CompactionMode;
			barcode.CreateTruncatedPDF = CreateTruncatedPDF;
			barcode.DatastripFeatureLength = DatastripFeatureLength;
			barcode.DatastripFeatureWidth = DatastripFeatureWidth;
			barcode.DatastripCompressionLevel = DatastripCompressionLevel;
			barcode.DatastripErrorCorrection = DatastripErrorCorrection;
			barcode.QrCodeScale = QrCodeScale;
			barcode.QrCorrectionLvl = QrCorrectionLvl;
			barcode.QrEncoding = QrEncoding;
			barcode.QrVersion = QrVersion;
			return barcode;
		}

        /// <summary>
        /// Abort callback that Image.GetThumbnailImage requires; it returns true unconditionally.
        /// </summary>
        bool ThumbnailCallback()
        {
            return true;
        }

        /// <summary>
        /// Assigned to SerialNo on the linear and PDF417 components before each image is produced.
        /// </summary>
        const string abcNetUniversalSN = "YOUR-ABCNET-SERIAL";
        const string abcNetPDF417SN = "YOUR-ABCNETPDF-SERIAL";

        /// <summary>
        /// Produces the unrotated barcode image for the current Type. It returns null when the
        /// object is non-printable, when the DataStrip design bitmap is missing, or when QR data
        /// cannot be encoded. DrawContent disposes the returned image. In the PDF417, QR and linear
        /// branches, the LaserObject flag forces a white background. For linear codes that flag
        /// also changes how the width is chosen, and drawRect sets the bar height.
        /// </summary>
        internal Image DrawBarcodeImage(CardMode displayMode, Graphics g, DataFieldList dataFields, Rectangle drawRect, LaserBarcodeOptions laserFlags)
        {
            if (NonPrintable)
            {
                return null;
            }
            if (m_Type == BarcodeHelper.BarcodeType.PDF417)
            {
                Abcnetpdf abcPDF = new Abcnetpdf();
                abcPDF.SerialNo = abcNetPDF417SN;
                abcPDF.BackColor = (laserFlags & LaserBarcodeOptions.LaserObject) == 0 ? m_backColor : Color.White;
                abcPDF.ForeColor = this.m_BarColor;
                abcPDF.Columns = m_PdfColumns;
                abcPDF.SecurityLevel = m_PdfErrorCorrection;
                if (m_bQuietZones)
                {
                    abcPDF.BorderWidth = m_QuietZoneWidth;
                }
                else
                {
                    abcPDF.BorderWidth = 0;
                }
                // Outside Print, an empty data string falls back to TestString so the designer
                // still shows a symbol; Print encodes whatever GetData returns, even an empty
                // string.
                switch (displayMode)
                {
                    case CardMode.Design:
                    case CardMode.Preview:
                    case CardMode.DesignPreview:
                        string sData = GetData(displayMode, dataFields);
                        if (string.IsNullOrEmpty(sData))
                            abcPDF.Caption = m_strTest;
                        else
                            abcPDF.Caption = sData;
                        break;
                    case CardMode.Print:
                    default:
                        abcPDF.Caption = GetData(displayMode, dataFields);
                        break;
                }
                if (m_bTruncatePDF)
                    abcPDF.CodeType = Abcnetpdf.bCode.bSmall;
                else
                    abcPDF.CodeType = Abcnetpdf.bCode.bNormal;
                abcPDF.StartMode = Convert.ToInt32(m_PdfCompaction);
                abcPDF.Xunit = 15; // 15 mils in this coordinate system
                return abcPDF.Barcode(g);
            }
            else if (m_Type == BarcodeHelper.BarcodeType.DataStrip)
            {   // Use DataStrip Library
                // Outside print mode, the bitmap last written to the user data path is returned,
                // so the design view shows the previous print output. If the file does not exist,
                // nothing is returned and the placeholder is drawn.
                if (displayMode != CardMode.Print)
                {
                    if (!File.Exists(AppGlobal.AppDataUserPath + "DatastripTester.bmp"))
                    {
                        return null;
                    }
                    return System.Drawing.Image.FromFile(AppGlobal.AppDataUserPath + "DatastripTester.bmp");
                }
                // Print path: the encoder is cleared and configured from the DataStrip settings,
                // then gets one field per bound data field. It is rendered to a fixed bitmap in
                // the user data folder, which is then loaded back.
                Datastrip2DEncodeClass ds = new Datastrip2DEncodeClass();
                string sTempPath = AppGlobal.AppDataUserPath;
                ds.StripDeleteAllFields();
                ds.StripFeatureLengthPels = (short)m_nFeatureLength;
                ds.StripFeatureWidthPels = (short)m_nFeatureWidth;
                ds.ErrorCorrectionPercent = (short)m_nCorrection;
                if (displayMode == CardMode.Print)
                {
                    foreach (string sField in m_DataFields)
                    {
                        ITemplateDataContainer data = dataFields.FindByName(sField);
                        if (data != null)
                        {
                            // Compound and text objects are stored as text fields holding their
                            // drawn string. Image and signature fields are embedded only when
                            // their raw bytes decode as JPEG, and all other fields are skipped.
                            if (data is TemplateObjectCompoundField || data is TemplateObjectText)
                            {
                                ds.StripPutTextField(255, 0, 0, data.GetDrawString(displayMode));
                            }
                            else if (data.FieldType == DataFieldType.Image || data.FieldType == DataFieldType.Signature)
                            {
                                // Raw bytes are looked up by field name in the data field manager,
                                // so this needs a manager on Field; null bytes skip the field.
                                byte[] rgbValue = (byte[])(Field.DataFieldManager[sField].GetRawValue(Field.DataFieldManager));
                                if (rgbValue != null)
                                {
                                    System.IO.MemoryStream ms1 = new System.IO.MemoryStream(rgbValue);
                                    Image image1 = Image.FromStream(ms1);

                                    System.Drawing.Imaging.ImageFormat fmt = image1.RawFormat;
                                    if (fmt.Guid == ImageFormat.Jpeg.Guid)
                                    {
                                        // The JPEG is reduced to a 100 by 100 thumbnail and saved
                                        // at quality 25 to a temporary file, which the encoder
                                        // then reads through StripPutJPEGFieldFromFile.
                                        Image thumbNail = image1.GetThumbnailImage(100, 100, ThumbnailCallback, IntPtr.Zero);
                                        // save thumbnail as jpeg to file
                                        System.IO.MemoryStream memStreamJpg = new System.IO.MemoryStream();
                                        string outputFileName = sTempPath + "DSThumbTemp.jpg";
                                        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sTempPath);
                                        // Image.Save fails when the target folder does not exist,
                                        // so the folder is created first; a failure to create it
                                        // is ignored.
                                        if (!di.Exists)
                                        {
                                            try
                                            {
                                                System.IO.Directory.CreateDirectory(AppGlobal.AppDataUserPath);
                                            }
                                            catch (Exception) { }
                                        }
                                        ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/jpeg");
                                        System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;
                                        EncoderParameters myEncoderParameters = new EncoderParameters(1);
                                        EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 25L);
                                        myEncoderParameters.Param[0] = myEncoderParameter;
                                        thumbNail.Save(outputFileName, myImageCodecInfo, myEncoderParameters);

                                        // Writes the encoder's free space to the console before
                                        // the JPEG field is added.
                                        Console.WriteLine("Datastrip Space Available: {0}", ds.GetUserDataSpaceStripSafeAvailable().ToString());
                                        ds.StripPutJPEGFieldFromFile(255, 0, 0, 20, 1, outputFileName);
                                        memStreamJpg.Close();
                                        thumbNail.Dispose();
                                    }
                                    image1 = null;
                                    ms1.Close();
                                }

                            }
                        }
                    }
                }
                else
                {
                    System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(sTempPath);
                    if (!(di.Exists))
                    {
                        try
                        {
                            di.CreateSubdirectory(AppGlobal.AppDataUserPath);
                        }
                        catch (Exception)
                        { }
                    }
                    ds.StripPutTextField(255, 0, 0, m_strTest);
                }
                using (var gd = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                {
                    ds.PrinterResolutionDPI = (short)(gd.DpiX); // use the screen DPI so templates with a DataStrip element stay DPI unaware
                }
                // Each print overwrites the same DatastripTester.bmp, which is also the file the
                // design view loads.
                ds.StripGenerateBitmapFile(0, sTempPath + "DatastripTester.bmp");

                // Image.FromFile keeps the file open until the image is disposed; DrawContent
                // disposes it after drawing.
                return System.Drawing.Image.FromFile(sTempPath + "DatastripTester.bmp");
            }
            else if (m_Type == BarcodeHelper.BarcodeType.QR_Code)
            {   // Use Thought Works QRCodeGenerator
                // QR path: colors, scale and starting version come from the properties, but
                // ValidateQRBarcode replaces the mode set by the switch below with one chosen from
                // the data itself.
                QRCodeEncoder qrEncoder = new QRCodeEncoder();
                qrEncoder.QRCodeBackgroundColor = (laserFlags & LaserBarcodeOptions.LaserObject) == 0 ? m_backColor : Color.White;
                qrEncoder.QRCodeForegroundColor = m_BarColor;
                qrEncoder.QRCodeScale = QrCodeScale;
                qrEncoder.QRCodeVersion = QrVersion;
                switch (QrEncoding)
                {
                    case BarcodeHelper.QrEncodingType.AlphaNumeric:
                        qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                        break;
                    case BarcodeHelper.QrEncodingType.Numeric:
                        qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                        break;
                    case BarcodeHelper.QrEncodingType.Byte:
                        qrEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                        break;
                }
                switch (QrCorrectionLvl)
                {
                    case BarcodeHelper.QrCorrectionLevel.H:
                        qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.H;
                        break;
                    case BarcodeHelper.QrCorrectionLevel.L:
                        qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;
                        break;
                    case BarcodeHelper.QrCorrectionLevel.M:
                        qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
                        break;
                    case BarcodeHelper.QrCorrectionLevel.Q:
                        qrEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.Q;
                        break;
                }

                string codeString = String.Empty;

                switch (displayMode)
                {
                    case CardMode.Design:
                    case CardMode.Preview:
                    case CardMode.DesignPreview:
                        codeString = GetData(displayMode, dataFields);
                        if (String.IsNullOrEmpty(codeString))
                        {
                            codeString = m_strTest;
                        }
                        break;
                    case CardMode.Print:
                    default:
                        codeString = GetData(displayMode, dataFields);
                        break;
                }
                // GetData only returns null through a null TestString, and a null string here is
                // only possible outside Print; the caller then draws the placeholder text.
                if (codeString == null)
                {
                    return null;
                }
                Bitmap img = null;

                img = ValidateQRBarcode(qrEncoder, codeString, img);

                return img;
            }
            else
            {   // Use Abcnet Linear library
                // Linear path for every other Type; the enum value is passed straight to the
                // component's CodeType.
                Abcnet theBarcode = new Abcnet();
                theBarcode.SerialNo = abcNetUniversalSN;
                theBarcode.CodeType = m_Type;
                string data = GetData(displayMode, dataFields);
                if (m_bCheckCharacter)
                {
                    // Mod10 replaces data with the result of BarcodeHelper.CalculateMod10 and
                    // turns off the component's own check digit, so the digit is not added twice.
                    // A CheckDigitType other than Mod10 and Default leaves AutoCheckdigit unset
                    // here.
                    if (m_CheckCharType == BarcodeHelper.CheckDigitType.Mod10)
                    {
                        data = BarcodeHelper.CalculateMod10(data);
                        theBarcode.AutoCheckdigit = false;
                    }
                    else if (m_CheckCharType == BarcodeHelper.CheckDigitType.Default)
                    {
                        theBarcode.AutoCheckdigit = true;
                    }
                }
                else
                    theBarcode.AutoCheckdigit = false;
                theBarcode.ForeColor = m_BarColor;
                theBarcode.BackColor = (laserFlags & LaserBarcodeOptions.LaserObject) == 0 ? m_backColor : Color.White;
                switch (displayMode)
                {
                    case CardMode.Design:
                    case CardMode.Preview:
                    case CardMode.DesignPreview:
                        // This second GetData call only decides whether to fall back to
                        // TestString; when data exists, the caption is data, which may carry the
                        // Mod10 digit.
                        string sData = GetData(displayMode, dataFields);
                        if (string.IsNullOrEmpty(sData))
                            theBarcode.Caption = m_strTest;
                        else
                            theBarcode.Caption = data;
                        break;
                    case CardMode.Print:
                    default:
                        theBarcode.Caption = data;
                        break;
                }
                theBarcode.ShowText = m_bShowBarcodeText;
                if (theBarcode.ShowText && theBarcode.AutoCheckdigit)
                    theBarcode.ShowCheckdigit = true;
                // A new Font is built from the text font settings on each draw.
                theBarcode.Font = new Font(m_FontName, m_FontHeight);
                if (m_bQuietZones)
                {
                    theBarcode.MarginSize = m_QuietZoneWidth;
                }
                else
                {
                    theBarcode.MarginSize = 0;
                }
                if (m_bShowBearerBars)
                {
                    theBarcode.BothBearers = true;
                    theBarcode.BearerSize = m_BearerBarWidth;
                }
                else
                {
                    theBarcode.BothBearers = false;
                    theBarcode.BearerSize = 0.0F;
                }
                                
                // drawRect is turned by the negative of the object's rotation, so BarcodeHeight is
                // taken from the rectangle in the symbol's own unrotated frame.
                drawRect = UnitConverter.RotateRectangleAroundCenterpoint(-RotationToDegrees(Rotation), drawRect);
                theBarcode.Unit = GraphicsUnit.Document;
                theBarcode.BarcodeHeight = drawRect.Height;
                if ((laserFlags & LaserBarcodeOptions.LaserObject) != 0)
                {
                    // if drawing to the laser, we calculate barcode width, so it will have a proper aspect ratio
                    // distorting it in X or Y dimension will impair its readability
                    if ((laserFlags & LaserBarcodeOptions.EnforceAspectRatio) != 0)
                    {
                        theBarcode.Xunit = 30; //Doubled the PointSize to the Barcode because it is large enough
                    }
                    else
                    {
                        theBarcode.BarcodeWidth = drawRect.Width;
                    }
                }
                else
                {
                    theBarcode.Xunit = 15; // 15 mils in this coordinate system
                }
                return theBarcode.Barcode(g);
            }
        }

        // Validates if the QR Barcode data can fit into the selected barcode version to prevent unhandled errors
        private Bitmap ValidateQRBarcode(QRCodeEncoder qrCodeEncoder, string data, Bitmap barcode)
        {
            // Picks a mode that covers every character. Digits only gives Numeric, the
            // uppercase-letter, digit, space and symbol class gives AlphaNumeric, and anything
            // else gives Byte. An empty string counts as Numeric because 0 matches equals length
            // 0. Example: "12345" is Numeric, "ABC 12" is AlphaNumeric and "abc" is Byte.
            string numeric = "[0-9]";
            string alphaNumeric = @"[A-Z/$/%/*/+/-/.///:\d ]";
            
            if (data.Length == Regex.Matches(data, numeric).Count) // data only contains numbers
            {
                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.NUMERIC;
                QrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.Numeric;
            }
            else if (data.Length == Regex.Matches(data, alphaNumeric).Count) // data only contains alpha numeric characters
            {
                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                QrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.AlphaNumeric;
            }
            else // byte encoding
            {
                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                QrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.Byte;
            }

            bool correctSize = false;
            bool endOfRange = false;

            // go through possible versions until one doesn't throw it
            while(!correctSize)
            {
                // Each IndexOutOfRangeException is treated as the data not fitting, and other
                // exceptions leave the method. Versions climb by one. Once version 40 fails, the
                // next failure moves to the next larger mode and resets the count, so Numeric data
                // that fails at 40 continues as AlphaNumeric from version 2. When Byte reaches
                // that point, null is returned.
                try
                {
                    barcode = qrCodeEncoder.Encode(data, Encoding.UTF8);
                    correctSize = true;
                }
                catch (IndexOutOfRangeException) // data exceeds selected version
                {
                    int version = qrCodeEncoder.QRCodeVersion;

                    if (endOfRange)
                    {
                        endOfRange = false;

                        // re-target to lowest version and move up from lowest mode
                        version = 1;
                        switch (qrCodeEncoder.QRCodeEncodeMode)
                        {
                            case QRCodeEncoder.ENCODE_MODE.NUMERIC:
                                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC;
                                QrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.AlphaNumeric;
                                break;
                            case QRCodeEncoder.ENCODE_MODE.ALPHA_NUMERIC:
                                qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
                                QrEncoding = ELBETO.AsureID.Template.Objects.BarcodeHelper.QrEncodingType.Byte;
                                break;
                            case QRCodeEncoder.ENCODE_MODE.BYTE:
                                return null;
                        }
                    }

                    if (++version > 40)
                    {
                        endOfRange = true;
                    }
                    else
                    {
                        // The version that is being tried is written back to QrVersion, so the
                        // next draw starts from it rather than from the original setting.
                        QrVersion = version;
                        qrCodeEncoder.QRCodeVersion = version;
                    }
                }
            }

            return barcode;
        }

        public override void DrawContent(CardSideRenderInfo renderInfo, params object[] args)
		{
            // translateImage, drawSize, LaserOptions used for laser draw
			bool translateImage = (args != null && args.Length > 0 && args[0] is bool) ? (bool)args[0] : true;
			// Optional args are positional: translateImage (default true), drawSize (default
			// BoundingRect.Size) and LaserBarcodeOptions (default none); an entry of the wrong
			// type falls back to its default.
			Size drawSize = (args != null && args.Length > 1 && args[1] is Size) ? (Size)args[1] : BoundingRect.Size;
			LaserBarcodeOptions laserFlags = (args != null && args.Length > 2 && args[2] is LaserBarcodeOptions) ? (LaserBarcodeOptions)args[2] : default(LaserBarcodeOptions);
			DrawContent(renderInfo, translateImage, drawSize, renderInfo.CardSide.DisplayMode, laserFlags);
		}

		/// <summary>
		/// Draws the barcode into drawSize at the object's position and rotation. The target is
		/// shrunk by 2 on each axis and turned back to the unrotated frame as auxLocation. The
		/// encoder image is fitted, scaled for DPI and clipped to that area. When no image is
		/// produced, the base content plus a centered placeholder message is drawn instead. Nothing
		/// is drawn when the object is hidden in this mode or the area is empty.
		/// </summary>
		public void DrawContent(CardSideRenderInfo renderInfo, bool translateImage, Size drawSize, CardMode displayMode, LaserBarcodeOptions laserFlags)
        {
			Font theFont = null;
			Brush drawBrush = new SolidBrush(Color.Black);

            ICardSide cardSide = renderInfo.CardSide;
            if (!IsObjectVisibleInMode(displayMode))
                return;

            // Example: a 200 by 100 draw size gives a 198 by 98 rectangle at the origin; sizes of
            // 2 or less stop the draw at the check below.
            Rectangle drawRect = new Rectangle(0, 0, drawSize.Width - 2, drawSize.Height - 2);
			if (m_penFrame != null) 
			{
				drawRect.Inflate((int)-FrameWidth / 2, (int)-FrameWidth / 2);
			}		
			if(drawRect.Width <= 0 || drawRect.Height <= 0) {
                return;
            }

			int degrees = RotationToDegrees(m_Rotation);

			// Target rectangle in the unrotated frame; SetGraphicsTransformations later rotates
			// the graphics so this area lands in place on the card.
			Rectangle auxLocation = UnitConverter.RotateRectangleAroundCenterpoint(-degrees, new Rectangle(drawRect.Left, drawRect.Top, drawRect.Width, drawRect.Height));

			Graphics g = renderInfo.GraphicsContext;
			// The saved state is restored after a successful draw in both the image path and the
			// placeholder path, so the rotation and translation do not carry over to later
			// objects.
			GraphicsState gState = g.Save();

            Image img = DrawBarcodeImage(displayMode, g, renderInfo.DataFields, drawRect, laserFlags);
            if (img != null)
			{
				try
				{
					ImageAttributes attrs = new ImageAttributes();

					SetGraphicsTransformations(g, degrees, translateImage, drawSize,displayMode);

                    GraphicsUnit boundsUnit = GraphicsUnit.Document;
                    RectangleF imageBounds = img.GetBounds(ref boundsUnit);

                    if (ReduceToFit)
                    {
                        // Example: image bounds of 300 by 100 give a ratio of 3. A 240 by 120 area
                        // needs height 240/3+0.5 = 80, which fits, so it becomes 240 by 80. A 240
                        // by 60 area would need 80, so its width becomes 60*3+0.5 = 180 instead.
                        double lineRatio = ((float)imageBounds.Width / (float)imageBounds.Height);
                        int newHeight = (int)(auxLocation.Width / lineRatio + .5);

                        if (newHeight <= auxLocation.Height)
                        {
                        auxLocation.Height = newHeight;
                        }
                        else
                        {
                            auxLocation.Width = (int)(auxLocation.Height * lineRatio + .5);
                        }

                        // Very small areas can round to zero here, and then nothing is drawn.
                        if (auxLocation.Width <= 0 || auxLocation.Height <= 0)
                        {
                            return;
                        }
                    }

                    // Clipping with Replace keeps the image inside the fitted area.
                    g.SetClip(new Region(auxLocation), System.Drawing.Drawing2D.CombineMode.Replace);

					GraphicsUnit units = g.PageUnit;
					RectangleF pictureRect = img.GetBounds(ref units);

					float dpiX = g.DpiX;
					float dpiY = g.DpiY;

					// For Print and Preview, the screen's logical DPI replaces the context's DPI;
					// if that lookup fails, g.DpiX and g.DpiY are kept.
					if ((displayMode == CardMode.Print) || (displayMode == CardMode.Preview))
					{
						try
                        {
							using (Graphics g1 = Graphics.FromHwnd(System.IntPtr.Zero)) //Used to determine printer DPI for move QR Code width and height to calc correct destination size
							{
								IntPtr desktop = g1.GetHdc();
								try
								{
									dpiX = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSX);
									dpiY = GetDeviceCaps(desktop, (int)DeviceCap.LOGPIXELSY);
								}
								finally
								{
									g1.ReleaseHdc(desktop);
								}
							}
						}
                        catch 
						{}
					}

					// Scales the source rectangle by target DPI over image DPI. Example: a
					// 300-pixel-wide image at 96 dpi on a 96 dpi screen keeps width 300; at 72 dpi
					// the factor is 96/72 and the width becomes 400.
					pictureRect = new RectangleF(0, 0,
						(float)pictureRect.Width * (dpiX / img.HorizontalResolution),
						(float)pictureRect.Height * (dpiY / img.VerticalResolution)); // Change to scale inside the width and height based on the Dpi
                    // Any exception in the drawing path is swallowed, so a barcode that fails to
                    // draw simply leaves the area blank.
                    // Mono's libgdiplus reads a pixel source rectangle in the page unit when that is
                    // not pixels, so it drew a third of the symbol: there the part is cut from the
                    // image first. The copy is left to the collector, as a print page reads it when
                    // it ends.
                    if (System.Type.GetType("Mono.Runtime") != null && units == GraphicsUnit.Pixel && g.PageUnit != GraphicsUnit.Pixel)
                    {
                        // The copy is at least 1 by 1 pixel, sized by rounding the scaled width
                        // and height up.
                        Bitmap part = new Bitmap(Math.Max(1, (int)Math.Ceiling(pictureRect.Width)), Math.Max(1, (int)Math.Ceiling(pictureRect.Height)));
                        using (Graphics pg = Graphics.FromImage(part))
                        {
                            pg.PageUnit = GraphicsUnit.Pixel;
                            pg.DrawImage(img, new RectangleF(0, 0, part.Width, part.Height), pictureRect, GraphicsUnit.Pixel);
                        }
                        g.DrawImage(part, auxLocation);
                    }
                    else
                        g.DrawImage(img, auxLocation, pictureRect, units);
					g.Restore(gState);
                    
				}
				catch (Exception) { }
				finally
				{
					// The encoder image is disposed here whether drawing succeeded or not, which
					// also releases the DataStrip bitmap file.
					img.Dispose();
				}
			}
			else
			{
				if (theFont == null)
				{
					theFont = new Font(m_FontName, m_FontHeight);
				}
                // Placeholder path: the base draws its content, then a centered resource message
                // is drawn in the object's transformed frame.
                base.DrawContent(renderInfo);
                StringFormat sfPage = new StringFormat();
                sfPage.Alignment = StringAlignment.Center;
                sfPage.LineAlignment = StringAlignment.Center;
				try
				{
					SetGraphicsTransformations(g, degrees, translateImage, drawSize, displayMode);
					g.DrawString(Resources.StatusBarcodeBarcodeData, theFont, drawBrush, new Rectangle(Point.Empty, drawRect.Size), sfPage);
					g.Restore(gState);
				}
				catch {}
            }
			// The frame is drawn after the content and back at full size; with FrameWidth reading
			// 0 the inflate amounts are zero.
			if (m_penFrame != null)
			{
				if (translateImage) 
				{
					g.TranslateTransform(Position.X, Position.Y);
				}
				drawRect.Inflate((int)FrameWidth/2, (int)FrameWidth/2);
				g.DrawRectangle(m_penFrame, drawRect);
				if (translateImage) 
				{
					g.TranslateTransform(-Position.X, -Position.Y);
				}
			}
		}

		/// <summary>
		/// Sets the appropriate transformations on the graphics context to position
		/// and rotate the object properly to draw it on the card.
		/// </summary>
		/// <param name="g">The graphics context to transform.</param>
		/// <param name="degrees">The degree by which the object should be rotated.</param>
		/// <param name="translateImage">true if the image should be shifted to the absolute
		/// position on the card; false if it should be drawing on the origin of
		/// the device context.</param>
		/// <param name="drawSize">The size of the image to draw.</param>
		private void SetGraphicsTransformations(Graphics g, int degrees, bool translateImage, Size drawSize, CardMode displayMode)
		{
			// This part is changed for size and rotation
			// Shift to the center of rect before rotation and shift back
			int tx = drawSize.Width / 2;
			// Example: drawSize 200 by 100 at Position (10, 20) with translation gives translate
			// (110, 70), rotate, then translate (-100, -50), so the object turns about its own
			// center; without translation the center is (100, 50).
			int ty = drawSize.Height / 2;
			Point pt = translateImage ? new Point(Position.X, Position.Y) : Point.Empty;
			pt.Offset(tx, ty);
			g.TranslateTransform(pt.X, pt.Y);
			g.RotateTransform(degrees);
			g.TranslateTransform(-tx, -ty);
		}

		/// <summary>
		/// The current bounds are rotated back by the old angle, then forward by the new one. Only
		/// Size is updated, not the position, and equal rotations return at once.
		/// </summary>
		public void RotateBounds(RotationValue oldRotation, RotationValue newRotation)
		{
			if (oldRotation == newRotation) return;
			Rectangle newBounds = BoundingRect;
			if (oldRotation != RotationValue.None)
			{
				// Rotate back
				int degrees = -RotationToDegrees(oldRotation);
				newBounds = UnitConverter.RotateRectangleAroundCenterpoint(degrees, newBounds);
			}
			if (newRotation != RotationValue.None)
			{
				// Rotate forward and accept the new bounds
				int degrees = RotationToDegrees(newRotation);
				newBounds = UnitConverter.RotateRectangleAroundCenterpoint(degrees, newBounds);
			}
			Size = newBounds.Size;
		}

		/// <summary>
		/// Maps each rotation to 0, 90, 180 or 270 degrees; the alias names share values with the
		/// base names, and any other value gives 0.
		/// </summary>
		internal int RotationToDegrees(RotationValue rotation)
		{
			int iRotation = 0;
            switch (rotation)
            {
                case RotationValue.None:
                    iRotation = 0;
                    break;
                case RotationValue.Rotate90:
                    iRotation = 90;
                    break;
                case RotationValue.Rotate180:
                    iRotation = 180;
                    break;
                case RotationValue.Rotate270:
                    iRotation = 270;
                    break;
            }
			return iRotation;
		}

		/// <summary>
		/// Linear search of the installed GDI+ encoders by MIME type; returns null when none
		/// matches.
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String mimeType)
		{
			int j;
			ImageCodecInfo[] encoders;
			encoders = ImageCodecInfo.GetImageEncoders();
			for (j = 0; j < encoders.Length; ++j)
			{
				if (encoders[j].MimeType == mimeType)
					return encoders[j];
			}
			return null;
		}

		/// <summary>
		/// Order matters: the value is sent to the component as an integer StartMode, running from
		/// Exc_Alpha at 0 to Numeric at 5.
		/// </summary>
		public enum PDFCompactionMode
		{
			Exc_Alpha = 0,
			Exc_Lower,
			Exc_Mixed,
			Exc_Punctuation,
			Binary,
			Numeric
		}

		/// <summary>
		/// The aliases are extra names for the same underlying values, so either spelling compares
		/// equal and maps to the same degrees.
		/// </summary>
		public enum RotationValue
		{
			None = 0,
			Rotate90,
			Rotate180,
			Rotate270,

			// Names callers use for the rotations above.
			RotationNone = None,
			Rotation90 = Rotate90,
			Rotation180 = Rotate180,
			Rotation270 = Rotate270
		}
		public enum BarcodeError
		{
			OK = 0,
			Illegalcharacter,
			Wrongdatalength,
			Errorinbarcodedata,
			Graphicsdrawingerror = 9
		}

        /// <summary>
        /// GetDeviceCaps indexes for logical pixels per inch along the width and height.
        /// </summary>
        private enum DeviceCap
        {
            LOGPIXELSX = 88,
            LOGPIXELSY = 90
        }
    }
}
