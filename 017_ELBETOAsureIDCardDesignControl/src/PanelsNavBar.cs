/*
 * Shows print-panel managers for the card front and back in two groups of a navigation pane, each
 * group hosting its own panel list. Assigning a manager also sets its group's visibility: a null
 * manager hides the group. The Show properties change the same visibility directly, so whichever
 * of the two is set last decides it.
 */
using System.ComponentModel;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using DevExpress.XtraBars.Docking;
using System.Windows.Forms;

using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Common;

using DevExpress.XtraEditors;


namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class PanelsNavBar : DevExpress.XtraEditors.XtraUserControl
    {
        public PanelsNavBar()
        {
            InitializeComponent();
        }

        #region Public Properties
        [Category("Panels")]
        public PrintPanelManager PanelManagerFront
        {
            set
            {
                printPanelsControl1.LayerManager = value;
                // Setting a null manager hides the front group; a later non-null manager shows it
                // again.
                cardFrontNavBarGroup.Visible = (value != null);
            }
            get { return printPanelsControl1.LayerManager; }
        }

        [Category("Panels")]
        public PrintPanelManager PanelManagerBack
        {
            set
            {
                printPanelsControl2.LayerManager = value;
                cardBackNavBarGroup.Visible = (value != null);
            }
            get { return printPanelsControl2.LayerManager; }
        }

        [Category("Panels")]
        public bool ShowCardFrontPanels
        {
            // Writes the same flag as the PanelManagerFront setter, so setting a manager
            // afterwards overrides this value.
            set { cardFrontNavBarGroup.Visible = value; }
            get { return cardFrontNavBarGroup.Visible; }
        }

        [Category("Panels")]
        public bool ShowCardBackPanels
        {
            set { cardBackNavBarGroup.Visible = value; }
            get { return cardBackNavBarGroup.Visible; }
        }

        #endregion
    }//class
}//ns
