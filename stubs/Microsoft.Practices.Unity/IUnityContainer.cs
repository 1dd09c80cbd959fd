// Stand-in for the Unity 2 dependency-injection container (Microsoft.Practices.Unity): the container
// interface, the extension base and the generic helpers that callers use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    public interface IUnityContainer : IDisposable
    {
        IUnityContainer Parent { get; }

        IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers);

        IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime);

        object Resolve(Type t, string name);

        IEnumerable<object> ResolveAll(Type t);

        bool IsRegistered(Type t, string name);

        IUnityContainer AddExtension(UnityContainerExtension extension);

        IUnityContainer CreateChildContainer();
    }

    /// <summary>What an extension's post-build handler is told about the object just built.</summary>
    public class BuildContext
    {
        public IUnityContainer Container { get; internal set; }
        public Type RequestedType { get; internal set; }
        public string Name { get; internal set; }
        public IList<InjectionMember> Members { get; internal set; }
    }

    /// <summary>Returns the object to hand out in place of <paramref name="built"/> (or itself).</summary>
    public delegate object PostBuildUpHandler(object built, BuildContext context);

    /// <summary>
    /// Unity's own ExtensionContext has no PostBuildUp list; its extensions add build strategies
    /// and policies instead.
    /// </summary>
    public class ExtensionContext
    {
        internal ExtensionContext(IUnityContainer container, IList<PostBuildUpHandler> postBuildUp)
        {
            Container = container;
            PostBuildUp = postBuildUp;
        }

        public IUnityContainer Container { get; }

        /// <summary>Handlers run on every object the container (or a child of it) builds.</summary>
        public IList<PostBuildUpHandler> PostBuildUp { get; }
    }

    public abstract class UnityContainerExtension
    {
        public IUnityContainer Container { get; private set; }

        protected ExtensionContext Context { get; private set; }

        public void InitializeExtension(ExtensionContext context)
        {
            Context = context;
            Container = context.Container;
            Initialize();
        }

        protected abstract void Initialize();
    }

    public static class UnityContainerExtensions
    {
        public static IUnityContainer RegisterType<T>(this IUnityContainer container, params InjectionMember[] injectionMembers)
            => container.RegisterType(typeof(T), typeof(T), null, null, injectionMembers);

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
            => container.RegisterType(typeof(T), typeof(T), null, lifetimeManager, injectionMembers);

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers)
            => container.RegisterType(typeof(T), typeof(T), name, null, injectionMembers);

        public static IUnityContainer RegisterType<T>(this IUnityContainer container, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
            => container.RegisterType(typeof(T), typeof(T), name, lifetimeManager, injectionMembers);

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
            => container.RegisterType(typeof(TFrom), typeof(TTo), null, null, injectionMembers);

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
            => container.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimeManager, injectionMembers);

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name, params InjectionMember[] injectionMembers) where TTo : TFrom
            => container.RegisterType(typeof(TFrom), typeof(TTo), name, null, injectionMembers);

        public static IUnityContainer RegisterType<TFrom, TTo>(this IUnityContainer container, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
            => container.RegisterType(typeof(TFrom), typeof(TTo), name, lifetimeManager, injectionMembers);

        public static IUnityContainer RegisterInstance<T>(this IUnityContainer container, T instance)
            => container.RegisterInstance(typeof(T), null, instance, new ContainerControlledLifetimeManager());

        public static IUnityContainer RegisterInstance<T>(this IUnityContainer container, string name, T instance)
            => container.RegisterInstance(typeof(T), name, instance, new ContainerControlledLifetimeManager());

        public static IUnityContainer RegisterInstance(this IUnityContainer container, Type t, object instance)
            => container.RegisterInstance(t, null, instance, new ContainerControlledLifetimeManager());

        public static T Resolve<T>(this IUnityContainer container) => (T)container.Resolve(typeof(T), null);

        public static T Resolve<T>(this IUnityContainer container, string name) => (T)container.Resolve(typeof(T), name);

        public static object Resolve(this IUnityContainer container, Type t) => container.Resolve(t, null);

        public static IEnumerable<T> ResolveAll<T>(this IUnityContainer container) => container.ResolveAll(typeof(T)).Cast<T>();

        public static bool IsRegistered<T>(this IUnityContainer container) => container.IsRegistered(typeof(T), null);

        public static bool IsRegistered<T>(this IUnityContainer container, string name) => container.IsRegistered(typeof(T), name);

        public static IUnityContainer AddNewExtension<TExtension>(this IUnityContainer container) where TExtension : UnityContainerExtension, new()
            => container.AddExtension(new TExtension());
    }
}
