/*
 * Handles UTF-16 little-endian text data. The dialog path uses TextCustomDataEntryForm in Unicode
 * mode, and the grid path encodes typed text with Encoding.Unicode. CustomUnicodeDataFormatter
 * decodes stored bytes and drops trailing NULs. As with the ASCII plugin, NumBytes does not limit
 * the entered length.
 */
using System;
using System.Text;
using ELBETO.UniversalProgrammer.Base;
using DefaultCustomDataPlugins.Properties;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class UnicodeTextCustomDataPlugin : ICustomDataPlugin
    {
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
                return Resources.CustomUnicodeTextDataPluginName;
            }
        }

        public string PluginDescription
        {
            get
            {
                return Resources.CustomUnicodeTextDataPluginDescription;
            }
        }

        public string EditMask
        {
            get
            {
                return "";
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
            using (TextCustomDataEntryForm form = new TextCustomDataEntryForm(TextOutputMode.Unicode))
            {
                // oldData may be null here; the form's setter then leaves the memo empty.
                form.CustomValue = oldData;
                if (form.ShowDialog(parentForm) == DialogResult.OK)
                {
                    newData = form.CustomValue;
                    return true;
                }

                // Cancel gives an empty array and false.
                newData = new byte[0];
                return false;
            }
        }

        public ICustomDataFormatter GetCustomFormatter()
        {
            return new CustomUnicodeDataFormatter();
        }

        public byte[] GetBytesFromDisplayValue(string displayValue)
        {
            // Two bytes per char, low byte first, so "AB" becomes {0x41, 0x00, 0x42, 0x00}; a null
            // string throws ArgumentNullException.
            return System.Text.Encoding.Unicode.GetBytes(displayValue);
        }

        #endregion

        public override string ToString()
        {
            return this.PluginName;
        }
    }
}
