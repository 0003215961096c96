/*
 * Hosts an options button and an exit button in a popup container and exposes both buttons and the
 * container to callers. When the exit button's text changes, the exit button is resized to fit its
 * text and both buttons are moved so they stay right-aligned.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraToolbox;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.RibbonApp
{
    public partial class DefaultApplicationMenuBottomPanel : UserControl
    {
        /// <summary>
        /// Gap in pixels kept between the exit button and the container's right edge, and between
        /// the two buttons.
        /// </summary>
        private static int BUTTON_BUFFER = 5;

        public DefaultApplicationMenuBottomPanel()
        {
            InitializeComponent();
        }

        public SimpleButton OptionsButton
        {
            get { return optionsButton; }
        }

        public SimpleButton ExitButton
        {
            get { return exitButton; }
        }

        public PopupControlContainer TheControlContainer
        {
            get { return popupControlContainer1; }
        }

        /// <summary>
        /// Example: container width 300 and exit best width 80 put exit at 300-80-5=215; options at
        /// width 75 then lands at 215-75-5=135. Only the exit button is resized; the options button
        /// keeps its width.
        /// </summary>
        private void exitButton_TextChanged(object sender, EventArgs e)
        {
            this.exitButton.Width = this.exitButton.CalcBestSize().Width;
            this.exitButton.Left = this.popupControlContainer1.ClientSize.Width - this.exitButton.Width - BUTTON_BUFFER;
            this.optionsButton.Left = this.exitButton.Left - this.optionsButton.Width - BUTTON_BUFFER;
        }
    }
}
