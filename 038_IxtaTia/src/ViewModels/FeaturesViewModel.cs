/*
 * Builds the list of package view models shown on the features page from the bootstrapper's
 * package control. The list is filled once in the constructor and holds every package except
 * prerequisites, in the order Packages() yields them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using IxtaTia.Models;
using IxtaTia.Navigation;

namespace IxtaTia.ViewModels
{
    class FeaturesViewModel : NavigationModelBase
    {
        private readonly ObservableCollection<PackageViewModel> _packages =
            new ObservableCollection<PackageViewModel>();

        public FeaturesViewModel(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel) 
            : base(navigationEngine, bootstrapperModel)
        {
            UpdatePackages();
        }

        public IEnumerable<PackageViewModel> Packages { get { return _packages; } }

        private void UpdatePackages()
        {
            // Cleared first so a repeated call rebuilds the list instead of appending duplicates.
            _packages.Clear();

            foreach (KeyValuePair<string, InstallPackage> keyValuePair in _bootstrapperModel.PackagesControl.Packages())
            {
                // Prerequisite packages are skipped, so they never appear as selectable entries.
                if (!keyValuePair.Value.IsPrerequisite)
                {
                    _packages.Add(new PackageViewModel(keyValuePair.Value));
                }
            }
        }
    }
}
