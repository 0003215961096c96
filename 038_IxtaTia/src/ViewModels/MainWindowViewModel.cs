/*
 * Serves the main window: it exposes the navigation engine's current page and the bundle model,
 * and re-raises CurrentViewModel whenever the engine reports a page change, so the bound content
 * switches.
 */
using IxtaTia.Models;
using IxtaTia.Navigation;

using System;

namespace IxtaTia.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        private readonly NavigationEngine _navigationEngine;

        public ViewModelBase CurrentViewModel
        {
            get { return _navigationEngine.CurrentViewModel; }
        }

        public BootstrapperModel BootstrapperModel { get; }

        public IntPtr MainWindowHandle { get; set; }

        /// <summary>
        /// Holds the unformatted resource only until the constructor replaces it with the title
        /// formatted with the bundle name.
        /// </summary>
        private string _titleText = Properties.Resources.WindowMainTitle;

        public MainWindowViewModel(BootstrapperModel bootstrapperModel, NavigationEngine navigationEngine)
        {
            this.BootstrapperModel = bootstrapperModel;
            _navigationEngine = navigationEngine;
            _navigationEngine.CurrentViewModelChanged += new Action(OnCurrentViewModelChanged);
            this.TitleText = string.Format(Properties.Resources.WindowMainTitle, BootstrapperModel.BundleName);
        }

        public string TitleText
        {
            get
            {
                return _titleText;
            }
            set
            {
                _titleText = value;
                OnPropertyChanged("TitleText");
            }
        }

        /// <summary>
        /// CurrentViewModel has no backing field, so this notification is the only thing that tells
        /// bindings to re-read it.
        /// </summary>
        private void OnCurrentViewModelChanged()
        {
            OnPropertyChanged("CurrentViewModel");
        }
    }
}
