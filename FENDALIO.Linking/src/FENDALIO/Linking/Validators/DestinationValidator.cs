/*
 * Base for destination validators: Validate checks chart-type support first, then availability,
 * and stores the first failing result, or Success if both pass.
 */
namespace FENDALIO.Linking.Validators
{
    public abstract class DestinationValidator : Validator
    {
        /// <summary>
        /// Destination-specific implementation to determine if Destination is available.
        /// </summary>
        public virtual bool ValidateAvailability()
        {
            return true;
        }

        /// <summary>
        /// Accepts every chart type by default; an override returning false makes Validate stop
        /// with ChartTypeIsNotSupported before availability is checked.
        /// </summary>
        public virtual bool ValidateForSupportedChartType()
        {
            return true;
        }

        public override void Validate()
        {
            if (!ValidateForSupportedChartType())
            {
                this.Result = ValidationResult.ChartTypeIsNotSupported;
                return;
            }

            if (!ValidateAvailability())
            {
                this.Result = ValidationResult.LinkedObjectNotFound;
                return;
            }

            this.Result = ValidationResult.Success;
        }

    }
}
