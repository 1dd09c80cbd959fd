using System;
using System.ComponentModel;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// Watches one property of an object for a page: when it changes, the page's observable of
    /// that monitor id is told to read it again.
    /// </summary>
    public class InteropEventHandler : IDisposable
    {
        private readonly INotifyPropertyChanged propertyContainer;

        private readonly string propertyName;

        private readonly IBrowser browser;

        private readonly string monitorId;

        public InteropEventHandler(INotifyPropertyChanged propertyContainer, string propertyName, IBrowser browser, string monitorId)
        {
            this.propertyContainer = propertyContainer;
            this.propertyName = propertyName;
            this.browser = browser;
            this.monitorId = monitorId;

            this.propertyContainer.PropertyChanged += this.OnPropertyChanged;
        }

        public void Dispose()
        {
            this.propertyContainer.PropertyChanged -= this.OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == this.propertyName)
            {
                this.browser.InvalidateObservable(this.monitorId);
            }
        }
    }
}
