/*
 * Base for setting validators that need the adapter. It stores the constructor's adapter in
 * _adapter for use in subclasses' ValidateValue.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Validation;
using MITEZA.StylesAndCyclesUi.Resources;
using MITEZA.StylesAndCyclesUi.Shared;
using System.Windows.Controls;

namespace MITEZA.StylesAndCyclesUi.Styles.Validators
{
    public abstract class AdapteredStyleSettingValidator : StyleSettingValidator
    {
        protected IStylesAndCyclesAdapter _adapter;
        public AdapteredStyleSettingValidator(IStylesAndCyclesAdapter adapter) : base()
        {
            _adapter = adapter;

        }
    }
}
