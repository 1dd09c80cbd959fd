using FENDALIO.Linking.Interfaces;
using FENDALIO.WordLinking.DestinationWrappers;
using System.Collections.Generic;
using System.Threading;

namespace FENDALIO.WordLinking.LinkDestinations
{
	internal static class LinkDestinationExtensions
	{
		public static void AddWithUpdate(this Dictionary<long, ILinkDestination> result, IEnumerable<ILinkDestination> destinations)
		{
			foreach (var destination in destinations)
			{
				// A duplicate ID gets a new one. The 1 ms sleep gives the time-based generator a
				// different value before LinkInfo is written back to the destination.
				if (result.ContainsKey(destination.LinkInfo.DestinationId))
				{
					//This case is when we save a valid PT document with destinations to new format, since versions < 9.3 write time on shapes and tables is the same.
					Thread.Sleep(1);
					destination.LinkInfo.GenerateDestinationId();
					destination.UpdateLinkInfo();
				}
				result.Add(destination.LinkInfo.DestinationId, destination);
			}
		}
	}
}
