using System.Windows;
using IxtaTia.ViewModels;

namespace IxtaTia.Windows
{
    /// <summary>
    /// Waits for the USB printer to be plugged in; the view model closes it when the printer is
    /// found or the wait is skipped.
    /// </summary>
    public partial class WaitForUbsDevice : Window
    {
        public WaitForUbsDevice(WaitForUbsDeviceViewModel viewModel)
        {
            InitializeComponent();
            viewModel.ParentWindow = this;
            DataContext = viewModel;
        }
    }
}
