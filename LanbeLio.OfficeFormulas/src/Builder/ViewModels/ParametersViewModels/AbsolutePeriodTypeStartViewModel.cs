/*
 * Specialises the absolute period view model for the start of a range by reading its display
 * settings under ParameterDisplayId.Start. It lists only itself as its parameter, and it takes
 * migrated selections only from another start view model.
 */
using System.Collections.Generic;
using System.Linq;

using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.Controls;

namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    public class AbsolutePeriodTypeStartViewModel : AbsolutePeriodTypeViewModel, IAbsolutePeriodTypeStartViewModel
    {
        private List<IParameterViewModel> _parameters;

        public AbsolutePeriodTypeStartViewModel(ParametersViewDisplay display, ControlDisplayContextProvider controlContextProvider)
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
                if (_parameters == null)
                {
                    _parameters = new List<IParameterViewModel>() { this };
                }
                return _parameters;
            }
        }

        public override void MigrateSelection(IParameterViewModel from)
        {
            // Any other source is ignored, so the current selection and Value stay as they are.
            if (from is IAbsolutePeriodTypeStartViewModel)
            {
                // The finally block resumes notifications even if the base migration throws, such
                // as the ArgumentException that OnSelectedValueChanged raises for an unsupported
                // ValueType.
                SuspendPropertyChanges();
                try
                { base.MigrateSelection(from); }
                finally
                { ResumePropertyChanges(); }
            }
        }
    }
}
