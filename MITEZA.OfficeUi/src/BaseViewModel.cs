using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using MITEZA.OfficeUi.Validation;

namespace MITEZA.OfficeUi
{
    /// <summary>
    /// Base of the view models. Bindings ask IDataErrorInfo for each property's error; the answer
    /// comes from the attached Validator, and HasErrors is true while any property has one.
    /// Properties named together by InitializeDependentProperties are re-raised together, so the
    /// errors of the others in a set are asked for again when one of them changes.
    /// </summary>
    public class BaseViewModel : NotifyPropertyChanged, IDataErrorInfo
    {
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        private List<HashSet<string>> _dependentProperties;
        private IDataErrorInfoValidator _validator;
        private bool _hasErrors;
        private bool _raisingDependents;

        public IDataErrorInfoValidator Validator
        {
            get { return _validator; }
            set
            {
                _validator = value;
                _errors.Clear();
                HasErrors = false;
            }
        }

        public virtual bool HasErrors
        {
            get { return _hasErrors; }
            protected set
            {
                if (_hasErrors != value)
                {
                    _hasErrors = value;
                    OnPropertyChanged(nameof(HasErrors));
                }
            }
        }

        public string Error
        {
            get { return _validator == null ? string.Empty : _validator.Error(); }
        }

        public string this[string propertyName]
        {
            get
            {
                if (_validator == null)
                {
                    return string.Empty;
                }

                string error = _validator.Validate(this, propertyName) ?? string.Empty;
                if (error.Length == 0)
                {
                    _errors.Remove(propertyName);
                }
                else
                {
                    _errors[propertyName] = error;
                }

                HasErrors = _errors.Count > 0;
                return error;
            }
        }

        /// <summary>
        /// Sets of property names whose errors depend on each other. None by default.
        /// </summary>
        protected virtual List<HashSet<string>> InitializeDependentProperties()
        {
            return new List<HashSet<string>>();
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            base.OnPropertyChanged(propertyName);
            if (_raisingDependents)
            {
                return;
            }

            if (_dependentProperties == null)
            {
                _dependentProperties = InitializeDependentProperties() ?? new List<HashSet<string>>();
            }

            _raisingDependents = true;
            try
            {
                foreach (string dependent in _dependentProperties.Where(s => s.Contains(propertyName)).SelectMany(s => s).Where(p => p != propertyName).ToList())
                {
                    base.OnPropertyChanged(dependent);
                }
            }
            finally
            {
                _raisingDependents = false;
            }
        }
    }
}
