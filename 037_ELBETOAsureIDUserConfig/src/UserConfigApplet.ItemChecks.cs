using DevExpress.XtraBars;

namespace ELBETO.AsureID.UserConfig
{
    public partial class UserConfigApplet
    {
        /// <summary>
        /// Checks or unchecks one item: a check item's Checked, a check-style button's Down.
        /// </summary>
        private static void SetItemChecks(BarItem barItem, bool checkState)
        {
            if (barItem is BarCheckItem)
            {
                ((BarCheckItem)barItem).Checked = checkState;
            }
            else if (barItem is BarButtonItem)
            {
                ((BarButtonItem)barItem).Down = checkState;
            }
        }
    }
}
