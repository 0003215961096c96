using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Controls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// User Control for selecting the selected Vision Profile among the available Vision Profile listed in <see cref="AvailableVisionProfileNames"/>.
    /// Profile name/type is exposed by the <see cref="SelectedProfileNameCardFront"/> and <see cref="SelectedProfileNameCardBack"/> property.
    /// </summary>
    public partial class VisionProfileSelectControl : XtraUserControl, IVisionProfileSelectControl
    {
        /// <summary>
        /// The field starts empty rather than null, so the getter returns an array until the first
        /// assignment.
        /// </summary>
        private string[] _availableVisionProfileNames = new string[0];

        public VisionProfileSelectControl()
        {
            InitializeComponent();
        }

       
        /// <summary>
        ///  selecting (or reselecting) last used profile names from <see cref="visionProfilesFrontComboBox"/> and <see cref="visionProfilesBackComboBox"/>,
        ///  where <see cref="visionProfilesFrontComboBox"/> and <see cref="visionProfilesBackComboBox"/> list is from <see cref="AvailableVisionProfileNames"/>.
        /// </summary>
        private void LoadProfileNames()
        {
            // The lists are cleared on every call because they are rebuilt both from the setter
            // and again on Load. Without this, items would be duplicated.
            this.visionProfilesFrontComboBox.Properties.Items.Clear();
            this.visionProfilesBackComboBox.Properties.Items.Clear();
            // With null or no profiles, both combos stay empty.
            if (this.AvailableVisionProfileNames != null && this.AvailableVisionProfileNames.Length > 0)
            {
                // The "none" entry sits at index 0. The fallback below therefore selects "none",
                // which the getter reports as null, rather than a real profile.
                this.visionProfilesFrontComboBox.Properties.Items.Add(ELBETO.AsureID.Common.Properties.Resources.DataSourceTableNoneSelected);
                this.visionProfilesFrontComboBox.Properties.Items.AddRange(this.AvailableVisionProfileNames);

                // The current front choice is kept if the rebuilt list still offers it.
                if (!string.IsNullOrEmpty(this.SelectedProfileNameCardFront) && 
                    this.visionProfilesFrontComboBox.Properties.Items.Contains(SelectedProfileNameCardFront))
                {
                    this.visionProfilesFrontComboBox.SelectedItem = this.SelectedProfileNameCardFront;
                }
                else
                {
                    //if 'localLastSelectedVisionProfile' item can't be found in 'AvailableVisionProfileNames' (visionProfiles removed after version upgrade), 
                    //select the first visionProfile on the list by default
                    if (this.visionProfilesFrontComboBox.Properties.Items.Count > 0) this.visionProfilesFrontComboBox.SelectedIndex = 0;
                }


                // This flag is read at load time only. Turning ShowCardBackControls on later
                // without reassigning AvailableVisionProfileNames leaves the back list empty.
                if (this.ShowCardBackControls)
                {
                    this.visionProfilesBackComboBox.Properties.Items.Add(ELBETO.AsureID.Common.Properties.Resources.DataSourceTableNoneSelected);
                    this.visionProfilesBackComboBox.Properties.Items.AddRange(this.AvailableVisionProfileNames);

                    if (!string.IsNullOrEmpty(this.SelectedProfileNameCardBack) && 
                        this.visionProfilesBackComboBox.Properties.Items.Contains(SelectedProfileNameCardBack))
                    {
                        this.visionProfilesBackComboBox.SelectedItem = this.SelectedProfileNameCardBack;
                    }
                    else
                    {
                        //if 'localLastSelectedVisionProfile' item can't be found in 'AvailableVisionProfileNames' (visionProfiles removed after version upgrade), 
                        //select the first visionProfile on the list by default
                        if (this.visionProfilesBackComboBox.Properties.Items.Count > 0) this.visionProfilesBackComboBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.visionProfilesBackComboBox.Visible = false;
                    this.lblCardBack.Visible = false;
                }
            }

            //Show card back controls if 'showCardBackControls' is true
            this.lblCardBack.Visible = visionProfilesBackComboBox.Visible = this.ShowCardBackControls;
        }

        private void iClassSeEncoderSelectControl_Load(object sender, EventArgs e)
        {
            // Rebuilding on Load picks up a ShowCardBackControls value set after
            // AvailableVisionProfileNames but before the control is shown.
            this.LoadProfileNames();
        }

        #region IVisionProfileSelectControl
        Control IVisionProfileSelectControl.ActiveControl { get { return this; } }
        
        /// <summary>
        /// Determines whether to show card back controls (visionProfilesBackComboBox and lblCardBack)
        /// </summary>
        public bool ShowCardBackControls { get; set; } = false;

        /// <summary>
        /// Available profile names found in vision server
        /// </summary>
        public string[] AvailableVisionProfileNames
        {
            get { return _availableVisionProfileNames; }
            set {
                // Assigning reloads both lists at once, so set ShowCardBackControls first if the
                // back list should be filled.
                _availableVisionProfileNames = value;
                this.LoadProfileNames();
            }
        }

        /// <summary>
        /// Selected card "FRONT" profile name (if none selected, it returns null)
        /// </summary>
        public string SelectedProfileNameCardFront
        {
            get
            {
                string selectedProfileName = this.visionProfilesFrontComboBox.SelectedItem as string;
                // The comparison is by string value against the "none" resource text, so a profile
                // with exactly that name would also read as null.
                return (string)this.visionProfilesFrontComboBox.SelectedItem == ELBETO.AsureID.Common.Properties.Resources.DataSourceTableNoneSelected ?
                    null :
                    selectedProfileName;
            }
            set
            {
                //If provided card profile name is in the list
                if (this.visionProfilesFrontComboBox.Properties.Items.Contains(value))
                {
                    this.visionProfilesFrontComboBox.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// Selected card "BACK" profile name (if none selected, it returns null)
        /// </summary>
        public string SelectedProfileNameCardBack
        {
            get
            {
                string selectedProfileName = this.visionProfilesBackComboBox.SelectedItem as string;
                return (string)this.visionProfilesBackComboBox.SelectedItem == ELBETO.AsureID.Common.Properties.Resources.DataSourceTableNoneSelected ?
                    null :
                    selectedProfileName;
            }
            set
            {
                //If provided visionProfile profile name is in the list
                if (this.visionProfilesBackComboBox.Properties.Items.Contains(value))
                {
                    this.visionProfilesBackComboBox.SelectedItem = value;
                }
            }
        }
        #endregion
    }
}
