// Stand-in for DevExpress (not the real library): an editor that shows a popup window.
using System.Windows.Forms;

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        /// <summary>The open popup window, or null.</summary>
        Form PopupWindow { get; }
    }
}
