using System.ComponentModel;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.Models
{
    /// <summary>
    /// A remotable, disposable object that tells observers when one of its properties changes.
    /// </summary>
    public abstract class ObservableBase : RemoteObject, INotifyPropertyChanged
    {
        protected ObservableBase(bool useInfiniteLease = true) : base(useInfiniteLease)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
