using System;
using System.Collections.Generic;

using FENDALIO.Logging;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// Represents a view model  for a period type range
    /// </summary>
    public class AbsolutePeriodTypeRangeViewModel : BaseParametersViewModel, IAbsolutePeriodTypeRangeViewModel
    {
        #region Fields

        /// <summary>
        /// The name of this class for logging purposes.
        /// </summary>
        public const string ClassName = "AbsolutePeriodTypeRangeViewModel";

        private IAbsolutePeriodTypeStartViewModel _periodTypeAbsoluteStartViewModel;
        private IAbsolutePeriodTypeViewModel _periodTypeAbsoluteEndViewModel;

        private List<IParameterViewModel> _parameters;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AbsolutePeriodTypeRangeViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        public AbsolutePeriodTypeRangeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : base(display, controlContextProvider)
        {
            // On failure the error is logged and _parameters stays null, so Parameters returns
            // null for this instance.
            try
            {
                _periodTypeAbsoluteStartViewModel = new AbsolutePeriodTypeStartViewModel(display, controlContextProvider);
                _periodTypeAbsoluteEndViewModel = new AbsolutePeriodTypeViewModel(display, ParameterDisplayId.End, controlContextProvider);

                // The start model comes first, then the end model.
                _parameters = new List<IParameterViewModel>()
                {
                    _periodTypeAbsoluteStartViewModel,
                    _periodTypeAbsoluteEndViewModel
                };
            }
            catch (Exception e)
            {
                Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ILogger>().Error(e);
            }
        }

        #endregion

        #region Implementation of IAbsolutePeriodTypeRangeViewModel

        /// <summary>
        /// Gets the absolute start period view model.
        /// </summary>
        public IAbsolutePeriodTypeStartViewModel AbsolutePeriodTypeStartViewModel
        {
            get { return _periodTypeAbsoluteStartViewModel; }
        }
        /// <summary>
        /// Gets the absolute end period view model.
        /// </summary>
        public IAbsolutePeriodTypeViewModel AbsolutePeriodTypeEndViewModel
        {
            get { return _periodTypeAbsoluteEndViewModel; }
        }

        #endregion

        #region Implementation of BaseParametersViewModel


        /// <summary>
        /// Returns the list of parameters for this view model 
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get { return _parameters; }
        }
        #endregion
    }
}
