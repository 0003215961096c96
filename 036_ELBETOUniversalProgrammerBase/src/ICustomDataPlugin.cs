using System;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A custom-data type (hex, text, number, ...): how its bytes are entered, shown and parsed.
    /// Loaded by CustomDataPluginManager from its XML config.
    /// </summary>
    public interface ICustomDataPlugin
    {
        uint NumBytes { get; set; }
        uint BlockSizeInBytes { get; set; }
        uint PluginID { get; set; }
        string PluginName { get; }
        string PluginDescription { get; }
        string EditMask { get; }
        bool SupportsGridCellEdit { get; }
        bool SupportsDialogForCustomDataEntry { get; }

        bool ShowDialogForCustomDataEntry(IWin32Window parentForm, byte[] oldData, out byte[] newData);

        ICustomDataFormatter GetCustomFormatter();

        byte[] GetBytesFromDisplayValue(string displayValue);
    }

    /// <summary>
    /// Formats the raw bytes of a custom-data field for display (string.Format with a byte[]).
    /// </summary>
    public interface ICustomDataFormatter : IFormatProvider, ICustomFormatter
    {
    }
}
