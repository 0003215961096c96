/*
 * Hosts a LicenseManagerControl as the licensing page of the options dialog. It supplies only the
 * page name and the control itself, and does no work when selected or when the dialog closes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Properties;
using ELBETO.RibbonApp;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Options
{
	public class OptionsLicensingControl : XtraUserControl, IOptionsDialogControl
    {
        private IContainer components;
        private ELBETO.AsureID.Main.LicenseManagerControl licenseManagerControl1;

        public OptionsLicensingControl()
        {
            InitializeComponent();
        }

        #region IOptionsDialogControl Members

        /// <summary>
        /// The interface members are implemented explicitly, so they can be reached only through an
        /// IOptionsDialogControl reference and not through an OptionsLicensingControl variable.
        /// </summary>
        string IOptionsDialogControl.OptionName
        {
            get { return Resources.OptionsNameLicensing; }
        }

        Control IOptionsDialogControl.OptionControl
        {
            get { return this; }
        }

        void IOptionsDialogControl.OnOptionControlSelected(bool selected)
        {
        }

        /// <summary>
        /// Closing the dialog, even with OK, triggers no save from this page.
        /// </summary>
        void IOptionsDialogControl.OnOptionsDialogClosing(DialogResult dialogResult)
        {
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it is non-null; base.Dispose then releases the
            // child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsLicensingControl));
            this.licenseManagerControl1 = new ELBETO.AsureID.Main.LicenseManagerControl();
            this.SuspendLayout();
            // 
            // licenseManagerControl1
            // 
            resources.ApplyResources(this.licenseManagerControl1, "licenseManagerControl1");
            this.licenseManagerControl1.Name = "licenseManagerControl1";
            // 
            // OptionsLicensingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.licenseManagerControl1);
            this.Name = "OptionsLicensingControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
