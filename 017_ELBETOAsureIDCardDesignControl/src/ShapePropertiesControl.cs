/*
 * Edits a card shape's appearance and data options: fill and stroke colour, line width and dash
 * style, position and size, rounded corners, print panel and field options. Each public property
 * reads or writes a child editor directly, so values set before display are what the editors show,
 * and values read later reflect the user's edits. Transparent colours map to null. When
 * transparency is not allowed, the stroke colour handler uses the last accepted colour to undo a
 * Transparent choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Template;


namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class ShapePropertiesControl : DevExpress.XtraEditors.XtraUserControl, IPropertiesControl
    {
        #region Private member variables
        /// <summary>
        /// Positions of the three items that the DataSourceManager constructor adds to the line
        /// style combo box. LineStyle maps between these positions and DashStyle, so the item order
        /// must match them.
        /// </summary>
        private const int  LINE_STYLE_SOLID_INDEX = 0;
        private const int  LINE_STYLE_DASHED_INDEX = 1;
        private const int  LINE_STYLE_DOTTED_INDEX = 2;
        /// <summary>
        /// When false, choosing Transparent as the stroke colour is refused and the previous colour
        /// is restored.
        /// </summary>
        private bool m_allowTransparentStrokeColor = true;
        private DataSourceManager m_DataSourceManager;
        /// <summary>
        /// Last accepted stroke colour, written by the LineColor setter and by the colour handler,
        /// and restored when a Transparent choice is refused.
        /// </summary>
        private Color m_prevColor;
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves the line style combo box without items and the field options control without a
        /// data source manager.
        /// </summary>
        public ShapePropertiesControl()
        {
            InitializeComponent();
        }
        /// <summary>  Initialize the drop down control and data.  </summary>
        public ShapePropertiesControl(DataSourceManager dataSourceManager)
        {
            InitializeComponent();
            // Images are added in solid, dashed, dotted order, the same order as the index
            // constants.
            lineStyleImageCollection.Images.Add(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleSolid1);
            lineStyleImageCollection.Images.Add(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleDashed1);
            lineStyleImageCollection.Images.Add(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleDotted1);

            // Each item's value is its index constant, so the item's position and its value agree
            // only while this order is kept.
            lineStyleComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleSolid, LINE_STYLE_SOLID_INDEX));
            lineStyleComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleDashed, LINE_STYLE_DASHED_INDEX));
            lineStyleComboBox.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(ELBETO.AsureID.CardDesign.Control.Properties.Resources.LineStyleDotted, LINE_STYLE_DOTTED_INDEX));

            // The manager goes only to the field options control; the DataSourceManager property
            // below stays null until it is set separately.
            dbFieldOptionsControl1.DataSourceManager = dataSourceManager;
        }
        #endregion

		/// <summary>
		/// Returns an empty caption here; a derived class can override it to give the dialog its
		/// title.
		/// </summary>
		public virtual string PropertyCaption
		{
			get { return ""; }
		}

		#region Implementations
		/// <summary>
		/// Returns this control, which PropertiesDialog adds to its form and whose size becomes the
		/// dialog's client size.
		/// </summary>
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

		public DataSourceManager DataSourceManager
		{
			get { return m_DataSourceManager; }
			set { m_DataSourceManager = value; }
		}

		internal bool SizeControlsEnabled 
		{
			get { return ObjectPositionControl.SizeControlsEnabled; }
			set { ObjectPositionControl.SizeControlsEnabled = value;}
		}

		/// <summary>
		/// Hiding the group also moves the field options control up into the group's place and
		/// shrinks this control by the group's height. Setting it back to true moves and grows
		/// nothing, so hide the group before the dialog sizes itself to this control.
		/// </summary>
		[DefaultValue(false)]        
		internal bool RoundedCornerControlVisible 
		{
			get { return roundedCornersGroup.Visible; }
			set 
			{ 
				roundedCornersGroup.Visible = value; 
				if (!value) 
				{
					dbFieldOptionsControl1.Location =  roundedCornersGroup.Location;
					Height -= roundedCornersGroup.Height;
				}
			}			
		}
		internal TemplateBooleanExpression ConditionExpression 
		{
			get { return dbFieldOptionsControl1.ConditionExpression; }
			set { dbFieldOptionsControl1.ConditionExpression = value; }
		}
		internal FieldVisibility FieldVisibility 
		{
			get { return dbFieldOptionsControl1.FieldVisibility; }
			set { dbFieldOptionsControl1.FieldVisibility = value; }
		}

        /// <summary>
        /// Transparent in the dropdown stands for no fill: the getter returns null for it, and the
        /// setter writes Transparent for null.
        /// </summary>
        public Color? FillColor
        {
            get
            {
                if (fillColorDropdown.SelectedColor == Color.Transparent)
                    return null;
                return fillColorDropdown.SelectedColor;
            }
            set
            {
                fillColorDropdown.SelectedColor = (value == null) ? Color.Transparent : value.Value;
            }
        }

        public Color? LineColor
        {
            get
            {
                if (strokeColorDropdown.SelectedColor == Color.Transparent)
                    return null;
                return strokeColorDropdown.SelectedColor;
            }
            // The chained assignment also records the value in m_prevColor, so a later refused
            // Transparent choice reverts to the colour set here.
            set 
            { 
                m_prevColor =
                strokeColorDropdown.SelectedColor = (value == null) ? Color.Transparent : value.Value; 
            }
        }

        /// <summary>
        /// The designer limits the spin edit to whole values from 1 to 39; this property only
        /// converts between float and decimal.
        /// </summary>
        public float LineWidth
        {
            get { return (float)lineWidthSpinEdit.Value; }
            set { lineWidthSpinEdit.Value = (decimal)value; }
        }

        /// <summary>
        /// Any position other than dashed or dotted, including -1 for no selection, reads as Solid.
        /// On writing, every DashStyle other than Dash and Dot, such as DashDot, is shown as Solid.
        /// </summary>
        public DashStyle LineStyle
        {
            get
            {
                switch (lineStyleComboBox.SelectedIndex)
                {
                    case LINE_STYLE_DASHED_INDEX:
                        return DashStyle.Dash;
                    case LINE_STYLE_DOTTED_INDEX:
                        return DashStyle.Dot;
                    default:
                        return DashStyle.Solid;
                }
            }
            set
            {
                switch (value)
                {
                    case DashStyle.Dash:
                        lineStyleComboBox.SelectedIndex = LINE_STYLE_DASHED_INDEX;
                        break;
                    case DashStyle.Dot:
                        lineStyleComboBox.SelectedIndex = LINE_STYLE_DOTTED_INDEX;
                        break;
                    default:
                        lineStyleComboBox.SelectedIndex = LINE_STYLE_SOLID_INDEX;
                        break;
                }
            }
        }

        /// <summary>
        /// Reads from the position control only, but writes to both it and the corner size control
        /// so the two show the same unit.
        /// </summary>
        public GraphicsUnit ViewGraphicsUnit 
        {
            get { return ObjectPositionControl.ViewGraphicsUnit; }
            set {roundedCornerSizeControl1.ViewGraphicsUnit = ObjectPositionControl.ViewGraphicsUnit = value;}
        }

        public Rectangle Position
        {
            get { return ObjectPositionControl.ObjectPosition; }
            // The corner limit follows the object's size; for example, a 200x100 position sets
            // CornerSizeMax to 200x100.
            set
            {
                ObjectPositionControl.ObjectPosition = value;
                //set max corner size based on object size
                roundedCornerSizeControl1.CornerSizeMax = value.Size;
            }
        }

        /// <summary>
        /// The corner control's ObjectSize holds the corner size here, separate from the size in
        /// Position.
        /// </summary>
        public Size RoundedCornerSize
        {
            get { return roundedCornerSizeControl1.ObjectSize; }
            set { roundedCornerSizeControl1.ObjectSize = value; }
        }
        public PanelType Panel
        {
            get { return ObjectPositionControl.Panel; }
            // Besides setting the position control, ticks the F-panel print option only for FPanel
            // and the K-panel option only for Back; Front clears both.
            set 
            {
                ObjectPositionControl.Panel = value;
                dbFieldOptionsControl1.PrintObjectOnFPanel = (value == PanelType.FPanel);
                dbFieldOptionsControl1.PrintObjectOnKPanel = (value == PanelType.Back);
            }
        }
        
        /// <summary>
        /// Allow transparent border
        /// </summary>
        public bool AllowTransparentStrokeColor
        {
            get { return m_allowTransparentStrokeColor; }
            set { m_allowTransparentStrokeColor = value; }
        }

		#endregion

        /// <summary>
        /// When transparency is allowed, nothing happens here and m_prevColor keeps the value from
        /// the LineColor setter.
        /// </summary>
        private void strokeColorDropdown_ColorChanged(object sender, EventArgs e)
        {
            if (!AllowTransparentStrokeColor)
            {
                //A flaw in polyline does not allow line width to be set to less than 1, there by transparent fill cannot be applied
                if (strokeColorDropdown.SelectedColor == Color.Transparent)
                {
                    DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.LinepolyTransparencyWarning, 
                                        Properties.Resources.WarningDialogCaption,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // If LineColor was never set, m_prevColor is still the default Color.Empty,
                    // and that is what gets restored.
                    strokeColorDropdown.SelectedColor = m_prevColor;
                }
                else
                {
                    m_prevColor = strokeColorDropdown.SelectedColor;
                }
            }
        }

        /// <summary>
        /// The subscription is made on Load, so panel changes made in the field options control
        /// before then are not passed on.
        /// </summary>
        private void ShapePropertiesControl_Load(object sender, EventArgs e)
        {
            dbFieldOptionsControl1.PrintPanelChanged += new EventHandler<PrintPanelEventArgs>(dbFieldOptionsControl1_PrintPanelChanged);
        }

        /// <summary>
        /// Keeps the position control's panel in step with the panel chosen in the field options;
        /// unlike the Panel setter, this does not touch the print checkboxes.
        /// </summary>
        private void dbFieldOptionsControl1_PrintPanelChanged(object sender, PrintPanelEventArgs e)
        {
            ObjectPositionControl.Panel = e.PrintPanel;
        }
    }
}
