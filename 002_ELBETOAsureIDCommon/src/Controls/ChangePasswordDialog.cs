/*
 * Collects an old password, a new password and a confirmation of it, and checks the new pair only
 * while the form closes with an OK result. The FormClosing handler cancels the close and shows a
 * message in the red status label when the new password is too short or does not match its
 * confirmation. After a failure, a key press in any of the three editors clears that message. The
 * properties hand out the editor texts and push length, mask and masking-character settings into
 * the editors.
 */
using System;
using System.Windows.Forms;

using ELBETO.AsureID.Common.Properties;

namespace ELBETO.AsureID.Common.Controls
{
    public class ChangePasswordDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// This masking character is put back when ShowOldPasswordClearText is set to false.
        /// </summary>
        private const char PASSWORD_CHAR = '*';

        /// <summary>
        /// This defaults to 0, so until it is set, any length passes, including an empty new
        /// password.
        /// </summary>
        private int _minPasswordLength;
        /// <summary>
        /// This flag is set by the first failed check and is not reset in this class. While it is
        /// set, every key press in an editor clears the status label.
        /// </summary>
        private bool _errorOccurred;
        /// <summary>
        /// This default matches the 256 given to each editor in InitializeComponent.
        /// </summary>
        private int _maxPasswordLength = 256;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit oldPasswdTextEdit;
        private DevExpress.XtraEditors.TextEdit newPasswdTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.TextEdit confirmNewPasswdTextEdit;
        private DevExpress.XtraEditors.LabelControl statusLabelControl;

        public ChangePasswordDialog()
        {
            InitializeComponent();
        }

        public int MaxPasswordLength
        {
            get
            {
                return _maxPasswordLength;
            }
            set
            {
                // The setter also limits the old-password editor. The closing check does not test
                // this maximum.
                _maxPasswordLength = value;
                oldPasswdTextEdit.Properties.MaxLength = value;
                newPasswdTextEdit.Properties.MaxLength = value;
                confirmNewPasswdTextEdit.Properties.MaxLength = value;
            }
		}
	 
		public int MinPasswordLength
		{
			get
			{
				return _minPasswordLength;
			}
			set
			{
				// This value is only stored here; the closing check reads it.
				_minPasswordLength = value;
			}
		}

        public string StatusText
        {
            get { return statusLabelControl.Text; }
            set { statusLabelControl.Text = value; }
        }

        public string OldPassword
        {
            get { return oldPasswdTextEdit.Text; }
            internal set { oldPasswdTextEdit.Text = value; }
        }

        public string NewPassword
        {
            get { return newPasswdTextEdit.Text; }
        }

        public string ConfirmNewPassword
        {
            get { return confirmNewPasswdTextEdit.Text; }
        }

        public DevExpress.XtraEditors.Mask.MaskType PasswordEditorMaskType
        {
            get { return oldPasswdTextEdit.Properties.Mask.MaskType; }
            set
            {
                // The chained assignment gives all three editors the same mask type. The getter
                // reads the old-password editor only.
                oldPasswdTextEdit.Properties.Mask.MaskType = newPasswdTextEdit.Properties.Mask.MaskType =
                    confirmNewPasswdTextEdit.Properties.Mask.MaskType = value;
            }
        }

        public string PasswordEditorMask
        {
            get { return oldPasswdTextEdit.Properties.Mask.EditMask; }
            set
            {
                oldPasswdTextEdit.Properties.Mask.EditMask = newPasswdTextEdit.Properties.Mask.EditMask =
                    confirmNewPasswdTextEdit.Properties.Mask.EditMask = value;
            }
        }

        public bool EnableOldPassword
        {
            get { return oldPasswdTextEdit.Enabled; }
            set { oldPasswdTextEdit.Enabled = value; }
        }

