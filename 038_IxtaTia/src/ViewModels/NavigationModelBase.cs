/*
 * Base for the wizard pages: it keeps the shared navigation engine and bootstrapper model and
 * lazily builds Back, Next and Cancel commands. Back and Next call the engine to move between
 * pages, and their CanExecute asks it whether a previous or next page exists. Subclasses override
 * the virtual ones to add conditions. Each command is built once and cached, so bindings keep
 * seeing the same instance.
 */
using IxtaTia.Commands;
using IxtaTia.Models;
using IxtaTia.Navigation;

using System.Windows.Input;

namespace IxtaTia.ViewModels
{
    public abstract class NavigationModelBase : ViewModelBase
    {
        /// <summary>
        /// Protected so derived pages navigate and read or change bundle state through the same
        /// instances that the base commands use.
        /// </summary>
        protected readonly NavigationEngine _navigationEngine;
        protected readonly BootstrapperModel _bootstrapperModel;
        private ICommand _backButtonCommand;
        private ICommand _nextButtonCommand;
        private ICommand _cancelCommand;
        private string _titleText = string.Empty;

        public NavigationModelBase(NavigationEngine navigationEngine, BootstrapperModel bootstrapperModel)
        {
            _navigationEngine = navigationEngine;
            _bootstrapperModel = bootstrapperModel;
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

        public virtual ICommand BackButtonCommand
        {
            get
            {
                if (_backButtonCommand == null)
                {
                    _backButtonCommand = new RelayCommand((p) =>
                    {
                        _navigationEngine.GetPreviousView();
                    }, (p) =>
                    {
                        return _navigationEngine.IsPreviousView();
                    });
                }
                return _backButtonCommand;
            }
        }

        public virtual ICommand NextButtonCommand
        {
            get
            {
                if (_nextButtonCommand == null)
                {
                    _nextButtonCommand = new RelayCommand((p) =>
                    {
                        _navigationEngine.GetNextView();
                    }, (p) =>
                    {
                        return _navigationEngine.IsNextView();
                    });
                }
                return _nextButtonCommand;
            }
        }

        /// <summary>
        /// Not virtual, so derived pages cannot override it; it is built from the bootstrapper
        /// model.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new CancelCommand(_bootstrapperModel);
                }
                return _cancelCommand;
            }
        }
    }
}
