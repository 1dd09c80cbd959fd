namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Microsoft.Practices.Unity;
    using Newtonsoft.Json.Linq;
    using WELRINIX.Clients.Office.Common.Storage.Download;
    using WELRINIX.Clients.Office.Common.Storage.Folder;
    using WELRINIX.Services.Common.Client.Uris;

    /// <summary>
    /// Supports retriving the latest remote metadata via <see cref="DownloadManager"/>. 
    /// </summary>
    public class MetadataDownloadBehavior : MetadataDictionaryBehavior
    {
        /// <summary>
        /// The welrinix resource version regex
        /// </summary>
        private static readonly Regex WelrinixResourceVersionRegex = new Regex(@"\bWELRINIX-Resource-Version:\s*([^\s\n]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// The headers key
        /// </summary>
        private const string MetadataKeyHeaders = "headers";

        /// <summary>
        /// The immediate update
        /// </summary>
        private readonly bool immediateUpdate;

        /// <summary>
        /// The assembly version
        /// </summary>
        private readonly Version assemblyVersion;

        /// <summary>
        /// Gets or sets the downloads current folder. This folder is used to store the name of the last downloaded resource by type.
        /// </summary>
        /// <value>
        /// The downloads current folder.
        /// </value>
        [Dependency("downloads\\current")]
        public StorageFolder DownloadsCurrentFolder { get; set; }

        /// <summary>
        /// Gets or sets the downloads resource folder. This folder is used to store the downloaded resource.
        /// </summary>
        /// <value>
        /// The downloads resource folder.
        /// </value>
        [Dependency("downloads\\resources")]
        public StorageFolder DownloadsResourceFolder { get; set; }

        /// <summary>
        /// Gets or sets the downloads metadata folder. This folder is used to store the download metadata.
        /// </summary>
        /// <value>
        /// The downloads metadata folder.
        /// </value>
        [Dependency("downloads\\metadata")]
        public StorageFolder DownloadsMetadataFolder { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataDownloadBehavior" /> class.
        /// </summary>
        /// <param name="immediateUpdate">if set to <c>true</c> updates are applied when the metadata is updated.</param>
        /// <param name="assemblyVersion">The assembly version.</param>
        public MetadataDownloadBehavior(bool immediateUpdate, Version assemblyVersion)
        {
            this.immediateUpdate = immediateUpdate;
            this.assemblyVersion = assemblyVersion;
        }

        /// <summary>
        /// Determines whether a resource is out of date for the specified type.
        /// </summary>
        /// <param name="key">The resource key.</param>
        /// <returns>
        ///   <c>true</c> if the resource is out of date; otherwise, <c>false</c>.
        /// </returns>
        private bool IsResourceOutOfDate(string key)
        {
            Version version = null;
            try
            {
                // The stored download metadata is a JSON object. Its "headers" entry holds the raw
                // response headers.
                string metadata = (string)this.DownloadsMetadataFolder[key];

                var metadataItems = new Dictionary<string, string>();
                if (string.IsNullOrEmpty(metadata))
                {
                    // Missing metadata is not treated as out of date, so the download is still
                    // applied.
                    return false;
                }

                JObject jMetadata = JObject.Parse(metadata);
                foreach (var metadataItem in jMetadata)
                {
                    metadataItems.Add(metadataItem.Key, metadataItem.Value.ToString());
                }
                
                string headers;
                if (metadataItems.TryGetValue(MetadataKeyHeaders, out headers))
                {
                    Match match = WelrinixResourceVersionRegex.Match(headers);
                    if (match.Success && match.Groups.Count > 1 && match.Groups[1].Captures.Count > 0)
                    {
                        string capture = match.Groups[1].Captures[0].ToString();
                        // If the captured text is not a valid version, version stays null and the
                        // resource counts as current.
                        Version.TryParse(capture, out version);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }

            return version != null && version < this.assemblyVersion;
        }

        /// <summary>
        /// Updates the current metadata by key.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        /// <param name="key">The key.</param>
        private void UpdateCurrentMetadata(MetadataType type, string key)
        {
            // A download built for an older release is ignored, and the values already loaded are
            // kept.
            if (this.IsResourceOutOfDate(key))
            {
                return;
            }

            var serializer = new DataUriSerializer();

            var updatedValues = new Dictionary<string, object>();
            var storageValue = this.DownloadsResourceFolder.GetStoreItemValue<string>(key, null);
            try
            {
                if (storageValue == null)
                {
                    return;
                }

                JObject downloadedValues = JObject.Parse(storageValue);
                foreach (var downloadContent in downloadedValues)
                {
                    // Each entry is decoded from its data-URI string form before it is stored.
                    updatedValues.Add(downloadContent.Key, serializer.GetObject(downloadContent.Value.ToString()));
                }

                lock (this)
                {
                    // The whole dictionary is replaced in one assignment under the lock. Readers
                    // see either all the old values or all the new ones, never a mix, and a parse
                    // failure leaves the old set in place.
                    this.values = updatedValues;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
        }

        /// <summary>
        /// Sets the metadata type.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        public override void Initialize(MetadataType type)
        {
            // The key of the last recorded download for this type is read from storage. An empty
            // or missing key leaves the current values unchanged.
            var key = (string)this.DownloadsCurrentFolder[type.ToString()];
            if (!string.IsNullOrEmpty(key))
            {
                this.UpdateCurrentMetadata(type, key);
            }
        }


        /// <summary>
        /// Updates the current metadata by key.
        /// </summary>
        /// <param name="type">The metadata type.</param>
        /// <param name="key">The key.</param>
        public override void Update(MetadataType type, string key)
        {
            if (this.immediateUpdate)
            {
                // Without immediateUpdate, the new key is only recorded here and takes effect at
                // the next Initialize.
                this.UpdateCurrentMetadata(type, key);
            }

            // The key is recorded even when applying it was skipped or failed.
            this.DownloadsCurrentFolder[type.ToString()] = key;
        }
    }
}
