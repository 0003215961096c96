using System.Windows;
using IxtaTia.ViewModels;

namespace IxtaTia.Windows
{
    /// <summary>
    /// Lists the older editions that must be removed first. The installer stays locked unless
    /// the removal succeeds.
    /// </summary>
    public partial class UninstallList : Window
    {
        public UninstallList(UninstallListWindowViewModel viewModel)
        {
            InitializeComponent();
            viewModel.MyWindow = this;
            DataContext = viewModel;
        }

        public bool IsInstallerUnlocked { get; private set; }

        public void UnlockInstaller()
        {
            IsInstallerUnlocked = true;
        }
    }
}
