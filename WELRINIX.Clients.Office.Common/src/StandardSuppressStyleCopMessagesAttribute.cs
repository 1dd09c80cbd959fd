using System;

namespace WELRINIX.Clients.Office.Common
{
    /// <summary>
    /// Marks generated code whose style-rule messages are suppressed as a set.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class StandardSuppressStyleCopMessagesAttribute : Attribute
    {
    }
}
