using System;
using System.Collections.Generic;
using System.Linq;

using FENDALIO.Logging;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;


namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// Represents a view model that is backed by an <see cref="AbsoluteDateRangeDisplay">AbsoluteDateRange display object</see>.
    /// </summary>
    public class AbsoluteDateRangeViewModel : BaseParametersViewModel, IAbsoluteDateRangeViewModel
    {
        #region Fields

        /// <summary>
        /// The name of this class for logging purposes.
        /// </summary>
        public const string ClassName = "AbsoluteDateRangeViewModel";

        private IAbsoluteDateStartViewModel _dateAbsoluteStartViewModel;
        private IDateViewModel _dateAbsoluteEndViewModel;

        private List<IParameterViewModel> _parameters;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AbsoluteDateRangeViewModel class.
        /// </summary>
        /// <param name="display">The display settings for this model.</param>
        public AbsoluteDateRangeViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : base(display, controlContextProvider)
        {
            // If either child model fails to build, the error is only logged and the object still
            // exists; _parameters then stays null, so Parameters returns null and callers must
            // allow for that.
            try
            {
                _dateAbsoluteStartViewModel = new AbsoluteDateStartViewModel(display, controlContextProvider);
                _dateAbsoluteEndViewModel = new DateViewModel(display, ParameterDisplayId.End, controlContextProvider);

                // The order is start then end, so consumers that walk Parameters see the start
                // date first.
                _parameters = new List<IParameterViewModel>()
                {
                    _dateAbsoluteStartViewModel,
                    _dateAbsoluteEndViewModel
                };

            }
            catch (Exception e)
            {
                // The logger is fetched through the service locator at failure time, so a locator
                // must be configured before this constructor can report errors.
                Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ILogger>().Error(e);
            }

        }

        #endregion

        #region Implementation of IAbsoluteDateRangeViewModel

        /// <summary>
        /// Gets the absolute start date view model.
        /// </summary>
        public IAbsoluteDateStartViewModel AbsoluteDateStartViewModel
        {
            get { return _dateAbsoluteStartViewModel; }
        }
        /// <summary>
        /// Gets the absolute end date view model.
        /// </summary>
        public IDateViewModel AbsoluteDateEndViewModel
        {
            get { return _dateAbsoluteEndViewModel; }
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

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// The start side of a date range; it is a DateViewModel fixed to ParameterDisplayId.Start so
    /// it can be told apart from the end model by type during migration.
    /// </summary>
    public class AbsoluteDateStartViewModel : DateViewModel, IAbsoluteDateStartViewModel
    {
        private List<IParameterViewModel> _parameters;

        public AbsoluteDateStartViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
            : base(display, ParameterDisplayId.Start, controlContextProvider)
        {

        }


        /// <summary>
        /// Gets the collection of parameter view models created on behalf of this view model. Returns a collection 
        /// containing the currrent view model 
        /// </summary>
        public override List<IParameterViewModel> Parameters
        {
            get
            {
                // Built on first read and then reused, so the same list instance is returned every
                // time; it always holds just this model.
                if (_parameters == null)
                {
                    _parameters = new List<IParameterViewModel>() { this };
                }
                return _parameters;
            }
        }

        /// <summary>
        /// Only another start model is migrated from; an end or plain date model is ignored, so a
        /// start date never takes an end date's selection.
        /// </summary>
        public override void MigrateSelection(IParameterViewModel from)
        {
            if (from is IAbsoluteDateStartViewModel)
            {
                // Change notifications are held while the base copies the values, and the finally
                // ensures they resume even if the copy throws.
                SuspendPropertyChanges();
                try
                { base.MigrateSelection(from); }
                finally
                { ResumePropertyChanges(); }
            }
        }
    }
}
