namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using LanbeLio.OfficeFormulas.Builder;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using LanbeLio.OfficeFormulas.Parameters;
    using Microsoft.Practices.Prism.Commands;
    using MITEZA.OfficeUi;
    #endregion

    /// <summary>
    /// View Model for Contributor parameters.
    /// </summary>
    public partial class ContributorViewModel : BaseParametersViewModel, IContributorViewModel
    {
        #region private fields
        /// <summary>
        /// Class name.
        /// </summary>
        public const string ClassName = "ContributorViewModel";
        //
        private DelegateCommand _contributorLookupCommand;
        //
        private List<IParameterViewModel> _parameters;
        //
        private Int32 _parameterId;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="ContributorViewModel"/> class.
        /// </summary>
        /// <param name="display">A <see cref="ParametersViewDisplay"/> object.</param>
        /// <param name="controlContextProvider">The control display context provider.</param>
        public ContributorViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) :
            base(display, controlContextProvider)
        {
            // Unlike the other view models this is not caught, so a missing general display fails
            // construction.
            ParameterDisplay pd = this.GetParameterDisplay(ParameterDisplayId.General);
            _parameterId = pd.ParameterId;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets an <see cref="ICommand"/> that will activate the Contributor Lookup form.
        /// </summary>
        public ICommand ContributorLookupCommand
        {
            get
            {
                if (_contributorLookupCommand == null)
                {
                    // The command is created once on first access and reused.
                    _contributorLookupCommand = new DelegateCommand(() => { this.OnContributorLookup(); return; });
                }

                return _contributorLookupCommand;
            }
        }

        /// <summary>
        /// Gets a list containing itself.
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            // Created lazily and then reused, so the same list instance is always returned.
            get
            {
                if (_parameters == null)
                {
                    // this is a collection of one.
                    _parameters = new List<IParameterViewModel>() { this };
                }

                return _parameters;
            }
        }

        /// <summary>
        /// Gets a IParamater instance that represents the ViewModel's value. 
        /// </summary>
        public IParameter Value
        {
            get 
            {
                // A new, empty parameter is returned on every read, so changes made to it are not
                // kept.
                return new Parameter();
            }
        }

        /// <summary>
        /// Gets or sets an <see cref="ParameterValueType"/> instance.
        /// </summary>
        public ParameterValueType ValueType { get; set; }

        /// <summary>
        /// Gets the parameter id.
        /// </summary>
        public Int32 ParameterId
        {
            get { return _parameterId; }
        }
        #endregion
    }
}
