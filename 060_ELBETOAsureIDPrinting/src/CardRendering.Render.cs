using System.Drawing;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Printing
{
    public partial class CardRendering
    {
        /// <summary>
        /// Draws the card side onto g, already scaled by the caller: the background, then the
        /// colour, K and F panels in that order, the trial or void watermark while the licence
        /// asks for one, and the card outline when set.
        /// </summary>
        private void RenderInternal(Graphics g)
        {
            RenderBackground(g);

            CardSideRenderInfo renderInfo = new CardSideRenderInfo(_dataFields, _cardSide, g);
            this.RenderTemplateObjects(renderInfo, _cardSide.Panels.GetPanelOfType(PanelType.Color), true, true);
            this.RenderKpanel(renderInfo);
            if (_cardSide.Panels.GetPanelOfType(PanelType.FPanel) != null)
            {
                this.RenderFpanel(renderInfo);
            }

            if (LicenseTracker.Instance.SystemDisabled)
            {
                this.RenderVoidWM(renderInfo);
            }
            else if (LicenseTracker.Instance.TrialMode)
            {
                this.RenderWM(renderInfo);
            }

            if (_drawCardOutline)
            {
                g.DrawPath(Pens.Black, GetCardClipPath());
            }
        }
    }
}
