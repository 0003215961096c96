using System.ComponentModel;
namespace IxtaTia.ViewModels
{
    /// <summary>
    /// Using in MVVM model, every View model has to implement <see cref="INotifyPropertyChanged"/>, to notice view about updates.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read once, so raising with no subscribers does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
