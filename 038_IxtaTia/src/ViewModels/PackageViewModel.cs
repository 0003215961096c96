using IxtaTia.Models;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IxtaTia.ViewModels
{
    /// <summary>
    /// Wraps one package for the selection list; checking it restores the requested state it had
    /// when wrapped, unchecking sets Absent.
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
                // Checked means the request equals the remembered default; any other state reads
                // as unchecked.
                return _package.RequestState == _defaultRequestState;
            }
            set
            {
                _package.RequestState = value ? _defaultRequestState : RequestState.Absent;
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

        private void InitializeIsChecked()
        {
            // Required packages, packages already present, and those requested Present by default
            // start checked.
            IsChecked = !IsEnabled || _package.State == PackageState.Present || _defaultRequestState == RequestState.Present;
        }
    }

}
