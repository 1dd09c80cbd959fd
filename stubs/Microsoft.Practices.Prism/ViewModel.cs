// Stand-in for Prism 4's view-model support (Microsoft.Practices.Prism.ViewModel): property change
// notification and property names taken from lambda expressions.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Microsoft.Practices.Prism.ViewModel
{
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
            => RaisePropertyChanged(PropertySupport.ExtractPropertyName(propertyExpression));
    }

    public static class PropertySupport
    {
        public static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null)
                throw new ArgumentNullException(nameof(propertyExpression));
            var member = propertyExpression.Body as MemberExpression
                ?? throw new ArgumentException("The expression is not a member access expression.", nameof(propertyExpression));
            var property = member.Member as PropertyInfo
                ?? throw new ArgumentException("The member access expression does not access a property.", nameof(propertyExpression));
            // A static property is accepted here; Prism throws ArgumentException for one.
            return property.Name;
        }
    }
}