        public bool ShowOldPasswordClearText
        {
            // A PasswordChar of Char.MinValue turns masking off, so true means the old password is
            // shown as plain text.
            get { return oldPasswdTextEdit.Properties.PasswordChar == Char.MinValue; }
            set { oldPasswdTextEdit.Properties.PasswordChar = value ? Char.MinValue : PASSWORD_CHAR; }
        }

        #region EVENT HANDLERS
        private void ChangePasswordDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only an OK result is checked, and okButton carries that result. Cancel or any other
			// close skips both checks.
			if ((sender as Form).DialogResult == DialogResult.OK)
			{
				// The length test runs first. For example, with a minimum of 8, "abc" against
				// "abd" shows only the length message.
				if (newPasswdTextEdit.Text.Length < MinPasswordLength)
				{
					_errorOccurred = true;
					statusLabelControl.Text = String.Format(Resources.ChangePasswdNewPasswordDoesNotMeetMinimumLength, MinPasswordLength);
					// Cancelling the close keeps the dialog open with all entries in place.
					e.Cancel = true;
				}
				else
				{
					if (!newPasswdTextEdit.Text.Equals(confirmNewPasswdTextEdit.Text))
					{
						_errorOccurred = true;
						statusLabelControl.Text = Resources.ChangePasswdNewPasswdMismatch;
						e.Cancel = true;
					}
				}
			}
        }

        private void ClearStatusLabelKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Any key clears the label once a check has failed, including keys that do not change
            // the text.
            if (_errorOccurred)
                statusLabelControl.Text = "";
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordDialog));
            this.oldPasswdTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.newPasswdTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.confirmNewPasswdTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.statusLabelControl = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.oldPasswdTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswdTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmNewPasswdTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // oldPasswdTextEdit
            // 
            resources.ApplyResources(this.oldPasswdTextEdit, "oldPasswdTextEdit");
            this.oldPasswdTextEdit.BackgroundImage = null;
            this.oldPasswdTextEdit.EditValue = null;
            this.oldPasswdTextEdit.Name = "oldPasswdTextEdit";
            this.oldPasswdTextEdit.Properties.AccessibleDescription = null;
            this.oldPasswdTextEdit.Properties.AccessibleName = null;
            this.oldPasswdTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.AutoHeight")));
            this.oldPasswdTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.AutoComplete")));
            this.oldPasswdTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.BeepOnError")));
            this.oldPasswdTextEdit.Properties.Mask.EditMask = resources.GetString("oldPasswdTextEdit.Properties.Mask.EditMask");
            this.oldPasswdTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.oldPasswdTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.MaskType")));
            this.oldPasswdTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.PlaceHolder")));
            this.oldPasswdTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.SaveLiteral")));
            this.oldPasswdTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.oldPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("oldPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.oldPasswdTextEdit.Properties.MaxLength = 256;
            this.oldPasswdTextEdit.Properties.NullValuePrompt = resources.GetString("oldPasswdTextEdit.Properties.NullValuePrompt");
            this.oldPasswdTextEdit.Properties.PasswordChar = '*';
            this.oldPasswdTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClearStatusLabelKeyDownEvent);
            // 
            // newPasswdTextEdit
            // 
            resources.ApplyResources(this.newPasswdTextEdit, "newPasswdTextEdit");
            this.newPasswdTextEdit.BackgroundImage = null;
            this.newPasswdTextEdit.EditValue = null;
            this.newPasswdTextEdit.Name = "newPasswdTextEdit";
            this.newPasswdTextEdit.Properties.AccessibleDescription = null;
            this.newPasswdTextEdit.Properties.AccessibleName = null;
            this.newPasswdTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.AutoHeight")));
            this.newPasswdTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("newPasswdTextEdit.Properties.Mask.AutoComplete")));
            this.newPasswdTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.Mask.BeepOnError")));
            this.newPasswdTextEdit.Properties.Mask.EditMask = resources.GetString("newPasswdTextEdit.Properties.Mask.EditMask");
            this.newPasswdTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.newPasswdTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("newPasswdTextEdit.Properties.Mask.MaskType")));
            this.newPasswdTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("newPasswdTextEdit.Properties.Mask.PlaceHolder")));
            this.newPasswdTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.Mask.SaveLiteral")));
            this.newPasswdTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.newPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("newPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.newPasswdTextEdit.Properties.MaxLength = 256;
            this.newPasswdTextEdit.Properties.NullValuePrompt = resources.GetString("newPasswdTextEdit.Properties.NullValuePrompt");
            this.newPasswdTextEdit.Properties.PasswordChar = '*';
            this.newPasswdTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClearStatusLabelKeyDownEvent);
            // 
            // labelControl1
            // 
            this.labelControl1.AccessibleDescription = null;
            this.labelControl1.AccessibleName = null;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.AutoEllipsis = true;
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl2
            // 
            this.labelControl2.AccessibleDescription = null;
            this.labelControl2.AccessibleName = null;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.AutoEllipsis = true;
            this.labelControl2.Name = "labelControl2";
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // labelControl3
            // 
            this.labelControl3.AccessibleDescription = null;
            this.labelControl3.AccessibleName = null;
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.AutoEllipsis = true;
            this.labelControl3.Name = "labelControl3";
            // 
            // confirmNewPasswdTextEdit
            // 
            resources.ApplyResources(this.confirmNewPasswdTextEdit, "confirmNewPasswdTextEdit");
            this.confirmNewPasswdTextEdit.BackgroundImage = null;
            this.confirmNewPasswdTextEdit.EditValue = null;
            this.confirmNewPasswdTextEdit.Name = "confirmNewPasswdTextEdit";
            this.confirmNewPasswdTextEdit.Properties.AccessibleDescription = null;
            this.confirmNewPasswdTextEdit.Properties.AccessibleName = null;
            this.confirmNewPasswdTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.AutoHeight")));
            this.confirmNewPasswdTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.AutoComplete")));
            this.confirmNewPasswdTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.BeepOnError")));
            this.confirmNewPasswdTextEdit.Properties.Mask.EditMask = resources.GetString("confirmNewPasswdTextEdit.Properties.Mask.EditMask");
            this.confirmNewPasswdTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.confirmNewPasswdTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.MaskType")));
            this.confirmNewPasswdTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.PlaceHolder")));
            this.confirmNewPasswdTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.SaveLiteral")));
            this.confirmNewPasswdTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.confirmNewPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("confirmNewPasswdTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.confirmNewPasswdTextEdit.Properties.MaxLength = 256;
            this.confirmNewPasswdTextEdit.Properties.NullValuePrompt = resources.GetString("confirmNewPasswdTextEdit.Properties.NullValuePrompt");
            this.confirmNewPasswdTextEdit.Properties.PasswordChar = '*';
            this.confirmNewPasswdTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ClearStatusLabelKeyDownEvent);
            // 
            // statusLabelControl
            // 
            this.statusLabelControl.AccessibleDescription = null;
            this.statusLabelControl.AccessibleName = null;
            resources.ApplyResources(this.statusLabelControl, "statusLabelControl");
            this.statusLabelControl.Appearance.ForeColor = System.Drawing.Color.Red;
            this.statusLabelControl.Appearance.Options.UseForeColor = true;
            this.statusLabelControl.Appearance.Options.UseTextOptions = true;
            this.statusLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.statusLabelControl.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.statusLabelControl.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.statusLabelControl.AutoEllipsis = true;
            this.statusLabelControl.Name = "statusLabelControl";
            // 
            // ChangePasswordDialog
            // 
            this.AcceptButton = this.okButton;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.statusLabelControl);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.confirmNewPasswdTextEdit);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.newPasswdTextEdit);
            this.Controls.Add(this.oldPasswdTextEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChangePasswordDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.oldPasswdTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newPasswdTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmNewPasswdTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
