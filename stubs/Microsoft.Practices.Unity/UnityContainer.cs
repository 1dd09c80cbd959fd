// Stand-in for Unity 2's container (Microsoft.Practices.Unity.UnityContainer): type mappings,
// named registrations, lifetimes, constructor/property/method injection, child containers and
// extensions that see every object built.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.Unity
{
    public class UnityContainer : IUnityContainer
    {
        private class Key : IEquatable<Key>
        {
            public readonly Type Type;
            public readonly string Name;

            public Key(Type type, string name)
            {
                Type = type;
                Name = string.IsNullOrEmpty(name) ? null : name;
            }

            public bool Equals(Key other) => other != null && other.Type == Type && other.Name == Name;
            public override bool Equals(object obj) => Equals(obj as Key);
            public override int GetHashCode() => Type.GetHashCode() ^ (Name?.GetHashCode() ?? 0);
        }

        /// <summary>How the object under one (type, name) key is built and kept.</summary>
        private class Registration
        {
            public LifetimeManager Lifetime;
            public List<InjectionMember> Members = new List<InjectionMember>();
        }

        private readonly UnityContainer parent;
        private readonly object sync = new object();
        private readonly Dictionary<Key, Type> mappings = new Dictionary<Key, Type>();
        private readonly Dictionary<Key, Registration> registrations = new Dictionary<Key, Registration>();
        private readonly List<PostBuildUpHandler> postBuildUp = new List<PostBuildUpHandler>();
        private readonly List<IDisposable> owned = new List<IDisposable>();
        private readonly List<UnityContainerExtension> extensions = new List<UnityContainerExtension>();

        public UnityContainer() : this(null)
        {
        }

        private UnityContainer(UnityContainer parent)
        {
            this.parent = parent;
        }

        public IUnityContainer Parent => parent;

        public IUnityContainer RegisterType(Type from, Type to, string name, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            to = to ?? from;
            lock (sync)
            {
                if (from != null && from != to)
                    mappings[new Key(from, name)] = to;
                var registration = new Registration { Lifetime = lifetimeManager };
                registration.Members.AddRange(injectionMembers ?? new InjectionMember[0]);
                // A lifetime manager already in use is taken again here; Unity throws
                // InvalidOperationException when one is reused.
                Own(lifetimeManager);
                registrations[new Key(to, name)] = registration;
            }
            return this;
        }

        public IUnityContainer RegisterInstance(Type t, string name, object instance, LifetimeManager lifetime)
        {
            lifetime = lifetime ?? new ContainerControlledLifetimeManager();
            lifetime.SetValue(instance);
            lock (sync)
            {
                Own(lifetime);
                registrations[new Key(t, name)] = new Registration { Lifetime = lifetime };
            }
            return this;
        }

        private void Own(LifetimeManager lifetime)
        {
            if (lifetime is IDisposable disposable)
                owned.Add(disposable);
        }

        public bool IsRegistered(Type t, string name)
        {
            var key = new Key(t, name);
            for (var c = this; c != null; c = c.parent)
                lock (c.sync)
                    if (c.mappings.ContainsKey(key) || c.registrations.ContainsKey(key))
                        return true;
            return false;
        }

        public IEnumerable<object> ResolveAll(Type t)
        {
            var names = new List<string>();
            for (var c = this; c != null; c = c.parent)
                lock (c.sync)
                    names.AddRange(c.mappings.Keys.Concat(c.registrations.Keys).Where(k => k.Type == t && k.Name != null).Select(k => k.Name));
            return names.Distinct().Select(n => Resolve(t, n)).ToList();
        }

        public object Resolve(Type t, string name)
        {
            try
            {
                return DoResolve(t, name);
            }
            catch (ResolutionFailedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ResolutionFailedException(t, name, ex.Message, ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
            }
        }

        private object DoResolve(Type t, string name)
        {
            if (t == typeof(IUnityContainer) || t == typeof(UnityContainer))
                return this;

            var to = Find(c => c.mappings, new Key(t, name)) ?? t;
            var registration = Find(c => c.registrations, new Key(to, name));

            var lifetime = registration?.Lifetime;
            if (lifetime == null)
                return Build(t, to, name, registration);

            lock (lifetime)
            {
                var existing = lifetime.GetValue();
                if (existing != null)
                    return existing;
                var built = Build(t, to, name, registration);
                lifetime.SetValue(built);
                return built;
            }
        }

        private TValue Find<TValue>(Func<UnityContainer, Dictionary<Key, TValue>> table, Key key) where TValue : class
        {
            for (var c = this; c != null; c = c.parent)
                lock (c.sync)
                    if (table(c).TryGetValue(key, out var value))
                        return value;
            return null;
        }

        private object Build(Type requested, Type type, string name, Registration registration)
        {
            if (type.IsInterface || type.IsAbstract || type.ContainsGenericParameters)
                throw new ResolutionFailedException(requested, name, string.Format("The type {0} cannot be constructed; register a mapping for it.", type));

            var members = registration?.Members ?? new List<InjectionMember>();
            var instance = Construct(type, members.OfType<InjectionConstructor>().LastOrDefault());

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = property.GetCustomAttribute<DependencyAttribute>();
                if (attribute != null && property.CanWrite)
                    property.SetValue(instance, Resolve(property.PropertyType, attribute.Name));
            }

            foreach (var injection in members.OfType<InjectionProperty>())
            {
                var property = type.GetProperty(injection.PropertyName, BindingFlags.Public | BindingFlags.Instance)
                    ?? throw new InvalidOperationException(string.Format("The type {0} has no property {1}.", type, injection.PropertyName));
                property.SetValue(instance, injection.HasValue ? ValueOf(injection.PropertyValue) : Resolve(property.PropertyType, null));
            }

            foreach (var injection in members.OfType<InjectionMethod>())
            {
                var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == injection.MethodName && Matches(m.GetParameters(), injection.MethodParameters))
                    ?? throw new InvalidOperationException(string.Format("The type {0} has no method {1} taking the given values.", type, injection.MethodName));
                method.Invoke(instance, injection.MethodParameters.Select(ValueOf).ToArray());
            }

            var context = new BuildContext { Container = this, RequestedType = requested, Name = name, Members = members };
            foreach (var handler in PostBuildUpHandlers())
                instance = handler(instance, context);
            return instance;
        }

        private IEnumerable<PostBuildUpHandler> PostBuildUpHandlers()
        {
            var chain = new List<UnityContainer>();
            for (var c = this; c != null; c = c.parent)
                chain.Insert(0, c);
            foreach (var c in chain)
            {
                PostBuildUpHandler[] handlers;
                lock (c.sync)
                    handlers = c.postBuildUp.ToArray();
                foreach (var h in handlers)
                    yield return h;
            }
        }

        private object Construct(Type type, InjectionConstructor injection)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance);
            if (injection != null)
            {
                var chosen = constructors.FirstOrDefault(c => Matches(c.GetParameters(), injection.ParameterValues))
                    ?? throw new InvalidOperationException(string.Format("The type {0} has no constructor taking the given values.", type));
                return chosen.Invoke(injection.ParameterValues.Select(ValueOf).ToArray());
            }

            // With several longest constructors this takes the first; Unity throws because it
            // cannot choose between them.
            var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectionConstructorAttribute), false))
                ?? constructors.OrderByDescending(c => c.GetParameters().Length).FirstOrDefault()
                ?? throw new InvalidOperationException(string.Format("The type {0} has no public constructor.", type));
            var arguments = constructor.GetParameters()
                .Select(p => Resolve(p.ParameterType, p.GetCustomAttribute<DependencyAttribute>()?.Name))
                .ToArray();
            return constructor.Invoke(arguments);
        }

        /// <summary>A Type given as a value means "resolve this type"; parameter values resolve themselves.</summary>
        private object ValueOf(object value)
        {
            if (value is InjectionParameterValue parameter)
                return parameter.GetValue(this);
            if (value is Type type)
                return Resolve(type, null);
            return value;
        }

        private static bool Matches(ParameterInfo[] parameters, object[] values)
        {
            if (parameters.Length != values.Length)
                return false;
            for (int i = 0; i < values.Length; i++)
            {
                var target = parameters[i].ParameterType;
                var value = values[i];
                Type given = value is InjectionParameterValue p ? p.ParameterType : value as Type ?? value?.GetType();
                if (given == null ? target.IsValueType : !target.IsAssignableFrom(given))
                    return false;
            }
            return true;
        }

        public IUnityContainer AddExtension(UnityContainerExtension extension)
        {
            lock (sync)
                extensions.Add(extension);
            extension.InitializeExtension(new ExtensionContext(this, new HandlerList(this)));
            return this;
        }

        /// <summary>Adds handlers to this container's list under its lock.</summary>
        private class HandlerList : System.Collections.ObjectModel.Collection<PostBuildUpHandler>
        {
            private readonly UnityContainer owner;

            public HandlerList(UnityContainer owner)
            {
                this.owner = owner;
            }

            protected override void InsertItem(int index, PostBuildUpHandler item)
            {
                base.InsertItem(index, item);
                lock (owner.sync)
                    owner.postBuildUp.Add(item);
            }
        }

        public IUnityContainer CreateChildContainer()
        {
            var child = new UnityContainer(this);
            lock (sync)
                owned.Add(child);
            return child;
        }

        public void Dispose()
        {
            IDisposable[] toDispose;
            lock (sync)
            {
                toDispose = owned.AsEnumerable().Reverse().ToArray();
                owned.Clear();
            }
            foreach (var disposable in toDispose)
                disposable.Dispose();
        }
    }
}
