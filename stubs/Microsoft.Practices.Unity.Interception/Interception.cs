// Stand-in for Unity 2's interception extension (Microsoft.Practices.Unity.InterceptionExtension):
// registrations that name an interceptor get a proxy whose calls run through the registered
// behaviours before (or instead of) reaching the target. Both interceptor kinds use RealProxy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Microsoft.Practices.Unity.InterceptionExtension
{
    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();

    public interface IInterceptionBehavior
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

        IEnumerable<Type> GetRequiredInterfaces();

        bool WillExecute { get; }
    }

    public interface IParameterCollection : IEnumerable
    {
        object this[int index] { get; }
        int Count { get; }
    }

    public interface IMethodInvocation
    {
        IParameterCollection Inputs { get; }
        IParameterCollection Arguments { get; }
        MethodBase MethodBase { get; }
        object Target { get; }
        IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs);
        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    public interface IMethodReturn
    {
        object ReturnValue { get; set; }
        Exception Exception { get; set; }
    }

    /// <summary>Makes the proxy that stands for an intercepted object.</summary>
    public interface IInstanceInterceptor
    {
        object CreateProxy(Type interceptedType, object target, IList<IInterceptionBehavior> behaviors);
    }

    /// <summary>Intercepts a MarshalByRefObject class (or an interface) through a transparent proxy.</summary>
    public class TransparentProxyInterceptor : IInstanceInterceptor
    {
        public object CreateProxy(Type interceptedType, object target, IList<IInterceptionBehavior> behaviors)
        {
            if (!interceptedType.IsInterface && !typeof(MarshalByRefObject).IsAssignableFrom(interceptedType))
                throw new InvalidOperationException(string.Format("The type {0} is neither an interface nor a MarshalByRefObject and cannot be intercepted by a transparent proxy.", interceptedType));
            return new InterceptingRealProxy(interceptedType, target, behaviors).GetTransparentProxy();
        }
    }

    /// <summary>Intercepts the calls made through the resolved interface.</summary>
    public class InterfaceInterceptor : IInstanceInterceptor
    {
        public object CreateProxy(Type interceptedType, object target, IList<IInterceptionBehavior> behaviors)
        {
            if (!interceptedType.IsInterface)
                throw new InvalidOperationException(string.Format("The type {0} is not an interface and cannot be intercepted by an interface interceptor.", interceptedType));
            return new InterceptingRealProxy(interceptedType, target, behaviors).GetTransparentProxy();
        }
    }

    /// <summary>Names the interceptor for a registration.</summary>
    public class Interceptor<TInterceptor> : InjectionMember, IInterceptorMember where TInterceptor : IInstanceInterceptor, new()
    {
        IInstanceInterceptor IInterceptorMember.CreateInterceptor() => new TInterceptor();
    }

    internal interface IInterceptorMember
    {
        IInstanceInterceptor CreateInterceptor();
    }

    internal interface IBehaviorMember
    {
        IInterceptionBehavior Resolve(IUnityContainer container);
    }

    /// <summary>Adds a behaviour (resolved from the container, optionally by name) to a registration's pipeline.</summary>
    public class InterceptionBehavior<TBehavior> : InjectionMember, IBehaviorMember where TBehavior : IInterceptionBehavior
    {
        public InterceptionBehavior() : this(null)
        {
        }

        public InterceptionBehavior(string name)
        {
            Name = name;
        }

        public string Name { get; }

        IInterceptionBehavior IBehaviorMember.Resolve(IUnityContainer container) => (IInterceptionBehavior)container.Resolve(typeof(TBehavior), Name);
    }

    /// <summary>The container extension: wraps each built object whose registration names an interceptor.</summary>
    public class Interception : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.PostBuildUp.Add(Intercept);
        }

        private static object Intercept(object built, BuildContext context)
        {
            var interceptor = context.Members.OfType<IInterceptorMember>().LastOrDefault();
            if (interceptor == null)
                return built;

            // Behaviours' GetRequiredInterfaces is never read, so the proxy gets no extra
            // interfaces; Unity adds them to the proxy.
            var behaviors = context.Members.OfType<IBehaviorMember>()
                .Select(m => m.Resolve(context.Container))
                .Where(b => b.WillExecute)
                .ToList();
            return interceptor.CreateInterceptor().CreateProxy(context.RequestedType, built, behaviors);
        }
    }

    internal class ParameterCollection : IParameterCollection
    {
        private readonly object[] arguments;
        private readonly int[] indexes;

        public ParameterCollection(object[] arguments, IEnumerable<int> indexes)
        {
            this.arguments = arguments;
            this.indexes = indexes.ToArray();
        }

        public object this[int index] => arguments[indexes[index]];

        public int Count => indexes.Length;

        public IEnumerator GetEnumerator() => indexes.Select(i => arguments[i]).GetEnumerator();
    }

    internal class MethodReturn : IMethodReturn
    {
        public object ReturnValue { get; set; }
        public Exception Exception { get; set; }
        public object[] Arguments { get; set; }
    }

    internal class MethodInvocation : IMethodInvocation
    {
        private readonly object[] arguments;

        public MethodInvocation(object target, MethodBase method, object[] arguments)
        {
            Target = target;
            MethodBase = method;
            this.arguments = arguments;
            var parameters = method.GetParameters();
            Arguments = new ParameterCollection(arguments, Enumerable.Range(0, parameters.Length));
            Inputs = new ParameterCollection(arguments, Enumerable.Range(0, parameters.Length).Where(i => !parameters[i].IsOut));
        }

        public IParameterCollection Inputs { get; }
        public IParameterCollection Arguments { get; }
        public MethodBase MethodBase { get; }
        public object Target { get; }

        /// <summary>
        /// The outputs argument is ignored and out/ref values come from the argument array as the
        /// target left it; Unity takes them from outputs.
        /// </summary>
        public IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs)
            => new MethodReturn { ReturnValue = returnValue, Arguments = arguments };

        public IMethodReturn CreateExceptionMethodReturn(Exception ex)
            => new MethodReturn { Exception = ex, Arguments = arguments };

        /// <summary>The end of the pipeline: the call on the real object.</summary>
        public IMethodReturn InvokeTarget()
        {
            try
            {
                return CreateMethodReturn(MethodBase.Invoke(Target, arguments));
            }
            catch (TargetInvocationException ex)
            {
                return CreateExceptionMethodReturn(ex.InnerException);
            }
        }
    }

    internal class InterceptingRealProxy : RealProxy, IRemotingTypeInfo
    {
        private readonly object target;
        private readonly IList<IInterceptionBehavior> behaviors;

        public InterceptingRealProxy(Type interceptedType, object target, IList<IInterceptionBehavior> behaviors)
            : base(interceptedType)
        {
            this.target = target;
            this.behaviors = behaviors;
            TypeName = target.GetType().AssemblyQualifiedName;
        }

        public string TypeName { get; set; }

        /// <summary>
        /// Any type the target is an instance of passes this check; Unity's interface interceptor
        /// proxy implements only the intercepted and required interfaces.
        /// </summary>
        public bool CanCastTo(Type fromType, object o) => fromType.IsInstanceOfType(target);

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var args = call.Args ?? new object[0];
            var invocation = new MethodInvocation(target, call.MethodBase, args);

            int next = 0;
            GetNextInterceptionBehaviorDelegate getNext = null;
            getNext = () =>
            {
                if (next < behaviors.Count)
                    return behaviors[next++].Invoke;
                return (input, _) => ((MethodInvocation)input).InvokeTarget();
            };

            var result = (MethodReturn)getNext()(invocation, getNext);
            if (result.Exception != null)
                return new ReturnMessage(result.Exception, call);
            return new ReturnMessage(result.ReturnValue, result.Arguments, result.Arguments.Length, call.LogicalCallContext, call);
        }
    }
}
