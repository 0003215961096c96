/*
 * Dialog for typing a hex value of at most numBytes * 2 digits, converting between the memo text
 * and bytes with the LSB helpers of CustomHexDataFormatter. Key filtering lets through only hex
 * digit keys. A digit typed into a full box overwrites the char at the caret.
 */
using System;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public partial class HexCustomDataEntryForm : DevExpress.XtraEditors.XtraForm
    {
        public HexCustomDataEntryForm()
        {
            InitializeComponent();
        }

        public HexCustomDataEntryForm(uint numBytes, uint blockSizeInBytes)
            : this()
        {
            _numBytes = numBytes;
            _blockSizeInBytes = blockSizeInBytes;
            // Each byte takes two hex digits, so numBytes 4 allows 8 chars; the uint product is
            // capped at int.MaxValue before the cast.
            this.memoEdit1.Properties.MaxLength = (int)(numBytes * 2 < int.MaxValue ? numBytes * 2 : int.MaxValue);
        }

        public byte[] CustomValue
        {
            get
            {
                // Empty text gives an empty array, and the parser pads odd-length text with a
                // trailing '0'.
                return this.memoEdit1.Text.Length > 0 ? CustomHexDataFormatter.HexStringToByteArrayLSB(this.memoEdit1.Text) : new byte[0];
            }

            set
            {
                this.memoEdit1.Text = value != null ? CustomHexDataFormatter.ByteArrayToHexStringLSB(value) : string.Empty;
            }
        }

        private void OverwriteCharIfMaxLengthExceeded()
        {
            // When the box is full, selecting one char lets the typed key replace it instead of
            // being blocked by MaxLength.
            if (this.memoEdit1.Text.Length == _numBytes * 2 && this.memoEdit1.SelectionLength == 0)
            {
                this.memoEdit1.SelectionLength = 1;
            }
        }

        private void textEdit1_Leave(object sender, EventArgs e)
        {
            if (this.memoEdit1.Text.Length % 2 != 0)
            {
                this.memoEdit1.Text.Insert(0, "0");
            }
        }

        private void memoEdit1_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys with codes below '0', such as Backspace, Delete and the arrows, pass
            // unfiltered. Letter key codes do not depend on Shift, so lowercase a to f pass too.
            if (e.KeyValue >= (int)'0')
            {
                if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9 ||
                    e.KeyValue >= (int)'0' && e.KeyValue <= (int)'9' ||
                    e.KeyValue >= (int)'A' && e.KeyValue <= (int)'F')
                {
                    this.OverwriteCharIfMaxLengthExceeded();
                }
                else
                {
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }
        }
    }
}
