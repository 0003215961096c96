/*
 * Properties dialog page for placing a smart card chip, where the user picks a card side and a
 * chip location from two radio groups. The constructor that takes a design control preselects
 * items, then enables only the choices that fit the design's active view and orientation. It
 * recognizes items by comparing their localized description text. The host dialog reads
 * PropertyCaption, PropertyControl and the two buttons. When the dialog closes with OK,
 * PropertiesDialogClosing turns the selected descriptions back into SelectedLocation and
 * SelectedCardView. Because all matching is done on descriptions, the radio item texts in
 * resources must equal the SmartChipCard resource strings.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardDesign.Control.Properties;
using ELBETO.AsureID.Data;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class SmartCardChipControl : XtraUserControl, ICancelablePropertiesControl
    {
        private CardView _selectedCardView;
        public CardView SelectedCardView
        {
            get
            {
                return _selectedCardView;
            }
            set
            {
                _selectedCardView = value;
            }
        }

        private ELBETO.AsureID.Template.CardOrientation _selectedOrientation;
        public ELBETO.AsureID.Template.CardOrientation SelectedOrientation
        {
            get
            {
                return _selectedOrientation;
            }
            set
            {
                _selectedOrientation = value;
            }
        }

        /// <summary>
        /// Holds the value last assigned. PropertiesDialogClosing sets it only when the selected
        /// description matches one of the four location strings.
        /// </summary>
        private ChipLoaction _selectedLocation;
        public ChipLoaction SelectedLocation
        {
            get
            {
                return _selectedLocation;
            }
            set
            {
                _selectedLocation = value;
            }
        }

        /// <summary>
        /// Chip positions written by PropertiesDialogClosing. Top is the first member, so it is the
        /// value of a field that has not been assigned.
        /// </summary>
        public enum ChipLoaction {
            Top,
            Bottom,
            Left,
            Right
        }

        /// <summary>
        /// Leaves both radio groups without preselection or enabling rules; only the constructor
        /// that takes a design control applies them.
        /// </summary>
        public SmartCardChipControl()
        {
            InitializeComponent();
        }

        public SmartCardChipControl(AsDesignControl desg)
        {
            InitializeComponent();

            // The first side item is always preselected. The location index depends on the
            // design's orientation and counts items in the order the designer adds them.
            cardSideRadioGroup.SelectedIndex = 0;
            if (desg.Orientation == Template.CardOrientation.Portrait)
            {
                this.chipLocationRadioGroup.SelectedIndex = 0;
            }
            else
            {
                this.chipLocationRadioGroup.SelectedIndex = 2;
            }
            
            // Enabling rules are applied after the indexes are set. SelectedCardView is changed
            // here only for a dual-sided design.
            SetCardDesignView(desg);
        }

        private void SetCardDesignView(AsDesignControl desg)
        {
            // For a front-only design, the front side item's Value is set to true and every other
            // side item is disabled. A dual-sided design leaves all side items enabled and records
            // DualSide. Any other view changes nothing.
            var activeCardView = desg.CardDesignView;
            switch (activeCardView)
            {
                case CardView.FrontSide:
                    {
                        for (int i = 0; i < this.cardSideRadioGroup.Properties.Items.Count; i++)
                        {
                            if(this.cardSideRadioGroup.Properties.Items[i].Description == Resources.SmartChipCardFront)
                            {
                                this.cardSideRadioGroup.Properties.Items[i].Value = true;
                            }
                            else
                            {
                                this.cardSideRadioGroup.Properties.Items[i].Enabled = false;
                            }				
                        }
                    }
                    break;
                case CardView.DualSide:
                    SelectedCardView = CardView.DualSide;
                    break;
                default:
                    break;
            }

            var orient = desg.Orientation;
            switch (orient)
            {
                // Landscape designs allow only the Top and Bottom locations, and portrait designs
                // allow only Left and Right. Any other orientation leaves every item as it is.
                case Template.CardOrientation.Landscape:
                    {
                        for (int i = 0; i < this.chipLocationRadioGroup.Properties.Items.Count; i++)
                        {
                            if (this.chipLocationRadioGroup.Properties.Items[i].Description == Resources.SmartChipCardLocationTop || this.chipLocationRadioGroup.Properties.Items[i].Description == Resources.SmartChipCardLocationBottom)
                            {
                                this.chipLocationRadioGroup.Properties.Items[i].Enabled = true;
                            }
                            else
                            {
                                this.chipLocationRadioGroup.Properties.Items[i].Enabled = false;
                            }
                        }
                    }
                    break;
                case Template.CardOrientation.Portrait:
                    {
                        for (int i = 0; i < this.chipLocationRadioGroup.Properties.Items.Count; i++)
                        {
                            if (this.chipLocationRadioGroup.Properties.Items[i].Description == Resources.SmartChipCardLocationLeft || this.chipLocationRadioGroup.Properties.Items[i].Description == Resources.SmartChipCardLocationRight)
                            {
                                this.chipLocationRadioGroup.Properties.Items[i].Enabled = true;
                            }
                            else
                            {
                                this.chipLocationRadioGroup.Properties.Items[i].Enabled = false;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        #region ISmartCardChipProperties Members

        /// <summary>
        /// These members are what the host dialog reads: the page caption, this control as the
        /// page, and the OK and Cancel buttons, whose DialogResult values close the dialog with OK
        /// or Cancel.
        /// </summary>
        public string PropertyCaption
        {
            get
            {
                return Resources.SmartCardProperties;
            }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get
            {
                return this;
            }
        }

        public IButtonControl AcceptButton
        {
            get
            {
                return this.okButton;
            }
        }

        public IButtonControl CancelButton
        {
            get
            {
                return this.cancelButton;
            }
        }

        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            // Nothing is written unless the dialog closed with OK, so Cancel keeps the previous
            // selections.
            var dlg = sender as Form;
            if (dlg.DialogResult == DialogResult.OK)
            {
                // The selected location item is mapped back by its description. If none of the
                // four strings matches, SelectedLocation keeps its old value.
                string location = this.chipLocationRadioGroup.Properties.Items[this.chipLocationRadioGroup.SelectedIndex].Description;
                if (location == Resources.SmartChipCardLocationBottom)
                {
                    SelectedLocation = ChipLoaction.Bottom;
                }
                else if (location == Resources.SmartChipCardLocationLeft)
                {
                    SelectedLocation = ChipLoaction.Left;
                }
                else if (location == Resources.SmartChipCardLocationRight)
                {
                    SelectedLocation = ChipLoaction.Right;
                }
                else if (location == Resources.SmartChipCardLocationTop)
                {
                    SelectedLocation = ChipLoaction.Top;
                }
                
                string side = this.cardSideRadioGroup.Properties.Items[this.cardSideRadioGroup.SelectedIndex].Description;
                // The side uses a substring test against the enum name. A description found inside
                // "FrontSide", such as "Front", gives FrontSide, and every other text gives
                // BackSide.
                if (CardView.FrontSide.ToString().Contains(side))
                {
                    SelectedCardView = CardView.FrontSide;
                }
                else
                {
                    SelectedCardView = CardView.BackSide;
                }
            }
        }

        #endregion
    }
}
