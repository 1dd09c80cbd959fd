/*
 * Downloads a batch of URLs to local files and reports each outcome inside the same objects it was
 * given. RunFileDownloadItems handles the items one at a time, in order, through
 * CopyUrlToFileSystem. That method sends a GET and picks a file name, from the Content-Disposition
 * header or else the item's FileName. It may make the name unique in the style of IE11 through
 * getIEFileName, and it streams an OK body to disk. Every failure is caught per item, so one bad
 * item does not stop the rest. The batch is then serialized back to JSON as the result.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.LegacyStorage;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Security;
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace WELRINIX.Clients.Office.Common.Models.Files
{
    public class FileDownloadProvider
    {
        [Dependency]
        public SecurityProvider SecurityProvider { get; set; }

        private readonly CookieContainerProvider cookieContainerProvider = new CookieContainerProvider();

        private readonly RegistrySettingsProvider registrySettingsProvider = new RegistrySettingsProvider();

        public FileDownloadProvider()
        {

        }

        /// <summary>
        /// Awaits each item before starting the next, so downloads never overlap. Results come back
        /// in the returned JSON, because CopyUrlToFileSystem writes FileName, ReturnStatus, RC and
        /// ContentLength onto the items it is given.
        /// </summary>
        public async Task<string> RunFileDownloadItems(FileDownloadItems fileDownloadItems)
        {
            // Logs -99 as the count when the Files array is absent.
            Logger.Writer.WriteInfoMessage("Invoking RunFileDownloadItems::count('{0}')", fileDownloadItems.Files != null
                           ? fileDownloadItems.Files.Length
                           : -99);

            string JSONDownloadResult = string.Empty;
            foreach (var fileDownloadItem in fileDownloadItems.Files)
            {
                await CopyUrlToFileSystem(fileDownloadItem);
            }

            // Serializes the same object that was passed in, so the returned JSON echoes the
            // request together with the per-item results. The computed flags carry JsonIgnore and
            // do not appear in it.
            JSONDownloadResult = JsonConvert.SerializeObject(fileDownloadItems);
            Logger.Writer.WriteInfoMessage("Finished RunFileDownloadItems");
            return JSONDownloadResult;
        }

        /// <summary>
        /// Records the outcome on the item rather than through the return value, which is always
        /// true. Any exception, such as a malformed URL, a network error or an existing file under
        /// CreateNew, ends up in ReturnStatus with RC set to -1.
        /// </summary>
        private async Task<bool> CopyUrlToFileSystem(FileDownloadItem fileDownloadItem)
        {
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
            // Parsing the "G" name of FileMode.Create gives FileMode.Create, which overwrites an
            // existing file. This is the mode for "create" and for any other save action except
            // "createNew".
            FileMode fileMode = (FileMode)Enum.Parse(typeof(FileMode), FileMode.Create.ToString("G"));
            try
            {
                Logger.Writer.WriteInfoMessage("Starting CopyUrlToFileSystem:: {0}", fileDownloadItem.URL);

                string savePath = fileDownloadItem.SaveLocation;
                string fileName, fullFileName;

                var token = cancellationTokenSource.Token;

                Uri url = new Uri(fileDownloadItem.URL);
                // CreateNew makes File.Open throw if the target already exists. The catch block
                // then reports that exception message with RC -1, and the existing file is left
                // untouched.
                if (fileDownloadItem.IsFileCreateNew)
                {
                    fileMode = (FileMode)Enum.Parse(typeof(FileMode), FileMode.CreateNew.ToString("G"));
                }

                HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(url);
                webRequest.Method = "GET";

                // Sends the user agent from the registry settings only when one is set; otherwise
                // the request keeps its default.
                string localUserAgent = registrySettingsProvider.UserAgentString;
                if (!string.IsNullOrEmpty(localUserAgent))
                {
                    webRequest.UserAgent = localUserAgent;
                }

                // Only the request's cookie container is logged here; it is not changed.
                CookieContainer cookieJar = webRequest.CookieContainer;
                PrintCookies(cookieJar);

                using (HttpWebResponse response = (HttpWebResponse)
                                                    await NetUtilities.GetResponseAsync(webRequest, token, webRequest.Timeout))
                {
                    string contentDisposition = response.Headers["Content-Disposition"];

                    // Path.GetFileName removes any directory part the server puts in the header,
                    // so the file lands in savePath.
                    if (!string.IsNullOrEmpty(contentDisposition))
                    {
                        fileName = Path.GetFileName(GetFileNameFromContentDispHeader(contentDisposition));
                    }
                    else
                    {
                        fileName = fileDownloadItem.FileName; //because URL does not have file name
                    }

                    // For example, "C:\Docs" and "report.pdf" give "C:\Docs\report.pdf". A
                    // trailing backslash on savePath would produce a doubled separator.
                    fullFileName = savePath + "\\" + fileName;
                    if (fileDownloadItem.IsIE11Emulate)
                    {
                        fullFileName = getIEFileName(fullFileName);
                    }

                    // FileName is overwritten with the full local path, so the caller learns where
                    // the file went even when the server chose the name.
                    fileDownloadItem.FileName = fullFileName;
                    fileDownloadItem.ReturnStatus = response.StatusCode.ToString();
                    fileDownloadItem.RC = (int)response.StatusCode;

                    Logger.Writer.WriteInfoMessage("In CopyUrlToFileSystem::Output File Name:{0}", fullFileName);
                    Logger.Writer.WriteInfoMessage("In CopyUrlToFileSystem::Return Code:{0}", fileDownloadItem.RC);

                    // The body is written only for 200 OK. Any other status is recorded in
                    // ReturnStatus and RC without creating a file. ContentLength is taken from the
                    // response header and is -1 when the server sends none.
                    if (response.StatusCode.Equals(HttpStatusCode.OK))
                    {
                        fileDownloadItem.ContentLength = response.ContentLength;
                        using (var sDataStream = response.GetResponseStream())
                        {
                            // Opened write-only with the mode chosen above, and closed before the
                            // response stream.
                            using (FileStream fs = File.Open(fullFileName, fileMode, FileAccess.Write))
                            {
                                await sDataStream.CopyToAsync(fs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The item's status text becomes the exception message, so callers must check RC
                // rather than parse ReturnStatus.
                fileDownloadItem.ReturnStatus = ex.Message;
                fileDownloadItem.RC = -1;
                Logger.Writer.WriteInfoMessage("In Catch::CopyUrlToFileSystem::{0}", ex.Message);
            }
            finally
            {
                cancellationTokenSource.Dispose();
            }

            return true;
        }

        /// <summary>
        /// Returns the path unchanged if no file exists there. Otherwise it tries " (1)" through "
        /// (19)" before the extension until a free name appears. For example, "C:\Docs\a.pdf"
        /// becomes "C:\Docs\a (1).pdf" if that name is free. If all 19 candidates exist, it returns
        /// the " (19)" name. The name is built with string.Replace on the extension text.
        /// </summary>
        public string getIEFileName(string fullFileName)
        {
            string newFileName = fullFileName;
            FileInfo fi = new FileInfo(fullFileName);
            if (!fi.Exists)
            {
                return fullFileName; //name does not need to make unique set by IE
            }
            for (int i = 1; i < 20; i++)
            {
                newFileName = fullFileName.Replace(fi.Extension, string.Format(" ({0}){1}", i, fi.Extension));
                fi = new FileInfo(newFileName);
                if (!fi.Exists)
                {
                    break;
                }
            }

            return newFileName;
        }

        /// <summary>
        /// Splits the header on ';' and takes the first part containing "Filename=" in any case,
        /// then strips the keyword, spaces and quotes. For example, 'attachment; filename="r.pdf"'
        /// gives r.pdf. The "filename*=" form does not match, and if no part matches the result is
        /// an empty string.
        /// </summary>
        public string GetFileNameFromContentDispHeader(string headerString)
        {

            string keyword = "Filename=";
            string fileLocation = string.Empty;

            string[] words = headerString.Split(';');

            for (int i = 0; i < words.Length; i++)
            {
                // The keyword is used as a regex pattern, and it contains no special characters,
                // so it matches literally.
                Match match = Regex.Match(words[i], keyword, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    fileLocation = words[i].Trim();
                    fileLocation = Regex.Replace(fileLocation, keyword, string.Empty, RegexOptions.IgnoreCase).Trim().Trim('"');
                    break;
                }
            }

            return fileLocation;
        }

        /// <summary>
        /// Writes diagnostics only. It reads the container's non-public m_domainTable field by
        /// reflection to list its domains, then logs the cookie names and domains found for each
        /// domain over both http and https. Any exception, including a null container, is logged
        /// and swallowed, so the download is never affected.
        /// </summary>
        private void PrintCookies(CookieContainer cookieJar)
        {
            try
            {
                Hashtable table = (Hashtable)cookieJar.GetType().InvokeMember("m_domainTable",
                                                                      BindingFlags.NonPublic |
                                                                      BindingFlags.GetField |
                                                                      BindingFlags.Instance,
                                                                      null,
                                                                      cookieJar,
                                                                      new object[] { });
                Logger.Writer.WriteInfoMessage("COOKIES FOUND: {0}", cookieJar.Count);

                foreach (var key in table.Keys)
                {
                    Logger.Writer.WriteInfoMessage("key: {0}", key);

                    Uri uri;
                    // Each domain key is turned into a root URL, because GetCookies needs a Uri
                    // rather than a domain string.
                    var uriCreated = Uri.TryCreate(string.Format("http://{0}/", key),
                                                    UriKind.RelativeOrAbsolute,
                                                    out uri);

                    if (uriCreated)
                    {
                        var cookies = cookieJar.GetCookies(uri);
                        if (cookies.Count > 0)
                        {
                            Logger.Writer.WriteInfoMessage(string.Format("{0} HTTP COOKIES FOUND:", cookies.Count));
                            Logger.Writer.WriteInfoMessage("----------------------------------");
                        }

                        foreach (Cookie cookie in cookies)
                        {
                            Logger.Writer.WriteInfoMessage("Name = {0} ; Domain = {1}",
                                        cookie.Name,
                                        cookie.Domain);
                        }
                    }
                    else
                    {
                        Logger.Writer.WriteInfoMessage("Invalid HTTP URI creation: {0}", key);
                    }

                    Uri url;
                    var urlCreated = Uri.TryCreate(string.Format("https://{0}/", key),
                                                    UriKind.RelativeOrAbsolute,
                                                    out url);
                    if (urlCreated)
                    {
                        var cookies = cookieJar.GetCookies(url);
                        if (cookies.Count > 0)
                        {
                            Logger.Writer.WriteInfoMessage(string.Format("{0} HTTPS COOKIES FOUND:", cookies.Count));
                            Logger.Writer.WriteInfoMessage("----------------------------------");
                        }

                        foreach (Cookie cookie in cookies)
                        {
                            Logger.Writer.WriteInfoMessage("Name = {0} ; Domain = {1}",
                                        cookie.Name,
                                        cookie.Domain);
                        }
                    }
                    else
                    {
                        Logger.Writer.WriteInfoMessage("Invalid HTTPS URI creation: {0}", key);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Writer.WriteInfoMessage(ex.Message);
            }
        }
    }
}
