/*
 * Places a properties control inside a fixed-border form: the IPropertiesControl constructor
 * copies the control's caption and its accept and cancel buttons onto the form, adds the control,
 * and sizes the client area to it. The cancelable constructor also keeps the control, so the
 * FormClosing handler wired in the designer can pass the closing event and its arguments on to it.
 */
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.CardDesign.Control;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class PropertiesDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Stays null unless the cancelable constructor was used, and the closing handler checks
        /// for that.
        /// </summary>
        private ICancelablePropertiesControl m_cancelablePropertyControl;
        #region Constructors
        public PropertiesDialog()
        {
            InitializeComponent();
        }
        /// <summary>  Add the specified control to the dialog.  </summary>
        public PropertiesDialog(IPropertiesControl propertyControl) : this()
        {
            this.Text = propertyControl.PropertyCaption;
            this.AcceptButton = propertyControl.AcceptButton;
            this.CancelButton = propertyControl.CancelButton;
            this.Controls.Add(propertyControl.PropertyControl);
            this.ClientSize = propertyControl.PropertyControl.Size;
        }

        /// <summary>
        /// Without the cast, overload resolution would pick this same constructor. With it, the
        /// layout setup runs first and the control is stored afterwards.
        /// </summary>
        public PropertiesDialog(ICancelablePropertiesControl cancelablePropertyControl) : this((IPropertiesControl)cancelablePropertyControl)
        {
            m_cancelablePropertyControl = cancelablePropertyControl;
        }
        #endregion

        private void PropertiesDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_cancelablePropertyControl != null)
                m_cancelablePropertyControl.PropertiesDialogClosing(sender, e);
        }
    }
}
