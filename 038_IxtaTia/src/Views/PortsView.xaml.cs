using System.Windows.Controls;

namespace IxtaTia.Views
{
    /// <summary>
    /// Interaction logic for PortsView.xaml
    /// </summary>
    public partial class PortsView : UserControl
    {
        public PortsView()
        {
            // Loads the XAML layout; the view has no code-behind logic beyond this.
            InitializeComponent();
        }
    }
}
