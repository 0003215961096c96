using System.Windows.Forms;

namespace ELBETO.ImageCapture
    {
    /// <summary>
    /// This intrafce definition is for specifically capturing a fingerprint template
    /// The template mode can be changed to ANSI378 or Iso FullCard
    /// </summary>
    public interface IFingerprintCaptureLib : IMultiDeviceImageCaptureLib
        {
        string LibName { get; }//this should be a fixed value that is unique among all implementations.
        int LibID { get; }//this is a number assigned to  help identify the lib. i.e. 0 for lumidigm, 1 for biometric.
        /// <summary>
        /// Chooses the template format, ANSI 378 or ISO/IEC 19794-2, used by later captures.
        /// </summary>
        TemplateType TemplateMode { get; set; }
        byte[] FingerprintTemplate { get; set; }
        string LastErrorMessage { get; set; }
        bool UseBestOfThree { get; set; }
        /// <summary>
        /// opens up a form that shows the fingerprint as it is being captured and 
        /// captures the template when done
        /// </summary>
        /// <returns></returns>
        bool CaptureTemplateDialog(IWin32Window parentWindow);
        /// <summary>
        /// if the library supports it, silently pick up the fingerprint and return the captured template
        /// </summary>
        /// <returns></returns>
        bool CaptureTemplate();
        }
    }
