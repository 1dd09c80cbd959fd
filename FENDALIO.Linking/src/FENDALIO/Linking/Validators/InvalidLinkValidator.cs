/*
 * Does no checking: Validate reports the result given to the constructor, which is UnknownLinkType
 * when none is passed.
 */
namespace FENDALIO.Linking.Validators
{
    public class InvalidLinkValidator : SourceValidator
    {
        private ValidationResult _validationResult;

        public InvalidLinkValidator(LinkInfo li) : this(li, ValidationResult.UnknownLinkType) { }

        public InvalidLinkValidator(LinkInfo li, ValidationResult result) : base(li)
        {
            // Until Validate runs, Result reads NotValidated.
            this.Result = ValidationResult.NotValidated;
            _validationResult = result;
        }

        public override void Validate()
        {
            this.Result = _validationResult;
        }
    }
}
