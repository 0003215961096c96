// Stand-in for DevExpress XtraBars.Ribbon.ViewInfo (not the real library): ribbon hit testing and the application button's bounds.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    public enum RibbonHitTest { None, ApplicationButton, PageHeader, Item, PageGroup, PageGroupCaption, Panel, StatusBar, Toolbar }

    public class RibbonHitInfo
    {
        public RibbonHitTest HitTest { get; internal set; }
        public BarItemLink Item { get; internal set; }
        public RibbonPage Page { get; internal set; }
        public RibbonPageGroup PageGroup { get; internal set; }
        public bool InItem => Item != null;
    }

    /// <summary>The measured layout of a ribbon: where its application button sits.</summary>
    public class RibbonViewInfo
    {
        private readonly RibbonControl m_ribbon;

        public RibbonViewInfo(RibbonControl ribbon) { m_ribbon = ribbon; Bounds = ribbon.ClientRectangle; }

        public Rectangle Bounds { get; private set; }
        public Rectangle ApplicationButtonHitBounds { get; private set; }

        /// <summary>
        /// Takes only the application button's bounds, from the first item of the first non-empty
        /// ToolStrip among the ribbon's controls; DevExpress lays out every ribbon element here.
        /// </summary>
        public void CalcViewInfo(Rectangle bounds)
        {
            Bounds = bounds;
            foreach (Control c in m_ribbon.Controls)
            {
                var strip = c as ToolStrip;
                if (strip != null && strip.Items.Count > 0)
                {
                    var r = strip.Items[0].Bounds;
                    ApplicationButtonHitBounds = new Rectangle(strip.Left + r.X, strip.Top + r.Y, r.Width, r.Height);
                    return;
                }
            }
        }
    }
}
