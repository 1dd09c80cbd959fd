// Stand-in for Unity 2's registration parts (Microsoft.Practices.Unity): lifetime managers,
// injection members, parameter values and the [Dependency] attribute, as the callers use them.
using System;
using System.Linq;

namespace Microsoft.Practices.Unity
{
    public abstract class LifetimeManager
    {
        public abstract object GetValue();
        public abstract void SetValue(object newValue);
        public abstract void RemoveValue();
    }

    /// <summary>One instance per registration, held (and disposed) by the container.</summary>
    public class ContainerControlledLifetimeManager : LifetimeManager, IDisposable
    {
        private object value;

        public override object GetValue() => value;

        public override void SetValue(object newValue) => value = newValue;

        public override void RemoveValue() => Dispose();

        public void Dispose()
        {
            var disposable = value as IDisposable;
            value = null;
            disposable?.Dispose();
        }
    }

    /// <summary>A registration detail handed to RegisterType; the container and its extensions read them.</summary>
    public abstract class InjectionMember
    {
    }

    /// <summary>Picks the constructor whose parameters take the given values.</summary>
    public class InjectionConstructor : InjectionMember
    {
        public InjectionConstructor(params object[] parameterValues)
        {
            ParameterValues = parameterValues ?? new object[0];
        }

        public object[] ParameterValues { get; }
    }

    /// <summary>Sets a property: to the given value, or to what the container resolves for its type.</summary>
    public class InjectionProperty : InjectionMember
    {
        public InjectionProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        public InjectionProperty(string propertyName, object propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
            HasValue = true;
        }

        public string PropertyName { get; }
        public object PropertyValue { get; }
        public bool HasValue { get; }
    }

    /// <summary>Calls a method on the built object with the given values.</summary>
    public class InjectionMethod : InjectionMember
    {
        public InjectionMethod(string methodName, params object[] methodParameters)
        {
            MethodName = methodName;
            MethodParameters = methodParameters ?? new object[0];
        }

        public string MethodName { get; }
        public object[] MethodParameters { get; }
    }

    /// <summary>A value given to a constructor, property or method: fixed or resolved at build time.</summary>
    public abstract class InjectionParameterValue
    {
        public abstract Type ParameterType { get; }

        public abstract object GetValue(IUnityContainer container);
    }

    public class InjectionParameter : InjectionParameterValue
    {
        private readonly Type type;
        private readonly object value;

        public InjectionParameter(Type parameterType, object parameterValue)
        {
            type = parameterType;
            value = parameterValue;
        }

        public InjectionParameter(object parameterValue) : this(parameterValue.GetType(), parameterValue)
        {
        }

        public override Type ParameterType => type;

        public override object GetValue(IUnityContainer container) => value;
    }

    public class InjectionParameter<TParameter> : InjectionParameter
    {
        public InjectionParameter(TParameter parameterValue) : base(typeof(TParameter), parameterValue)
        {
        }
    }

    public class ResolvedParameter : InjectionParameterValue
    {
        private readonly Type type;

        public ResolvedParameter(Type parameterType) : this(parameterType, null)
        {
        }

        public ResolvedParameter(Type parameterType, string name)
        {
            type = parameterType;
            Name = name;
        }

        public string Name { get; }

        public override Type ParameterType => type;

        public override object GetValue(IUnityContainer container) => container.Resolve(type, Name);
    }

    public class ResolvedParameter<TParameter> : ResolvedParameter
    {
        public ResolvedParameter() : base(typeof(TParameter))
        {
        }

        public ResolvedParameter(string name) : base(typeof(TParameter), name)
        {
        }
    }

    /// <summary>Marks a property or constructor parameter to be resolved from the container, optionally by name.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter | AttributeTargets.Field)]
    public sealed class DependencyAttribute : Attribute
    {
        public DependencyAttribute() : this(null)
        {
        }

        public DependencyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Marks the constructor the container uses when no InjectionConstructor is registered.</summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectionConstructorAttribute : Attribute
    {
    }

    [Serializable]
    public class ResolutionFailedException : Exception
    {
        public ResolutionFailedException(Type typeRequested, string nameRequested, string message, Exception innerException = null)
            : base(string.Format("Resolution of the dependency failed, type = \"{0}\", name = \"{1}\". {2}", typeRequested, nameRequested ?? "(none)", message), innerException)
        {
            TypeRequested = typeRequested?.FullName;
            NameRequested = nameRequested;
        }

        public string TypeRequested { get; }
        public string NameRequested { get; }
    }
}

namespace Microsoft.Practices.Unity.Utility
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
        }

        public static void ArgumentNotNullOrEmpty(string argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
            if (argumentValue.Length == 0)
                throw new ArgumentException("The provided string argument must not be empty.", argumentName);
        }
    }
}
