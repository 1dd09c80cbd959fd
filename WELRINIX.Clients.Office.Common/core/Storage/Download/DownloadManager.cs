namespace WELRINIX.Clients.Office.Common.Storage.Download
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;

    using Microsoft.Practices.Unity;

    using Newtonsoft.Json.Linq;

    using WELRINIX.Clients.Office.Common.Models.Metadata;
    using WELRINIX.Clients.Office.Common.Storage.Folder;

    /// <summary>
    /// Fills the download folders that MetadataDownloadBehavior reads: the downloaded resource
    /// under a key made from its content, the response headers beside it, and the key as the
    /// current one of its metadata type; then tells the metadata manager.
    /// </summary>
    public class DownloadManager
    {
        [Dependency(@"downloads\current")]
        public StorageFolder DownloadsCurrentFolder { get; set; }

        [Dependency(@"downloads\resources")]
        public StorageFolder DownloadsResourceFolder { get; set; }

        [Dependency(@"downloads\metadata")]
        public StorageFolder DownloadsMetadataFolder { get; set; }

        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        /// <summary>
        /// Downloads the metadata of the given type from the address and makes it current.
        /// </summary>
        /// <returns>The key the download is stored under.</returns>
        public string Download(MetadataType type, Uri uri)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            string content;
            string headers;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                content = reader.ReadToEnd();
                headers = response.Headers.ToString();
            }

            string key;
            using (var sha = SHA256.Create())
            {
                key = string.Format(CultureInfo.InvariantCulture, "{0}-{1}", type,
                    BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(content))).Replace("-", string.Empty));
            }

            this.DownloadsResourceFolder.SetStoreItemValue(key, content);
            this.DownloadsMetadataFolder[key] = new JObject(
                new JProperty("uri", uri.ToString()),
                new JProperty("headers", headers)).ToString();
            this.DownloadsCurrentFolder[type.ToString()] = key;

            this.MetadataManager.Update(type, key);
            return key;
        }
    }
}
