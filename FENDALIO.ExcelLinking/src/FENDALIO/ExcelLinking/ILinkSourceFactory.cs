/*
 * Contract for building a list of link sources from a single input of type TInput.
 */
using System.Collections.Generic;

namespace FENDALIO.ExcelLinking
{
    public interface ILinkSourceFactory<TInput>
    {
        List<ILinkSource> Get(TInput input);
    }
}
