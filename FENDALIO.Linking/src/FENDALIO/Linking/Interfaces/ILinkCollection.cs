using System.Collections.Generic;

namespace FENDALIO.Linking.Interfaces
{
    /// <summary>
    /// The links an invoker acts on.
    /// </summary>
    public interface ILinkCollection : IList<ILinkDestination>
    {
    }
}
