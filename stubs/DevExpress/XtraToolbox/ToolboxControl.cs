// Stand-in for DevExpress (not the real library): DevExpress.XtraToolbox (the code imports the namespace).
using System.Windows.Forms;

namespace DevExpress.XtraToolbox
{
    /// <summary>A list of tool items.</summary>
    public class ToolboxControl : Panel
    {
        public string Caption { get; set; }
    }
}
