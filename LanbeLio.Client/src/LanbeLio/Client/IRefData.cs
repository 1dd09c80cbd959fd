using System;
using System.Threading.Tasks;

namespace LanbeLio.Client
{
    /// <summary>
    /// One provider of reference data, registered with the RefDataManager under a RefDataType.
    /// </summary>
    public interface IRefData
    {
        Task<object> GetRefDataAsync(RefDataManager.DataRefreshMode mode);

        bool IsCachedDataValid { get; }

        DateTime GetRefDataModifiedDate();
    }
}
