/*
 * Stores a signed 64-bit integer as 8 bytes. GetBytesFromDisplayValue reverses BitConverter's
 * machine-order output, and IntegerDataFormatter reverses it back before BitConverter.ToInt64. On
 * a little-endian machine, this makes the stored order big-endian. Only grid-cell editing is
 * offered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;
using DefaultCustomDataPlugins.Properties;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class IntegerCustomDataPlugin : ICustomDataPlugin
    {
        #region ICustomDataPlugin Members

        public UInt32 NumBytes
        {
            // Fixed at 8 bytes, one Int64; assignments are ignored.
            get { return 8; }
            set { } // do not change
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
                return Resources.CustomIntegerDataPluginName;
            }
        }

        public string PluginDescription
        {
            get
            {
                return Resources.CustomIntegerDataPluginDescription;
            }
        }

        public string EditMask
        {
            get
            {
                // Allows up to 19 digits, the length of long.MaxValue, with no sign, so negative
                // values cannot be typed here.
                return @"[0-9]{0,19}";
            }
        }

        public bool SupportsGridCellEdit
        {
            get { return true; }
        }

        public bool SupportsDialogForCustomDataEntry
        {
            get { return false; }
        }

        public bool ShowDialogForCustomDataEntry(IWin32Window parentForm, byte[] oldData, out byte[] dataBytes)
        {
            // Matches SupportsDialogForCustomDataEntry returning false.
            throw new NotSupportedException();
        }

        public ICustomDataFormatter GetCustomFormatter()
        {
            return new IntegerDataFormatter(this.NumBytes, this.BlockSizeInBytes);
        }

        public byte[] GetBytesFromDisplayValue(string displayValue)
        {
            try
            {
                // Example: on a little-endian machine, "258" gives {0, 0, 0, 0, 0, 0, 0x01, 0x02}.
                // A null string converts to 0.
                List<byte> bytes = new List<byte>(BitConverter.GetBytes(Convert.ToInt64(displayValue)));
                bytes.Reverse();

                return bytes.ToArray();
            }
            catch (Exception ex)
            {
                // Empty, non-numeric or too-large text is logged and stored as 8 zero bytes; for
                // example, 19 nines exceed long.MaxValue.
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                return new byte[8];
            }
        }

        #endregion

        public override string ToString()
        {
            return this.PluginName;
        }
    }
}
