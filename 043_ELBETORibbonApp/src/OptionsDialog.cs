/*
 * A fixed options dialog that holds registered option pages in one area and shows one page at a
 * time, chosen from a column of grouped toggle buttons. Add pairs each page with a button whose
 * Tag points back to it. The first page becomes active with its button pressed, later pages start
 * hidden, and the form grows to fit the largest page. Selecting a page, by button or by name,
 * notifies the old page with false and the new page with true and swaps their visibility. On
 * closing, every page is told the dialog result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.RibbonApp
{
    public partial class OptionsDialog : DevExpress.XtraEditors.XtraForm
    {
        #region Private members
        /// <summary>
        /// Null until the first page is added.
        /// </summary>
        private IOptionsDialogControl m_activeOptionControl;
        List<IOptionsDialogControl> m_optionsControls = new List<IOptionsDialogControl>();

        #endregion
        #region Properties
        public IOptionsDialogControl ActiveOptionControl
        {
            get { return m_activeOptionControl; }
        }
        #endregion
        #region constructors
        public OptionsDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Interface
        /// <summary>
        /// A null page is ignored. A page is not checked for duplicates, so adding the same one
        /// twice gives it two buttons.
        /// </summary>
        public void Add(IOptionsDialogControl optionControl)
        {
            if(optionControl != null)
            {
                m_optionsControls.Add(optionControl);
                TwoStateButton b = new TwoStateButton();
                b.AllowAllUnpressed = false;
                b.GroupIndex = 1;
                b.Text = optionControl.OptionName;
                b.Width = this.optionButtonControlList.ClientSize.Width;
                b.Tag = optionControl;
                b.CheckStateChanged += new EventHandler(optionButton_CheckStateChanged);

                optionControl.OptionControl.Dock = DockStyle.Top;

                // The first page is made active directly, without calling OnOptionControlSelected.
                if(m_optionsControls.Count == 1)
                {
                    m_activeOptionControl = optionControl; 
                    b.Pressed = true;
                }
                else
                {
                    optionControl.OptionControl.Visible = false;
                }
       
                this.optionButtonControlList.Controls.Add(b);
                this.optionControlArea.Controls.Add(optionControl.OptionControl);

                // Example: a 400-wide page in a 300-wide area widens the form by 100. The form
                // only grows, never shrinks.
                if (optionControl.OptionControl.Width > optionControlArea.Width)
                    this.Width += optionControl.OptionControl.Width - optionControlArea.Width;

                if (optionControl.OptionControl.Height > optionControlArea.Height)
                    this.Height += optionControl.OptionControl.Height - optionControlArea.Height;

            }
        }

        /// <summary>
        /// Compares names exactly and selects the first matching page; returns false and changes
        /// nothing when no name matches.
        /// </summary>
        public bool SelectOptionDialogByName(string OptionName)
        {
            foreach (IOptionsDialogControl c in m_optionsControls)
            {
                if (c.OptionName == OptionName)
                {
                    SelectActiveControl(c);
                    // Sets every button's pressed state from its Tag, so only the selected page's
                    // button stays pressed. Each child of the list is expected to be a
                    // TwoStateButton.
                    foreach (TwoStateButton b in optionButtonControlList.Controls)
                    {
                        b.Pressed = ((IOptionsDialogControl)b.Tag == c);
                    }
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region Private Helper methods
        private void SetOptionButtonStates(TwoStateButton activeButton)
        {
            foreach (TwoStateButton b in this.optionButtonControlList.Controls)
            {
                if(b != activeButton)
                {
                    b.Pressed = false;
                }
            }
        }

        /// <summary>
        /// The old page is notified and hidden before the new one is shown. With a null argument,
        /// the old page is still hidden but stays recorded as active.
        /// </summary>
        private void SelectActiveControl(IOptionsDialogControl activeOptionControl)
        {
            if(this.m_activeOptionControl != null)
            {
                this.m_activeOptionControl.OnOptionControlSelected(false);
                this.m_activeOptionControl.OptionControl.Visible = false;
            }

            if (activeOptionControl != null)
            {
                activeOptionControl.OnOptionControlSelected(true); 
                activeOptionControl.OptionControl.Visible = true;
                m_activeOptionControl = activeOptionControl;
            }
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Assumes the sender is one of the buttons created in Add, with its page stored in Tag.
        /// </summary>
        private void optionButton_CheckStateChanged(object sender, EventArgs e)
        {
            TwoStateButton activeButton = sender as TwoStateButton;
            SetOptionButtonStates(activeButton);
            SelectActiveControl(activeButton.Tag as IOptionsDialogControl);
        }

        /// <summary>
        /// Each page's exception is written to the console and swallowed so the remaining pages are
        /// still notified.
        /// </summary>
        private void OptionsDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        { 
            foreach (IOptionsDialogControl c in m_optionsControls)
            {
                try
                {
                    c.OnOptionsDialogClosing(this.DialogResult);
                }
                catch (Exception exp)
                {
                    Console.WriteLine(exp.Message);
                }
            }
        }

        private void OptionsDialog_Load(object sender, EventArgs e)
        { }
        #endregion
    }
}
