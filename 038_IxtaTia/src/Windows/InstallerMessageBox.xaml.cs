using System.Windows;
using IxtaTia.ViewModels;

namespace IxtaTia.Windows
{
    /// <summary>
    /// A notice from the bundle (header and text) with OK.
    /// </summary>
    public partial class InstallerMessageBox : Window
    {
        public InstallerMessageBox(MessageBoxWindowViewModel viewModel)
        {
            InitializeComponent();
            viewModel.ParentWindow = this;
            DataContext = viewModel;
        }
    }
}
