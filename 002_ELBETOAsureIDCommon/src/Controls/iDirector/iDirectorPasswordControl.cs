/*
 * Lets the user set the authentication key and the change key of a security object on a device.
 * InitPasswordControl stores the driver and technology and enables each action's hyperlink and
 * button according to the driver's access levels. Both actions pick an access type and open a key
 * dialog prefilled from the password the technology already stores. When the entered key is marked
 * active and access is not yet ready, they authenticate with it, then hand the key to the
 * technology to store.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.iDirector;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    public partial class iDirectorPasswordControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields
        /// <summary>
        /// Both fields stay null until InitPasswordControl runs; the properties and dialogs
        /// dereference them without checks.
        /// </summary>
        private IDirSecurity _dirDriver;
        private ITemplateIDirectorTechnology _techObj;
        #endregion Fields

        #region Constructors
        public iDirectorPasswordControl()
        {
            InitializeComponent();
        }
        #endregion Constructors

        #region Properties

        public ITemplateIDirectorTechnology TechObj
        {
            get { return this._techObj; }
        }

        public IDirSecurity DirDriver
        {
            get { return this._dirDriver; }
        }

        /// <summary>
        /// True when either the ACCESS or the AUTHENTICATE access type requires authentication;
        /// SetPassword makes the same two tests in that order.
        /// </summary>
        public bool CanSetAuthPassword
        {
            get 
            { 
                return this.DirDriver.GetAccessLevel(AccessType.ACCESS) == AccessLevel.ACCESSLEVEL_AUTHENTICATE || 
                    this.DirDriver.GetAccessLevel(AccessType.AUTHENTICATE) == AccessLevel.ACCESSLEVEL_AUTHENTICATE; 
            }
        }

        /// <summary>
        /// Defers to TemplateIDirectorTechnology.CanChangePassword for both access types and is
        /// true if either allows it.
        /// </summary>
        public bool CanSetChangePassword
        {
            get
            {
                return TemplateIDirectorTechnology.CanChangePassword(this.DirDriver, AccessType.ACCESS) ||
                    TemplateIDirectorTechnology.CanChangePassword(this.DirDriver, AccessType.AUTHENTICATE);
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Must be called before any link or button is used; it also refreshes their enabled
        /// states.
        /// </summary>
        public void InitPasswordControl(IDirSecurity dirObj, ITemplateIDirectorTechnology techObj)
        {
            this._dirDriver = dirObj;
            this._techObj = techObj;
            this.InitChangeAndSetPasswordHyperlinks();
        }

        private void InitChangeAndSetPasswordHyperlinks()
        {
            // With a null driver the enabled states from the designer are kept.
            if (this._dirDriver != null)
            {
                this.changePasswordHyperLink.Enabled = this.embedChangePasswordButton.Enabled = this.CanSetChangePassword;
                this.setPasswordHyperLink.Enabled = this.embedAuthPasswordButton.Enabled = this.CanSetAuthPassword;
            }
        }

        private void SetPassword()
        {
            // ACCESS takes precedence; when neither type requires authentication the call does
            // nothing.
            if (this.DirDriver.GetAccessLevel(AccessType.ACCESS) == AccessLevel.ACCESSLEVEL_AUTHENTICATE)
            {
                this.ShowSetPasswordDialog(AccessType.ACCESS, Properties.Resources.iDirectorSetKeyDescription);
            }
            else if (DirDriver.GetAccessLevel(AccessType.AUTHENTICATE) == AccessLevel.ACCESSLEVEL_AUTHENTICATE)
            {
                this.ShowSetPasswordDialog(AccessType.AUTHENTICATE, Properties.Resources.iDirectorSetKeyDescription);
            }
        }

        private void ShowSetPasswordDialog(ELBETO.iDirector.AccessType accessType, string statusMessage)
        {
            using (iDirectorKeyManagementDialog keyDlg = new iDirectorKeyManagementDialog())
            {
                // An existing stored key, its conversion type and its active flag prefill the
                // dialog; with none stored the dialog keeps its defaults.
                PasswordInfo info = this.TechObj.GetPassword(PasswordType.FIRST_AUTHENTICATION, this.DirDriver);
                keyDlg.Text = Properties.Resources.iDirectorEnterAuthKey;
                keyDlg.StatusText = statusMessage;
                // Key length limits come from the driver for the chosen access type.
                keyDlg.MinKeyLength = this.DirDriver.GetMinPasswordLength(accessType);
                keyDlg.MaxKeyLength = this.DirDriver.GetMaxPasswordLength(accessType);
                if (info != null)
                {
                    keyDlg.Key = info.Password;
                    keyDlg.KeyConvertType = info.ByteConvertType;
                    keyDlg.KeyActivated = info.Active;
                }
                if (keyDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // We only want to authenticate to write the password if "Activated" is checked.
                        if (keyDlg.KeyActivated && !this.DirDriver.ReadyAccess(accessType))
                        {
                            this.DirDriver.Authenticate(null, keyDlg.Key, accessType);
                        }
                        // The key is handed to the technology whether or not authentication was
                        // needed or the key was activated.
                        this.TechObj.SetPassword(PasswordType.FIRST_AUTHENTICATION, this.DirDriver, keyDlg.Key, keyDlg.KeyConvertType, keyDlg.KeyActivated);
                    }
                    catch (DirExceptionWrongPassword)
                    {
                        // A wrong key reopens the dialog with an error status, prefilled again
                        // from the stored password; this repeats until the user cancels or the key
                        // is accepted.
                        this.ShowSetPasswordDialog(accessType, Properties.Resources.SamAuthError);
                    }
                    #region Catch Exception
                    catch (Exception ex)
                    {
                        // Other failures are only logged, and the user sees no message.
                        Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                    }
                    #endregion
                }
            }
        }

        private void ChangePassword()
        {
            // The ACCESS branch tests the change-password level while the AUTHENTICATE branch
            // tests the access level; when neither matches, no dialog opens.
            if (this.DirDriver.GetChangePasswordLevel(AccessType.ACCESS) == AccessLevel.ACCESSLEVEL_AUTHENTICATE)
            {
                this.ShowChangePasswordDialog(AccessType.ACCESS);
            }
            else if (DirDriver.GetAccessLevel(AccessType.AUTHENTICATE) == AccessLevel.ACCESSLEVEL_AUTHENTICATE)
            {
                this.ShowChangePasswordDialog(AccessType.AUTHENTICATE);
            }
        }

        /// <summary>
        /// A rejected key is reported and the change key is left as it was; other exceptions from
        /// Authenticate or SetPassword are not caught here and reach the click handler.
        /// </summary>
        private void ShowChangePasswordDialog(AccessType passwordAccessType)
        {
            using (iDirectorKeyManagementDialog keyDlg = new iDirectorKeyManagementDialog())
            {
                // Prefilled from the stored CHANGE password when one exists.
                PasswordInfo info = this.TechObj.GetPassword(PasswordType.CHANGE, this.DirDriver);
                keyDlg.Text = Properties.Resources.iDirectorEnterChangeKey;
                keyDlg.MinKeyLength = this.DirDriver.GetMinPasswordLength(passwordAccessType);
                keyDlg.MaxKeyLength = this.DirDriver.GetMaxPasswordLength(passwordAccessType);
                keyDlg.StatusText = Properties.Resources.iDirectorSetKeyDescription;
                if (info != null)
                {
                    keyDlg.Key = info.Password;
                    keyDlg.KeyConvertType = info.ByteConvertType;
                    keyDlg.KeyActivated = info.Active;
                }
                if (keyDlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Same rule as for the authentication key: authenticate with the entered
                        // key only when it is marked active and the driver is not already ready
                        // for this access type.
                        if (keyDlg.KeyActivated && !this.DirDriver.ReadyAccess(passwordAccessType))
                        {
                            this.DirDriver.Authenticate(null, keyDlg.Key, passwordAccessType);
                        }
                        this.TechObj.SetPassword(PasswordType.CHANGE, this.DirDriver, keyDlg.Key, keyDlg.KeyConvertType, keyDlg.KeyActivated);
                    }
                    catch (DirExceptionWrongPassword)
                    {
                        XtraMessageBox.Show(this, Properties.Resources.SamAuthError);
                    }
                }
            }
        }
        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Each action's hyperlink and button call the same method, so the result does not depend
        /// on which one the user uses.
        /// </summary>
        private void setPasswordHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            this.SetPassword();
        }

        private void changePasswordHyperLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            this.ChangePassword();
        }

        private void embedAuthPasswordButton_Click(object sender, EventArgs e)
        {
            this.SetPassword();
        }

        private void embedChangePasswordButton_Click(object sender, EventArgs e)
        {
            this.ChangePassword();
        }
        #endregion Event Handlers
    }
}
