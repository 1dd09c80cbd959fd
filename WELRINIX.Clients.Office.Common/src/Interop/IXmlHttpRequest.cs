/*
 * Dual COM interface shaped like XMLHttpRequest: Open a method and URI, set headers, Send, then
 * read ReadyState, Status, and the response text and headers, or Abort.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    [ComVisible(true)]
    [Guid("74FC3C45-9F85-46DB-A3E6-3391BAA84DD3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IXmlHttpRequest
    {
        int ReadyState { get; }
        int Status { get; }
        string StatusText { get; }
        string ResponseText { get; }
        /// <summary>
        /// Omitting the optional arguments requests asynchronous mode with null credentials.
        /// </summary>
        void Open(string method, string uri, bool asynchronous = true, string username = null, string password = null);
        void SetRequestHeader(string name, string value);
        string GetResponseHeader(string name);
        string GetAllResponseHeaders();
        void Send(string data = null);
        void Abort();
    }
}
