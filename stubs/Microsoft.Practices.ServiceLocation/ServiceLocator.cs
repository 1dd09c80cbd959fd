// Stand-in for CommonServiceLocator 1 (Microsoft.Practices.ServiceLocation): the static locator,
// the locator interface and the base class that turns lookup failures into ActivationException.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.ServiceLocation
{
    public delegate IServiceLocator ServiceLocatorProvider();

    public interface IServiceLocator : IServiceProvider
    {
        object GetInstance(Type serviceType);
        object GetInstance(Type serviceType, string key);
        IEnumerable<object> GetAllInstances(Type serviceType);
        TService GetInstance<TService>();
        TService GetInstance<TService>(string key);
        IEnumerable<TService> GetAllInstances<TService>();
    }

    public static class ServiceLocator
    {
        private static ServiceLocatorProvider currentProvider;

        public static IServiceLocator Current
        {
            get
            {
                if (currentProvider == null)
                    throw new InvalidOperationException("ServiceLocator.SetLocatorProvider has not been called.");
                return currentProvider();
            }
        }

        public static void SetLocatorProvider(ServiceLocatorProvider newProvider)
        {
            currentProvider = newProvider;
        }
    }

    /// <summary>
    /// Unlike the library's, this exception has no serialization constructor, so it cannot be
    /// deserialized.
    /// </summary>
    [Serializable]
    public class ActivationException : Exception
    {
        public ActivationException() { }
        public ActivationException(string message) : base(message) { }
        public ActivationException(string message, Exception innerException) : base(message, innerException) { }
    }

    public abstract class ServiceLocatorImplBase : IServiceLocator
    {
        public virtual object GetService(Type serviceType) => GetInstance(serviceType, null);

        public virtual object GetInstance(Type serviceType) => GetInstance(serviceType, null);

        public virtual object GetInstance(Type serviceType, string key)
        {
            try
            {
                return DoGetInstance(serviceType, key);
            }
            catch (Exception ex)
            {
                // The message is fixed here; the library builds it in overridable formatting
                // methods.
                throw new ActivationException(string.Format("Activation error occurred while trying to get instance of type {0}, key \"{1}\"", serviceType.Name, key), ex);
            }
        }

        public virtual IEnumerable<object> GetAllInstances(Type serviceType)
        {
            try
            {
                return DoGetAllInstances(serviceType).ToList();
            }
            catch (Exception ex)
            {
                throw new ActivationException(string.Format("Activation error occurred while trying to get all instances of type {0}", serviceType.Name), ex);
            }
        }

        public virtual TService GetInstance<TService>() => (TService)GetInstance(typeof(TService), null);

        public virtual TService GetInstance<TService>(string key) => (TService)GetInstance(typeof(TService), key);

        public virtual IEnumerable<TService> GetAllInstances<TService>() => GetAllInstances(typeof(TService)).Cast<TService>();

        protected abstract object DoGetInstance(Type serviceType, string key);

        protected abstract IEnumerable<object> DoGetAllInstances(Type serviceType);
    }
}
