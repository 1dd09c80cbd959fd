/*
 * Hands out PowerPoint linking adapters from one shared factory, which needs Initialize to receive
 * an application wrapper before CreateAdapter will work. Each CreateAdapter call returns a new
 * adapter.
 */
using FENDALIO.Interfaces;
using FENDALIO.PowerPointWrappers;
using System;

namespace MITEZA.PowerPointLinkingApi
{
	public class PowerPointLinkingAdapterFactory : IAdapterFactory<ILinkingAdapter>
	{
		/// <summary>
		/// This shared instance is the one passed to the linking dialogs. The private constructor
		/// stops other code from creating more.
		/// </summary>
		public static PowerPointLinkingAdapterFactory Instance = new PowerPointLinkingAdapterFactory();
		private ApplicationWrapper _app = null;

		private PowerPointLinkingAdapterFactory() { }

		/// <summary>
		/// Is required to have been run prior to any CreateAdapter calls. 
		/// </summary>
		public void Initialize(ApplicationWrapper app)
		{
			if (app == null)
				throw new ArgumentNullException("Application cannot be null");

			_app = app;
		}

		public ILinkingAdapter CreateAdapter()
		{
			if (_app == null)
				throw new NullReferenceException("Factory has not been initialized");

			return new ApiPptLinkAdapter();
		}
	}
}
