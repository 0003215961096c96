using System.Windows;
using IxtaTia.ViewModels;

namespace IxtaTia.Windows
{
    /// <summary>
    /// The installer window: shows the navigation engine's current page with Back, Next and
    /// Cancel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow(MainWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
