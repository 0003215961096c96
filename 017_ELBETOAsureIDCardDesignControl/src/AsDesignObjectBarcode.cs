/*
 * Exposes a barcode template object to the card designer, forwarding nearly every property
 * straight to the wrapped TemplateObjectBarcode so the template holds all state. A static counter
 * gives new barcodes field names not yet used in the data source manager. The template's
 * field-name change is re-raised with this object as sender. ShowProperties copies every setting
 * into a BarcodePropertiesControl and shows it in a modal PropertiesDialog, writing all values
 * back only when the user presses OK. DrawContent hands rendering to the template object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Printing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class AsDesignObjectBarcode : AsDesignObjectDrawn, INamedObject
    {
        /// <summary>
        /// Shared by all barcode design objects, so suffixes keep rising across every instance
        /// until ResetUniqueFieldNameCounter sets the counter back to zero.
        /// </summary>
        static uint m_BarcodeFieldCount;
        static internal void ResetUniqueFieldNameCounter()
        {
            m_BarcodeFieldCount = 0;
        }

        /// <summary>
        /// Tries the prefix with each successive counter value until the data source manager
        /// reports no field of that name. Example: with the counter at 3 and suffixes 3 and 4
        /// already taken, it tries 3, then 4, returns the name ending in 5 and leaves the counter
        /// at 6, so the next call starts past it.
        /// </summary>
        internal static string GenerateUniqueFieldName(DataSourceManager dataSourceManager)    
        {
            string fieldName = String.Empty;

            //Check for duplicates.
            do
            {
                fieldName = String.Format("{0}_{1}", Resources.FieldPrefixBarcode, m_BarcodeFieldCount++);
            } while (dataSourceManager.ContainsFieldWithName(fieldName));
            return fieldName;
        }


        /// <summary>
        /// Typed view of m_TemplateObject, set in the constructor; every property below reads and
        /// writes through it.
        /// </summary>
        TemplateObjectBarcode m_VisualBarcode;


        /// <summary>
        /// Re-raised from the template object's own FieldNameChanged, with this design object as
        /// sender.
        /// </summary>
        public event EventHandler<ObjectChangedEventArgs<String>> FieldNameChanged;

        public String FieldName
        {
            get { return m_VisualBarcode.FieldName; }
            set { m_VisualBarcode.FieldName = value;}
        }

        public List<String> DataFieldNames
        {
            get { return m_VisualBarcode.DataFieldNames;}
            set { m_VisualBarcode.DataFieldNames = value;}
        }

        public BarcodeHelper.BarcodeType BCType
        {
            get { return m_VisualBarcode.Type; }
            set { m_VisualBarcode.Type = value; }
        }

        public TemplateObjectBarcode.RotationValue Rotation
        {
            get { return m_VisualBarcode.Rotation;}
            set
            {
                // RotateBounds must run before the new value is stored, because the Rotation
                // getter supplies the old rotation that the bounds are turned from.
                m_VisualBarcode.RotateBounds(Rotation, value);
                m_VisualBarcode.Rotation = value;
            }
        }

        /// <summary>
        /// TextFontHeight repeats this description; both settings apply to the barcode text and the
        /// comment.
        /// </summary>
        [Description("Font to use displaying the text of the barcode, and the comment.")]
        public String TextFontName
        {
            get { return m_VisualBarcode.TextFontName; }
            set { m_VisualBarcode.TextFontName = value; }
        }

        [Description("Font to use displaying the text of the barcode, and the comment.")]
        public float TextFontHeight
        {
            get { return m_VisualBarcode.TextFontHeight; }
            set { m_VisualBarcode.TextFontHeight = value; }
        }

        public Color ForegroundColour
        {
            get { return m_VisualBarcode.ForeColor; }
            set { m_VisualBarcode.ForeColor = value; }
        }

        public Color BackgroundColour
        {
            get { return m_VisualBarcode.BackColor; }
            set { m_VisualBarcode.BackColor = value;}
        }

        public bool Mandatory
        {
            get { return m_VisualBarcode.Mandatory; }
            set { m_VisualBarcode.Mandatory = value; }
        }

        public bool QuietZones
        {
            get { return m_VisualBarcode.QuietZones; }
            set { m_VisualBarcode.QuietZones = value; }
        }

        public float QuietZonesWidth
        {
            get { return m_VisualBarcode.QuietZoneWidth; }
            set { m_VisualBarcode.QuietZoneWidth = value; }
        }

        public bool ReduceToFit
        {
            get { return m_VisualBarcode.ReduceToFit; }
            set { m_VisualBarcode.ReduceToFit = value; }
        }

        public bool CheckCharacter
        {
            get { return m_VisualBarcode.CheckCharacter; }
            set { m_VisualBarcode.CheckCharacter = value; }
        }

        public BarcodeHelper.CheckDigitType CheckDigitType
        {
            get { return m_VisualBarcode.CheckCharType; }
            set { m_VisualBarcode.CheckCharType = value; }
        }

        public String TestString
        {
            get { return m_VisualBarcode.TestString; }
            set { m_VisualBarcode.TestString = value; }
        }

        public long PenId
        {
            get { return m_VisualBarcode.PenId; }
            set { m_VisualBarcode.PenId = value; }
        }


        //BEGIN PDF-417 Barcode Options

        [System.ComponentModel.CategoryAttribute("PDFOptions")]
        public TemplateObjectBarcode.PDFCompactionMode PDFCompactionMode
        {
            get { return m_VisualBarcode.CompactionMode; }
            set { m_VisualBarcode.CompactionMode = value; }
        }

        /// <summary>
        /// These PDF-417 settings share the PDFOptions category with PDFCompactionMode, so a
        /// property grid shows them as one group.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("PDFOptions")]
        public Int32 PDFMaxData
        {
            get { return m_VisualBarcode.MaxPDFData; }
            set { m_VisualBarcode.MaxPDFData = value; }
        }

        [System.ComponentModel.CategoryAttribute("PDFOptions")]
        public Boolean PDFCreateTruncated
        {
            get { return m_VisualBarcode.CreateTruncatedPDF; }
            set { m_VisualBarcode.CreateTruncatedPDF = value; }
        }

        [System.ComponentModel.CategoryAttribute("PDFOptions")]
        public Int32 PDFColumns
        {
            get { return m_VisualBarcode.PDF417Columns; }
            set { m_VisualBarcode.PDF417Columns = value; }
        }

        [System.ComponentModel.CategoryAttribute("PDFOptions")]
        public Int32 PDFErrorCorrection
        {
            get { return m_VisualBarcode.PDFErrorCorrection; }
            set { m_VisualBarcode.PDFErrorCorrection = value; }
        }
        //END PDF-417 Barcode Options

        //BEGIN Datastrip Barcode Options

        [System.ComponentModel.CategoryAttribute("DatastripOptions")]
        public Int32 DatastripFeatureLength
        {
            get { return m_VisualBarcode.DatastripFeatureLength; }
            set { m_VisualBarcode.DatastripFeatureLength = value; }
        }


        /// <summary>
        /// The four Datastrip settings share the DatastripOptions category; their integer values
        /// pass to the template with no range checks here.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("DatastripOptions")]
        public Int32 DatastripFeatureWidth
        {
            get { return m_VisualBarcode.DatastripFeatureWidth; }
            set { m_VisualBarcode.DatastripFeatureWidth = value; }
        }

        [System.ComponentModel.CategoryAttribute("DatastripOptions")]
        public Int32 DatastripErrorCorrection
        {
            get { return m_VisualBarcode.DatastripErrorCorrection; }
            set { m_VisualBarcode.DatastripErrorCorrection = value; }
        }


        [System.ComponentModel.CategoryAttribute("DatastripOptions")]
        public Int32 DatastripCompressionLevel
        {
            get { return m_VisualBarcode.DatastripCompressionLevel; }
            set { m_VisualBarcode.DatastripCompressionLevel = value; }
        }
        //END Datastrip Barcode Options

        



        //BEGIN Linear Barcode Options

        [System.ComponentModel.CategoryAttribute("LinearOptions")]
        public Int32 LinearBarcodeMaxData
        {
            get { return m_VisualBarcode.MaxLength; }
            set { m_VisualBarcode.MaxLength = value; }
        }

        /// <summary>
        /// LinearBarcodeMaxData maps to the template's MaxLength; it and the text and bearer-bar
        /// settings form the LinearOptions group.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("LinearOptions")]
        public Boolean ShowBarcodeText
        {
            get { return m_VisualBarcode.ShowBarcodeText; }
            set { m_VisualBarcode.ShowBarcodeText = value; }
        }

        [System.ComponentModel.CategoryAttribute("LinearOptions")]
        public Single BearerBarWidth
        {
            get { return m_VisualBarcode.BearerBarWidth; }
            set { m_VisualBarcode.BearerBarWidth = value; }
        }

        [System.ComponentModel.CategoryAttribute("LinearOptions")]
        public Boolean ShowBearerBars
        {
            get { return m_VisualBarcode.ShowBearerBars; }
            set { m_VisualBarcode.ShowBearerBars = value; }
        }
        //END Linear Barcode Options


        //BEGIN QR Code Barcode Options
        public BarcodeHelper.QrEncodingType QrEncoding
        {
            get { return m_VisualBarcode.QrEncoding; }
            set { m_VisualBarcode.QrEncoding = value; }
        }

        /// <summary>
        /// The QR settings carry no Category attribute, so a property grid lists them outside the
        /// PDF, Datastrip and Linear groups.
        /// </summary>
        public BarcodeHelper.QrCorrectionLevel QrCorrectionLvl
        {
            get { return m_VisualBarcode.QrCorrectionLvl; }
            set { m_VisualBarcode.QrCorrectionLvl = value; }
        }

        public Int32 QrVersion
        {
            get { return m_VisualBarcode.QrVersion; }
            set { m_VisualBarcode.QrVersion = value; }
        }

        public Int32 QrCodeScale
        {
            get { return m_VisualBarcode.QrCodeScale; }
            set { m_VisualBarcode.QrCodeScale = value; }
        }
        //END QR Code Barcode Options

        public AsDesignObjectBarcode(AsCardSideControl cs, ITemplateObject visualObject)
            : base(cs, visualObject)
        {
            // By this point the base constructor has stored the passed template or built one
            // through CreateTemplateObject. The cast therefore yields whichever barcode template
            // that was.
            m_VisualBarcode = m_TemplateObject as TemplateObjectBarcode;
            // Attached before any field name is assigned, so the template has the data field
            // manager from the start.
            m_VisualBarcode.DataFieldManager = cs.DataSourceManager.DataFieldManager;
            // Only a newly created barcode gets a generated name; one built around an existing
            // template keeps the name it already has.
            if (visualObject == null)
                FieldName = GenerateUniqueFieldName(cs.DataSourceManager);

            // Subscribed last, so any change event from assigning the generated name above is not
            // forwarded.
            m_VisualBarcode.FieldNameChanged += m_VisualBarcode_FieldNameChanged;
        }

        void m_VisualBarcode_FieldNameChanged(object sender, ObjectChangedEventArgs<string> e)
        {
            // The null check avoids invoking the event when nothing is subscribed.
            if (FieldNameChanged != null)
                FieldNameChanged.Invoke(this, e);
        }


        protected override ITemplateObject CreateTemplateObject()
        {
            return new TemplateObjectBarcode();
        }

        internal override object Clone()
        {
            // The cast relies on the base Clone returning an instance of this class.
            AsDesignObjectBarcode clone = (AsDesignObjectBarcode)base.Clone();
            // Copies the delegate onto the clone, so handlers attached to this object are also
            // invoked when the clone raises FieldNameChanged.
            clone.FieldNameChanged = FieldNameChanged;

            return clone;
        }

        internal override bool ShowProperties
            (bool addingObject, ELBETO.AsureID.CardDesign.Control.IPropertiesInfo objectSpecifics, bool laserFunctionalitiesVisible)
        {
            // The control receives the data source manager and the current data field names up
            // front. Laser-specific options stay hidden unless the caller passes true.
            BarcodePropertiesControl barcodePropsCtrl = new BarcodePropertiesControl(m_csContainer.DataSourceManager, DataFieldNames);
            if (!laserFunctionalitiesVisible)
                barcodePropsCtrl.HideLaserFunctionalities();

            // The using block disposes the dialog whether or not the user accepts.
            using (PropertiesDialog dlg = new PropertiesDialog(barcodePropsCtrl))
            {
                //Initialise Properties.
                barcodePropsCtrl.FieldName = FieldName;
                barcodePropsCtrl.BarcodeType = BCType;
                barcodePropsCtrl.ConditionExpression = DisplayCondition;
                barcodePropsCtrl.FieldVisibility = Visibility;
                // The position is shown in the container's grid units, while Coordinates holds
                // design units.
                barcodePropsCtrl.ViewGraphicsUnit = m_csContainer.GridSpaceUnits;
                barcodePropsCtrl.Position = Coordinates;
                barcodePropsCtrl.Panel = Panel;
                barcodePropsCtrl.FrameColor = ForegroundColour;
                barcodePropsCtrl.FillColor = BackgroundColour;
                barcodePropsCtrl.Rotation = Rotation;
                barcodePropsCtrl.ShowText = ShowBarcodeText;
                barcodePropsCtrl.TextFontName = TextFontName;
                barcodePropsCtrl.TextFontHeight = TextFontHeight;
                barcodePropsCtrl.TestString = TestString;
                barcodePropsCtrl.QuietZones = QuietZones;
                barcodePropsCtrl.QuietZonesWidth = QuietZonesWidth;
                barcodePropsCtrl.ReduceToFit = ReduceToFit;
                barcodePropsCtrl.CheckDigitType = CheckDigitType;
                barcodePropsCtrl.CheckCharacter = CheckCharacter;
                barcodePropsCtrl.ShowBearerBars = ShowBearerBars;
                barcodePropsCtrl.BearerBarWidth = BearerBarWidth;
                barcodePropsCtrl.DatastripFeatureWidth = DatastripFeatureWidth;
                barcodePropsCtrl.DatastripFeatureLength = DatastripFeatureLength;
                barcodePropsCtrl.DatastripErrorCorrection = DatastripErrorCorrection;
                barcodePropsCtrl.DatastripCompression = DatastripCompressionLevel;
                barcodePropsCtrl.PDFCompactionMode = PDFCompactionMode;
                barcodePropsCtrl.PDFCreateTruncatedSymbols = PDFCreateTruncated;
                barcodePropsCtrl.PDFErrorCorrection = PDFErrorCorrection;
                barcodePropsCtrl.PDFColumns = PDFColumns;
                barcodePropsCtrl.QrCorrectionLvl = QrCorrectionLvl;
                barcodePropsCtrl.QrEncoding = QrEncoding;
                barcodePropsCtrl.QrVersion = QrVersion;
                barcodePropsCtrl.QrScale = QrCodeScale;
                barcodePropsCtrl.PenId = PenId;


                // Nothing is written back unless the dialog returns OK, and in that case the
                // method returns true.
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    //Use Properties.
                    FieldName = barcodePropsCtrl.FieldName;
                    // The new data field names come from the control's ActiveDataFields, not from
                    // the list handed to its constructor.
                    DataFieldNames = barcodePropsCtrl.ActiveDataFields;
                    BCType = barcodePropsCtrl.BarcodeType;
                    DisplayCondition = barcodePropsCtrl.ConditionExpression;
                    Visibility = barcodePropsCtrl.FieldVisibility;
                    Coordinates = barcodePropsCtrl.Position;
                    AssignToPanel(m_csContainer, barcodePropsCtrl.Panel);
                    // An unset frame or fill colour in the control becomes Color.Transparent.
                    ForegroundColour = barcodePropsCtrl.FrameColor.HasValue ? barcodePropsCtrl.FrameColor.Value : Color.Transparent;
                    BackgroundColour = barcodePropsCtrl.FillColor.HasValue ? barcodePropsCtrl.FillColor.Value : Color.Transparent;
                    // Assigned after Coordinates, so RotateBounds works on the rectangle just
                    // taken from the dialog.
                    Rotation = barcodePropsCtrl.Rotation;
                    ShowBarcodeText = barcodePropsCtrl.ShowText;
                    TextFontName = barcodePropsCtrl.TextFontName;
                    TextFontHeight = barcodePropsCtrl.TextFontHeight;
                    TestString = barcodePropsCtrl.TestString;
                    QuietZones = barcodePropsCtrl.QuietZones;
                    QuietZonesWidth = barcodePropsCtrl.QuietZonesWidth;
                    ReduceToFit = barcodePropsCtrl.ReduceToFit;
                    CheckDigitType = barcodePropsCtrl.CheckDigitType;
                    CheckCharacter = barcodePropsCtrl.CheckCharacter;
                    BearerBarWidth = barcodePropsCtrl.BearerBarWidth;
                    ShowBearerBars = barcodePropsCtrl.ShowBearerBars;
                    DatastripFeatureWidth = barcodePropsCtrl.DatastripFeatureWidth;
                    DatastripFeatureLength = barcodePropsCtrl.DatastripFeatureLength;
                    DatastripErrorCorrection = barcodePropsCtrl.DatastripErrorCorrection;
                    DatastripCompressionLevel = barcodePropsCtrl.DatastripCompression;
                    PDFCompactionMode = barcodePropsCtrl.PDFCompactionMode;
                    PDFColumns = barcodePropsCtrl.PDFColumns;
                    PDFCreateTruncated = barcodePropsCtrl.PDFCreateTruncatedSymbols;
                    PDFErrorCorrection = barcodePropsCtrl.PDFErrorCorrection;
                    QrCorrectionLvl = barcodePropsCtrl.QrCorrectionLvl;
                    QrEncoding = barcodePropsCtrl.QrEncoding;
                    QrVersion = barcodePropsCtrl.QrVersion;
                    QrCodeScale = barcodePropsCtrl.QrScale;
                    PenId = barcodePropsCtrl.PenId;

                    // Every accepted edit stamps the template with the auto-adjust version
                    // constant.
                    m_VisualBarcode.Version = TemplateObjectBarcode.LASER_CLI_MLI_AUTO_ADJUST_VERSION_NUMBER;

                    return true;
                }
            }

            // Reached on Cancel or any other non-OK dialog result, with every setting left as it
            // was.
            return false;
        }

        protected override void DrawContent(CardSideRenderInfo renderInfo)
        {
            // Rendering is left entirely to the template object, so this class adds no drawing of
            // its own.
            m_VisualBarcode.DrawContent(renderInfo);
        }
    }
}
