using System.Windows.Forms;

namespace ELBETO.ImageCaptureDialogs
{
    /// <summary>
    /// Dialog that is used to modify the image
    /// </summary>
    public partial class ImageEffectsDialog : DevExpress.XtraEditors.XtraForm
    {
        private System.Drawing.Image m_originalImage;
        private System.Drawing.Image m_modifiedImage;
        /// <summary>
        /// Set by any trackbar change; mouse-up applies effects once, then clears it.
        /// </summary>
        private bool m_effectModified = false;
    }
}
