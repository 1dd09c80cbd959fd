/*
 * Immutable outcome of updating one link destination: the link, whether the update succeeded, and
 * an error message.
 */
namespace FENDALIO.Linking
{
	using FENDALIO.Linking.Interfaces;

	public class UpdateLinkActionResult 
	{
		/// <summary>
		/// A success result carries a null ErrorMessage.
		/// </summary>
		public static UpdateLinkActionResult GetForSuccess(ILinkDestination linkUpdated)
		{
			return new UpdateLinkActionResult(linkUpdated, true);
		}

		/// <summary>
		/// The private constructors leave these two factories as the only way to create a result.
		/// </summary>
		public static UpdateLinkActionResult GetForFailure(ILinkDestination linkUpdated, string errorMessage)
		{
			return new UpdateLinkActionResult(linkUpdated, false, errorMessage);
		}

		private UpdateLinkActionResult(ILinkDestination linkUpdated, bool isSuccess) : this(linkUpdated, isSuccess, null)
		{ }

		private UpdateLinkActionResult(ILinkDestination linkUpdated, bool isSuccess, string errorMessage)
		{
			this.Link = linkUpdated;
			this.IsSuccess = isSuccess;
			this.ErrorMessage = errorMessage;
		}

		public bool IsSuccess { get; }

		public ILinkDestination Link { get; }

		public string ErrorMessage { get; }
	}
}
