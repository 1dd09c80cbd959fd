using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Base of bindable objects: raises PropertyChanged for the named property, or for the calling
    /// property when no name is given.
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
