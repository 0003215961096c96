/*
 * Wraps one UninstallApplication so a list in the view can bind to its name; the Name property
 * reads through to the wrapped object on each access.
 */
using IxtaTia.Models;

namespace IxtaTia.ViewModels
{
    public class UninstallApplicationViewModel : ViewModelBase
    {
        private readonly UninstallApplication _uninstallApplication;

        public UninstallApplicationViewModel(UninstallApplication uninstallApplication)
        {
            _uninstallApplication = uninstallApplication;
        }

        // Used in XAML
        public string Name
        {
            get
            {
                return _uninstallApplication.Name;
            }
        }
    }
}
