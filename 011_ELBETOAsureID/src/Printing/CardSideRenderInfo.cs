/*
 * Bundles what is needed to render one card side: its data fields, the side itself and the
 * graphics surface, plus two rendering options.
 */
namespace ELBETO.AsureID.Printing
{
    public class CardSideRenderInfo
    {
        public Template.DataFieldList DataFields;
        public Template.ICardSide CardSide;
        public System.Drawing.Graphics GraphicsContext;
        /// <summary>
        /// Field initializers run before the constructor body, so these two defaults hold unless a
        /// caller changes them after construction.
        /// </summary>
        public FpanelPrintMethod FpanelPrintMethod = FpanelPrintMethod.PrintDarkColors;
        public bool ShowDataFieldsForCompoundFieldsInDesignMode = false;

        public CardSideRenderInfo(Template.DataFieldList dataFields, Template.ICardSide cardSide, System.Drawing.Graphics g)
        {
            DataFields = dataFields;
            CardSide = cardSide;
            GraphicsContext = g;
        }
    }
}
