/*
 * Shows a modal dialog where a key is typed, the way its text is to be read is chosen (hex, ASCII,
 * byte array or decimal), and the key is marked active or inactive. Callers set the public
 * properties before showing it and read Key, KeyConvertType and KeyActivated after it closes with
 * OK. The two check edits are kept opposite by their handlers, and the active state enables or
 * disables the panel holding the key inputs. On an OK close, FormClosing checks the entry and
 * keeps the dialog open with a status message if it fails. Changing the convert type resets the
 * mask and length limit of both text boxes together.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    public partial class iDirectorKeyManagementDialog : XtraForm
    {
        #region Properties

        public bool KeyActivated
        {
            get
            {
                return activateCheckEdit.Checked;
            }
            set
            {
                activateCheckEdit.Checked = value;

                // The setter enables the key-entry panel directly, besides whatever the
                // CheckedChanged handler does.
                this.panelControl1.Enabled = value;
            }
        }

        public string Key
        {
            get
            {
                return this.newKeyTextEdit.Text;
            }

            set
            {
                // Both boxes get the same value, so a preset key passes the confirmation
                // comparison in FormClosing; the getter reads only the first box.
                this.confirmNewKeyTextEdit.Text = this.newKeyTextEdit.Text = value;
            }
        }

        public ByteConvertType KeyConvertType
        {
            get
            {
                // Indexes 0 to 3 map to hex, ASCII, byte array and decimal; any other index,
                // including -1 when nothing is selected, yields HexString.
                switch (this.convertTypeRadioGroup.SelectedIndex)
                {
                    case 0:
                    default:
                        return ByteConvertType.HexString;

                    case 1:
                        return ByteConvertType.AsciiString;

                    case 2:
                        return ByteConvertType.ByteArray;
                    case 3:
                        return ByteConvertType.DecString;
                }
            }

            set
            {
                // Values other than the four listed leave the selection unchanged; a changed index
                // raises SelectedIndexChanged, which reapplies masks and limits.
                switch (value)
                {
                    default:
                        break;

                    case ByteConvertType.HexString:
                        this.convertTypeRadioGroup.SelectedIndex = 0;
                        break;

                    case ByteConvertType.AsciiString:
                        this.convertTypeRadioGroup.SelectedIndex = 1;
                        break;

                    case ByteConvertType.ByteArray:
                        this.convertTypeRadioGroup.SelectedIndex = 2;
                        break;
                    case ByteConvertType.DecString:
                        this.convertTypeRadioGroup.SelectedIndex = 3;
                        break;
                }
            }
        }

        public bool ShowConfirmKeyTextBox
        {
            get
            {
                return this.confirmNewKeylabel.Visible && this.confirmNewKeyTextEdit.Visible;
            }

            set
            {
                this.confirmNewKeylabel.Visible = this.confirmNewKeyTextEdit.Visible = value;
            }
        }

        public bool ShowActiveInactiveRadioButtons
        {
            get
            {
                return this.activateCheckEdit.Visible && this.deactivateKeyCheckEdit.Visible;
            }

            set
            {
                this.activateKeyPanel.Visible = this.deactivateKeyPanel.Visible = value;

                // Hiding the choice forces the key active so its inputs stay enabled and
                // validated, and shrinks the form by the two hidden panels' heights.
                if (!value)
                {
                    KeyActivated = true;
                    this.Height -= (activateKeyPanel.Height + deactivateKeyPanel.Height);
                }
            }
        }

        public string StatusText
        {
            get
            {
                return this.statusLabel.Text;
            }

            set
            {
                this.statusLabel.Text = value;
            }
        }

        private const char PASSWORD_CHAR = '*';

        private int _maxPasswordLength = 256;

        public int MaxKeyLength
        {
            get
            {
                return _maxPasswordLength;
            }

            set
            {
                // Later convert-type changes derive their limit from this value, so it should be
                // set before KeyConvertType.
                _maxPasswordLength = value;

                this.newKeyTextEdit.Properties.MaxLength = value;
                this.confirmNewKeyTextEdit.Properties.MaxLength = value;
            }
        }

        private int _minPasswordLength;

        public int MinKeyLength
        {
            get
            {
                return _minPasswordLength;
            }

            set
            {
                // Checked only on an OK close against the first box's length; the default of zero
                // imposes no minimum.
                _minPasswordLength = value;
            }
        }

        #endregion

        #region Constructor

        public iDirectorKeyManagementDialog()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void activateCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.panelControl1.Enabled = activateCheckEdit.Checked;

            // Each handler sets the other box to the opposite value; the reverse assignment writes
            // the value already held, so the pair settles.
            this.deactivateKeyCheckEdit.Checked = !activateCheckEdit.Checked;

            if (activateCheckEdit.Checked)
            {
                this.activateCheckEdit.Focus();
            }
        }

        private void deactivateKeyCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            this.activateCheckEdit.Checked = !deactivateKeyCheckEdit.Checked;

            if (deactivateKeyCheckEdit.Checked)
            {
                this.deactivateKeyCheckEdit.Focus();
            }
        }

        private void iDirectorKeyManagementDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Validation runs only for an OK close with the key active; a Cancel close or an
            // inactive key skips both checks.
            if ((sender as Form).DialogResult == DialogResult.OK && KeyActivated)
            {
                // The mismatch check is skipped when the confirmation box is hidden, since its
                // text would not be seen.
                if (ShowConfirmKeyTextBox && this.newKeyTextEdit.Text != this.confirmNewKeyTextEdit.Text)
                {
                    statusLabel.Text = Common.Properties.Resources.ChangePasswdNewPasswdMismatch;

                    e.Cancel = true;
                    return;
                }

                // For example, with MinKeyLength 8 a five-character key cancels the close and
                // shows the minimum in the status label.
                if (this.newKeyTextEdit.Text.Length < MinKeyLength)
                {
                    statusLabel.Text = string.Format(Common.Properties.Resources.ChangePasswdNewPasswordDoesNotMeetMinimumLength, MinKeyLength);

                    e.Cancel = true;
                }
            }
        }

        private void convertTypeRadioGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.Mask.MaskType maskType = DevExpress.XtraEditors.Mask.MaskType.None;
            string editMask = string.Empty;

            int maxLength = _maxPasswordLength;
            int selectedIndex = convertTypeRadioGroup.SelectedIndex;
            switch (selectedIndex)
            {
                // Byte-array entry accepts hex digits only and doubles the limit because each byte
                // takes two characters, so 256 becomes 512; indexes 0 and 1 keep no mask and the
                // plain limit.
                case 2:
                    maskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                    editMask = "[0-9A-Fa-f]+";
                    maxLength = _maxPasswordLength * 2;
                    break;

                case 3:
                    maskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
                    editMask = "[0-9]+";
                    // Decimal entry is capped at 32 digits regardless of MaxKeyLength.
                    maxLength = 32;
                    break;
            }

            this.confirmNewKeyTextEdit.Properties.Mask.MaskType = this.newKeyTextEdit.Properties.Mask.MaskType = maskType;
            this.confirmNewKeyTextEdit.Properties.Mask.EditMask = this.newKeyTextEdit.Properties.Mask.EditMask = editMask;

            this.confirmNewKeyTextEdit.Properties.MaxLength = this.newKeyTextEdit.Properties.MaxLength = maxLength;
        }

        private void confirmNewKeyTextEdit_Enter(object sender, EventArgs e)
        {
            // '\0' shows typed text plainly; entering the box also clears it, so the confirmation
            // must be retyped.
            this.confirmNewKeyTextEdit.Properties.PasswordChar = this.showTypedPasswordCheckEdit.Checked ? '\0' : PASSWORD_CHAR;

            this.confirmNewKeyTextEdit.Text = string.Empty;
        }

        private void newKeyTextEdit_Enter(object sender, EventArgs e)
        {
            this.confirmNewKeyTextEdit.Properties.PasswordChar = this.newKeyTextEdit.Properties.PasswordChar = this.showTypedPasswordCheckEdit.Checked ? '\0' : PASSWORD_CHAR;
            // Entering the first box clears both boxes, so a preset Key is lost once the user
            // focuses it.
            this.confirmNewKeyTextEdit.Text = this.newKeyTextEdit.Text = string.Empty;
        }

        private void showTypedPasswordCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking masks both boxes at once; checking reveals text only when a box is next
            // entered, since '\0' is applied only in the Enter handlers.
            if (!this.showTypedPasswordCheckEdit.Checked)
            {
                this.confirmNewKeyTextEdit.Properties.PasswordChar = this.newKeyTextEdit.Properties.PasswordChar = PASSWORD_CHAR;
            }
        }

        #endregion
    }
}
