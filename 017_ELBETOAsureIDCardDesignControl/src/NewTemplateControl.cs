/*
 * Lets the user pick how a new card template starts and shows a summary of the chosen card's
 * properties. Three template views share one area, and only the one tied to the pressed option
 * button is visible. Whenever a view's checked item changes, the summary labels are rebuilt from
 * TemplateProperties. That property falls back to the create view's settings when the current view
 * has no template file chosen. Double-clicking an item in any view presses OK, and closing the
 * hosting dialog cancels the gallery's template load.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;


namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class NewTemplateControl : DevExpress.XtraEditors.XtraUserControl, ICancelablePropertiesControl, IPropertiesControl
    {
        /// <summary>
        /// Holds the three template views so that opButton_CheckStateChanged can hide every one
        /// except the current one.
        /// </summary>
        private List<INewTemplateControl> m_newTemplateControlList = new List<INewTemplateControl>(3); //space for future expansion
        /// <summary>
        /// The view whose settings TemplateProperties reads; it starts as the create view and
        /// changes only through the option buttons.
        /// </summary>
        private INewTemplateControl m_currentTemplateControl;

        public NewTemplateControl()
        {
            // Must run first, because the list entries, button list and labels used below are all
            // created here.
            InitializeComponent();

            m_newTemplateControlList.Add(createNewTemplateControl1);
            m_newTemplateControlList.Add(recentTemplatesControl);
            m_newTemplateControlList.Add(loadTemplateGalleryControl);
            m_currentTemplateControl = createNewTemplateControl1; //default

            // Only two option buttons are added; the create button goes in first, so it starts
            // pressed, which matches the default current view.
            AddTemplateOperationButton(Properties.Resources.NewTemplateCreate, createNewTemplateControl1);
            AddTemplateOperationButton(Properties.Resources.NewTemplateSampleGallery, loadTemplateGalleryControl);

            // The gallery view is set up and loaded once, here, before the summary labels are
            // filled in for the first time.
            loadTemplateGalleryControl.TemplateProperties.Operation = NewTemplateOperation.LoadTemplateGallery;
            loadTemplateGalleryControl.TemplateFolderPath = Common.Global.TemplateGalleryPath;
            loadTemplateGalleryControl.LoadTemplates();

            SetCardPropertyLabels(this.TemplateProperties);
        }

        internal NewTemplateProperties TemplateProperties
        {
            get 
            {
                // Example: if the gallery view is current but nothing is checked, TemplateFilePath
                // is empty and Operation is not Create, so the create view's settings are returned
                // instead.
                NewTemplateProperties tempProps = m_currentTemplateControl.TemplateProperties;

                if(tempProps.Operation == NewTemplateOperation.Create ||
                   (tempProps.TemplateFilePath != null && tempProps.TemplateFilePath.Length > 0)
                  )
                    return tempProps;
                else 
                    return createNewTemplateControl1.TemplateProperties; //Ignore disabled contol setings.
            }
        }

        #region ICancelablePropertiesControl
        public string PropertyCaption
        {
            get { return Properties.Resources.PropertyCaptionNewTemplate; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public System.Windows.Forms.IButtonControl AcceptButton
        {
            get { return okButton; }
        }

        public System.Windows.Forms.IButtonControl CancelButton
        {
            get { return cancelButton; }
        }
        #endregion

        /// <summary>
        /// Hooked to the hosting dialog's closing event so that no gallery template load is left
        /// running once the dialog goes away.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            loadTemplateGalleryControl.CancelTemplateLoad();
        }

        private void AddTemplateOperationButton(string buttonText, INewTemplateControl newTemplateControl)
        {
            TwoStateButton optionButton = new TwoStateButton();
            // GroupIndex 1 places every option button in one group, and AllowAllUnpressed false
            // keeps one of them pressed at all times.
            optionButton.AllowAllUnpressed = false;
            optionButton.GroupIndex = 1; //optionsGroupIndex
            optionButton.Text = buttonText;
            // The Tag carries the view the button selects; opButton_CheckStateChanged reads it
            // back to change the current view.
            optionButton.Tag = newTemplateControl;
            optionButton.Width = templateOperationButtonList.ClientSize.Width;
            // Only the first button added starts pressed, because the list is empty only at that
            // point.
            optionButton.Pressed = (templateOperationButtonList.Controls.Count == 0);
            optionButton.CheckStateChanged += new EventHandler(opButton_CheckStateChanged);
            templateOperationButtonList.Controls.Add(optionButton as System.Windows.Forms.Control);
        }

        private void SetCardPropertyLabels(NewTemplateProperties templateProperties)
        {
            string rawCardSizeString;

            // An unknown size falls through to the default branch, which keeps the label's
            // existing text.
            switch (templateProperties.CardSize)
            {
                case CardSize.CR79:
                    rawCardSizeString = Properties.Resources.CardSizeCR79;
                    break;
                case CardSize.CR80:
                    rawCardSizeString = Properties.Resources.CardSizeCR80;
                    break;
                case CardSize.CR100:
                    rawCardSizeString = Properties.Resources.CardSizeCR100;
                    break;
                case CardSize.CRCustom:
                    rawCardSizeString = Properties.Resources.CardSizeCustom;
                    break;
                default:
                    rawCardSizeString = cardSizeLabel.Text;
                    break;
            }

            cardSizeLabel.Text = rawCardSizeString;

            // Any orientation other than LandScape is shown as portrait.
            orientationLabel.Text =
                (templateProperties.CardOrientation == CardOrientation.LandScape) ?
                Properties.Resources.CardOrientationLandscape :
                Properties.Resources.CardOrientationPortrait;

            doubleSidedLabel.Text = (templateProperties.DualSided) ? Properties.Resources.YesText : Properties.Resources.NoText;
            magneticLabel.Text = (templateProperties.MagstripeEnabled) ? Properties.Resources.YesText : Properties.Resources.NoText;

            // Names are joined with the separator plus a space: devices A and B give "A" +
            // separator + " " + "B", and an empty list shows NoneText.
            if (templateProperties.TechDeviceInfoList.Count > 0)
            {
                // Clearing the label first lets the length check below tell the first name from
                // later ones.
                technologiesLabel.Text = "";
                foreach (TechnologyDeviceInfo deviceInfo in templateProperties.TechDeviceInfoList)
                {
                    if (technologiesLabel.Text.Length > 0)
                    {
                        technologiesLabel.Text += string.Format("{0} ", Properties.Resources.CommaSeparator);
                    }//if

                    technologiesLabel.Text += deviceInfo.LocalizedName;
                }
            }
            else
            {
                technologiesLabel.Text = Properties.Resources.NoneText;
            }
        }

        private void opButton_CheckStateChanged(object sender, EventArgs e)
        {
            // Only visibility changes here; the summary labels are refreshed by the views'
            // CheckedStateChanged handlers, not by this handler.
            m_currentTemplateControl = ((sender as ICheckButton).Tag as INewTemplateControl);
            foreach (INewTemplateControl itc in m_newTemplateControlList)
            {
                itc.Visible = (itc == m_currentTemplateControl);
            }
        }

        #region Enter key handling
        private void createNewTemplateControl1_ItemDoubleClicked(object sender, EventArgs e)
        {
            // PerformClick goes through okButton, whose DialogResult is OK, so a double-click
            // works like pressing OK.
            AcceptButton.PerformClick();
        }

        private void recentTemplatesControl_ItemDoubleClicked(object sender, EventArgs e)
        {
            AcceptButton.PerformClick();
        }

        private void loadTemplateGalleryControl_ItemDoubleClicked(object sender, EventArgs e)
        {
            AcceptButton.PerformClick();
        }
        #endregion

        #region Card property label handling
        private void createNewTemplateControl1_CheckedStateChanged(object sender, EventArgs e)
        {
            // Reads through TemplateProperties rather than the sender, so the create-view fallback
            // applies to the labels as well.
            SetCardPropertyLabels(this.TemplateProperties);
        }

        private void recentTemplatesControl_CheckedStateChanged(object sender, EventArgs e)
        {
            SetCardPropertyLabels(this.TemplateProperties);
        }

        private void loadTemplateGalleryControl_CheckedStateChanged(object sender, EventArgs e)
        {
            SetCardPropertyLabels(this.TemplateProperties);
        }
        #endregion

        /// <summary>
        /// Static, so every instance shares this map from technology flags to names; it starts
        /// empty with room for five entries.
        /// </summary>
        static Dictionary<TechnologyFlags, string> m_techTypeNameCrossRef = new Dictionary<TechnologyFlags, string>(5);
    }//class
}//ns
