using System.Windows;
using IxtaTia.ViewModels;

namespace IxtaTia.Windows
{
    /// <summary>
    /// First window: the bundle's languages; OK starts the main window in the chosen one.
    /// </summary>
    public partial class LanguageSelectionWindow : Window
    {
        public LanguageSelectionWindow(LanguageSelectionWindowViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
