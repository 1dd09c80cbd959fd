/*
 * Exposes one factory object through a static field, and each CreateAdapter call builds a new
 * adapter returned as the shared adapter interface.
 */
using FENDALIO.Interfaces;

namespace MITEZA.WordOfficeToolsManagerApi
{
	public class WordOfficeToolsManagerAdapterFactory : IAdapterFactory<IOfficeToolsManagerAdapter>
	{
		#region [RegionSingleton]

		public static WordOfficeToolsManagerAdapterFactory Instance = new WordOfficeToolsManagerAdapterFactory();

		/// <summary>
		/// Private, so code outside this class must go through Instance.
		/// </summary>
		private WordOfficeToolsManagerAdapterFactory()
		{
		}

		#endregion

		#region [Implementation of IAdapterFactory<IOfficeToolsManagerAdapter>]

		public IOfficeToolsManagerAdapter CreateAdapter()
		{
			// Nothing is cached, so every call yields a separate adapter.
			return new WordOfficeToolsManagerAdapter();
		}

		#endregion
	}
}
