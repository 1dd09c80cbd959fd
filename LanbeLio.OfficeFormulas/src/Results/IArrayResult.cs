using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.Results
{
    /// <summary>
    /// A result that holds an array of items, whatever their type.
    /// </summary>
    public interface IArrayResult
    {
    }

    /// <summary>
    /// Covariant, so a result of a derived item type can be used as a result of its base item type.
    /// </summary>
    public interface IArrayResult<out TResultItem> : IArrayResult, IBaseResult
        where TResultItem : IArrayResultItem
    {
        IEnumerable<TResultItem> ResultItems { get; }
    }
}
