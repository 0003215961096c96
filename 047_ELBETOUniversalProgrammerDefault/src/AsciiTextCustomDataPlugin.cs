/*
 * Edits data as single-byte text. The dialog path round-trips bytes through
 * TextCustomDataEntryForm in ASCII mode, and the grid path turns a typed string into bytes one
 * char at a time. CustomAsciiDataFormatter turns stored bytes back into display text up to the
 * first zero byte. NumBytes and BlockSizeInBytes are only stored: no method here reads them, so
 * the entered text is not capped to NumBytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DefaultCustomDataPlugins.Properties;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class AsciiTextCustomDataPlugin : ICustomDataPlugin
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
                return Resources.CustomAsciiTextDataPluginName;
            }
        }

        public string PluginDescription
        {
            get
            {
                return Resources.CustomAsciiTextDataPluginDescription;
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

        /// <summary>
        /// Loads oldData into the form and shows it modally. On OK it returns the form's
        /// ASCII-encoded text; on Cancel newData is an empty array and the result is false.
        /// </summary>
        public bool ShowDialogForCustomDataEntry(IWin32Window parentForm, byte[] oldData, out byte[] newData)
        {
            using (TextCustomDataEntryForm form = new TextCustomDataEntryForm(TextOutputMode.ASCII))
            {
                form.CustomValue = oldData;
                if (form.ShowDialog(parentForm) == DialogResult.OK)
                {
                    newData = form.CustomValue;
                    return true;
                }

                newData = new byte[0];
                return false;
            }
        }

        public ICustomDataFormatter GetCustomFormatter()
        {
            return new CustomAsciiDataFormatter();
        }

        /// <summary>
        /// Keeps the low 8 bits of each UTF-16 char, so 'A' gives 0x41 and U+00E9 gives 0xE9, while
        /// null gives an empty array. This differs from the dialog, whose Encoding.ASCII turns
        /// non-ASCII chars into '?'.
        /// </summary>
        public byte[] GetBytesFromDisplayValue(string displayValue)
        {
            if (displayValue != null)
            {
                List<byte> b = new List<byte>(displayValue.Length);
                foreach (char c in displayValue)
                {
                    b.Add((byte)c);
                }
                return b.ToArray();
            }

            return new byte[0];
        }
        #endregion

        public override string ToString()
        {
            return this.PluginName;
        }
    }
}
