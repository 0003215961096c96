/*
 * Code-behind for the start page; it only loads its XAML.
 */
using System.Windows.Controls;

namespace IxtaTia.Views
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
