/*
 * Wraps a Feature model for a checkbox: Name shows its Title, IsEnabled follows AllowAbsent, and
 * IsChecked reads and writes InstallRequest directly.
 */
using IxtaTia.Models;

namespace IxtaTia.ViewModels
{
    class FeatureViewModel : ViewModelBase
    {
        private readonly Feature _feature;

        public FeatureViewModel(Feature feature)
        {
            _feature = feature;
        }

        public string Name
        {
            get { return _feature.Title; }
        }

        public bool IsEnabled
        {
            // The checkbox is enabled only when the feature may be left absent.
            get { return _feature.AllowAbsent; }
        }

        public bool IsChecked
        {
            get { return _feature.InstallRequest; }
            set { _feature.InstallRequest = value; }
        }

        public string AutomationId
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
