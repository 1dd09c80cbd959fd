using System.Collections.Generic;
using System.ComponentModel;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Validation;
using Xunit;

namespace Suite.Tests.OfficeUi
{
    public class BaseViewModelTests
    {
        // a settings scope as MITEZA.SharedSettingsUi's import dialog has it: at least one application must stay chosen
        private sealed class ScopeViewModel : BaseViewModel
        {
            public bool Excel { get; set; }
            public bool Word { get; set; }

            /// <summary>
            /// A change to either name raises a change for both, so a view bound to one checks
            /// again when the other changes.
            /// </summary>
            protected override List<HashSet<string>> InitializeDependentProperties()
            {
                return new List<HashSet<string>> { new HashSet<string> { "Excel", "Word" } };
            }

            public void Changed(string name) => OnPropertyChanged(name);
        }

        private sealed class ScopeValidator : IDataErrorInfoValidator
        {
            public string Error() => string.Empty;

            public string Validate(object objectToValidate, string propertyName)
            {
                // The validator serves only ScopeViewModel; any other object fails the cast.
                var scope = (ScopeViewModel)objectToValidate;
                // The error is the same for every property name, and it clears once either
                // application is chosen.
                return scope.Excel || scope.Word ? string.Empty : "Choose an application";
            }
        }

        [Fact]
        public void ValidatorErrorsSetHasErrorsUntilCleared()
        {
            var scope = new ScopeViewModel { Validator = new ScopeValidator() };
            IDataErrorInfo info = scope;

            // Both flags start false, so the first read through the indexer reports the error, and
            // that read is what sets HasErrors.
            Assert.Equal("Choose an application", info["Excel"]);
            Assert.True(scope.HasErrors);

            // The setter raises nothing, so HasErrors only drops at the next indexer read.
            scope.Excel = true;
            Assert.Equal(string.Empty, info["Excel"]);
            Assert.False(scope.HasErrors);
        }

        [Fact]
        public void ChangeOfOnePropertyReRaisesTheOthersOfItsSet()
        {
            var scope = new ScopeViewModel();
            var raised = new List<string>();
            scope.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            scope.Changed("Word");
            scope.Changed("Other");

            // The changed name comes first, then the rest of its set; "Other" belongs to no set,
            // so only it is raised.
            Assert.Equal(new[] { "Word", "Excel", "Other" }, raised);
        }

        private sealed class ParameterViewModel : NotifyPropertyChanged
        {
            public string Value { get; set; }

            public void Migrate()
            {
                // as LanbeLio.OfficeFormulas's parameter view models migrate a selection
                SuspendPropertyChanges();
                // Value is raised twice while suspended, but on resume it comes once, in the order
                // it was first raised.
                RaisePropertyChanged(() => Value);
                OnPropertyChanged("ValueType");
                RaisePropertyChanged(() => Value);
                ResumePropertyChanges();
            }
        }

        [Fact]
        public void SuspendedChangesAreRaisedOnceOnResume()
        {
            var parameter = new ParameterViewModel();
            var raised = new List<string>();
            parameter.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            parameter.Migrate();

            Assert.Equal(new[] { "Value", "ValueType" }, raised);
        }

        [Fact]
        public void RelayCommandRunsWithItsParameterWhenAllowed()
        {
            string ran = null;
            // The predicate refuses only "no", and Execute passes its parameter through to the
            // action.
            var command = new RelayCommand<string>(p => ran = p, p => p != "no");

            Assert.False(command.CanExecute("no"));
            Assert.True(command.CanExecute("yes"));
            command.Execute("yes");
            Assert.Equal("yes", ran);
        }
    }
}
