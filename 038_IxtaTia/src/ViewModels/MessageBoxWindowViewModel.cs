/*
 * Supplies a message box window with a title formatted with the bundle name, a header, body text
 * and an OK command. The OK command is created on first read from whatever ParentWindow holds at
 * that moment. ParentWindow must therefore be assigned before the view first binds OkCommand.
 */
using IxtaTia.Commands;
using IxtaTia.Models;

using System.Windows;
using System.Windows.Input;

namespace IxtaTia.ViewModels
{
    public class MessageBoxWindowViewModel : ViewModelBase
    {
        public Window ParentWindow { get; set; }

        private string _titleText = string.Empty;
        private string _header = string.Empty;
        private string _text = string.Empty;
        private ICommand _okCommand;

        public MessageBoxWindowViewModel(BootstrapperModel bootstrapperModel, string header, string text)
        {
            // Fields are set directly because no listener can exist yet during construction, so no
            // change notification is needed.
            _header = header;
            _text = text;
            this.TitleText = string.Format(Properties.Resources.WindowMainTitle, bootstrapperModel.BundleName);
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

        public string Header
        {
            get
            {
                return _header;
            }
            set
            {
                _header = value;
                OnPropertyChanged("Header");
            }
        }

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public ICommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    // The window reference is captured once; assigning ParentWindow after this
                    // point does not reach the cached command.
                    _okCommand = new OkCommand(ParentWindow);
                }
                return _okCommand;
            }
        }
    }
}
