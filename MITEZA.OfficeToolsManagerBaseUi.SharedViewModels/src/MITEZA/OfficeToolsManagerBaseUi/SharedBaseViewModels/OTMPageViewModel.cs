/*
 * Base for page view models that navigate by publishing messages through a shared pub/sub manager.
 * Navigate publishes a target element, and Close publishes a back-navigation and then disposes the
 * page. The Close overload that takes a result first hands the result and arguments to an optional
 * callback supplied at construction.
 */
using MITEZA.OfficeUi;
using MITEZA.PubSub;
using System;
using System.Windows;
using System.Windows.Forms;
using Message = MITEZA.PubSub.Message;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels
{
    public abstract class OTMPageViewModel : BaseViewModel, IDisposable
    {
        public delegate void CloseDelegate(DialogResult result, object closeArguments);

        private CloseDelegate _onClose;

        protected PubSubManager Navigator { get; private set;  }

        public abstract void Dispose();

        public OTMPageViewModel(PubSubManager navigator)
        {
            this.Navigator = navigator;
        }

        public OTMPageViewModel(PubSubManager navigator, CloseDelegate onClose)
        {
            this.Navigator = navigator;
            _onClose = onClose;
        }

        protected void Navigate(FrameworkElement target)
        {
            Navigator.Notify("General:OtmNavigation", this, new Message(target));
        }

        protected void Close()
        {
            Navigator.Notify("General:OtmNavigateBack", this, null);
            this.Dispose();
        }

        protected void Close(DialogResult result, object closeArguments)
        {
            // The callback runs before navigating back and disposing, and is skipped when none was
            // given.
            _onClose?.Invoke(result, closeArguments);
            this.Close();
        }
    }
}
