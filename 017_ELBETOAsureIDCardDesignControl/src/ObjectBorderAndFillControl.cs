/*
 * Presents a border colour, a fill colour and a border width editor as nullable colours and an
 * unsigned width, treating Transparent in a colour dropdown as "none". The layout properties
 * enable or hide each editor together with its label, and CenterControls adds or removes the Top
 * anchor on all six child controls. When a border colour is chosen while the width is zero, the
 * width is raised to 1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class ObjectBorderAndFillControl : DevExpress.XtraEditors.XtraUserControl
    {
        public ObjectBorderAndFillControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Because Transparent is the marker for "none", assigning null and assigning
        /// Color.Transparent both read back as null.
        /// </summary>
        internal Color? BorderColor
        {
            // Get will return null if no border color is defined
            get { return (borderColorDropdown.SelectedColor == Color.Transparent) ? (Color?)null : borderColorDropdown.SelectedColor; }
            // Set will set the border color to none if value is null
            set { borderColorDropdown.SelectedColor = (value.HasValue) ? value.Value : Color.Transparent; }
        }

        internal Color? FillColor
        {
            // Get will return null if no fill color is defined
            get { return (fillColorDropdown.SelectedColor == Color.Transparent) ? (Color?)null : fillColorDropdown.SelectedColor; }
            // Set will set the fill color to none if value is null
            set { fillColorDropdown.SelectedColor = (value.HasValue) ? value.Value : Color.Transparent; }
        }

        /// <summary>
        /// The decimal spin value is cast to uint; the editor is set to whole numbers with a
        /// maximum of 39, so reads stay in the range 0 to 39 as far as that maximum holds.
        /// </summary>
        internal uint BorderWidth
        {
            get { return (uint)borderWidthSpinEdit.Value; }
            set { borderWidthSpinEdit.Value = value; }
        }

        /// <summary>
        /// The setter switches the label and the dropdown together, but the getter reads only the
        /// dropdown.
        /// </summary>
        [Category("Layout")]
        public bool BorderColorEnabled
        {
            get { return borderColorDropdown.Enabled; }
            set { borderColorLabel.Enabled = borderColorDropdown.Enabled = value; }
        }

        [Category("Layout")]
        public bool BorderWidthEnabled
        {
            get { return borderWidthSpinEdit.Enabled; }
            set { borderWidthLabel.Enabled = borderWidthSpinEdit.Enabled = value; }
        }

        [Category("Layout")]
        public bool ShowFillColor
        {
            // Control.Visible also reads false while this control's parent is hidden, so the
            // getter can return false even after true was assigned.
            get { return fillColorDropdown.Visible; }
            set { fillColorLabel.Visible = fillColorDropdown.Visible = value; }
        }

        [Category("Layout")]
        public bool CenterControls
        {
            // Only the border colour dropdown is checked, so the result stays consistent only
            // while all six controls are changed through this setter.
            get { return (borderColorDropdown.Anchor & AnchorStyles.Top) == 0; }
            set
            {
                // Without the Top flag, and with Bottom unset as well, WinForms keeps a control's
                // relative vertical position when the parent resizes instead of pinning it to the
                // top edge.
                if (value)
                {
                    borderColorDropdown.Anchor &= ~AnchorStyles.Top;
                    borderWidthSpinEdit.Anchor &= ~AnchorStyles.Top;
                    fillColorDropdown.Anchor &= ~AnchorStyles.Top;
                    borderColorLabel.Anchor &= ~AnchorStyles.Top;
                    borderWidthLabel.Anchor &= ~AnchorStyles.Top;
                    fillColorLabel.Anchor &= ~AnchorStyles.Top;
                }
                else
                {
                    borderColorDropdown.Anchor |= AnchorStyles.Top;
                    borderWidthSpinEdit.Anchor |= AnchorStyles.Top;
                    fillColorDropdown.Anchor |= AnchorStyles.Top;
                    borderColorLabel.Anchor |= AnchorStyles.Top;
                    borderWidthLabel.Anchor |= AnchorStyles.Top;
                    fillColorLabel.Anchor |= AnchorStyles.Top;
                }
            }
        }

        // If the user selects a border color but no width, the width will default to 1 pixel
        private void borderColorEdit_EditValueChanged(object sender, EventArgs e)
        {
            // BorderColor is null only when the dropdown holds Transparent, so choosing "none"
            // leaves a zero width untouched.
            if (this.BorderWidth == 0 && this.BorderColor.HasValue) this.BorderWidth = 1;
        }
    }
}
