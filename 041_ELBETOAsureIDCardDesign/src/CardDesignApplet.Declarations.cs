using System.Drawing;
using ELBETO.AsureID.CardDesign.Control;
using ELBETO.AsureID.Template;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.CardDesign
{
    /// <summary>
    /// CardDesignApplet is the Card Design Studio Applet.
    /// </summary>
    public partial class CardDesignApplet : RibbonAppletForm, ICardDesignApplet, ITemplate
    {
        private static Size DEFAULT_LARGE_GLYPH_SIZE = new Size(40, 40);
        private static Size DEFAULT_BG_GALLERY_SIZE = new Size(40, 30);
        private static Rectangle DEFAULT_BG_LARGE_GLYPH_DRAW_RECT = new Rectangle(new Point(0, 5), DEFAULT_BG_GALLERY_SIZE);

        /// <summary>
        /// Determines Whether This Applet Is Modified Or Not
        /// </summary>
        bool ICardDesignApplet.AppletModified
        {
            // Both accessors forward to the form's own AppletModified property.
            get
            {
                return AppletModified;
            }
            set
            {
                AppletModified = value;
            }
        }

        /// <summary>
        /// The card record database of the template being designed.
        /// </summary>
        public CardData.CardDatabase CardDatabase
        {
            get { return asDesignControl1.DataSourceManager.CardDatabase; }
        }

        private delegate void UnbindCompleteInvoker(UnbindResult result);
    }
}
