/*
 * Tracks a picture destination shape and treats it as available while reading its InHeaderOrFooter
 * property succeeds. Any exception means the shape can no longer be reached.
 */
using FENDALIO.Linking.Validators;
using FENDALIO.WordLinking.DestinationWrappers;

namespace FENDALIO.WordLinking.Validators
{
    public class WordPictureDestinationValidator : DestinationValidator
    {
        IDestinationShapeWrapper _shape;

        public WordPictureDestinationValidator(IDestinationShapeWrapper shape)
        {
            _shape = shape;
        }

        public override bool ValidateAvailability()
        {
            try
            {
                var loc = _shape.InHeaderOrFooter;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The wrapper is swapped only when oldShape is this same reference and the new shape
        /// passes the same probe; otherwise _shape stays unchanged.
        /// </summary>
        public void ReplaceDestinationOnUpdate(IDestinationShapeWrapper oldShape, IDestinationShapeWrapper newShape)
        {
            if (_shape == oldShape)
            {
                try
                {
                    var loc = newShape.InHeaderOrFooter;
                    _shape = newShape;
                }
                catch
                {
                }
            }
        }
    }
}
