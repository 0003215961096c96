/*
 * Code-behind for the license page; it only loads its XAML.
 */
using System.Windows.Controls;

namespace IxtaTia.Views
{
    public partial class LicenseView : UserControl
    {
        public LicenseView()
        {
            InitializeComponent();
        }
    }
}
