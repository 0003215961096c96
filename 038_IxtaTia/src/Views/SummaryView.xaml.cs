/*
 * Code-behind for the summary page; it only loads its XAML.
 */
using System.Windows.Controls;

namespace IxtaTia.Views
{
    public partial class SummaryView : UserControl
    {
        public SummaryView()
        {
            InitializeComponent();
        }
    }
}
