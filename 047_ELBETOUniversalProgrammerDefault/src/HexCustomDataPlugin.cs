/*
 * Plugs hex entry into the programmer. The dialog path runs HexCustomDataEntryForm sized to
 * NumBytes, and the grid path parses typed hex with HexStringToByteArrayLSB. Display goes through
 * CustomHexDataFormatter, whose Format uses the same LSB layout, so values round-trip except that
 * trailing zero bytes are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;
using DefaultCustomDataPlugins.Properties;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class HexCustomDataPlugin : ICustomDataPlugin
    {
        /// <summary>
        /// Above this many bytes, EditMask no longer gives an exact digit count.
        /// </summary>
        private const int MAX_EDIT_MASK_BYTES = 8 * 1024; // Create at most an 8KB byte mask

        #region ICustomDataPlugin Members

        public UInt32 NumBytes
        {
            get;
            set;
        }

        public UInt32 BlockSizeInBytes
        {
            get;
            set;
        }

        public UInt32 PluginID
        {
            get;
            set;
        }

        public string PluginName
        {
            get
            {
                return Resources.CustomHexDataPluginName;
            }
        }

        public string PluginDescription
        {
            get
            {
                return Resources.CustomHexDataPluginDescription;
            }
        }

        public string EditMask
        {
            get
            {
                // The doubled braces are literal braces in string.Format, so NumBytes 4 yields
                // "[0-9A-Fa-f]{0,8}". NumBytes 0, or 8192 and up, falls back to any number of hex
                // digits.
                return (NumBytes > 0 && NumBytes < MAX_EDIT_MASK_BYTES) ? string.Format("[0-9A-Fa-f]{{0,{0}}}", NumBytes * 2) : "[0-9A-Fa-f]*";
            }
        }

        public bool SupportsGridCellEdit
        {
            get { return true; }
        }

        public bool SupportsDialogForCustomDataEntry
        {
            get { return true; }
        }

        public bool ShowDialogForCustomDataEntry(IWin32Window parentForm, byte[] oldData, out byte[] newData)
        {
            using (HexCustomDataEntryForm form = new HexCustomDataEntryForm(this.NumBytes, this.BlockSizeInBytes))
            {
                // Without old data the memo starts empty; with it, the bytes show as hex minus
                // trailing zero bytes.
                if (oldData != null)
                {
                    form.CustomValue = oldData;
                }

                if (form.ShowDialog(parentForm) == DialogResult.OK)
                {
                    newData = form.CustomValue;
                    return true;
                }

                // Cancel yields an empty array and false.
                newData = new byte[0];
                return false;
            }
        }

        /// <summary>
        /// Strings returned from the ICustomDataFormatter shouldn't have any commas in them.
        /// Commas are used as delimiters in CSV files.
        /// </summary>
        /// <returns>ICustomDataFormatter instance to format the bytes for output display.</returns>
        public ICustomDataFormatter GetCustomFormatter()
        {
            return new CustomHexDataFormatter(this.NumBytes, this.BlockSizeInBytes);
        }

        public byte[] GetBytesFromDisplayValue(string displayValue)
        {
            // Odd-length input gets a '0' appended, so "ABC" gives {0xAB, 0xC0}. Null or non-hex
            // input throws from the parser.
            List<byte> bytes = new List<byte>(CustomHexDataFormatter.HexStringToByteArrayLSB(displayValue));
            // We don't want to pad with zeros here, as we are not modeling a hexadecimal block.

            return bytes.ToArray();
        }

        #endregion

        public override string ToString()
        {
            return this.PluginName;
        }
    }
}
