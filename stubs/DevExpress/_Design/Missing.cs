// Stand-in for DevExpress (not served): members the card designer (017) calls that the rest of
// the stand-in lacks.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Added members of the checked list box items.
    /// </summary>
    public static class CheckedListBoxItemCollectionDesignExtensions
    {
        /// <summary>
        /// Adds an unchecked item showing description for value.
        /// </summary>
        public static void Add(this CheckedListBoxItemCollection items, object value, string description)
        {
            items.Add(new CheckedListBoxItem(value, description));
        }
    }
}
