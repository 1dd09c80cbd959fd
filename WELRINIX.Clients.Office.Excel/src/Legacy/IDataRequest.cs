/*
 * Describes one legacy HTTP data request: it holds a FunctionsRequest and an XML body, writes the
 * body into an HttpWebRequest, turns the HttpWebResponse into BaseResult arrays and maps those
 * back onto a FunctionsResponse. Run bundles the steps as a cancellable task.
 */
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Clients.Office.Excel.LegacyStorage;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Services.Common.Client;
using WELRINIX.Services.Common.Client.DataContract;
using System;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace WELRINIX.Clients.Office.Excel.Legacy
{
    public interface IDataRequest
    {
        StorageFolder OfficeSettingsFolder { get; set; }

        BaseResult[] ProcessResponse(HttpWebResponse response);

        BaseResult[] GetResponse(HttpWebRequest httpRequest);

        void WritePost(HttpWebRequest httpRequest);

        Uri GetUri { get; }

        FunctionsRequest FunctionsRequest { get; set; }

        XElement BodyElement { get; set; }

        FunctionsResponse ProcessResponse(FunctionsRequest requests, BaseResult[] results);

        Task<FunctionsResponse> Run(System.Threading.CancellationToken cancellationToken, HttpWebRequest httpRequest, FunctionsRequest requests);
    }
}
