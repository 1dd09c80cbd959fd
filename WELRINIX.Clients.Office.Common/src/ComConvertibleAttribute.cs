using System;

namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// Marks an interface that is handed to COM and script callers; with ignoreOverload set,
    /// overloads of its members are not exposed separately.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, Inherited = false)]
    public sealed class ComConvertibleAttribute : Attribute
    {
        public ComConvertibleAttribute(bool ignoreOverload = false)
        {
            this.IgnoreOverload = ignoreOverload;
        }

        public bool IgnoreOverload { get; private set; }
    }
}
