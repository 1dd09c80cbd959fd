/*
 * Picture destination validator with no state or checks of its own.
 */
using FENDALIO.Linking.Validators;

namespace FENDALIO.PowerPointLinking.Validators
{
	public class PowerPointPictureDestinationValidator : DestinationValidator
	{
		public PowerPointPictureDestinationValidator()
		{
		}
	}
}
