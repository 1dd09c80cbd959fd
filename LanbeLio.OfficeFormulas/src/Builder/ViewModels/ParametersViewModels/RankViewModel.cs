/*
 * A parameters view that pairs a start-rank and an end-rank view model, built from the Start and
 * End ParameterDisplay entries respectively. It exposes them both individually and as a two-item
 * Parameters list in start, end order.
 */
using System;
using System.Collections.Generic;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;
using FENDALIO.Logging;
using Microsoft.Practices.ServiceLocation;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public class RankViewModel : BaseParametersViewModel, IRankViewModel
    {
        public const string ClassName = "RankViewModel";

        #region Fields
        private IRankStartViewModel _rankStartViewModel;
        private IRankEndViewModel _rankEndViewModel;

        private List<IParameterViewModel> _parameters;
        #endregion
        
        public RankViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider) : base(display, controlContextProvider)
        {
            // Any exception while building the children is logged through the service locator's
            // ILogger and swallowed, so construction still completes; fields not yet assigned stay
            // null, and their properties return null.
            try
            {
                _rankStartViewModel = new RankStartViewModel(GetParameterDisplay(ParameterDisplayId.Start), controlContextProvider);
                _rankEndViewModel = new RankEndViewModel(GetParameterDisplay(ParameterDisplayId.End), controlContextProvider);
                // The list is built once here, and Parameters returns this same instance on every
                // read.
                _parameters = new List<IParameterViewModel>{ _rankStartViewModel, _rankEndViewModel };
            }
            catch (Exception e)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(e);
            }
        }

        #region IParametersViewModel Methods

        public override List<IParameterViewModel> Parameters
        {
            get { return _parameters; }
        }
        #endregion IParametersViewModel Methods

        #region IRankViewModel Methods

        public IRankStartViewModel RankStartViewModel
        {
            get { return _rankStartViewModel; }
        }

        public IRankEndViewModel RankEndViewModel
        {
            get { return _rankEndViewModel; }
        }

        #endregion IRankViewModel Methods
    }
}
