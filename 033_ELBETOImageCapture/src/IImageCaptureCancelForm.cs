/*
 * Declares a cancel dialog that is shown modally and can be closed through an event-handler-shaped
 * method.
 */
using System;
using System.Windows.Forms;

namespace ELBETO.ImageCapture
{
    public interface IImageCaptureCancelForm
    { 
        DialogResult ShowDialog();
        DialogResult ShowDialog(IWin32Window owner);
        void CloseForm(object sender, EventArgs e);
        
    }
}
