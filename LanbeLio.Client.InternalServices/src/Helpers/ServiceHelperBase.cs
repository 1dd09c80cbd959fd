/*
 * Runs a function against a service resolved from a Unity container, or returns a fallback value
 * when that service type is not registered. The instance overload uses the container given to the
 * constructor.
 */
using System;

using Microsoft.Practices.Unity;

namespace LanbeLio.Client.InternalServices.Helpers
{
    public class ServiceHelperBase
    {
        protected IUnityContainer _container;

        public ServiceHelperBase(IUnityContainer container)
        {
            _container = container;
        }

        public static TReturn Call<TService, TReturn>(Func<TService, TReturn> caller, IUnityContainer container, 
            TReturn defaultValue = default(TReturn))
        {
            if (container.IsRegistered<TService>())
            {
                TService service = container.Resolve<TService>();
                return caller(service);
            }
            else
            {
                // For example, Call<IAuthenticationService, bool>(s => s.HasLoggedIn) returns
                // false when no IAuthenticationService is registered.
                return defaultValue;
            }
        }

        public TReturn Call<TService, TReturn>(Func<TService, TReturn> caller, TReturn defaultValue = default(TReturn))
        {
            return Call(caller, _container, defaultValue);
        }
    }
}
