// Stand-in for the WPF toolkit's BusyIndicator (assembly System.Windows.Controls; compile-only: WPF is
// not run here): a content control with a bindable IsBusy flag.
namespace System.Windows.Controls
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }
    }
}
