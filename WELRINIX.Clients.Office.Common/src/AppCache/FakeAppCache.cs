/*
 * Imitates an HTML application-cache manifest so that resources are pulled into the local HTTP
 * cache. Download fetches the manifest and requests each entry in its explicit sections. It
 * follows 302 responses by hand and records each original-to-final URL pair in a
 * RedirectCollection. Resource requests are attached child tasks, so the returned task finishes
 * only after every resource and redirect hop has completed. GetRedirect reads the persisted map
 * that RedirectCollection.Commit writes, so it sees only committed redirects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace WELRINIX.Clients.Office.Common.AppCache
{
    public class FakeAppCache
    {
        /// <summary>
        /// Unity injects this property after construction; the download continuations and
        /// RedirectCollection use it for logging.
        /// </summary>
        [Dependency]
        public LogWriter LogWriter { get; set; }

        /// <summary>
        /// Holds only in-flight downloads, keyed by the manifest URI string, so that concurrent
        /// callers for one manifest share a single task.
        /// </summary>
        private readonly Dictionary<string, Task<RedirectCollection>> manifestTasks;
        private readonly StorageFolder redirectsFolder;
        private readonly StorageFolder redirectsMapFolder;

        public FakeAppCache([Dependency("redirects")] StorageFolder redirectsFolder,
                             [Dependency("redirects\\map")] StorageFolder redirectsMapFolder)
        {
            manifestTasks = new Dictionary<string, Task<RedirectCollection>>();

            this.redirectsFolder = redirectsFolder;
            this.redirectsMapFolder = redirectsMapFolder;
        }

        public string GetRedirect(string originalUri)
        {
            // The folder lock is the same one Commit holds while rewriting the map, so a lookup
            // never sees a half-written map.
            using (redirectsMapFolder.Lock())
            {
                return (string) redirectsMapFolder[originalUri.ToKey()];
            }
        }

        public Task<RedirectCollection> Download(Uri manifestUri, string browserVersion)
        {
            lock (manifestTasks)
            {
                Task<RedirectCollection> manifestTask;

                if (!manifestTasks.TryGetValue(manifestUri.ToString(), out manifestTask))
                {
                    HttpWebRequest request = (HttpWebRequest) WebRequest.Create(manifestUri);

                    // Revalidate makes each manifest fetch check with the server, whereas
                    // resources use CacheIfAvailable and can be served from the local cache.
                    request.CachePolicy = CachePolicies.Revalidate;

                    manifestTask = Task.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, null)
                        .ContinueWith(t =>
                        {
                            try
                            {
                                RedirectCollection redirects = new RedirectCollection(redirectsFolder, redirectsMapFolder, LogWriter);

                                using (StreamReader streamReader = new StreamReader(t.Result.GetResponseStream()))
                                {
                                    ProcessManifest(manifestUri, browserVersion, streamReader.ReadToEnd(), redirects);
                                }

                                return redirects;
                            }
                            finally
                            {
                                // Removing the entry in finally, even on failure, lets the next
                                // Download for this URI start a new fetch instead of reusing a
                                // finished task.
                                lock (manifestTasks)
                                {
                                    manifestTasks.Remove(manifestUri.ToString());
                                }
                            }
                        });

                    manifestTask.HandleExceptions();

                    // The entry is added while the lock is still held, and the continuation must
                    // take the same lock to remove it, so removal cannot happen before this Add.
                    manifestTasks.Add(manifestUri.ToString(), manifestTask);
                }

                return manifestTask;
            }
        }

        private void ProcessManifest(Uri manifestUri, string browserVersion, string content, RedirectCollection redirects)
        {
            using (StringReader stringReader = new StringReader(content))
            {
                // Parsing starts in the explicit section, so entries that come before any section
                // header are downloaded.
                ManifestSection manifestSection = ManifestSection.Explicit;

                string manifestLine = stringReader.ReadLine();

                while (manifestLine != null)
                {
                    string resourceStr = NormalizeManifestLine(manifestLine);

                    if (!string.IsNullOrEmpty(resourceStr))
                    {
                        ManifestSection newManifestSection;

                        // Header lines are matched without regard to case; they only switch the
                        // section and are never requested.
                        if (manifestSectionMarkers.TryGetValue(resourceStr, out newManifestSection))
                        {
                            manifestSection = newManifestSection;
                        }
                        else if (manifestSection == ManifestSection.Explicit)
                        {
                            // Relative entries resolve against the manifest's URI; for example,
                            // "css/site.css" in a manifest at /app/cache.manifest becomes
                            // /app/css/site.css.
                            Uri resourceUri = new Uri(manifestUri, resourceStr);

                            ProcessResource(resourceUri, resourceUri, browserVersion, redirects);
                        }
                    }

                    manifestLine = stringReader.ReadLine();
                }
            }
        }

        private void ProcessResource(Uri originalUri, Uri resourceUri, string browserVersion, RedirectCollection redirects)
        {
            var request = (HttpWebRequest) WebRequest.Create(resourceUri);

            request.CachePolicy = CachePolicies.CacheIfAvailable;
            // Automatic redirects are turned off so that a 302 response can be seen here and the
            // final target recorded against the original URI.
            request.AllowAutoRedirect = false;

            CommonUtilities.AddBrowserVersionHeader(request, browserVersion);

            Task.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, null, TaskCreationOptions.AttachedToParent)
                .ContinueWith(t =>
                {
                    HttpWebResponse response = (HttpWebResponse) t.Result;

                    // Only 302 Found is followed; any other status, including other 3xx codes, is
                    // treated as the final response.
                    if (response.StatusCode == HttpStatusCode.Found)
                    {
                        Uri redirectUri = new Uri(response.Headers[HttpResponseHeader.Location]);

                        response.Close();

                        // The recursion passes originalUri unchanged, so a chain of hops maps the
                        // first URI directly to the last target.
                        ProcessResource(originalUri, redirectUri, browserVersion, redirects);
                    }
                    else
                    {
                        response.ReadAndClose();

                        // A resource fetched without any redirect adds no entry to the collection.
                        if (originalUri != resourceUri)
                        {
                            redirects.Set(originalUri.ToString(), resourceUri.ToString());
                        }

                        LogWriter.WriteVerboseMessage("Downloaded {0} for AppCache", resourceUri);
                    }
                }, TaskContinuationOptions.AttachedToParent);
        }

        private static string NormalizeManifestLine(string line)
        {
            // Anything from '#' onward is a comment, so a whole-line comment becomes empty and is
            // skipped.
            int index = line.IndexOf('#');

            if (index >= 0)
            {
                line = line.Substring(0, index);
            }

            return line.Trim();
        }

        /// <summary>
        /// Only Explicit entries are downloaded; the other sections are tracked just so their lines
        /// are skipped.
        /// </summary>
        enum ManifestSection
        {
            Explicit,
            Network,
            Fallback,
            Settings
        }

        private static readonly Dictionary<string, ManifestSection> manifestSectionMarkers = new Dictionary<string, ManifestSection>(StringComparer.InvariantCultureIgnoreCase)
        {
            { "CACHE MANIFEST", ManifestSection.Explicit },
            { "CACHE:", ManifestSection.Explicit },
            { "NETWORK:", ManifestSection.Network },
            { "FALLBACK:", ManifestSection.Fallback },
            { "SETTINGS:", ManifestSection.Settings }
        };
    }
}
