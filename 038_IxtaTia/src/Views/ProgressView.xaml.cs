/*
 * Code-behind of a XAML user control; its constructor only loads the markup.
 */
using System.Windows.Controls;

namespace IxtaTia.Views
{
    public partial class ProgressView : UserControl
    {
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
