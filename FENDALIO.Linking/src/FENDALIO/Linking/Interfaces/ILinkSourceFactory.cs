/*
 * Builds a list of link sources from one input of type TInput.
 */
using System.Collections.Generic;

namespace FENDALIO.Linking.Interfaces
{
    public interface ILinkSourceFactory<TInput>
    {
        List<ILinkSource> Get(TInput input);
    }
}
