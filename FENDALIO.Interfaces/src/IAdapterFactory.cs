/*
 * Declares a single method that returns an adapter of type T.
 */
using Newtonsoft.Json;

namespace FENDALIO.Interfaces
{
    public interface IAdapterFactory<T>
    {
        T CreateAdapter();
    }
}
