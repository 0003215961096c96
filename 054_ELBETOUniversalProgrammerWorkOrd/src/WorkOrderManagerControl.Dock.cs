using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    public partial class WorkOrderManagerControl : UserControl
    {
        /// <summary>
        /// Restores the dock panel as the host stored it; an empty size keeps the panel's size.
        /// </summary>
        public void LoadDockPanel(DockVisibility visibility, Size size)
        {
            dockPanel1.Visibility = visibility;
            if (size.Width != 0 && size.Height != 0)
            {
                dockPanel1.Size = size;
            }
        }
    }
}
