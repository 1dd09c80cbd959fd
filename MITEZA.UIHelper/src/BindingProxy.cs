using System.Windows;

namespace MITEZA.UIHelper
{
    /// <summary>
    /// A resource that carries a bound value (usually a DataContext) to places outside the visual tree,
    /// such as bindings that use it as their Source.
    /// </summary>
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataValueProperty =
            DependencyProperty.Register("DataValue", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object DataValue
        {
            get { return GetValue(DataValueProperty); }
            set { SetValue(DataValueProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
