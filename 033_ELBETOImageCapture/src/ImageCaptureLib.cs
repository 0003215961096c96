using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.ImageCapture
{
}
