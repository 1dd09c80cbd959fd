/*
 * Runs a product query given as a JSON request and reports through the done or error method for
 * callbackId. It is disposable.
 */
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("F5FC9AB1-1977-4B99-9077-16ED36712E6A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IProductQueryProvider : IDisposable
    {
        void ExecuteSimpleRequestAsync(string requestJson, string callbackId, string doneMethod, string errorMethod);
    }
}
