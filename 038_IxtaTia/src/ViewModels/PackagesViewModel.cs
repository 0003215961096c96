/*
 * Builds the package selection page: it wraps each bundle package that is neither a prerequisite
 * nor excluded by its evaluated install condition in a PackageViewModel, and exposes the list as
 * an IEnumerable.
 */
using IxtaTia.Models;
using IxtaTia.Navigation;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace IxtaTia.ViewModels
{
    internal class PackagesViewModel : NavigationModelBase
    {
        private readonly ObservableCollection<PackageViewModel> _packages = new ObservableCollection<PackageViewModel>();
        private string _packageDescription = string.Empty;

        public PackagesViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel) : base(navigationEngine, bootstrapperModel)
        {
            UpdatePackages();
            TitleText = Properties.Resources.DlgPackagesTitle;
        }

        public IEnumerable<PackageViewModel> Packages
        {
            get { return _packages; }
        }

        public string PackageDescription
        {
            get
            {
                return _packageDescription;
            }
            set
            {
                _packageDescription = value;
                OnPropertyChanged("PackageDescription");
            }
        }

        private void UpdatePackages()
        {
            // Clearing first keeps repeated calls from adding each package twice.
            _packages.Clear();
            foreach (var p in _bootstrapperModel.PackagesControl.Packages())
            {
                var package = p.Value;
                // Packages() yields key/value pairs whose value is the package; a package with a
                // false install condition is skipped even when it is not a prerequisite.
                if (!package.IsPrerequisite)
                {
                    if (package.EvaluatedInstallCondition)
                    {
                        _packages.Add(new PackageViewModel(p.Value));
                    }
                }
            }
        }
    }
}
