namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    #region using
    using System;
    using System.Collections.Generic;
    using LanbeLio.OfficeFormulas.Builder.Models;
    using LanbeLio.OfficeFormulas.Builder.Models.Controls;
    using Microsoft.Practices.ServiceLocation;
    using FENDALIO.Logging;
    using MITEZA.OfficeUi;
    #endregion

    /// <summary>
    /// View Model for DateRange parameters.
    /// </summary>
    public class DateRangeViewModel : BaseParametersViewModel, IDateRangeViewModel
    {
        #region private fields
        /// <summary>
        /// Class name.
        /// </summary>
        public const string ClassName = "DateRangeViewModel";
        //
        private IDateStartViewModel _dateStartViewModel;
        //
        private IDateViewModel _dateEndViewModel;
        //
        private List<IParameterViewModel> _parameters;
        #endregion

        #region ctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DateRangeViewModel"/> class.
        /// </summary>
        /// <param name="display">A <see cref="ParametersViewDisplay"/> object.</param>
        /// <param name="controlContextProvider">The control display context provider.</param>
        public DateRangeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) :
            base(display, controlContextProvider)
        {
            // On failure the error is logged and both child view models and Parameters stay null.
            try
            {
                _dateStartViewModel = new DateStartViewModel(display, controlContextProvider);
                _dateEndViewModel = new DateViewModel(display, ParameterDisplayId.End, controlContextProvider);
                // Order matters for consumers of Parameters: start first, then end.
                _parameters = new List<IParameterViewModel>() { _dateStartViewModel, _dateEndViewModel };
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(ex);
            }
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets the Start Date <see cref="IDateStartViewModel"/> instance.
        /// </summary>
        public IDateStartViewModel DateStartViewModel
        {
            get { return _dateStartViewModel; }
        }

        /// <summary>
        /// Gets the End Date <see cref="IDateViewModel"/> instance.
        /// </summary>
        public IDateViewModel DateEndViewModel
        {
            get { return _dateEndViewModel; }
        }

        /// <summary>
        /// Gets a list containing itself.
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get { return _parameters; }
        }
        #endregion
    }
}
