// Stand-ins for the Topaz (TopazCapture) and Ink tablet (InkTabCapture) signature pad capture forms
// (devices). No pad is attached here: the form closes at once with Cancel and leaves no image.
using System.Drawing;
using System.Windows.Forms;

namespace TopazCapture
{
    public class CaptureForm
    {
        public Image m_Image;

        public DialogResult ShowDialog()
        {
            return DialogResult.Cancel;
        }
    }
}

namespace InkTabCapture
{
    public class CaptureForm
    {
        public Image m_Image;

        public DialogResult ShowDialog()
        {
            return DialogResult.Cancel;
        }
    }
}
