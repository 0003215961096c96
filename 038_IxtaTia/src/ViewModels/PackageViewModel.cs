using IxtaTia.Models;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IxtaTia.ViewModels
{
    /// <summary>
    /// Wraps one package for the selection list; checking it restores the requested state it had
    /// when wrapped (Present if that was Absent), unchecking sets Absent.
    /// </summary>
    internal class PackageViewModel : ViewModelBase
    {
        private readonly InstallPackage _package;
        private RequestState _defaultRequestState;
        private readonly ObservableCollection<FeatureViewModel> _features = new ObservableCollection<FeatureViewModel>();

        public PackageViewModel(InstallPackage package)
        {
            _package = package;
            // The state at construction is remembered as the "checked" value.
            _defaultRequestState = _package.RequestState;
            foreach (var feature in package.GetFeatures())
            {
                // Only top-level features, those without a parent, are added here.
                if (string.IsNullOrEmpty(feature.Parent))
                {
                    _features.Add(new FeatureViewModel(feature));
                }
            }
            InitializeIsChecked();
        }

        public string Name
        {
            get { return _package.Name; }
        }

        public bool IsEnabled
        {
            get { return !_package.IsRequired(); }
        }

        public bool IsChecked
        {
            get
            {
                // Checked means the request equals the checked state; any other state reads
                // as unchecked.
                return _package.RequestState == CheckedRequestState();
            }
            set
            {
                _package.RequestState = value ? CheckedRequestState() : RequestState.Absent;
            }
        }

        public IEnumerable<FeatureViewModel> Features
        {
            get { return _features; }
        }

        public string AutomationId
        {
            get { return Name; }
        }

        public override string ToString()
        {
            return Name;
        }

        private RequestState CheckedRequestState()
        {
            return _defaultRequestState == RequestState.Absent ? RequestState.Present : _defaultRequestState;
        }

        private void InitializeIsChecked()
        {
            // Required packages, packages already present, and those requested Present by default
            // start checked; one requested Absent when wrapped (uninstall, or a false install
            // condition) starts unchecked and stays Absent.
            IsChecked = _defaultRequestState != RequestState.Absent && (!IsEnabled || _package.State == PackageState.Present || _defaultRequestState == RequestState.Present);
        }
    }

}
