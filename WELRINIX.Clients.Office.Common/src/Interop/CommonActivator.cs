using System;
using System.Linq;
using System.Runtime.InteropServices;

using Microsoft.Practices.Unity;

namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// What Office's loader creates for an add-in. The static constructor of each derived
    /// activator runs the add-in's bootstrapper; the activator then hands out the add-in from the
    /// container the bootstrapper filled, so its dependencies are injected.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public abstract class CommonActivator
    {
        private readonly Lazy<ConnectBase> addIn;

        protected CommonActivator()
        {
            this.addIn = new Lazy<ConnectBase>(this.ResolveAddIn);
        }

        /// <summary>
        /// The add-in of the activator's assembly, resolved from the container.
        /// </summary>
        public ConnectBase AddIn
        {
            get { return this.addIn.Value; }
        }

        protected virtual ConnectBase ResolveAddIn()
        {
            var addInType = this.GetType().Assembly.GetTypes()
                .First(t => typeof(ConnectBase).IsAssignableFrom(t) && !t.IsAbstract);

            return (ConnectBase)CommonModule.Instance.Container.Resolve(addInType);
        }
    }
}
