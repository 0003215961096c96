/*
 * Custom-data plugin that fills a field with a fingerprint template. Entry is only through a
 * capture dialog, never through grid cell editing, and stored bytes are shown through a hex
 * formatter.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.ImageCapture.Properties;
using ELBETO.UniversalProgrammer.DefaultCustomDataPlugins;

namespace ELBETO.ImageCapture
{
    [Browsable(false)]
    [RunInstaller(true)]
    public class FingerprintCustomDataPlugin : ICustomDataPlugin
    {
        public uint NumBytes { get; set; }
        public uint BlockSizeInBytes { get; set; }
        public uint PluginID { get; set; }

        #region ICustomDataPlugin Members

        public string PluginName
        {
            get { return Resources.FingerprintDataPluginName; }
        }

        public string PluginDescription
        {
            get { return Resources.FingerprintDataPluginDescription; }
        }

        public string EditMask
        {
            get { return string.Empty; }
        }


        public bool SupportsGridCellEdit
        {
            get { return false; }
        }

        public bool SupportsDialogForCustomDataEntry
        {
            get { return true; }
        }

        public bool ShowDialogForCustomDataEntry(IWin32Window parentForm, byte[] oldData, out byte[] newData)
        {
            // A new library is created for each call. Its template is returned as newData even
            // when the dialog result is false, and oldData is not used.
            LumidigmLib lf = new LumidigmLib();
            bool result = lf.CaptureTemplateDialog(parentForm);
            newData = lf.FingerprintTemplate;            
            return result;
        }

        public ICustomDataFormatter GetCustomFormatter()
        {
            return new CustomHexDataFormatter(0,0);
        }

        public byte[] GetBytesFromDisplayValue(string displayValue)
        {
            // Display text is never parsed back into bytes; every input yields an empty array.
            return new byte[0];
        }

        #endregion

        public override string ToString()
        {
            return PluginName;
        }
    }
}
