using System.Collections.Generic;

using FENDALIO.Linking.Interfaces;

using MITEZA.PubSub;

namespace MITEZA.Linking.Helper
{
	/// <summary>
	/// Applies highlighting to link destinations and tells the ribbon to refresh afterwards.
	/// </summary>
	public class BaseHighlightLinkedItemsHelper
	{
		public const string InvalidateRibbon = "InValidateUIRibbon";

		/// <summary>
		/// Highlights the links provided
		/// </summary>
		/// <param name="linkDestinations">The links to highlight</param>
		public static void HighlightLinks(IEnumerable<ILinkDestination> linkDestinations)
		{
			foreach (ILinkDestination ld in linkDestinations)
			{
				HighlightLink(ld);
			}
			// One ribbon refresh after the whole batch rather than one per link.
			EventAggregator.getInstance().Publish<string>(InvalidateRibbon);
		}

		/// <summary>
		/// Unhighlights the linkDestinations provided.
		/// </summary>
		/// <param name="linkDestinations">Link Destinations</param>
		public static void UnHighlightLinks(IEnumerable<ILinkDestination> linkDestinations)
		{
			foreach (ILinkDestination ld in linkDestinations)
			{
				UnHighlightLink(ld);
			}

			EventAggregator.getInstance().Publish<string>(InvalidateRibbon);
		}

		/// <summary>
		/// True as soon as one destination is highlighted; an empty list gives false.
		/// </summary>
		public static bool RemoveHighlightCanExecuteCheck(IEnumerable<ILinkDestination> linkDestinations)
		{
			foreach(ILinkDestination linkDestination in linkDestinations)
			{
				if (RemoveHighlightCanExecuteCheck(linkDestination))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Highlights the link destination.
		/// </summary>
		/// <param name="linkDestination">Link Destination</param>
		public static void HighlightLink(ILinkDestination linkDestination)
		{
			linkDestination.HighlightLinkDestination();
		}

		/// <summary>
		/// Unhighlights the link destination.
		/// </summary>
		/// <param name="linkDestination">The link destination.</param>
		/// <returns>True if removed successfully, otherwise false.</returns>
		public static bool UnHighlightLink(ILinkDestination linkDestination)
		{
			return linkDestination.UnHighlightLinkDestination();
		}

		public static bool RemoveHighlightCanExecuteCheck(ILinkDestination linkDestination)
		{
			// The true argument is passed through unchanged to the destination's own highlight
			// check.
			return linkDestination.IsLinkDestinationHighlighted(true);
		}
	}
}
