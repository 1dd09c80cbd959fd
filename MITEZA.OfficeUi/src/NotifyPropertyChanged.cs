using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Base of bindable objects: raises PropertyChanged for the named property, or for the calling
    /// property when no name is given. While changes are suspended the names are collected, and
    /// resuming raises each of them once.
    /// </summary>
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        private List<string> _suspendedNames;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (_suspendedNames != null)
            {
                if (!_suspendedNames.Contains(propertyName))
                {
                    _suspendedNames.Add(propertyName);
                }
                return;
            }
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the change of the property the expression reads: () => SearchText.
        /// </summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        /// <summary>
        /// Tells bindings that every property may have changed.
        /// </summary>
        protected void AllPropertyChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        protected void SuspendPropertyChanges()
        {
            if (_suspendedNames == null)
            {
                _suspendedNames = new List<string>();
            }
        }

        protected void ResumePropertyChanges()
        {
            List<string> names = _suspendedNames;
            _suspendedNames = null;
            if (names != null)
            {
                foreach (string name in names)
                {
                    OnPropertyChanged(name);
                }
            }
        }
    }
}
